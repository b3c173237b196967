/*
 * Borderless lookup window that shows a word's entry in a read-only RichTextBoxEX. On load it
 * sizes itself to the wrapped text: it widens by 200 until the text fits the screen or the screen
 * width is reached, then centres itself. Escape or losing focus after loading closes it. Previous
 * and next buttons ask the text box to move to the neighbouring word, with a bounded number of
 * retries.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Translator;


namespace Clue
{
    public class fWordLookup : Form
    {
        private bool _LoadCompleted;
        private string _SearchedWord = string.Empty;
        private string _FindedWord = string.Empty;
        private string _DictionaryName = string.Empty;


        public fWordLookup(string DictionaryName, string SearchedWord_, string FindedWord_, bool UseLeftVoc)
        {
            // TopMost is set before InitializeComponent, following the program option.
            if (GB.TheProgramOption.TopMost) { TopMost = true; }

            this.InitializeComponent();
            _SearchedWord = SearchedWord_;
            _FindedWord = FindedWord_;
            _DictionaryName = DictionaryName;

            // The text box needs the dictionary and the left-vocabulary flag for its own lookups.
            richTextBox1.DictionaryName_ = DictionaryName;
            richTextBox1.prevUseLeftVocabolary = UseLeftVoc;



        }



        // Funzioni gestite da questa form
        private void fWordLookup_KeyDown(object sender, KeyEventArgs e)
        {

            // Abilitando keypreview prima inceveva queste chiamate
            if (e.KeyCode == Keys.Escape)
            {
                // KeyPreview is on, so Escape reaches the form even when the text box has focus.
                this.Close();
            }
        }

        private void cWordLookup_Load(object sender, EventArgs e)
        {


            // _LoadCompleted becomes true only after sizing, so focus changes during load do not
            // close the form.
            this.RepositionForm();

           
            _LoadCompleted = true;

        }



        /// <summary>
        /// Height is the sum of wrapped rows times the tallest measured line, plus 106 pixels. If
        /// that is taller than the working area, the form is widened by 200 and measured again, or
        /// it fills the working area less 20 once wider would not fit.
        /// </summary>
        private void RepositionForm()
        {
            // Resize to the correct size
            System.Windows.Forms.Application.DoEvents();
            System.Drawing.Graphics g=null;
            double wrappedRowCount;
            float nlines;
            float lineHeight = 0;
            int myheight = 0;
            SizeF tSizeF;
            tSizeF=default (SizeF);
            bool usedefault = false;

          
                try 
                {
               g  = this.CreateGraphics();

                }
                catch
                {

                    // Without a Graphics object the text height falls back to five font heights.
                    myheight = 5 * richTextBox1.Font.Height;

                    usedefault = true;
                }

                if (!usedefault)
                {
                    wrappedRowCount = 0;
                    // Calculate the number of lines
                    nlines = richTextBox1.Lines.Length;

                    // With no lines the form keeps its designer size and position.
                    if (nlines < 1)
                    {
                        g.Dispose();
                        return;
                    }

                       

                    for (int count = 0; count < nlines; count++)
                    {
                        // Se il testo è inserito manualmente anche una riga vuota ha l'altezza del testo
                        // Invece se il testo è carico non si comporta allo stesso modo
                        if (richTextBox1.Lines[count]!=string.Empty)
                        {
                        tSizeF = g.MeasureString(richTextBox1.Lines[count], richTextBox1.Font);
                         lineHeight = Math.Max(lineHeight, tSizeF.Height);



                            // determine the number of lines for this "line"
                        float numberoflines = (tSizeF.Width / richTextBox1.Width);

                            wrappedRowCount += Math.Ceiling(numberoflines);
                        }
                    }

                    // For example 3 rows at a tallest line of 15 px gives 45, so the form height
                    // becomes 151.
                    myheight = Convert.ToInt32(wrappedRowCount * lineHeight);
                }

                    int newformheight = myheight + 80 + 26;
                    Screen s;
                    try
                    {
                        // The screen is the one holding the main Clue form, or the primary screen
                        // if that lookup throws.
                        s = Screen.FromControl(Translator.csMessageBoxx.FormClue);


                    }
                    catch
                    {
                        s = Screen.PrimaryScreen;
                   
                    }
                    if (newformheight > s.WorkingArea.Height)
                  {
                        // provo con una larghezza di 200 in piu.
                        if (this.Width + 200 > s.WorkingArea.Width)
                        {
                            this.Width = s.WorkingArea.Width-20;
                            this.Height = s.WorkingArea.Height - 20;
                            
                        }
                        else
                        {

                            this.Width = this.Width + 200;
                            if (g != null) g.Dispose();
                            // The recursive call measures again at the new width and does its own
                            // positioning, so this call returns at once.
                            RepositionForm();
                            return;

                        }


                    }
                    else {this.Height = newformheight;}



                    // Centres in the working area.
                    this.Top = s.WorkingArea.Top + (s.WorkingArea.Height - this.Height) / 2;
                    // Both offsets are taken within the working area, so the taskbar is excluded.
                    this.Left = s.WorkingArea.Left + (s.WorkingArea.Width - this.Width) / 2;


                
                    if (g != null)
                    {
                        g.Dispose();
                    }

        }



        private void btnPrevWord_Click(object Sender, EventArgs e)
        {
            int retriesLeft = 10;
            string tmpword = _FindedWord;

            // tmpword is passed by ref, so each retry starts from where the last call left it;
            // with retriesLeft at 10 the call runs at most 11 times.
            while (!richTextBox1.ShowLookupForMoveWord(ref tmpword, RichTextBoxEX.SearchDirection.Backward) && retriesLeft > 0) { retriesLeft--; }
        }

        private void btnNextWord_Click(object sender, System.EventArgs e)
        {
            int retriesLeft = 10;
            string tmpword = _FindedWord;
        // Unlike the backward move, the forward move also passes the dictionary name.
        while (!richTextBox1.ShowLookupForMoveWord(ref tmpword,RichTextBoxEX.SearchDirection.Forward,_DictionaryName ) && retriesLeft > 0) { retriesLeft--; }

        }

        // Se viene chiuso e riaperto queto form perde il focus
        private void cWordLookup_Deactivate(object sender, EventArgs e)
        {Leavingform();}

        private void cWordLookup_Leave(object sender, EventArgs e)
        {Leavingform(); }

        private void Leavingform()
        {
            // Closing is skipped before loading finishes and while a message box is open; the
            // tooltip is hidden first so it does not outlive the form.
            if (_LoadCompleted && !csMessageBoxx.AMsgIsShowed)
            {
                this.richTextBox1.toolTip1.Hide(this);
               this.Close();
            }
        }














        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        public RichTextBoxEX richTextBox1;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fWordLookup));
            this.richTextBox1 = new RichTextBoxEX();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.AutoWordSelection = true;
            this.richTextBox1.BackColor = System.Drawing.SystemColors.Window;
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this.richTextBox1, "richTextBox1");
            this.richTextBox1.EnableLookUp = true;
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.ReadOnly = true;
            // 
            // cWordLookup
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.richTextBox1);
            this.DoubleBuffered = true;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            this.Name = "cWordLookup";

            this.Deactivate += new EventHandler(cWordLookup_Deactivate);
            this.Load += new System.EventHandler(this.cWordLookup_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(fWordLookup_KeyDown);
            this.Leave += new System.EventHandler(this.cWordLookup_Leave);
            this.ResumeLayout(false);

        }

        #endregion





    }
}
