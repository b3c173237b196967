/*
 * Draws every drop-down item itself. An item of type cListBoxItemArray shows its description with
 * its version and a count or offline note added, and it is dimmed when offline or when its count
 * is below 1. Any other item, or a failed draw, falls back to plain text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Clue
{

    public class ComboBoxEx : ComboBox
	{
		public ComboBoxEx()
		{
	
			// Fixed owner drawing is what makes the control call OnDrawItem for each item.
			this.DrawMode = DrawMode.OwnerDrawFixed;
		}

		protected override void OnDrawItem(DrawItemEventArgs ea)
		{

			ea.DrawBackground();
			ea.DrawFocusRectangle();
		
		cListBoxItemArray item ;
			Rectangle rectangle=ea.Bounds;
			try
			{
				// For the edit area Index is -1, so Items[-1] throws, and an item of another type
				// fails the cast; both cases land in the catch below.
				item=(cListBoxItemArray) this.Items[ea.Index];
		

			string suffix=string.Empty;
			string text=item.Description;
			
			if (item.version!=string.Empty)
			{
				suffix=suffix +" - " + item.version;

			}



			if (item.UseCountInDescription)
			{
				if (item.IsOffLine)
				{
				suffix=suffix +" (" + Translator.Translate.GetTrans("Solo OffLine")+')';
				}
				else
				if (!item.IsFloating)
				{
				    suffix=suffix +" (" + item.Count.ToString()+')';
				}

			}

			text=text+suffix;

				bool changecolor=false;

			Color foreColor=ea.ForeColor;
			
			if (item.IsOffLine)
			{
				changecolor=true;
			}
			
				if (item.Count<1)
				{
					changecolor=true;
				}

			if (item.UseCountInDescription)
			{
				if (changecolor) 
				{
					// Lowers alpha by 100, so opaque text (A=255) is drawn at 155. Dimming applies
					// only when the item uses its count.
					foreColor=Color.FromArgb(foreColor.A-100,foreColor.R,foreColor.G,foreColor.B);
				
				}
			}
			using (SolidBrush brush = new SolidBrush(foreColor))
			ea.Graphics.DrawString(text, ea.Font, brush, rectangle.Left, rectangle.Top);
			
				
			}
			catch
			{
				
				// Index -1 is the edit portion, so the combo's current Text is drawn instead of an
				// item.
				if(ea.Index!=-1)
				{
				using (SolidBrush brush = new SolidBrush(ea.ForeColor))
				ea.Graphics.DrawString(this.Items[ea.Index].ToString(), ea.Font, brush, rectangle.Left, rectangle.Top);
				}
				else
				{
				using (SolidBrush brush = new SolidBrush(ea.ForeColor))
				ea.Graphics.DrawString(this.Text, ea.Font, brush, rectangle.Left, rectangle.Top);
				}
			}
			
	
			base.OnDrawItem(ea);

		}
	}
}
