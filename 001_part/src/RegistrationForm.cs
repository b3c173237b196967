using System.ComponentModel;
using System.Windows.Forms;

public sealed partial class RegistrationForm : BaseForm {
    private IContainer components;
    private Label titleLabel;
    private Button registerButton;
    private Label nameLabel;
    private Label keyLabel;
    private TextBox nameTextBox;
    private TextBox keyTextBox;
    private PictureBox pictureBox1;
    private PictureBox pictureBox2;
    private PictureBox pictureBox3;
    private Label statusLabel;

    /// <summary>
    /// The name and key fields and the status label are created by the designer part of this class.
    /// </summary>
    public RegistrationForm() {
        InitializeComponent();
    }

    /// <summary>
    /// Designer components are released only on an explicit Dispose, never from the finalizer path.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
