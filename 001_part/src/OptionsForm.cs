using System.ComponentModel;
using System.Windows.Forms;

public sealed partial class OptionsForm : BaseForm {
    private IContainer components;
    private ColorPickerControl colorPicker1;
    private ColorPickerControl colorPicker2;
    private ColorPickerControl colorPicker3;
    private ColorPickerControl colorPicker4;
    private ColorPickerControl colorPicker5;
    private Button okButton;
    private ColorPickerControl colorPicker6;
    private ColorPickerControl colorPicker7;
    private ColorPickerControl colorPicker8;
    private ColorPickerControl colorPicker9;
    private GroupBox colorsGroupBox;

    /// <summary>
    /// The nine colour pickers and the OK button are created by the designer part of this class.
    /// </summary>
    public OptionsForm() {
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
