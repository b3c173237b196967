using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class SplashScreen {
    private void InitializeComponent() {
        components = new Container();
        logoPictureBox = new PictureBox();
        statusLabel = new Label();
        ((ISupportInitialize)logoPictureBox).BeginInit();
        SuspendLayout();
        // 
        // logoPictureBox
        // 
        logoPictureBox.Image = ImageResources.BitmapResource01();
        logoPictureBox.Location = new Point(118, 16);
        logoPictureBox.Name = "logoPictureBox";
        logoPictureBox.Size = new Size(64, 64);
        logoPictureBox.SizeMode = PictureBoxSizeMode.Zoom;
        logoPictureBox.TabStop = false;
        // 
        // statusLabel
        // 
        statusLabel.Location = new Point(12, 92);
        statusLabel.Name = "statusLabel";
        statusLabel.Size = new Size(276, 20);
        statusLabel.Text = "Loading the dictionaries...";
        statusLabel.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // SplashScreen
        // 
        BackColor = Color.White;
        ClientSize = new Size(300, 124);
        Controls.Add(statusLabel);
        Controls.Add(logoPictureBox);
        FormBorderStyle = FormBorderStyle.None;
        Name = "SplashScreen";
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterScreen;
        ((ISupportInitialize)logoPictureBox).EndInit();
        ResumeLayout(false);
    }
}
