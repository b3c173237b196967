using System;
using System.ComponentModel;
using System.Windows.Forms;
using Translator;

public sealed partial class KeyEntryForm : BaseForm {
    private IContainer components;
    private MaskedTextBox keyTextBox;
    private Button okButton;
    private Label promptLabel;

    /// <summary>
    /// The layout comes from the designer part of this class.
    /// </summary>
    public KeyEntryForm() {
        InitializeComponent();
    }

    /// <summary>
    /// The code goes where the ActivationCode switch writes it, and the licensing flow reads it at
    /// the next start. An empty code writes nothing.
    /// </summary>
    private void OkButton_Click(object sender, EventArgs e) {
        if (keyTextBox.Text.Trim() != string.Empty) {
            cIO.StreamWriter_Write_And_Close(csSpecialF.ActivationCode_cer_File_ApplicationExecutablePath, false, keyTextBox.Text.Trim(), true);
            DialogResult = DialogResult.OK;
        }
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
