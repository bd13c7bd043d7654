using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelsaVia.Controls
{
	/// <summary>
	/// A small loading mark: a ring of dots that turns while IsRun is true, and nothing while it is
	/// false. IsRun may be set from a worker thread; the turning is done by a timer on the thread
	/// that made the control.
	/// </summary>
	public class MyLoading : Control
	{
		private const int DotCount = 8;

		private volatile bool isRun;

		private int step;

		private readonly Timer timer = new Timer();

		public MyLoading()
		{
			this.SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
			this.timer.Interval = 100;
			this.timer.Tick += this.TimerTick;
			this.timer.Start();
		}

		public bool IsRun
		{
			get
			{
				return this.isRun;
			}
			set
			{
				this.isRun = value;
				this.Invalidate();
			}
		}

		private void TimerTick(object sender, EventArgs e)
		{
			if (this.isRun)
			{
				this.step = (this.step + 1) % DotCount;
				this.Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (!this.isRun)
			{
				return;
			}
			float radius = Math.Min(this.Width, this.Height) / 2f - 3f;
			PointF centre = new PointF(this.Width / 2f, this.Height / 2f);
			for (int i = 0; i < DotCount; i++)
			{
				// The dot at step is the darkest; the ones behind it fade.
				int age = (this.step - i + DotCount) % DotCount;
				double angle = i * 2 * Math.PI / DotCount;
				float x = centre.X + (float)(radius * Math.Cos(angle));
				float y = centre.Y + (float)(radius * Math.Sin(angle));
				using (SolidBrush brush = new SolidBrush(Color.FromArgb(255 - age * 28, 30, 144, 255)))
				{
					e.Graphics.FillEllipse(brush, x - 2.5f, y - 2.5f, 5f, 5f);
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.timer.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
