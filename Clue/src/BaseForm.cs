/*
 * Base window for the dialogs. It stays on top when the TopMost option is set, and Escape closes
 * it.
 */
using System.Windows.Forms;
using Clue;

//Это класс обертка для моего формы Form.

public class BaseForm : Form {
    public BaseForm() {
        bool bTopMost = false;
        try {
            // Any exception while reading the options leaves the window in normal z-order instead
            // of failing construction.
            bTopMost = GB.TheProgramOption.TopMost;
        } catch {
            bTopMost = false;
        }
        if (bTopMost) {
            TopMost = true;
        }
    }
    protected override bool ProcessDialogKey(Keys keys) {
        if (keys == Keys.Escape) {
            try {
                Close();
            } catch {
                Application.DoEvents();
            }
        }
        return base.ProcessDialogKey(keys);
    }
}
