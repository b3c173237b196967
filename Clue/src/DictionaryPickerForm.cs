/*
 * Lists the dictionaries found in the dictionary folder and lets the user either pick one to load
 * or, when the list has check boxes, mark which ones are active. Load fills the list through
 * LoadDictionaryItems, which builds and caches items filtered by the purchased list and the saved
 * activation states. In pick mode, a click or Tab calls DictionaryLoader.ValidateVocabulary and
 * closes the form. In check-box mode, closing asks whether to save the check states into the
 * options' DeactivatedDictionary array, which the next fills read back.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Clue;
using Translator;

public sealed class DictionaryPickerForm : BaseForm {
    /// <summary>
    /// Item name (the dictionary file name) to select when the list fills; an empty string or an
    /// unknown name selects nothing.
    /// </summary>
    private string initialSelection;
    /// <summary>
    /// Built once per form by LoadDictionaryItems and reused by later fills. Null means no
    /// dictionary passed the filters.
    /// </summary>
    private ListViewItem[] cachedItems;
    private IContainer components;
    /// <summary>
    /// Public so the caller can set CheckBoxes before showing the form, which switches it from pick
    /// mode to activation mode.
    /// </summary>
    public ListView DictionaryList;
    private CheckBox selectAllCheckBox;

    public DictionaryPickerForm(string selection) {
        initialSelection = selection;
        InitializeComponent();
    }

    private void DictionaryPickerForm_Load(object sender, EventArgs e) {
        FillList();
        // The select-all box applies only in activation mode.
        if (!DictionaryList.CheckBoxes) {
            selectAllCheckBox.Visible = false;
        }
    }

    private void FillList() {
        DictionaryList.Items.Clear();
        AddDictionaryItems();
        int index = -1;
        try {
            // Find matches item names, not the shown text. When nothing matches, indexing [0]
            // throws, which leaves index at -1.
            index = DictionaryList.Items.Find(initialSelection, true)[0].Index;
        } catch {
            index = -1;
        }
        if (index > -1) {
            DictionaryList.Items[index].Selected = true;
        }
        // Saved states override the check marks set when the items were created, and items missing
        // from the saved states keep their earlier mark. With no saved states, every item is
        // checked.
        if (DictionaryList.CheckBoxes) {
            GB.ProgramOptions options = GB.TheProgramOption;
            for (int i = 0; i < DictionaryList.Items.Count; i++) {
                if (options.DeactivatedDictionary != null) {
                    for (int j = 0; j < options.DeactivatedDictionary.Length; j++) {
                        if (DictionaryList.Items[i].Name.Equals(options.DeactivatedDictionary[j].Name, StringComparison.OrdinalIgnoreCase)) {
                            DictionaryList.Items[i].Checked = options.DeactivatedDictionary[j].Active;
                        }
                    }
                } else {
                    DictionaryList.Items[i].Checked = true;
                }
            }
        }
        try {
            // 20 pixels per item plus 50, with 480 as the minimum; for example, 30 items give 650
            // and 10 items give 480.
            Height = Math.Max(480, DictionaryList.Items.Count * 20 + 50);
        } catch {
            Application.DoEvents();
        }
        // Centers the form in the primary screen's working area.
        Top = (Screen.PrimaryScreen.WorkingArea.Height - Height) / 2;
        Left = (Screen.PrimaryScreen.WorkingArea.Width - Width) / 2;
    }

    private ListViewItem CreateItem(string name, string text, bool isChecked) {
        ListViewItem item = new ListViewItem(text);
        item.Name = name;
        item.Checked = isChecked;
        return item;
    }

    /// <summary>
    /// With no usable dictionary, a message is shown (for non-portable starts it includes the
    /// dictionary folder) and the current process is killed.
    /// </summary>
    private void AddDictionaryItems() {
        LoadDictionaryItems();
        if (cachedItems == null) {
            string message = string.Empty;
            if (GB.TheProgramOption.AppTypeOfStart == GB.eTypeOfStart.Portable) {
                message = Translate.GetTrans(Thread.CurrentThread.CurrentUICulture.Parent.Name, StringLookup.Get(38973526));
            } else {
                message = Translate.GetTrans(Thread.CurrentThread.CurrentUICulture.Parent.Name, StringLookup.Get(38973851));
                message = message + StringLookup.Get(38977032) + GB.TheProgramOption.DictFileFolder;
            }
            csMessageBoxx.Show(StringLookup.Get(38973893) + message, StringLookup.Get(38977356), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            Process.GetCurrentProcess().Kill();
            return;
        }
        // Duplicates are removed before the items are added to the list.
        DictionaryList.Items.AddRange(csOtherStuff.RemoveDuplicates(cachedItems));
    }

    private void LoadDictionaryItems() {
        if (cachedItems == null) {
            int lastIndex = -1;
            string filePath = string.Empty;
            string dictionaryName = string.Empty;
            // One entry per file. items is sized for all of them, and lastIndex counts the entries
            // actually kept.
            string[] files = GB.GiveMeDictionaryIntersectedByDatAndIndex(GB.TheProgramOption.DictFileFolder);
            if (files != null && files.Length > 0) {
                ListViewItem[] items = new ListViewItem[files.Length];
                bool filterByPurchased = false;
                GB.ProgramOptions options = GB.TheProgramOption;
                ClueDictionary dictionary = new ClueDictionary();
                string culture = Thread.CurrentThread.CurrentUICulture.Parent.Name;
                if (GB.TheProgramOption.BuyedDicts != null && GB.TheProgramOption.BuyedDicts.Length > 0) {
                    filterByPurchased = true;
                    // A non-empty purchased list turns filtering on: only files whose name appears
                    // in it, ignoring case, are listed.
                    Array.Sort(GB.TheProgramOption.BuyedDicts);
                }
                for (int i = 0; i < files.Length; i++) {
                    bool added = false;
                    filePath = files[i];
                    if (filePath != null && filePath != string.Empty) {
                        bool allowed = true;
                        dictionaryName = Path.GetFileNameWithoutExtension(filePath);
                        if (filterByPurchased) {
                            allowed = Array.FindIndex(GB.TheProgramOption.BuyedDicts, purchased => string.Equals(purchased, dictionaryName, StringComparison.OrdinalIgnoreCase)) > -1;
                        }
                        if (allowed) {
                            // filePath now holds the file name, which becomes the item key, while
                            // dictionaryName is overwritten with the description that is shown.
                            filePath = dictionaryName;
                            dictionary.DictNameToDescription(culture, dictionaryName, ref dictionaryName);
                            // Without saved states every item is added unchecked. With saved
                            // states, a listed name takes its saved Active flag in activation
                            // mode, while in pick mode an inactive name is left out. A name not in
                            // the states is added checked.
                            if (options.DeactivatedDictionary == null) {
                                items[++lastIndex] = CreateItem(filePath, dictionaryName, false);
                                added = true;
                            } else {
                                int stateIndex = Array.FindIndex(options.DeactivatedDictionary, state => string.Equals(state.Name, filePath, StringComparison.OrdinalIgnoreCase));
                                if (stateIndex > -1) {
                                    added = true;
                                    if (DictionaryList.CheckBoxes) {
                                        items[++lastIndex] = CreateItem(filePath, dictionaryName, options.DeactivatedDictionary[stateIndex].Active);
                                    } else if (options.DeactivatedDictionary[stateIndex].Active) {
                                        items[++lastIndex] = CreateItem(filePath, dictionaryName, false);
                                    }
                                }
                            }
                            if (!added) {
                                items[++lastIndex] = CreateItem(filePath, dictionaryName, true);
                            }
                        }
                    }
                }
                // The filled part is copied into an array of exact size. If nothing was kept, the
                // cache stays null, which AddDictionaryItems treats as no dictionaries.
                if (lastIndex > -1) {
                    cachedItems = new ListViewItem[lastIndex + 1];
                    Array.Copy(items, cachedItems, lastIndex + 1);
                }
            }
        }
    }

    /// <summary>
    /// Tab is not handled as a dialog key, so it does not move focus and reaches the KeyPress
    /// handler instead.
    /// </summary>
    protected override bool ProcessDialogKey(Keys keys) {
        if (keys == Keys.Tab) {
            return false;
        }
        return base.ProcessDialogKey(keys);
    }

    /// <summary>
    /// Tab steps the selection to the next item, wrapping to the first after the last item or when
    /// nothing is selected. In pick mode the newly selected dictionary is loaded at once and the
    /// form closes.
    /// </summary>
    private void DictionaryPickerForm_KeyPress(object sender, KeyPressEventArgs e) {
        if (e.KeyChar == '\t') {
            e.Handled = true;
            int index = -1;
            try {
                index = DictionaryList.SelectedIndices[0];
            } catch {
                index = -1;
            }
            index++;
            if (index > DictionaryList.Items.Count - 1) {
                index = 0;
            }
            DictionaryList.Items[index].Selected = true;
            string name = DictionaryList.Items[index].Name;
            if (!DictionaryList.CheckBoxes) {
                DictionaryLoader.ValidateVocabulary(name);
                Close();
            }
        }
    }

    /// <summary>
    /// In pick mode a click loads the selected dictionary and closes the form. In activation mode
    /// this handler does nothing.
    /// </summary>
    private void DictionaryList_Click(object sender, EventArgs e) {
        int index = -1;
        try {
            index = DictionaryList.SelectedIndices[0];
        } catch {
            index = -1;
        }
        if (index > -1) {
            string name = DictionaryList.Items[index].Name;
            if (!DictionaryList.CheckBoxes) {
                DictionaryLoader.ValidateVocabulary(name);
                Close();
            }
        }
    }

    /// <summary>
    /// Asks first. On Yes, the states of the listed items replace the whole saved array, so
    /// dictionaries not in the list lose their saved state.
    /// </summary>
    private void SaveDeactivatedDictionaries() {
        string question = StringLookup.Get(38973907);
        question = Translate.GetTrans(Thread.CurrentThread.CurrentUICulture.Parent.Name, question);
        if (csMessageBoxx.Show(StringLookup.Get(38973756) + question, StringLookup.Get(38977356), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
            GB.ProgramOptions options = GB.TheProgramOption;
            GB.DictionaryDisabled[] states = new GB.DictionaryDisabled[DictionaryList.Items.Count];
            for (int i = 0; i < DictionaryList.Items.Count; i++) {
                GB.DictionaryDisabled state = default(GB.DictionaryDisabled);
                state.Name = DictionaryList.Items[i].Name;
                state.Active = DictionaryList.Items[i].Checked;
                states[i] = state;
            }
            options.DeactivatedDictionary = states;
            GB.TheProgramOption = options;
        }
    }

    /// <summary>
    /// Every close in activation mode asks about saving, whatever closed the form.
    /// </summary>
    private void DictionaryPickerForm_FormClosing(object sender, FormClosingEventArgs e) {
        if (DictionaryList.CheckBoxes) {
            SaveDeactivatedDictionaries();
        }
    }

    /// <summary>
    /// Sets every item to the box's state, overriding individual choices.
    /// </summary>
    private void SelectAllCheckBox_CheckedChanged(object sender, EventArgs e) {
        bool isChecked = selectAllCheckBox.Checked;
        for (int i = 0; i < DictionaryList.Items.Count; i++) {
            DictionaryList.Items[i].Checked = isChecked;
        }
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Sets up a single-selection list view in list layout. KeyPreview lets the form's KeyPress see
    /// Tab before the list does.
    /// </summary>
    private void InitializeComponent() {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(DictionaryPickerForm));
        DictionaryList = new ListView();
        selectAllCheckBox = new CheckBox();
        SuspendLayout();
        // 
        // DictionaryList
        // 
        resources.ApplyResources(DictionaryList, StringLookup.Get(38973699));
        DictionaryList.MultiSelect = false;
        DictionaryList.Name = StringLookup.Get(38973699);
        DictionaryList.UseCompatibleStateImageBehavior = false;
        DictionaryList.View = View.List;
        DictionaryList.Click += new EventHandler(DictionaryList_Click);
        // 
        // selectAllCheckBox
        // 
        resources.ApplyResources(selectAllCheckBox, StringLookup.Get(38973715));
        selectAllCheckBox.Name = StringLookup.Get(38973715);
        selectAllCheckBox.UseVisualStyleBackColor = true;
        selectAllCheckBox.CheckedChanged += new EventHandler(SelectAllCheckBox_CheckedChanged);
        // 
        // DictionaryPickerForm
        // 
        resources.ApplyResources(this, StringLookup.Get(38977253));
        Controls.Add(selectAllCheckBox);
        Controls.Add(DictionaryList);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        KeyPreview = true;
        Name = StringLookup.Get(38973805);
        FormClosing += new FormClosingEventHandler(DictionaryPickerForm_FormClosing);
        Load += new EventHandler(DictionaryPickerForm_Load);
        KeyPress += new KeyPressEventHandler(DictionaryPickerForm_KeyPress);
        ResumeLayout(false);
        PerformLayout();
    }
}
