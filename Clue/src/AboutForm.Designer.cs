using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class AboutForm {
    private void InitializeComponent() {
        components = new Container();
        logoPictureBox = new PictureBox();
        infoLabel = new Label();
        buttonPanel = new Panel();
        okButton = new Button();
        ((ISupportInitialize)logoPictureBox).BeginInit();
        buttonPanel.SuspendLayout();
        SuspendLayout();
        // 
        // logoPictureBox
        // 
        logoPictureBox.Image = ImageResources.BitmapResource01();
        logoPictureBox.Location = new Point(12, 12);
        logoPictureBox.Name = "logoPictureBox";
        logoPictureBox.Size = new Size(64, 64);
        logoPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
        logoPictureBox.TabIndex = 0;
        logoPictureBox.TabStop = false;
        // 
        // infoLabel
        // 
        infoLabel.Location = new Point(88, 12);
        infoLabel.Name = "infoLabel";
        infoLabel.Size = new Size(260, 110);
        infoLabel.TabIndex = 1;
        // 
        // buttonPanel
        // 
        buttonPanel.Controls.Add(okButton);
        buttonPanel.Dock = DockStyle.Bottom;
        buttonPanel.Name = "buttonPanel";
        buttonPanel.Size = new Size(360, 40);
        buttonPanel.TabIndex = 2;
        // 
        // okButton
        // 
        okButton.DialogResult = DialogResult.OK;
        okButton.Location = new Point(273, 8);
        okButton.Name = "okButton";
        okButton.Size = new Size(75, 23);
        okButton.TabIndex = 0;
        okButton.Text = "OK";
        // 
        // AboutForm
        // 
        AcceptButton = okButton;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(360, 170);
        Controls.Add(infoLabel);
        Controls.Add(logoPictureBox);
        Controls.Add(buttonPanel);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "AboutForm";
        StartPosition = FormStartPosition.CenterParent;
        Text = "About";
        Load += new EventHandler(AboutForm_Load);
        ((ISupportInitialize)logoPictureBox).EndInit();
        buttonPanel.ResumeLayout(false);
        ResumeLayout(false);
    }
}
