using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Translator
{
    public static class csMessageBoxx
    {
        /// <summary>The suite's programs, each an executable of that name beside this one.</summary>
        public enum ApplicationToRestart { Clue, ClueOptions };

        /// <summary>The main window of the running program, if any.</summary>
        public static Form FormClue;

        static int iShowed = 0;
        /// <summary>True while a message is up.</summary>
        public static bool AMsgIsShowed
        {
            get { return iShowed > 0; }
        }

        static DialogResult Show_(string Text, string Caption, MessageBoxButtons Buttons, MessageBoxIcon Icon, bool TopMost)
        {
            Interlocked.Increment(ref iShowed);
            try
            {
                if (string.IsNullOrEmpty(Caption)) Caption = csConstInf.strFullProductName;
                if (TopMost)
                    return MessageBox.Show(Text, Caption, Buttons, Icon, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                return MessageBox.Show(Text, Caption, Buttons, Icon);
            }
            finally
            {
                Interlocked.Decrement(ref iShowed);
            }
        }
        public static DialogResult Show(string Text)
        {
            return Show_(Text, null, MessageBoxButtons.OK, MessageBoxIcon.Information, false);
        }
        /// <summary>A Debug message is shown only when VerboseMode2 is on.</summary>
        public static DialogResult Show(bool Debug, string Text)
        {
            return Show(Text, Debug, null);
        }
        public static DialogResult Show(string Text, bool Debug, string Caption)
        {
            if (Debug && !csOtherStuff.VerboseMode2) return DialogResult.None;
            return Show_(Text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information, false);
        }
        public static DialogResult Show(string Text, MessageBoxIcon Icon)
        {
            return Show_(Text, null, MessageBoxButtons.OK, Icon, false);
        }
        public static DialogResult Show(string Text, MessageBoxButtons Buttons, MessageBoxIcon Icon)
        {
            return Show_(Text, null, Buttons, Icon, false);
        }
        public static DialogResult Show(string Text, string Caption, MessageBoxButtons Buttons, MessageBoxIcon Icon)
        {
            return Show_(Text, Caption, Buttons, Icon, false);
        }
        /// <summary>With Log, the message is also written to the error log in the documents.</summary>
        public static DialogResult Show(string Text, string Caption, MessageBoxButtons Buttons, MessageBoxIcon Icon, bool TopMost, bool Log)
        {
            if (Log) csOtherStuff.WriteDocuments(Caption + ": " + Text);
            return Show_(Text, Caption, Buttons, Icon, TopMost);
        }
        public static DialogResult Show(string Text, string Caption, MessageBoxButtons Buttons, MessageBoxIcon Icon, bool TopMost, bool Log, bool Debug)
        {
            if (Debug && !csOtherStuff.VerboseMode2) return DialogResult.None;
            return Show(Text, Caption, Buttons, Icon, TopMost, Log);
        }
        /// <summary>With Log, the message is written to the error log, headed by Tag.</summary>
        public static DialogResult Show(string Text, string Caption, MessageBoxButtons Buttons, MessageBoxIcon Icon, bool TopMost, string Tag, bool Log)
        {
            return Show(string.IsNullOrEmpty(Tag) || !Log ? Text : "[" + Tag + "] " + Text, Caption, Buttons, Icon, TopMost, Log);
        }
        /// <summary>A message that closes itself after Seconds.</summary>
        public static DialogResult Show(int Seconds, string Text)
        {
            using (Form f = new Form())
            using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer())
            {
                Label l = new Label();
                Button b = new Button();
                f.Text = csConstInf.strFullProductName;
                f.FormBorderStyle = FormBorderStyle.FixedDialog;
                f.StartPosition = FormStartPosition.CenterScreen;
                f.MinimizeBox = f.MaximizeBox = false;
                f.ShowInTaskbar = false;
                f.TopMost = true;
                f.ClientSize = new Size(360, 110);
                l.SetBounds(12, 12, 336, 56);
                l.Text = Text;
                b.SetBounds(273, 76, 75, 23);
                b.Text = "OK";
                b.DialogResult = DialogResult.OK;
                f.Controls.Add(l);
                f.Controls.Add(b);
                f.AcceptButton = b;
                t.Interval = Math.Max(1, Seconds) * 1000;
                t.Tick += delegate { t.Stop(); f.DialogResult = DialogResult.OK; };
                t.Start();
                Interlocked.Increment(ref iShowed);
                try
                {
                    return f.ShowDialog();
                }
                finally
                {
                    Interlocked.Decrement(ref iShowed);
                }
            }
        }

        /// <summary>Ends this process.</summary>
        public static void KillApplication()
        {
            Environment.Exit(0);
        }
        /// <summary>
        /// Asks each other running process of that name (".exe" optional) to close its window,
        /// and waits a little for it to end.
        /// </summary>
        public static void FindProcessByName(string Name)
        {
            foreach (Process p in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Name)))
            {
                try
                {
                    if (p.Id != Process.GetCurrentProcess().Id && p.CloseMainWindow())
                        p.WaitForExit(3000);
                }
                catch { }
            }
        }
        /// <summary>
        /// Kills every process with one of the names (".exe" optional); this process, if named,
        /// is ended last.
        /// </summary>
        public static void KillThisByName(params string[] Names)
        {
            bool Me = false;
            int MyId = Process.GetCurrentProcess().Id;
            foreach (string n in Names)
            {
                foreach (Process p in Process.GetProcessesByName(Path.GetFileNameWithoutExtension(n)))
                {
                    try
                    {
                        if (p.Id == MyId) Me = true;
                        else p.Kill();
                    }
                    catch { }
                }
            }
            if (Me) KillApplication();
        }
        /// <summary>
        /// Starts the program's executable from this one's folder, then this process ends.
        /// </summary>
        public static void RestartApplication(ApplicationToRestart App)
        {
            Process.Start(Path.Combine(csSpecialF.Application_ExecutableDirectory, App.ToString() + ".exe"));
            KillApplication();
        }
        /// <summary>Tells the user Message, then restarts.</summary>
        public static void RestartApplication(ApplicationToRestart App, string Message)
        {
            Show(Message, MessageBoxIcon.Information);
            RestartApplication(App);
        }
    }
}
