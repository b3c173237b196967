/*
 * g_Shown holds the non-null dictionaries in the order the check list shows them, so a checked
 * index leads straight back to its cList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ClueLicenceClasses;

namespace ClueLicenceServerConnector
{
	/// <summary>
	/// Lets the user tick the dictionaries to take among TheList; null entries are not offered.
	/// </summary>
	public class fDictionaryList : Form
	{
		private CheckedListBox lbDicts;
		private Button bOK;
		private Button bCancel;
		private List<cList> g_Shown = new List<cList>();

		public fDictionaryList()
		{
			InitializeComponent();
		}

		public cList[] TheList
		{
			set
			{
				// Both lists are cleared together so their indices stay aligned.
				g_Shown.Clear();
				lbDicts.Items.Clear();
				if (value != null)
				{
					foreach (cList c in value)
					{
						if (c != null)
						{
							g_Shown.Add(c);
							lbDicts.Items.Add(c.DictName);
						}
					}
				}
			}
		}
		public int TheList_DictCount
		{
			get { return g_Shown.Count; }
		}
		public cList[] TheSelectedList
		{
			get
			{
				List<cList> l = new List<cList>();
				// CheckedIndices come in list order, so the result keeps TheList's order.
				foreach (int i in lbDicts.CheckedIndices)
				{ l.Add(g_Shown[i]); }
				return l.ToArray();
			}
		}

		private void InitializeComponent()
		{
			this.lbDicts = new CheckedListBox();
			this.bOK = new Button();
			this.bCancel = new Button();
			this.SuspendLayout();
			this.lbDicts.CheckOnClick = true;
			this.lbDicts.Location = new Point(12, 12);
			this.lbDicts.Size = new Size(276, 184);
			this.bOK.Location = new Point(132, 206);
			this.bOK.Size = new Size(75, 23);
			this.bOK.Text = "OK";
			this.bOK.DialogResult = DialogResult.OK;
			this.bCancel.Location = new Point(213, 206);
			this.bCancel.Size = new Size(75, 23);
			this.bCancel.Text = "Cancel";
			this.bCancel.DialogResult = DialogResult.Cancel;
			this.AcceptButton = this.bOK;
			this.CancelButton = this.bCancel;
			this.ClientSize = new Size(300, 241);
			this.Controls.AddRange(new Control[] { this.lbDicts, this.bOK, this.bCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Dictionaries";
			this.ResumeLayout(false);
		}
	}
}
