using System.ComponentModel;
using System.Windows.Forms;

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
    /// Designer components are released only on an explicit Dispose, never from the finalizer path.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
