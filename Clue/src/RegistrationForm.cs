using System;
using System.ComponentModel;
using System.Windows.Forms;
using ClueTypeSelector;
using Translator;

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
    /// The key goes where the ActivationCode switch writes it; then the licence is reset, as the
    /// options dialog's licence button does, so the next start activates with the key.
    /// </summary>
    private void RegisterButton_Click(object sender, EventArgs e) {
        string key = keyTextBox.Text.Trim();
        if (key == string.Empty) {
            statusLabel.Text = "Enter the key.";
            return;
        }
        try {
            cIO.StreamWriter_Write_And_Close(csSpecialF.ActivationCode_cer_File_ApplicationExecutablePath, false, key, true);
        } catch (Exception ex) {
            statusLabel.Text = ex.Message;
            return;
        }
        statusLabel.Text = "The key is saved. Clue restarts to activate it.";
        Refresh();
        new cClueTypeSelector(true).LicenceSoftware();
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
