/*
 * Colours dialog: nine colour pickers are loaded from the options' ProgramColors at Load and
 * written back when OK is pressed. Each picker is tied to one colour by its number, from the word
 * colour and the three row colours to the five sense colours D, U, L, E and G. Load and OK must
 * therefore keep the same order.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Clue;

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

    public OptionsForm() {
        InitializeComponent();
    }

    private void OptionsForm_Load(object sender, EventArgs e) {
        // Only OK writes the colours back, so closing the dialog any other way keeps the old
        // colours.
        GB.TextColors colors = GB.TheProgramOption.ProgramColors;
        colorPicker1.SetSwatchColor(colors.Word);
        colorPicker2.SetSwatchColor(colors.Row);
        colorPicker3.SetSwatchColor(colors.AlternateRow);
        colorPicker4.SetSwatchColor(colors.SelectedRow);
        colorPicker5.SetSwatchColor(colors.D);
        colorPicker6.SetSwatchColor(colors.U);
        colorPicker7.SetSwatchColor(colors.L);
        colorPicker8.SetSwatchColor(colors.E);
        colorPicker9.SetSwatchColor(colors.G);
    }

    /// <summary>
    /// The nine swatches replace the colours in the options, which are saved at once.
    /// </summary>
    private void OkButton_Click(object sender, EventArgs e) {
        GB.ProgramOptions options = GB.TheProgramOption;
        // Built fresh from the pickers. Assigning TheProgramOption below stores it, and MainForm
        // rereads the options after the dialog closes.
        GB.TextColors colors = new GB.TextColors();
        colors.Word = colorPicker1.GetSwatchColor();
        colors.Row = colorPicker2.GetSwatchColor();
        colors.AlternateRow = colorPicker3.GetSwatchColor();
        colors.SelectedRow = colorPicker4.GetSwatchColor();
        colors.D = colorPicker5.GetSwatchColor();
        colors.U = colorPicker6.GetSwatchColor();
        colors.L = colorPicker7.GetSwatchColor();
        colors.E = colorPicker8.GetSwatchColor();
        colors.G = colorPicker9.GetSwatchColor();
        options.ProgramColors = colors;
        GB.TheProgramOption = options;
        DialogResult = DialogResult.OK;
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
