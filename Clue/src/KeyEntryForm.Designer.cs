using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class KeyEntryForm {
    private void InitializeComponent() {
        components = new Container();
        promptLabel = new Label();
        keyTextBox = new MaskedTextBox();
        okButton = new Button();
        SuspendLayout();
        // 
        // promptLabel
        // 
        promptLabel.AutoSize = true;
        promptLabel.Location = new Point(12, 15);
        promptLabel.Name = "promptLabel";
        promptLabel.TabIndex = 0;
        promptLabel.Text = "Activation code:";
        // 
        // keyTextBox
        // 
        keyTextBox.Location = new Point(12, 35);
        keyTextBox.Name = "keyTextBox";
        keyTextBox.Size = new Size(280, 20);
        keyTextBox.TabIndex = 1;
        // 
        // okButton
        // 
        okButton.Location = new Point(217, 66);
        okButton.Name = "okButton";
        okButton.Size = new Size(75, 23);
        okButton.TabIndex = 2;
        okButton.Text = "OK";
        okButton.Click += new EventHandler(OkButton_Click);
        // 
        // KeyEntryForm
        // 
        AcceptButton = okButton;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(304, 101);
        Controls.Add(okButton);
        Controls.Add(keyTextBox);
        Controls.Add(promptLabel);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "KeyEntryForm";
        StartPosition = FormStartPosition.CenterParent;
        Text = "Activation code";
        ResumeLayout(false);
        PerformLayout();
    }
}
