using System;
using System.Drawing;
using System.Windows.Forms;

namespace ClueLicenceServerConnector
{
	/// <summary>
	/// The "scanning" window, run by Go() on its own thread while the scan runs on the caller's.
	/// </summary>
	public class fWaitScan : Form
	{
		// Longest time the window stays up on its own.
		private const int MaxSecondsShown = 3;

		private Label lText;
		private Button bStop;
		private Timer tCheck;
		private DateTime g_Start;

		public fWaitScan()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Takes Waiting to Loading (the window is up), shows the window until the scanning side
		/// moves the state on, the user stops the scan or MaxSecondsShown pass, and then leaves a
		/// state other than Waiting or Loading, which ends the callers' wait loops.
		/// </summary>
		public void Go()
		{
			if (cStaticFN.bScanWaiting == cStaticFN.eScanWaiting.Waiting)
			{ cStaticFN.bScanWaiting = cStaticFN.eScanWaiting.Loading; }
			g_Start = DateTime.Now;
			try
			{
				if (cStaticFN.bScanWaiting == cStaticFN.eScanWaiting.Loading)
				{ Application.Run(this); }
			}
			finally
			{
				if (cStaticFN.bScanWaiting == cStaticFN.eScanWaiting.Waiting || cStaticFN.bScanWaiting == cStaticFN.eScanWaiting.Loading)
				{ cStaticFN.bScanWaiting = cStaticFN.eScanWaiting.NoWait; }
			}
		}

		private void tCheck_Tick(object sender, EventArgs e)
		{
			lText.Text = "Scanning the network for the licence server... " + cStaticFN.CurrentTextToAdd;
			if ((cStaticFN.bScanWaiting != cStaticFN.eScanWaiting.Waiting && cStaticFN.bScanWaiting != cStaticFN.eScanWaiting.Loading)
				|| (DateTime.Now - g_Start).TotalSeconds >= MaxSecondsShown)
			{
				tCheck.Stop();
				// Dispose, not Close: under Mono a modal dialog on the scanning thread disables
				// this window, and a disabled form ignores Close.
				Dispose();
			}
		}

		private void bStop_Click(object sender, EventArgs e)
		{
			// The scan threads skip their work once the state is Stopped.
			cStaticFN.bScanWaiting = cStaticFN.eScanWaiting.Stopped;
			Close();
		}

		private void InitializeComponent()
		{
			this.lText = new Label();
			this.bStop = new Button();
			this.tCheck = new Timer();
			this.SuspendLayout();
			this.lText.Location = new Point(12, 12);
			this.lText.Size = new Size(276, 40);
			this.lText.Text = "Scanning the network for the licence server...";
			this.bStop.Location = new Point(213, 58);
			this.bStop.Size = new Size(75, 23);
			this.bStop.Text = "Stop";
			this.bStop.Click += new EventHandler(this.bStop_Click);
			this.tCheck.Interval = 200;
			this.tCheck.Enabled = true;
			this.tCheck.Tick += new EventHandler(this.tCheck_Tick);
			this.ClientSize = new Size(300, 93);
			this.Controls.AddRange(new Control[] { this.lText, this.bStop });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Scanning";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
	}
}
