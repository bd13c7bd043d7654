using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelsaVia.Controls
{
	/// <summary>
	/// A button that paints NormalImage, MoveImage while the mouse is over it, or DownImage while it
	/// is pressed, over its face, with its Text centred on top. Disabled, the text is greyed.
	/// </summary>
	public class MetroButton : Button
	{
		private bool mouseOver;

		private bool mouseDown;

		[Category("Skin")]
		public Image NormalImage { get; set; }

		[Category("Skin")]
		public Image MoveImage { get; set; }

		[Category("Skin")]
		public Image DownImage { get; set; }

		public MetroButton()
		{
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}

		protected override void OnMouseEnter(System.EventArgs e)
		{
			this.mouseOver = true;
			this.Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(System.EventArgs e)
		{
			this.mouseOver = false;
			this.Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.mouseDown = e.Button == MouseButtons.Left;
			this.Invalidate();
			base.OnMouseDown(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.mouseDown = false;
			this.Invalidate();
			base.OnMouseUp(e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Image face = this.mouseDown ? this.DownImage : (this.mouseOver ? this.MoveImage : this.NormalImage);
			if (face != null)
			{
				e.Graphics.DrawImage(face, this.ClientRectangle);
			}
			Color textColor = this.Enabled ? this.ForeColor : SystemColors.GrayText;
			TextRenderer.DrawText(e.Graphics, this.Text, this.Font, this.ClientRectangle, textColor,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
		}
	}
}
