/*
 * Shows a download progress window driven by shared static state in cUseful: Go() raises the
 * visibility flag, then loops, copying the text, maximum and current value onto the label,
 * progress bar and taskbar button and appending an estimated remaining time. Application.DoEvents
 * keeps the UI responsive, and the loop ends only when code elsewhere clears
 * cUseful.DownloadDict_Visible.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web.Services;
using System.IO.Compression;

using ClueUpdater;

namespace ClueUpdater {
    public class fDictDownload : Form {
        /// <summary>
        /// Set once at construction, so every estimate measures elapsed time from form creation
        /// rather than from the call to Go.
        /// </summary>
        private DateTime ProgressTime = DateTime.Now;
        private String ETTime = String.Empty;
        private Int32 ProgressTimeValue = 0;

        public fDictDownload() {
            InitializeComponent();
        }

        public void Go() {
            Boolean b_Win7ChangeState = false;

            this.Show();
            this.ShowInTaskbar = true;
            cUseful.DownloadDict_Visible = true;
            var taskbar = new Translator.Win7Taskbar();
            taskbar.SetProgressState(this.Handle, Translator.TBPF.INDETERMINATE); 
            // Go blocks here until the flag is cleared, so the caller regains control only after
            // the download is finished.
            while (cUseful.DownloadDict_Visible) {
                this.lDescription.Text = cUseful.DownloadDict_Text+ ETTime;  
                pbTotal.Maximum = cUseful.DownloadDict_ProgressMAX;
                pbTotal.Value = cUseful.DownloadDict_ProgressActual;

                if (cUseful.DownloadDict_ProgressActual > 0) {
                    // The taskbar switches from indeterminate to normal once, on the first nonzero
                    // progress value, and stays normal.
                    if (!b_Win7ChangeState) {
                        b_Win7ChangeState = true;
                        taskbar.SetProgressState(this.Handle, Translator.TBPF.NORMAL);
                    }

                    taskbar.SetProgressValue(this.Handle, (uint)pbTotal.Value, (uint)pbTotal.Maximum);
                }

                // The estimate is recomputed only when the progress value changes, so ETTime keeps
                // its last text in between.
                if (this.ProgressTimeValue != cUseful.DownloadDict_ProgressActual)
                {
                    this.ProgressTimeValue = cUseful.DownloadDict_ProgressActual;

                    CalcTime();
                }

                Application.DoEvents();
                if (!this.ShowInTaskbar) {
                    this.ShowInTaskbar = true;
                }
             }
            taskbar.SetProgressState(this.Handle, Translator.TBPF.NOPROGRESS);
        }

        private void CalcTime()
        {
            if (pbTotal.Value > 0)
            {
                var ProgressSeconds = (DateTime.Now - this.ProgressTime).TotalSeconds;
                // Elapsed time is floored at one second.
                if (ProgressSeconds < 1) ProgressSeconds = 1;

                // Example: maximum 100, value 25, 50 s elapsed gives (100+1-25)*50/25 = 152 s,
                // shown as " 0 h. 2 m. 32 s.".
                var Remaining = TimeSpan.FromSeconds((pbTotal.Maximum + 1 - pbTotal.Value) * ProgressSeconds / pbTotal.Value);
                
                this.ETTime = " " + Remaining.Hours + " h. " + Remaining.Minutes + " m. " + Remaining.Seconds + " s.";
            }
        }

        #region Нет возможности закрыть форму, пока не закончится загрузка / Unable to close the form while the loading is not over
        private void fClueUpdaterProgressBar_FormClosing(object sender, FormClosingEventArgs e) {
            // Every close request is cancelled.
            e.Cancel = true;
        }
        #endregion Нет возможности закрыть форму, пока не закончится загрузка / Unable to close the form while the loading is not over

        #region Designer generated code

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fDictDownload));
            this.piIcon = new System.Windows.Forms.PictureBox();
            this.lDescription = new System.Windows.Forms.Label();
            this.pbTotal = new System.Windows.Forms.ProgressBar();
            this.pbTask = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.piIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // piIcon
            // 
            this.piIcon.Image = global::ClueUpdater.Properties.Resources.Download;
            this.piIcon.Location = new System.Drawing.Point(12, 12);
            this.piIcon.Name = "piIcon";
            this.piIcon.Size = new System.Drawing.Size(48, 48);
            this.piIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.piIcon.TabIndex = 0;
            this.piIcon.TabStop = false;
            // 
            // lDescription
            // 
            this.lDescription.AutoSize = true;
            this.lDescription.Location = new System.Drawing.Point(66, 12);
            this.lDescription.Name = "lDescription";
            this.lDescription.Size = new System.Drawing.Size(64, 13);
            this.lDescription.TabIndex = 1;
            this.lDescription.Text = "Загружаю / Downloading...";
            // 
            // pbTotal
            // 
            this.pbTotal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbTotal.Location = new System.Drawing.Point(69, 47);
            this.pbTotal.Name = "pbTotal";
            this.pbTotal.Size = new System.Drawing.Size(240, 13);
            this.pbTotal.TabIndex = 2;
            // 
            // pbTask
            // 
            this.pbTask.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbTask.Location = new System.Drawing.Point(69, 30);
            this.pbTask.Name = "pbTask";
            this.pbTask.Size = new System.Drawing.Size(240, 13);
            this.pbTask.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pbTask.TabIndex = 3;
            // 
            // fClueUpdaterProgressBar
            // 
            this.ClientSize = new System.Drawing.Size(321, 71);
            this.Controls.Add(this.pbTask);
            this.Controls.Add(this.pbTotal);
            this.Controls.Add(this.lDescription);
            this.Controls.Add(this.piIcon);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "fClueUpdaterProgressBar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.Text = "Загружаю / Downloading";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.fClueUpdaterProgressBar_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.piIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private IContainer components;

        private PictureBox piIcon;
        private Label lDescription;
        private ProgressBar pbTotal;
        private ProgressBar pbTask;
    }

}
