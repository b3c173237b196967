/*
 * Pairs a caption label that fills the control with a right-docked button whose background color
 * is the picked color. No separate color field exists, so SelectedColor and the get/set methods
 * all read and write the button's BackColor. Clicking opens a color dialog seeded with that color,
 * and only an OK result writes the choice back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A caption with a swatch button that opens a color dialog.
/// </summary>
public sealed class ColorPickerControl : UserControl
{
    private IContainer components;
    private Label label;
    private Button colorButton;

    public ColorPickerControl()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        label = new Label();
        colorButton = new Button();
        SuspendLayout();

        label.Dock = DockStyle.Fill;
        label.Location = new Point(0, 0);
        label.Name = StringLookup.GetString(38974238);
        label.Size = new Size(76, 20);
        label.TabIndex = 0;
        label.TextAlign = ContentAlignment.MiddleLeft;

        colorButton.Dock = DockStyle.Right;
        colorButton.Location = new Point(76, 0);
        colorButton.Name = StringLookup.GetString(38977157);
        colorButton.Size = new Size(20, 20);
        colorButton.TabIndex = 1;
        colorButton.Click += ColorButton_Click;

        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add(label);
        Controls.Add(colorButton);
        Name = StringLookup.GetString(38971671);
        Size = new Size(96, 20);
        ResumeLayout(false);
    }

    public string GetLabelText()
    {
        return label.Text;
    }

    [Localizable(true)]
    public string TextLabel
    {
        // Write-only; read the caption back through GetLabelText.
        set
        {
            label.Text = value;
        }
    }

    public Color GetSwatchColor()
    {
        return colorButton.BackColor;
    }

    public void SetSwatchColor(Color color)
    {
        colorButton.BackColor = color;
    }

    public Color SelectedColor
    {
        get { return GetSwatchColor(); }
        set { SetSwatchColor(value); }
    }

    private void ColorButton_Click(object sender, EventArgs e)
    {
        try
        {
            using (var dialog = new ColorDialog())
            {
                dialog.Color = GetSwatchColor();
                // Cancel or close leaves the swatch unchanged.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    SetSwatchColor(dialog.Color);
                }
            }
        }
        catch
        {
        }
    }
}
