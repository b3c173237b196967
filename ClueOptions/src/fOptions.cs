/*
 * Drives an options dialog: it reads the shared `Clue.GB.TheProgramOption` object into tabbed
 * controls, lets the user edit general, font, colour, server and proxy settings, and writes them
 * back when OK is pressed. Installed fonts are gathered on a worker thread, and a UI timer polls a
 * flag so that the font lists are filled and enabled on the UI thread only once `FontList` exists.
 * `LastStyles` links the style list to `FontStyle` values, and `GetFontFromCtrl` combines the
 * three font lists into one `Font`, both for the preview and for saving. The proxy region builds a
 * `cProxy` from the text boxes, tests it, and can fall back to default or Internet Explorer
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Threading;
using Translator;
using ClueUpdater;
using System.Net;

namespace ClueOptions
{
    public partial class fOptions : System.Windows.Forms.Form
    {

        /// <summary>
        /// Type-ahead buffer for the font list; `fOptions_KeyDown` adds letters to it and clears it
        /// after a pause of two seconds or more, or on any non-letter key.
        /// </summary>
        string KeyDowns = "";
        /// <summary>
        /// Placeholder until `Load_` stores the language index that was selected at start;
        /// `bOk_Click` compares against it to detect a language change.
        /// </summary>
        int StartingLanguage = -100;
        /// <summary>
        /// Default `DateTime` at start, so the first key press is always more than two seconds
        /// after it and begins a fresh buffer.
        /// </summary>
        DateTime LastKeyDownTime;
        /// <summary>
        /// Set by `DoTest_` when a fallback test passes, and copied into every later `cProxy` built
        /// by `cProxyFromControl`.
        /// </summary>
        bool UseDefault_;
        bool UseIE_;
        /// <summary>
        /// Proxy that `SaveProxy` compares the current controls against; saving happens only when
        /// the two differ.
        /// </summary>
        cProxy CurrentProxy;

        /// <summary>
        /// The font lists are disabled before the worker thread starts, so they cannot be used
        /// until `LoadFonts` fills and re-enables them.
        /// </summary>
        public fOptions()
        {
            InitializeComponent();
            
            EnabledFonts(false);
            InstalledFontCollection_Load();
            Load_();
        }
        /// <summary>
        /// Switches the three font lists together, because selecting in any one of them rebuilds
        /// the preview from all three.
        /// </summary>
        void EnabledFonts(bool enable_)
        {
            lbFonts.Enabled = enable_;
            lbFontSizes.Enabled = enable_;
            lbFontStyles.Enabled = enable_;
        }
        /// <summary>
        /// Decides which tabs and buttons to show, based on marker files placed next to the
        /// executable. A `Client` or `ClientMSI` file keeps the server tab. A `Shared` or
        /// `SharedMSI` file, or a client file, hides the licence button. The proxy tab is removed
        /// in every case.
        /// </summary>
        void SetNetworkClientUI()
        {
            bool LicenceNeeded = true;
            bool SharedToIgnore = false;
            bool ClientToIgnore = false;
            try
            {
                string path = Application.ExecutablePath;
                path = System.IO.Path.GetDirectoryName(path);
                string PathClient = System.IO.Path.Combine(path, "Client.obj");
                string PathClientMSI = System.IO.Path.Combine(path, "ClientMSI.obj");
                string PathShared = System.IO.Path.Combine(path, "Shared.obj");
                string PathSharedMSI = System.IO.Path.Combine(path, "SharedMSI.obj");
                
                // Either file of a pair sets the same flag, so finding both has the same effect as
                // finding one.
                if (System.IO.File.Exists(PathClient))
                { ClientToIgnore = true; }
                if (System.IO.File.Exists(PathClientMSI))
                { ClientToIgnore = true; }
                if (System.IO.File.Exists(PathShared))
                { SharedToIgnore = true; }
                if (System.IO.File.Exists(PathSharedMSI))
                { SharedToIgnore = true; }

            }
            catch { ClientToIgnore = false; }
            // The button is visible only when no marker file was found. Example: only `Client.obj`
            // present gives `LicenceNeeded` false, so the button is hidden.
            if (SharedToIgnore || ClientToIgnore)
            { LicenceNeeded = false; }

            bLicence.Visible = (SharedToIgnore ? false : LicenceNeeded);



            // Removing a page that is not in the collection has no effect; the try/catch only
            // guards against exceptions.
            if (!ClientToIgnore)
            {
                try { tabControl1.TabPages.Remove(tpServer); }
                catch { }
            }
            try { tabControl1.TabPages.Remove(tpProxy); }
            catch { }
        }
        /// <summary>
        /// The list is owner-drawn, so each row is painted with the `Info` at the same index in
        /// `FontList`, using that row's own font and colour. This relies on the list items and
        /// `FontList` staying in the same order.
        /// </summary>
        private void lbFonts_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Windows can ask to draw index -1 (for an empty list) or an index left over after the
            // items changed, and either would overrun `FontList`.
            if (e.Index == -1 || e.Index >= lbFonts.Items.Count)
            {
                return;
            }
            // Draw the background of the ListBox control for each item.
            e.DrawBackground();
            // Draw the focus rectangle around the selected item.
            if ((e.State & DrawItemState.Focus) != 0)
            {
                e.DrawFocusRectangle();
            }
            System.Drawing.SolidBrush s_ = null;
            try
            {
                s_ = new System.Drawing.SolidBrush(FontList[e.Index]._color);
                e.Graphics.DrawString(FontList[e.Index]._item, FontList[e.Index]._font,
                    s_, e.Bounds);
            }
            catch { }
            // The brush is disposed outside the try block, so it is released even if `DrawString`
            // threw and the catch swallowed the error.
            if (s_ != null) { s_.Dispose(); }
        }
        /// <summary>
        /// Builds a new `TextColors` from the nine colour pickers and assigns it to `o`;
        /// `LoadColours` does the reverse with the same pairs.
        /// </summary>
        private void SaveColours(ref Clue.GB.ProgramOptions o)
        {
            Clue.GB.TextColors tc = new Clue.GB.TextColors();

            tc.D = cD.SelectedColor;
            tc.U = cU.SelectedColor;
            tc.L = cL.SelectedColor;
            tc.E = cE.SelectedColor;
            tc.G = cG.SelectedColor;
            tc.Word = cWord.SelectedColor;
            tc.SelectedRow = cSelectedRow.SelectedColor;
            tc.AlternateRow = cAlternateRows.SelectedColor;
            tc.Row = cRows.SelectedColor;
            
            o.ProgramColors = tc;
        }
        void LoadColours(Clue.GB.ProgramOptions o)
        {
            cD.SelectedColor = o.ProgramColors.D;
            cU.SelectedColor = o.ProgramColors.U;
            cL.SelectedColor = o.ProgramColors.L;
            cE.SelectedColor = o.ProgramColors.E;
            cG.SelectedColor = o.ProgramColors.G;
            cWord.SelectedColor = o.ProgramColors.Word;
            cSelectedRow.SelectedColor = o.ProgramColors.SelectedRow;
            cAlternateRows.SelectedColor = o.ProgramColors.AlternateRow;
            cRows.SelectedColor = o.ProgramColors.Row;
        }
        /// <summary>
        /// Called once, from the timer tick, after the worker thread has set `FontList`. The list
        /// items are `Info` objects in the same order as `FontList`, which both the drawing and the
        /// type-ahead code index by.
        /// </summary>
        void LoadFonts()
        {
            if (FontList != null && FontList.Length > 0)
            {
                lbFonts.Items.Clear();
                lbFonts.Items.AddRange(FontList);
            }
            // The saved font is selected only after the items exist; selecting a family fires
            // `lbFonts_SelectedIndexChanged`, which rebuilds the style list.
            LoadFontFromOptions(Clue.GB.TheProgramOption);
            EnabledFonts(true);
        }
        /// <summary>
        /// Filled by the worker thread with one entry per installed family that has a Regular
        /// style.
        /// </summary>
        Info[] FontList;
        /// <summary>
        /// Same families as `FontList`, compacted in the same order.
        /// </summary>
        FontFamily[] FontFamilies;
        /// <summary>
        /// Maps a style-list row to its `FontStyle`, and is rebuilt by `LoadFontStyles` for each
        /// family.
        /// </summary>
        FontStyle[] LastStyles;
        /// <summary>
        /// Runs on the worker thread. It fills a full-size array by walking every family and keeps
        /// only those that offer Regular, nulling out the others. It then copies the first `LC + 1`
        /// entries into exact-size arrays. Example: with 5 families, two lacking Regular, `LC` ends
        /// at 2, so both result arrays hold 3 entries. If an exception stops the loop, the entries
        /// already made are still returned.
        /// </summary>
        Info[] GetFontsList()
        {
            int LC = -1;
            Info[] FontList_ = null;
            Info[] FontList2_ = null;
            FontFamily[] FontFamilies_ = null;

            try
            {
                InstalledFontCollection ifc = new InstalledFontCollection();
                if (ifc != null && ifc.Families != null && ifc.Families.Length > 0)
                {
                    FontFamilies_ = ifc.Families;
                    FontList2_ = new Info[FontFamilies_.Length];
                    int k;
                    for (k = 0; k < FontFamilies_.Length; k++)
                    {
                        // Families without Regular are skipped, so every entry in the result can
                        // be built with `new Font(family, size)`, which uses the Regular style.
                        if (FontFamilies_[k].IsStyleAvailable(FontStyle.Regular))
                        {
                            FontList2_[++LC] = new Info(FontFamilies_[k].Name, this.ForeColor,
                                 new Font(FontFamilies_[k], this.Font.Size)
                                );
                        }
                        else
                        { FontFamilies_[k] = null; }
                    }
                }
            }
            catch { }
            if (FontFamilies_ != null && FontFamilies_.Length > 0)
            {
                int LC2 = -1;
                // Sized from the count of kept families. Nulled-out slots are skipped, so the kept
                // families fill the new array exactly.
                FontFamilies = new FontFamily[LC + 1];
                for (int k = 0; k < FontFamilies_.Length; k++)
                {
                    if (FontFamilies_[k] != null)
                    { FontFamilies[++LC2] = FontFamilies_[k]; }
                }
            }
            // Returns null when no font collection could be read; `LoadFonts` then leaves the list
            // empty.
            if (FontList2_ != null && FontList2_.Length > 0)
            {
                FontList_ = new Info[LC + 1];
                Array.Copy(FontList2_, 0, FontList_, 0, LC + 1);
            }
            return FontList_;
        }
        /// <summary>
        /// Selects the saved family by a case-insensitive name match, then the saved style and size
        /// by matching their text against the list items.
        /// </summary>
        void LoadFontFromOptions(Clue.GB.ProgramOptions o)
        {
            try
            {
                if (FontList != null && FontList.Length > 0)
                {
                    int k;
                    for (k = 0; k < FontList.Length; k++)
                    {
                        // An exception here, such as `o.Fonts` being null, is swallowed, and the
                        // family list is left with no selection.
                        if (o.Fonts.Name.Equals(FontList[k]._item, StringComparison.OrdinalIgnoreCase))
                        { lbFonts.SelectedIndex = k; break; }
                    }
                }
            }
            catch { }
            // The style is matched through `ToString()`. A combined style such as Bold plus Italic
            // gives text that matches no row, and the check below then falls back to row 0.
            try { lbFontStyles.SelectedItem = o.Fonts.Style.ToString(); }
            catch { lbFontStyles.SelectedIndex = 0; }
            try { lbFontSizes.SelectedItem = Convert.ToString(o.Fonts.Size); }
            catch { lbFontSizes.SelectedIndex = 0; }

            // Whatever the matching did, these checks make sure a style row and a size row end up
            // selected.
            if (lbFontStyles.SelectedItem == null) { lbFontStyles.SelectedIndex = 0; }
            if (lbFontSizes.SelectedItem == null) { lbFontSizes.SelectedIndex = 0; }
        }
        /// <summary>
        /// Checks the five styles in a fixed order and builds two parallel arrays: the row text for
        /// the list and the `FontStyle` values for `LastStyles`. Example: a family offering
        /// Regular, Bold and Italic gives rows 0 to 2 and `LastStyles` {Regular, Bold, Italic}.
        /// </summary>
        void LoadFontStyles(FontFamily fontFamily)
        {
            int LC = -1;
            int LC2 = -1;
            string[] FontStylesText_ = null;
            string[] FontStylesText2_ = new string[5];
            int LastSelectedIndex_ = lbFontStyles.SelectedIndex;
            FontStyle[] FontStyles_ = new FontStyle[5];
            // Cleared first, so that if the checks throw, `GetFontFromCtrl` falls back to Regular
            // instead of using the previous family's styles.
            LastStyles = null;
            try
            {
                if (fontFamily.IsStyleAvailable(FontStyle.Regular))
                {
                    FontStylesText2_[++LC] = FontStyle.Regular.ToString();
                    FontStyles_[++LC2] = FontStyle.Regular;
                }
                if (fontFamily.IsStyleAvailable(FontStyle.Bold))
                {
                    FontStylesText2_[++LC] = FontStyle.Bold.ToString();
                    FontStyles_[++LC2] = FontStyle.Bold;
                }
                if (fontFamily.IsStyleAvailable(FontStyle.Italic))
                {
                    FontStylesText2_[++LC] = FontStyle.Italic.ToString();
                    FontStyles_[++LC2] = FontStyle.Italic;
                }
                if (fontFamily.IsStyleAvailable(FontStyle.Underline))
                {
                    FontStylesText2_[++LC] = FontStyle.Underline.ToString();
                    FontStyles_[++LC2] = FontStyle.Underline;
                }
                if (fontFamily.IsStyleAvailable(FontStyle.Strikeout))
                {
                    FontStylesText2_[++LC] = FontStyle.Strikeout.ToString();
                    FontStyles_[++LC2] = FontStyle.Strikeout;
                }
                // The five-slot buffers are cut down to the number of styles found. `LC` and `LC2`
                // advance together, so both arrays have the same length.
                FontStylesText_ = new string[LC + 1];
                Array.Copy(FontStylesText2_, 0, FontStylesText_, 0, LC + 1);
                LastStyles = new FontStyle[LC2 + 1];
                Array.Copy(FontStyles_, 0, LastStyles, 0, LC2 + 1);
            }
            catch { }
            // When no style was found, the old rows stay on screen, but `LastStyles` is empty, so
            // any selected row maps to Regular.
            if (FontStylesText_ != null && FontStylesText_.Length > 0)
            {
                lbFontStyles.Items.Clear();
                lbFontStyles.Items.AddRange(FontStylesText_);
                // Tries to keep the previous row selected when moving to another family; a family
                // with fewer rows gets its first one.
                lbFontStyles.SelectedIndex = LastSelectedIndex_ < lbFontStyles.Items.Count ? LastSelectedIndex_ : 0;
            }
        }
        /// <summary>
        /// Polls every 300 ms, on the UI thread, for the worker thread to finish gathering fonts.
        /// </summary>
        System.Windows.Forms.Timer timerCheckFonts = new System.Windows.Forms.Timer();
        /// <summary>
        /// Fills every control from the shared options, then applies the marker-file rules for
        /// tabs, then picks a starting tab from the command line.
        /// </summary>
        void Load_()
        {
            timerCheckFonts.Interval = 300;
            timerCheckFonts.Tick += new EventHandler(timerCheckFonts_Tick);
            timerCheckFonts.Enabled = true;

            // Set before the options are read.
            Clue.GB.TheProgramOption_Maintein_Request = true;
            Clue.GB.ProgramOptions o = Clue.GB.TheProgramOption;
            this.TopMost = o.TopMost;
            LoadColours(o);
            LoadLanguages();

            cbAlwaysUseThisServer.Checked = o.AlwaysUseThisNetworkServer;
            eServer.Text = o.WindowsServiceServerIP;
            // Both this value and `ColumnWordWidth` must lie within the designer ranges (ports 0
            // to 65535, widths 100 to 300); otherwise the `NumericUpDown.Value` setter throws out
            // of this method.
            ePort.Value = Translator.csOtherStuff.NetworkServerPort;

            eColumnWidth.Value = o.ColumnWordWidth;
            cbQuickCopy.Checked = o.QuickCopy;
            cbAlwaysOnTop.Checked = o.TopMost;
            cbHideIfClient.Checked = o.HideIfClient;
            // Runs after the server fields are filled, because it may remove the server tab
            // afterwards.
            SetNetworkClientUI();


            // Recorded after `LoadLanguages` has made its selection, so this is the index shown
            // when the dialog opens.
            StartingLanguage = cbLanguage.SelectedIndex;

            string[] cs = Environment.GetCommandLineArgs();
            if (cs != null && cs.Length > 0)
            {
                int TabIndexToSeleect = -1;
                // Element 0 of the arguments is the executable path, so `cs[2]` is the second
                // argument passed. A missing or non-numeric value throws and leaves -1, which
                // selects no tab and keeps the default.
                try { TabIndexToSeleect = Convert.ToInt32(cs[2]); }
                catch { TabIndexToSeleect = -1; }



                // Indexes 0 to 4 follow the order in which the designer adds the pages, not their
                // positions after pages are removed.
                if (TabIndexToSeleect == 0)
                { tabControl1.SelectedTab = tpGeneral; }
                if (TabIndexToSeleect == 1)
                { tabControl1.SelectedTab = tpFonts; }
                if (TabIndexToSeleect == 2)
                { tabControl1.SelectedTab = tpColours; }
                if (TabIndexToSeleect == 3)
                { tabControl1.SelectedTab = tpProxy; }
                if (TabIndexToSeleect == 4)
                { tabControl1.SelectedTab = tpServer; }
            }
        }
        /// <summary>
        /// Written by the worker thread only after `FontList` has been assigned; the timer reads it
        /// on the UI thread.
        /// </summary>
        bool InstalledFontCollection_Loaded;
        /// <summary>
        /// Disables the timer before loading the fonts, so the fonts are loaded only once.
        /// </summary>
        void timerCheckFonts_Tick(object sender, EventArgs e)
        {
            if (InstalledFontCollection_Loaded)
            {
                timerCheckFonts.Enabled = false;
                LoadFonts();
            }
        }
        private void lbFonts_SelectedIndexChanged(object sender, EventArgs e)
        {
            // With no family selected, the style list is built from the list box's own font
            // family.
            LoadFontStyles(lbFonts.SelectedIndex < 0 ? lbFonts.Font.FontFamily : ((Info)lbFonts.SelectedItem)._font.FontFamily);
            UpdateFontExample();
        }
        /// <summary>
        /// Fills the language combo and selects the entry whose `LanguageToRL` form matches the
        /// current culture, compared case-insensitively. If no entry matches, `LastSelectedIndex`
        /// stays -1 and no entry is selected.
        /// </summary>
        void LoadLanguages()
        {
            Translator.cCultureManager m = new Translator.cCultureManager();
            cDDItem[] ii = m.GetLanguageList_cDDItem();
            if (ii != null && ii.Length > 0)
            {
                int LastSelectedIndex = -1;
                bool Founded = false;

                string s = m.Culture;


                s = m.LanguageToRL(s);
                for (int k = 0; k < ii.Length; k++)
                {
                    if (m.LanguageToRL(ii[k].Value).Equals(s, StringComparison.OrdinalIgnoreCase))
                    { Founded = true; LastSelectedIndex = k; break; }
                }

                if (!Founded) { s = "en-us"; }

                cbLanguage.ValueMember = "Value";
                cbLanguage.DisplayMember = "Text";
                cbLanguage.Items.Clear();
                cbLanguage.Items.AddRange(ii);
                cbLanguage.SelectedIndex = LastSelectedIndex;
            }
        }
        /// <summary>
        /// Copies every control value into the shared options, saves colours and font, then applies
        /// the language.
        /// </summary>
        private void bOk_Click(object sender, EventArgs e)
        {
            try
            {
                

                string lang_ = "";
                Translator.cCultureManager m = new Translator.cCultureManager();
                Clue.GB.ProgramOptions o = Clue.GB.TheProgramOption;

                o.AlwaysUseThisNetworkServer = cbAlwaysUseThisServer.Checked;
                o.WindowsServiceServerIP = eServer.Text;
                
                o.ColumnWordWidth = Convert.ToInt32(eColumnWidth.Value);
                o.QuickCopy = cbQuickCopy.Checked;
                o.TopMost = cbAlwaysOnTop.Checked;
                o.HideIfClient = cbHideIfClient.Checked;
                SaveColours(ref o);
                o.Fonts = this.GetFontFromCtrl();
                // The options object is assigned back to `Clue.GB.TheProgramOption` before the
                // language step, so a language failure cannot lose the other settings.
                Clue.GB.TheProgramOption = o;
                if (cbLanguage.Items != null && cbLanguage.Items.Count > 0)
                {
                    try
                    {
                        // With no selection, the index -1 makes the `Items` lookup throw; the
                        // catch skips the language step while the dialog still closes.
                        lang_ = ((cDDItem)cbLanguage.Items[cbLanguage.SelectedIndex]).Value;
                        // When the index differs from the one at start, a marker string is placed
                        // on the clipboard.
                        if (StartingLanguage != cbLanguage.SelectedIndex)
                        {
                            Clipboard.SetText("Clue_NEEDTORESETFORLANGUAGE");
                        }
                        m.Culture = lang_;
                    }
                    catch { }
                }

                this.Visible = false;
                Close();
            }
            catch (Exception ex)
            { Translator.csMessageBoxx.Show(ex.Message, MessageBoxIcon.Error); }

        }
        /// <summary>
        /// Resets the options to the default user configuration, stores them, and then ends and
        /// restarts processes by name through `csMessageBoxx`. Any exception shows a message naming
        /// the options file path.
        /// </summary>
        private void bReset_Click(object sender, EventArgs e)
        {
            try
            {
                Clue.GB.ProgramOptions o = Clue.GB.TheProgramOption;
                o.ResetToDefaultUserConfig();
                Clue.GB.TheProgramOption = o;
                this.Visible = false;
                // The reset options are stored before any process is ended.
                Translator.csMessageBoxx.FindProcessByName("Clue.exe");
                Translator.csMessageBoxx.KillThisByName(new string[] { "Clue.exe" });
                Translator.csMessageBoxx.RestartApplication(csMessageBoxx.ApplicationToRestart.Clue);
                Translator.csMessageBoxx.KillThisByName(new string[] { "ClueOptions.exe" });
            }
            catch
            {
                string s_ = "Unable to delete file ";
                s_ = Translator.Translate.GetTrans(s_);
                Translator.csMessageBoxx.Show(s_ + Clue.GB.ApplicationOptionsFile(false), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void lbFontSizes_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateFontExample();
        }
        
        private void lbFontStyles_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateFontExample();
        }

        /// <summary>
        /// Combines the three font lists into one `Font`; it is used both for the preview and by
        /// `bOk_Click` when saving.
        /// </summary>
        Font GetFontFromCtrl()
        {
            FontFamily family = null;
            FontStyle NewFontStyle = FontStyle.Regular;
            // `Convert.ToInt32(null)` returns 0, so with no size selected the value is 0.
            float NewFontSize = Convert.ToInt32(lbFontSizes.SelectedItem);
            // Any size below 8 is replaced by the default font size. Example: 0 (no selection) or
            // 6 both become `DefaultClueFont.Size`.
            NewFontSize = (NewFontSize < 8 ? Translator.csOtherStuff.DefaultClueFont.Size : NewFontSize);
            try
            {

                // An index of -1 or past the end, or a null `LastStyles`, throws, and the catch
                // uses Regular.
                NewFontStyle = LastStyles[lbFontStyles.SelectedIndex];
            }
            catch { NewFontStyle = FontStyle.Regular; }

            // With no family selected the cast result is null, so reading `_font` throws and the
            // default family is used.
            try
            { family = ((Info)(lbFonts.SelectedItem))._font.FontFamily; }
            catch { family = Translator.csOtherStuff.DefaultClueFont.FontFamily; }

            return new Font(family, NewFontSize, NewFontStyle);
        }
        /// <summary>
        /// Called from each of the three list handlers, so the sample always shows the current
        /// family, style and size.
        /// </summary>
        void UpdateFontExample()
        {

            lFontExample.Font = GetFontFromCtrl();
            lFontExample.Text = lFontExample.Font.Name + Environment.NewLine + "Aa Bb Yy Zz 12345 67890";
        }
        
        #region Proxy
        private void bTestProxy_Click(object sender, EventArgs e)
        {
            DoTest();
        }
        bool DoTest()
        {
            return DoTest_(true);
        }
        /// <summary>
        /// Tests the proxy typed in. If that fails and no address was entered, it retries with
        /// default settings and then with Internet Explorer settings, keeping `UseDefault` set
        /// during the second retry. The success messages are shown whatever `WithMsg` is.
        /// </summary>
        bool DoTest_(bool WithMsg)
        {
            bool b = false;
            cProxy p = this.cProxyFromControl();
            b = TestThis(p, WithMsg);
            // Fallbacks are tried only when the address box is empty; a typed address that fails
            // returns false without retrying.
            if (!b && !p.IsSetted)//if not setted and fail test
            {
                p.UseDefault = true;
                b = TestThis(p, WithMsg);
                if (b)
                {
                    UseDefault_ = true;
                    Translator.csMessageBoxx.Show("Using the default Windows settings works correctly!");
                }
                else{
                    p.UseIE = true;
                    b = TestThis(p, WithMsg);
                    if (b)
                    {
                        UseIE_ = true;
                        Translator.csMessageBoxx.Show("Using Internet Explorer settings works correctly!");
                    }
                }
                
            }


            return b;
        }
        /// <summary>
        /// Converts `cp` to an `IWebProxy` and tests it. `Ex_` receives the failure from whichever
        /// step failed, and it is shown only when `WithMsg` is true.
        /// </summary>
        bool TestThis(cProxy cp, bool WithMsg)
        {
            bool b = false;
            Exception Ex_ = new Exception();
            // A null result means the conversion itself failed.
            IWebProxy ip = cProxyGetter.cProxyToWebProxy(cp, ref Ex_);

            if (ip == null)
            {
                if (WithMsg) { Translator.csMessageBoxx.Show(Ex_.Message, "Clue", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            }
            else
            {
                if (cProxyGetter.TestThis(ip, ref Ex_)) { b = true; }
                else
                {
                    if (WithMsg) { Translator.csMessageBoxx.Show(Ex_.Message, "Clue", MessageBoxButtons.OK, MessageBoxIcon.Error); }
                }
            }
            return b;
        }

        /// <summary>
        /// Builds a `cProxy` from the text boxes and the two fallback fields.
        /// </summary>
        cProxy cProxyFromControl()
        {
            cProxy cp = new cProxy();
            cp.Address = eAddress.Text;
            cp.Domain = eDomain.Text;
            cp.User = eUser.Text;
            cp.Psw = ePsw.Text;
            cp.Remember = cbRemember.Checked;
            cp.UseDefault = UseDefault_;
            cp.UseIE = UseIE_;
            // A proxy counts as set only when the address is non-empty; whitespace counts as set.
            cp.IsSetted = !(cp.Address.Equals(""));
            return cp;
        }
        /// <summary>
        /// Fills the proxy controls from `p`. An unset proxy that uses Internet Explorer settings
        /// only takes its credentials, read for a fixed URI.
        /// </summary>
        void ControlFrom_cProxy(cProxy p)
        {
            if (p.IsSetted)
            {
                eAddress.Text = p.Address;
                eDomain.Text = p.Domain;
                eUser.Text = p.User;
                ePsw.Text = p.Psw;
                cbRemember.Checked = p.Remember;
            }
            else
            {
                if (p.UseIE)
                {
                    try
                    {
                        System.Net.IWebProxy webProxy = cProxyGetter.IEProxy();
                        // Any failure here, such as no credentials being available, is caught and
                        // leaves the boxes as they were.
                        System.Net.NetworkCredential credentials = webProxy.Credentials.GetCredential(new Uri("http://updates.example/Dicts"), "");
                        eDomain.Text = credentials.Domain;
                        eUser.Text = credentials.UserName;
                        ePsw.Text = credentials.Password;
                        cbRemember.Checked = false;
                    }
                    catch { }
                }
            }
        }


        /// <summary>
        /// Saves only when the controls differ from `CurrentProxy`, so an unchanged proxy is not
        /// tested again.
        /// </summary>
        void SaveProxy()
        {
            cProxy cp = cProxyFromControl();
            if (!cp.AreEquals(CurrentProxy))
            { SaveProxy_p(); }
        }
        /// <summary>
        /// Tests the proxy with messages shown. On failure it asks whether to save anyway, and a
        /// Yes is recorded in `ForceContinue`.
        /// </summary>
        void SaveProxy_p()
        {
            bool force=false;//if not pass the test, force that it is sure
            bool b = DoTest();
            if (!b)
            {
                if (Translator.csMessageBoxx.Show(Translator.Translate.GetTrans("Do you want to save anyway?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                { b = true; force = true; }
            }
            if (b){
                cProxy p=cProxyFromControl();
                p.ForceContinue = force;
                // The proxy is applied for the current run; then it is written to the proxy file,
                // or the file is deleted when Remember is unchecked.
                cProxyGetter.CurrentProxy_Setted = true;
                cProxyGetter.CurrentProxy = cProxyGetter.cProxyToWebProxy(p);
                if (cbRemember.Checked) { cProxyGetter.SaveToFile(p); }
                else { cProxyGetter.DeleteFile(); }
            }
        }
        #endregion

        /// <summary>
        /// Starts the font scan on a separate thread; the timer started in `Load_` detects when it
        /// has finished.
        /// </summary>
        private void InstalledFontCollection_Load()
        {
            Thread t = new Thread(new ThreadStart(InstalledFontCollection_Load_t));
            t.Start();
        }
        /// <summary>
        /// Sets the flag even when `GetFontsList` throws, so the timer always stops. In that case
        /// `FontList` stays null and `LoadFonts` adds no items.
        /// </summary>
        private void InstalledFontCollection_Load_t()
        {
            try
            { FontList = GetFontsList(); }
            catch { }

            InstalledFontCollection_Loaded = true;
            
        }

        /// <summary>
        /// Puts a marker string on the clipboard (ignoring clipboard errors), then starts licensing
        /// through `cClueTypeSelector`.
        /// </summary>
        private void bLicence_Click(object sender, EventArgs e)
        {
            try
            {
                Clipboard.SetText("Clue_NEEDTOENDFORLICENCE");
            }
            catch { }
            ClueTypeSelector.cClueTypeSelector ct = new ClueTypeSelector.cClueTypeSelector(true);
            ct.LicenceSoftware();
        }

        /// <summary>
        /// Type-ahead search in the font list. `KeyPreview` lets the form see keys first, and it
        /// acts only while the Fonts tab is showing and the list has focus.
        /// </summary>
        private void fOptions_KeyDown(object sender, KeyEventArgs e)
        {
            if (tabControl1.SelectedTab == tpFonts && lbFonts.Focused)
            {
                if (FontList != null && FontList.Length > 0)
                {
                    // A gap of two seconds or more starts a new prefix.
                    if ((DateTime.Now - LastKeyDownTime).TotalSeconds >= 2)
                    { KeyDowns = ""; }
                    LastKeyDownTime = DateTime.Now;
                    // Letter keys give their upper-case code, so the prefix is matched ignoring case.
                    char c = (char)e.KeyValue;
                    if (char.IsLetter(c))
                    {
                        KeyDowns += (c);

                    }
                    else { KeyDowns = ""; }
                    if (KeyDowns.Length > 0)
                    {

                        try
                        {
                            // Example: pressing A then R within two seconds builds "AR", which
                            // selects the first font whose name starts with "ar". With no match,
                            // `FindIndex` returns -1, which clears the selection.
                            lbFonts.SelectedIndex = Array.FindIndex(FontList, (elem) => { return elem._item.StartsWith(KeyDowns, StringComparison.OrdinalIgnoreCase); });

                        }
                        catch { }
                    }

                }
            }

        }


    }
}
