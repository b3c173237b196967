/*
 * Window shown while the main window reads its options and loads the dictionary. It holds a status
 * label and a logo, and is shown, closed and disposed by MainForm.Clue2_Load.
 */
using System.ComponentModel;
using System.Windows.Forms;

public sealed partial class SplashScreen : Form {
    private IContainer components;
    private Label statusLabel;
    private PictureBox logoPictureBox;

    public SplashScreen() {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
