using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class OptionsForm {
    private void InitializeComponent() {
        components = new Container();
        colorsGroupBox = new GroupBox();
        colorPicker1 = new ColorPickerControl();
        colorPicker2 = new ColorPickerControl();
        colorPicker3 = new ColorPickerControl();
        colorPicker4 = new ColorPickerControl();
        colorPicker5 = new ColorPickerControl();
        colorPicker6 = new ColorPickerControl();
        colorPicker7 = new ColorPickerControl();
        colorPicker8 = new ColorPickerControl();
        colorPicker9 = new ColorPickerControl();
        okButton = new Button();
        colorsGroupBox.SuspendLayout();
        SuspendLayout();
        // 
        // colorsGroupBox
        // 
        colorsGroupBox.Controls.AddRange(new Control[] { colorPicker1, colorPicker2, colorPicker3, colorPicker4, colorPicker5, colorPicker6, colorPicker7, colorPicker8, colorPicker9 });
        colorsGroupBox.Location = new Point(12, 12);
        colorsGroupBox.Name = "colorsGroupBox";
        colorsGroupBox.Size = new Size(260, 280);
        colorsGroupBox.TabIndex = 0;
        colorsGroupBox.TabStop = false;
        colorsGroupBox.Text = "Colours";
        // 
        // colorPicker1 ... colorPicker9
        // 
        colorPicker1.Name = "colorPicker1";
        colorPicker1.TextLabel = "Word";
        colorPicker2.Name = "colorPicker2";
        colorPicker2.TextLabel = "Row";
        colorPicker3.Name = "colorPicker3";
        colorPicker3.TextLabel = "Alternate row";
        colorPicker4.Name = "colorPicker4";
        colorPicker4.TextLabel = "Selected row";
        colorPicker5.Name = "colorPicker5";
        colorPicker5.TextLabel = "Sense {D}";
        colorPicker6.Name = "colorPicker6";
        colorPicker6.TextLabel = "Sense {U}";
        colorPicker7.Name = "colorPicker7";
        colorPicker7.TextLabel = "Sense {L}";
        colorPicker8.Name = "colorPicker8";
        colorPicker8.TextLabel = "Sense {E}";
        colorPicker9.Name = "colorPicker9";
        colorPicker9.TextLabel = "Sense {G}";
        for (int i = 0; i < colorsGroupBox.Controls.Count; i++) {
            colorsGroupBox.Controls[i].Location = new Point(12, 22 + i * 28);
            colorsGroupBox.Controls[i].Size = new Size(236, 22);
            colorsGroupBox.Controls[i].TabIndex = i;
        }
        // 
        // okButton
        // 
        okButton.Location = new Point(197, 304);
        okButton.Name = "okButton";
        okButton.Size = new Size(75, 23);
        okButton.TabIndex = 1;
        okButton.Text = "OK";
        okButton.Click += new EventHandler(OkButton_Click);
        // 
        // OptionsForm
        // 
        AcceptButton = okButton;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(284, 339);
        Controls.Add(okButton);
        Controls.Add(colorsGroupBox);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "OptionsForm";
        StartPosition = FormStartPosition.CenterScreen;
        Text = "Options";
        Load += new EventHandler(OptionsForm_Load);
        colorsGroupBox.ResumeLayout(false);
        ResumeLayout(false);
    }
}
