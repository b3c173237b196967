namespace ClueUpdater
{
    partial class fProxySettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lAddress = new System.Windows.Forms.Label();
            this.lDomain = new System.Windows.Forms.Label();
            this.lUser = new System.Windows.Forms.Label();
            this.lPsw = new System.Windows.Forms.Label();
            this.eAddress = new System.Windows.Forms.TextBox();
            this.eDomain = new System.Windows.Forms.TextBox();
            this.eUser = new System.Windows.Forms.TextBox();
            this.ePsw = new System.Windows.Forms.TextBox();
            this.cbRemember = new System.Windows.Forms.CheckBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labels
            // 
            this.lAddress.AutoSize = true;
            this.lAddress.Location = new System.Drawing.Point(12, 15);
            this.lAddress.Text = "Address (host:port)";
            this.lDomain.AutoSize = true;
            this.lDomain.Location = new System.Drawing.Point(12, 41);
            this.lDomain.Text = "Domain";
            this.lUser.AutoSize = true;
            this.lUser.Location = new System.Drawing.Point(12, 67);
            this.lUser.Text = "User";
            this.lPsw.AutoSize = true;
            this.lPsw.Location = new System.Drawing.Point(12, 93);
            this.lPsw.Text = "Password";
            // 
            // text boxes
            // 
            this.eAddress.Location = new System.Drawing.Point(124, 12);
            this.eAddress.Name = "eAddress";
            this.eAddress.Size = new System.Drawing.Size(184, 20);
            this.eAddress.TabIndex = 0;
            this.eDomain.Location = new System.Drawing.Point(124, 38);
            this.eDomain.Name = "eDomain";
            this.eDomain.Size = new System.Drawing.Size(184, 20);
            this.eDomain.TabIndex = 1;
            this.eUser.Location = new System.Drawing.Point(124, 64);
            this.eUser.Name = "eUser";
            this.eUser.Size = new System.Drawing.Size(184, 20);
            this.eUser.TabIndex = 2;
            this.ePsw.Location = new System.Drawing.Point(124, 90);
            this.ePsw.Name = "ePsw";
            this.ePsw.PasswordChar = '*';
            this.ePsw.Size = new System.Drawing.Size(184, 20);
            this.ePsw.TabIndex = 3;
            // 
            // cbRemember
            // 
            this.cbRemember.AutoSize = true;
            this.cbRemember.Checked = true;
            this.cbRemember.Location = new System.Drawing.Point(124, 116);
            this.cbRemember.Name = "cbRemember";
            this.cbRemember.TabIndex = 4;
            this.cbRemember.Text = "Remember";
            // 
            // bOK
            // 
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(152, 144);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 5;
            this.bOK.Text = "OK";
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(233, 144);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 6;
            this.bCancel.Text = "Cancel";
            // 
            // fProxySettings
            // 
            this.AcceptButton = this.bOK;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(320, 179);
            this.Controls.Add(this.lAddress);
            this.Controls.Add(this.lDomain);
            this.Controls.Add(this.lUser);
            this.Controls.Add(this.lPsw);
            this.Controls.Add(this.eAddress);
            this.Controls.Add(this.eDomain);
            this.Controls.Add(this.eUser);
            this.Controls.Add(this.ePsw);
            this.Controls.Add(this.cbRemember);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fProxySettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "C.L.U.E. - Proxy settings";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lAddress;
        private System.Windows.Forms.Label lDomain;
        private System.Windows.Forms.Label lUser;
        private System.Windows.Forms.Label lPsw;
        private System.Windows.Forms.TextBox eAddress;
        private System.Windows.Forms.TextBox eDomain;
        private System.Windows.Forms.TextBox eUser;
        private System.Windows.Forms.TextBox ePsw;
        private System.Windows.Forms.CheckBox cbRemember;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bCancel;
    }
}
