/*
 * A fixed dialog asking for the licence server. Each button closes it with its own DialogResult,
 * Enter acts as OK and Escape as Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ClueLicenceServerConnector
{
	/// <summary>
	/// Asks for the licence server's name or IP: OK takes eIP, Retry scans again, Cancel gives up.
	/// </summary>
	public class fHost : Form
	{
		public TextBox eIP;
		private Label lHost;
		private Button bOK;
		private Button bRetry;
		private Button bCancel;

		public fHost()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lHost = new Label();
			this.eIP = new TextBox();
			this.bOK = new Button();
			this.bRetry = new Button();
			this.bCancel = new Button();
			this.SuspendLayout();
			this.lHost.AutoSize = true;
			this.lHost.Location = new Point(12, 12);
			this.lHost.Text = "Licence server (name or IP):";
			this.eIP.Location = new Point(12, 32);
			this.eIP.Size = new Size(276, 20);
			this.bOK.Location = new Point(51, 64);
			this.bOK.Size = new Size(75, 23);
			this.bOK.Text = "OK";
			this.bOK.DialogResult = DialogResult.OK;
			this.bRetry.Location = new Point(132, 64);
			this.bRetry.Size = new Size(75, 23);
			this.bRetry.Text = "Retry";
			this.bRetry.DialogResult = DialogResult.Retry;
			this.bCancel.Location = new Point(213, 64);
			this.bCancel.Size = new Size(75, 23);
			this.bCancel.Text = "Cancel";
			this.bCancel.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this.bOK;
			this.CancelButton = this.bCancel;
			this.ClientSize = new Size(300, 99);
			this.Controls.AddRange(new Control[] { this.lHost, this.eIP, this.bOK, this.bRetry, this.bCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Licence server";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
