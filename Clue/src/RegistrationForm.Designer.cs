using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class RegistrationForm {
    private void InitializeComponent() {
        components = new Container();
        pictureBox1 = new PictureBox();
        pictureBox2 = new PictureBox();
        pictureBox3 = new PictureBox();
        titleLabel = new Label();
        nameLabel = new Label();
        nameTextBox = new TextBox();
        keyLabel = new Label();
        keyTextBox = new TextBox();
        registerButton = new Button();
        statusLabel = new Label();
        ((ISupportInitialize)pictureBox1).BeginInit();
        ((ISupportInitialize)pictureBox2).BeginInit();
        ((ISupportInitialize)pictureBox3).BeginInit();
        SuspendLayout();
        // 
        // pictureBox1
        // 
        pictureBox1.Image = ImageResources.BitmapResource01();
        pictureBox1.Location = new Point(12, 12);
        pictureBox1.Name = "pictureBox1";
        pictureBox1.Size = new Size(32, 32);
        pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
        pictureBox1.TabStop = false;
        // 
        // pictureBox2
        // 
        pictureBox2.Location = new Point(12, 52);
        pictureBox2.Name = "pictureBox2";
        pictureBox2.Size = new Size(16, 16);
        pictureBox2.TabStop = false;
        // 
        // pictureBox3
        // 
        pictureBox3.Location = new Point(12, 92);
        pictureBox3.Name = "pictureBox3";
        pictureBox3.Size = new Size(16, 16);
        pictureBox3.TabStop = false;
        // 
        // titleLabel
        // 
        titleLabel.AutoSize = true;
        titleLabel.Font = new Font(Font, FontStyle.Bold);
        titleLabel.Location = new Point(52, 20);
        titleLabel.Name = "titleLabel";
        titleLabel.TabIndex = 0;
        titleLabel.Text = "Register Clue";
        // 
        // nameLabel
        // 
        nameLabel.AutoSize = true;
        nameLabel.Location = new Point(36, 53);
        nameLabel.Name = "nameLabel";
        nameLabel.TabIndex = 1;
        nameLabel.Text = "Name:";
        // 
        // nameTextBox
        // 
        nameTextBox.Location = new Point(100, 50);
        nameTextBox.Name = "nameTextBox";
        nameTextBox.Size = new Size(220, 20);
        nameTextBox.TabIndex = 2;
        // 
        // keyLabel
        // 
        keyLabel.AutoSize = true;
        keyLabel.Location = new Point(36, 93);
        keyLabel.Name = "keyLabel";
        keyLabel.TabIndex = 3;
        keyLabel.Text = "Key:";
        // 
        // keyTextBox
        // 
        keyTextBox.Location = new Point(100, 90);
        keyTextBox.Name = "keyTextBox";
        keyTextBox.Size = new Size(220, 20);
        keyTextBox.TabIndex = 4;
        // 
        // registerButton
        // 
        registerButton.Location = new Point(245, 124);
        registerButton.Name = "registerButton";
        registerButton.Size = new Size(75, 23);
        registerButton.TabIndex = 5;
        registerButton.Text = "Register";
        registerButton.Click += new EventHandler(RegisterButton_Click);
        // 
        // statusLabel
        // 
        statusLabel.Location = new Point(12, 156);
        statusLabel.Name = "statusLabel";
        statusLabel.Size = new Size(308, 32);
        statusLabel.TabIndex = 6;
        // 
        // RegistrationForm
        // 
        AcceptButton = registerButton;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(332, 197);
        Controls.AddRange(new Control[] { statusLabel, registerButton, keyTextBox, keyLabel, nameTextBox, nameLabel, titleLabel, pictureBox3, pictureBox2, pictureBox1 });
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "RegistrationForm";
        StartPosition = FormStartPosition.CenterParent;
        Text = "Register";
        ((ISupportInitialize)pictureBox1).EndInit();
        ((ISupportInitialize)pictureBox2).EndInit();
        ((ISupportInitialize)pictureBox3).EndInit();
        ResumeLayout(false);
        PerformLayout();
    }
}
