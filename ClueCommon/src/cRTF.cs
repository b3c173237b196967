/*
 * Appends text to a RichTextBoxEX in a chosen colour and font. It remembers the last pair used so
 * later text can either repeat it or go back to the colour and font taken from the program options
 * at construction.
 */
using System;

namespace Clue
{
    public class cRTF
    {
        /// <summary>
        /// These hold the last colour and font passed to AddText; they start equal to the
        /// originals.
        /// </summary>
        private System.Drawing.Color _LastActualColor;
        /// <summary>
        /// The default colour and font are fixed at construction and never change afterwards.
        /// </summary>
        private System.Drawing.Color _originalcolor;                       
        private System.Drawing.Font _LastActualFont;
        private System.Drawing.Font _originalFont;                       
   
             
        public cRTF(GB.ProgramOptions o)
        {
            _originalFont = o.Fonts;
            _LastActualFont = o.Fonts;
            _originalcolor = o.ProgramColors.D;
            _LastActualColor = o.ProgramColors.D;                                    
              
        }

        public void AddTextDefaultOptions(ref RichTextBoxEX rtb, string s, bool NewLine)
        {
            AddText(ref  rtb, s, _originalcolor, _originalFont, NewLine);
        }


        public void AddTextLastOptions(ref RichTextBoxEX rtb, string s, bool NewLine)
        {
            AddText(ref  rtb, s, _LastActualColor, _LastActualFont, NewLine);
        }

        public void AddText(ref RichTextBoxEX rtb, string s, System.Drawing.Color color, System.Drawing.Font font, bool NewLine)
        {

            // Every call, including the default-options one, replaces the remembered pair, so
            // AddTextLastOptions repeats whatever was written most recently.
            _LastActualColor = color;
            _LastActualFont = font;

            // Selection formatting must be set before AppendText so the appended text takes it,
            // at the end of the text, so that no earlier text the user selected takes it.
            rtb.Select(rtb.TextLength, 0);
            rtb.SelectionFont = font;
            rtb.SelectionColor = color;

            rtb.AppendText(s);

            if (NewLine)
            { rtb.AppendText(Environment.NewLine); }
        }
        
 
    }
}
