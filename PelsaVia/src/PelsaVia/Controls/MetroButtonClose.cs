using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelsaVia.Controls
{
	/// <summary>
	/// The close button at a window's top edge: a cross, on a red ground while the mouse is over
	/// it. A click raises Click; the window decides what closing means.
	/// </summary>
	public class MetroButtonClose : Control
	{
		private bool mouseOver;

		public MetroButtonClose()
		{
			this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			this.Size = new Size(30, 27);
			this.Cursor = Cursors.Hand;
		}

		/// <summary>
		/// The ground drawn under the mark while the mouse is over the button.
		/// </summary>
		protected virtual Color HoverColor
		{
			get { return Color.FromArgb(232, 17, 35); }
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			this.mouseOver = true;
			this.Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			this.mouseOver = false;
			this.Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (this.mouseOver)
			{
				using (SolidBrush brush = new SolidBrush(this.HoverColor))
				{
					e.Graphics.FillRectangle(brush, this.ClientRectangle);
				}
			}
			using (Pen pen = new Pen(this.mouseOver ? Color.White : Color.DimGray, 1.5f))
			{
				this.DrawMark(e.Graphics, pen, new Rectangle(this.Width / 2 - 5, this.Height / 2 - 5, 10, 10));
			}
		}

		/// <summary>
		/// Draws the button's mark inside box, a square in the middle of the button.
		/// </summary>
		protected virtual void DrawMark(Graphics g, Pen pen, Rectangle box)
		{
			g.DrawLine(pen, box.Left, box.Top, box.Right, box.Bottom);
			g.DrawLine(pen, box.Left, box.Bottom, box.Right, box.Top);
		}
	}

	/// <summary>
	/// The minimize button at a window's top edge: a bar, on a grey ground while the mouse is over
	/// it.
	/// </summary>
	public class MetroButtonMin : MetroButtonClose
	{
		protected override Color HoverColor
		{
			get { return Color.FromArgb(120, 120, 120); }
		}

		protected override void DrawMark(Graphics g, Pen pen, Rectangle box)
		{
			g.DrawLine(pen, box.Left, box.Bottom - 2, box.Right, box.Bottom - 2);
		}
	}
}
