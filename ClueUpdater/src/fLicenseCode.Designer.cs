namespace ClueUpdater
{
    partial class fLicenseCode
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
            this.lMessage = new System.Windows.Forms.Label();
            this.tbCode = new System.Windows.Forms.TextBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bDemo = new System.Windows.Forms.Button();
            this.bCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lMessage
            // 
            this.lMessage.AutoSize = true;
            this.lMessage.Location = new System.Drawing.Point(12, 12);
            this.lMessage.Name = "lMessage";
            this.lMessage.Text = "Please enter your activation code:";
            // 
            // tbCode
            // 
            this.tbCode.Location = new System.Drawing.Point(12, 36);
            this.tbCode.Name = "tbCode";
            this.tbCode.Size = new System.Drawing.Size(336, 20);
            this.tbCode.TabIndex = 0;
            // 
            // bOK
            // 
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(111, 68);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 1;
            this.bOK.Text = "OK";
            // 
            // bDemo
            // 
            this.bDemo.DialogResult = System.Windows.Forms.DialogResult.Retry;
            this.bDemo.Location = new System.Drawing.Point(192, 68);
            this.bDemo.Name = "bDemo";
            this.bDemo.Size = new System.Drawing.Size(75, 23);
            this.bDemo.TabIndex = 2;
            this.bDemo.Text = "Demo";
            // 
            // bCancel
            // 
            this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancel.Location = new System.Drawing.Point(273, 68);
            this.bCancel.Name = "bCancel";
            this.bCancel.Size = new System.Drawing.Size(75, 23);
            this.bCancel.TabIndex = 3;
            this.bCancel.Text = "Cancel";
            // 
            // fLicenseCode
            // 
            this.AcceptButton = this.bOK;
            this.CancelButton = this.bCancel;
            this.ClientSize = new System.Drawing.Size(360, 103);
            this.Controls.Add(this.lMessage);
            this.Controls.Add(this.tbCode);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bDemo);
            this.Controls.Add(this.bCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fLicenseCode";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "C.L.U.E. - Activation code";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lMessage;
        private System.Windows.Forms.TextBox tbCode;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bDemo;
        private System.Windows.Forms.Button bCancel;
    }
}
