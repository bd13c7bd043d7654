using System.Drawing;
using System.Windows.Forms;

namespace PelsaVia
{
	/// <summary>
	/// The base form of the library's windows. It has no system border: a window draws its own
	/// close and minimize buttons, and is moved by dragging its free area with the left button.
	/// </summary>
	public class Main : Form
	{
		/// <summary>
		/// Where the left button went down, in client coordinates, while a drag is under way.
		/// </summary>
		private Point? dragStart;

		public Main()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.StartPosition = FormStartPosition.CenterScreen;
		}

		/// <summary>
		/// The windows are laid out in pixels for the font their designers measured (6x12), and
		/// their code places more controls at those pixels; they are not scaled to another font.
		/// </summary>
		protected override bool ScaleChildren
		{
			get { return false; }
		}

		protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
		{
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left)
			{
				this.dragStart = e.Location;
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (this.dragStart.HasValue)
			{
				// The grabbed point stays under the pointer, so the form moves by the pointer's
				// offset from it.
				this.Location = new Point(this.Left + e.X - this.dragStart.Value.X, this.Top + e.Y - this.dragStart.Value.Y);
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this.dragStart = null;
		}
	}
}
