namespace ClueOptions
{
    partial class fOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fOptions));
            this.panel1 = new System.Windows.Forms.Panel();
            this.bReset = new System.Windows.Forms.Button();
            this.bOk = new System.Windows.Forms.Button();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpGeneral = new System.Windows.Forms.TabPage();
            this.bLicence = new System.Windows.Forms.Button();
            this.eColumnWidth = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbAlwaysOnTop = new System.Windows.Forms.CheckBox();
            this.cbQuickCopy = new System.Windows.Forms.CheckBox();
            this.tpFonts = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lFontExample = new System.Windows.Forms.Label();
            this.lbFontSizes = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbFontStyles = new System.Windows.Forms.ListBox();
            this.lbFonts = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tpColours = new System.Windows.Forms.TabPage();
            this.cWord = new ColorPickerControl();
            this.cSelectedRow = new ColorPickerControl();
            this.cAlternateRows = new ColorPickerControl();
            this.cRows = new ColorPickerControl();
            this.cG = new ColorPickerControl();
            this.cE = new ColorPickerControl();
            this.cL = new ColorPickerControl();
            this.cU = new ColorPickerControl();
            this.cD = new ColorPickerControl();
            this.tpProxy = new System.Windows.Forms.TabPage();
            this.bTestProxy = new System.Windows.Forms.Button();
            this.cbRemember = new System.Windows.Forms.CheckBox();
            this.eDomain = new System.Windows.Forms.TextBox();
            this.ePsw = new System.Windows.Forms.TextBox();
            this.eUser = new System.Windows.Forms.TextBox();
            this.eAddress = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tpServer = new System.Windows.Forms.TabPage();
            this.cbHideIfClient = new System.Windows.Forms.CheckBox();
            this.cbAlwaysUseThisServer = new System.Windows.Forms.CheckBox();
            this.ePort = new System.Windows.Forms.NumericUpDown();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.eServer = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eColumnWidth)).BeginInit();
            this.tpFonts.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tpColours.SuspendLayout();
            this.tpProxy.SuspendLayout();
            this.tpServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ePort)).BeginInit();
            this.SuspendLayout();
            //
            // panel1
            //
            this.panel1.Controls.Add(this.bReset);
            this.panel1.Controls.Add(this.bOk);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            //
            // bReset
            //
            this.bReset.Image = global::ClueOptions.Properties.Resources.restart;
            resources.ApplyResources(this.bReset, "bReset");
            this.bReset.Name = "bReset";
            this.bReset.UseVisualStyleBackColor = true;
            this.bReset.Click += new System.EventHandler(this.bReset_Click);
            //
            // bOk
            //
            this.bOk.Image = global::ClueOptions.Properties.Resources.accept;
            resources.ApplyResources(this.bOk, "bOk");
            this.bOk.Name = "bOk";
            this.bOk.UseVisualStyleBackColor = true;
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            //
            // imageList1
            //
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "fonts.png");
            this.imageList1.Images.SetKeyName(1, "internet-connection-tools.png");
            this.imageList1.Images.SetKeyName(2, "Paint_Windows_7_icon.png");
            this.imageList1.Images.SetKeyName(3, "server_icon.png");
            this.imageList1.Images.SetKeyName(4, "Settings.png");
            //
            // tabControl1
            //
            this.tabControl1.Controls.Add(this.tpGeneral);
            this.tabControl1.Controls.Add(this.tpFonts);
            this.tabControl1.Controls.Add(this.tpColours);
            this.tabControl1.Controls.Add(this.tpProxy);
            this.tabControl1.Controls.Add(this.tpServer);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.ImageList = this.imageList1;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            //
            // tpGeneral
            //
            this.tpGeneral.Controls.Add(this.bLicence);
            this.tpGeneral.Controls.Add(this.eColumnWidth);
            this.tpGeneral.Controls.Add(this.label5);
            this.tpGeneral.Controls.Add(this.cbLanguage);
            this.tpGeneral.Controls.Add(this.label4);
            this.tpGeneral.Controls.Add(this.cbAlwaysOnTop);
            this.tpGeneral.Controls.Add(this.cbQuickCopy);
            resources.ApplyResources(this.tpGeneral, "tpGeneral");
            this.tpGeneral.Name = "tpGeneral";
            this.tpGeneral.UseVisualStyleBackColor = true;
            //
            // bLicence
            //
            this.bLicence.Image = global::ClueOptions.Properties.Resources.licence16;
            resources.ApplyResources(this.bLicence, "bLicence");
            this.bLicence.Name = "bLicence";
            this.bLicence.UseVisualStyleBackColor = true;
            this.bLicence.Click += new System.EventHandler(this.bLicence_Click);
            //
            // eColumnWidth
            //
            resources.ApplyResources(this.eColumnWidth, "eColumnWidth");
            this.eColumnWidth.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.eColumnWidth.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.eColumnWidth.Name = "eColumnWidth";
            this.eColumnWidth.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            //
            // label5
            //
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            //
            // cbLanguage
            //
            this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLanguage.FormattingEnabled = true;
            resources.ApplyResources(this.cbLanguage, "cbLanguage");
            this.cbLanguage.Name = "cbLanguage";
            //
            // label4
            //
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            //
            // cbAlwaysOnTop
            //
            resources.ApplyResources(this.cbAlwaysOnTop, "cbAlwaysOnTop");
            this.cbAlwaysOnTop.Name = "cbAlwaysOnTop";
            this.cbAlwaysOnTop.UseVisualStyleBackColor = true;
            //
            // cbQuickCopy
            //
            resources.ApplyResources(this.cbQuickCopy, "cbQuickCopy");
            this.cbQuickCopy.Name = "cbQuickCopy";
            this.cbQuickCopy.UseVisualStyleBackColor = true;
            //
            // tpFonts
            //
            this.tpFonts.Controls.Add(this.groupBox1);
            this.tpFonts.Controls.Add(this.lbFontSizes);
            this.tpFonts.Controls.Add(this.label3);
            this.tpFonts.Controls.Add(this.lbFontStyles);
            this.tpFonts.Controls.Add(this.lbFonts);
            this.tpFonts.Controls.Add(this.label2);
            this.tpFonts.Controls.Add(this.label1);
            resources.ApplyResources(this.tpFonts, "tpFonts");
            this.tpFonts.Name = "tpFonts";
            this.tpFonts.UseVisualStyleBackColor = true;
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.lFontExample);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            //
            // lFontExample
            //
            resources.ApplyResources(this.lFontExample, "lFontExample");
            this.lFontExample.Name = "lFontExample";
            //
            // lbFontSizes
            //
            this.lbFontSizes.FormattingEnabled = true;
            this.lbFontSizes.Items.AddRange(new object[] {
            resources.GetString("lbFontSizes.Items"),
            resources.GetString("lbFontSizes.Items1"),
            resources.GetString("lbFontSizes.Items2"),
            resources.GetString("lbFontSizes.Items3"),
            resources.GetString("lbFontSizes.Items4"),
            resources.GetString("lbFontSizes.Items5"),
            resources.GetString("lbFontSizes.Items6"),
            resources.GetString("lbFontSizes.Items7"),
            resources.GetString("lbFontSizes.Items8"),
            resources.GetString("lbFontSizes.Items9"),
            resources.GetString("lbFontSizes.Items10"),
            resources.GetString("lbFontSizes.Items11"),
            resources.GetString("lbFontSizes.Items12"),
            resources.GetString("lbFontSizes.Items13"),
            resources.GetString("lbFontSizes.Items14"),
            resources.GetString("lbFontSizes.Items15")});
            resources.ApplyResources(this.lbFontSizes, "lbFontSizes");
            this.lbFontSizes.Name = "lbFontSizes";
            this.lbFontSizes.SelectedIndexChanged += new System.EventHandler(this.lbFontSizes_SelectedIndexChanged);
            //
            // label3
            //
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            //
            // lbFontStyles
            //
            this.lbFontStyles.FormattingEnabled = true;
            this.lbFontStyles.Items.AddRange(new object[] {
            resources.GetString("lbFontStyles.Items"),
            resources.GetString("lbFontStyles.Items1"),
            resources.GetString("lbFontStyles.Items2"),
            resources.GetString("lbFontStyles.Items3"),
            resources.GetString("lbFontStyles.Items4")});
            resources.ApplyResources(this.lbFontStyles, "lbFontStyles");
            this.lbFontStyles.Name = "lbFontStyles";
            this.lbFontStyles.SelectedIndexChanged += new System.EventHandler(this.lbFontStyles_SelectedIndexChanged);
            //
            // lbFonts
            //
            this.lbFonts.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbFonts.FormattingEnabled = true;
            resources.ApplyResources(this.lbFonts, "lbFonts");
            this.lbFonts.Name = "lbFonts";
            this.lbFonts.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbFonts_DrawItem);
            this.lbFonts.SelectedIndexChanged += new System.EventHandler(this.lbFonts_SelectedIndexChanged);
            //
            // label2
            //
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // tpColours
            //
            this.tpColours.Controls.Add(this.cWord);
            this.tpColours.Controls.Add(this.cSelectedRow);
            this.tpColours.Controls.Add(this.cAlternateRows);
            this.tpColours.Controls.Add(this.cRows);
            this.tpColours.Controls.Add(this.cG);
            this.tpColours.Controls.Add(this.cE);
            this.tpColours.Controls.Add(this.cL);
            this.tpColours.Controls.Add(this.cU);
            this.tpColours.Controls.Add(this.cD);
            resources.ApplyResources(this.tpColours, "tpColours");
            this.tpColours.Name = "tpColours";
            this.tpColours.UseVisualStyleBackColor = true;
            //
            // cWord
            //
            resources.ApplyResources(this.cWord, "cWord");
            this.cWord.Name = "cWord";
            this.cWord.SelectedColor = System.Drawing.SystemColors.ControlText;
            //
            // cSelectedRow
            //
            resources.ApplyResources(this.cSelectedRow, "cSelectedRow");
            this.cSelectedRow.Name = "cSelectedRow";
            this.cSelectedRow.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(214)))), ((int)(((byte)(233)))), ((int)(((byte)(244)))));
            //
            // cAlternateRows
            //
            resources.ApplyResources(this.cAlternateRows, "cAlternateRows");
            this.cAlternateRows.Name = "cAlternateRows";
            this.cAlternateRows.SelectedColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            //
            // cRows
            //
            resources.ApplyResources(this.cRows, "cRows");
            this.cRows.Name = "cRows";
            this.cRows.SelectedColor = System.Drawing.SystemColors.Window;
            //
            // cG
            //
            resources.ApplyResources(this.cG, "cG");
            this.cG.Name = "cG";
            this.cG.SelectedColor = System.Drawing.Color.DarkGreen;
            //
            // cE
            //
            resources.ApplyResources(this.cE, "cE");
            this.cE.Name = "cE";
            this.cE.SelectedColor = System.Drawing.Color.DeepPink;
            //
            // cL
            //
            resources.ApplyResources(this.cL, "cL");
            this.cL.Name = "cL";
            this.cL.SelectedColor = System.Drawing.Color.DarkRed;
            //
            // cU
            //
            resources.ApplyResources(this.cU, "cU");
            this.cU.Name = "cU";
            this.cU.SelectedColor = System.Drawing.Color.DarkViolet;
            //
            // cD
            //
            resources.ApplyResources(this.cD, "cD");
            this.cD.Name = "cD";
            this.cD.SelectedColor = System.Drawing.Color.DarkBlue;
            //
            // tpProxy
            //
            this.tpProxy.Controls.Add(this.bTestProxy);
            this.tpProxy.Controls.Add(this.cbRemember);
            this.tpProxy.Controls.Add(this.eDomain);
            this.tpProxy.Controls.Add(this.ePsw);
            this.tpProxy.Controls.Add(this.eUser);
            this.tpProxy.Controls.Add(this.eAddress);
            this.tpProxy.Controls.Add(this.label9);
            this.tpProxy.Controls.Add(this.label10);
            this.tpProxy.Controls.Add(this.label11);
            this.tpProxy.Controls.Add(this.label12);
            resources.ApplyResources(this.tpProxy, "tpProxy");
            this.tpProxy.Name = "tpProxy";
            this.tpProxy.UseVisualStyleBackColor = true;
            //
            // bTestProxy
            //
            this.bTestProxy.Image = global::ClueOptions.Properties.Resources.world_connect;
            resources.ApplyResources(this.bTestProxy, "bTestProxy");
            this.bTestProxy.Name = "bTestProxy";
            this.bTestProxy.UseVisualStyleBackColor = true;
            this.bTestProxy.Click += new System.EventHandler(this.bTestProxy_Click);
            //
            // cbRemember
            //
            resources.ApplyResources(this.cbRemember, "cbRemember");
            this.cbRemember.Checked = true;
            this.cbRemember.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbRemember.Name = "cbRemember";
            this.cbRemember.UseVisualStyleBackColor = true;
            //
            // eDomain
            //
            resources.ApplyResources(this.eDomain, "eDomain");
            this.eDomain.Name = "eDomain";
            //
            // ePsw
            //
            resources.ApplyResources(this.ePsw, "ePsw");
            this.ePsw.Name = "ePsw";
            //
            // eUser
            //
            resources.ApplyResources(this.eUser, "eUser");
            this.eUser.Name = "eUser";
            //
            // eAddress
            //
            resources.ApplyResources(this.eAddress, "eAddress");
            this.eAddress.Name = "eAddress";
            //
            // label9
            //
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            //
            // label10
            //
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            //
            // label11
            //
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            //
            // label12
            //
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            //
            // tpServer
            //
            this.tpServer.Controls.Add(this.cbHideIfClient);
            this.tpServer.Controls.Add(this.cbAlwaysUseThisServer);
            this.tpServer.Controls.Add(this.ePort);
            this.tpServer.Controls.Add(this.label7);
            this.tpServer.Controls.Add(this.label6);
            this.tpServer.Controls.Add(this.eServer);
            resources.ApplyResources(this.tpServer, "tpServer");
            this.tpServer.Name = "tpServer";
            this.tpServer.UseVisualStyleBackColor = true;
            //
            // cbHideIfClient
            //
            resources.ApplyResources(this.cbHideIfClient, "cbHideIfClient");
            this.cbHideIfClient.Name = "cbHideIfClient";
            this.cbHideIfClient.UseVisualStyleBackColor = true;
            //
            // cbAlwaysUseThisServer
            //
            resources.ApplyResources(this.cbAlwaysUseThisServer, "cbAlwaysUseThisServer");
            this.cbAlwaysUseThisServer.Name = "cbAlwaysUseThisServer";
            this.cbAlwaysUseThisServer.UseVisualStyleBackColor = true;
            //
            // ePort
            //
            resources.ApplyResources(this.ePort, "ePort");
            this.ePort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.ePort.Name = "ePort";
            this.ePort.Value = new decimal(new int[] {
            8001,
            0,
            0,
            0});
            //
            // label7
            //
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            //
            // label6
            //
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            //
            // eServer
            //
            resources.ApplyResources(this.eServer, "eServer");
            this.eServer.Name = "eServer";
            //
            // fOptions
            //
            this.AcceptButton = this.bOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.Name = "fOptions";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fOptions_KeyDown);
            this.panel1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tpGeneral.ResumeLayout(false);
            this.tpGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.eColumnWidth)).EndInit();
            this.tpFonts.ResumeLayout(false);
            this.tpFonts.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.tpColours.ResumeLayout(false);
            this.tpProxy.ResumeLayout(false);
            this.tpProxy.PerformLayout();
            this.tpServer.ResumeLayout(false);
            this.tpServer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ePort)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpGeneral;
        private System.Windows.Forms.TabPage tpFonts;
        private System.Windows.Forms.Button bReset;
        private System.Windows.Forms.Button bOk;
        private System.Windows.Forms.TabPage tpColours;
        private System.Windows.Forms.TabPage tpProxy;
        private System.Windows.Forms.TabPage tpServer;
        private System.Windows.Forms.ListBox lbFontSizes;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListBox lbFontStyles;
        private System.Windows.Forms.ListBox lbFonts;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private ColorPickerControl cWord;
        private ColorPickerControl cSelectedRow;
        private ColorPickerControl cAlternateRows;
        private ColorPickerControl cRows;
        private ColorPickerControl cG;
        private ColorPickerControl cE;
        private ColorPickerControl cL;
        private ColorPickerControl cU;
        private ColorPickerControl cD;
        private System.Windows.Forms.NumericUpDown eColumnWidth;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbLanguage;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox cbAlwaysOnTop;
        private System.Windows.Forms.CheckBox cbQuickCopy;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lFontExample;
        private System.Windows.Forms.NumericUpDown ePort;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox eServer;
        private System.Windows.Forms.CheckBox cbAlwaysUseThisServer;
        private System.Windows.Forms.CheckBox cbRemember;
        private System.Windows.Forms.TextBox eDomain;
        private System.Windows.Forms.TextBox ePsw;
        private System.Windows.Forms.TextBox eUser;
        private System.Windows.Forms.TextBox eAddress;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button bTestProxy;
        private System.Windows.Forms.Button bLicence;
        private System.Windows.Forms.CheckBox cbHideIfClient;
    }
}
