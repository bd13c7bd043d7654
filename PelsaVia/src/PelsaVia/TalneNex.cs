/*
 * A Windows Forms control that paints each of its items as an optional left image, then text, then
 * an optional right image. While an item is under the mouse, it gets a filled background and uses
 * its hover images. Clicks are reported through this class's own ItemClick event, with the item
 * under the mouse as sender. Only TalneNexMenuItem items are painted.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace PelsaVia
{
    [ToolboxItem(true)]
    public class TalneNex : PelsaVia.Controls.TalneNex
    {
        public override PelsaVia.Controls.TalneNex.TalneNexItemCollection Items
        {
            get
            {
                return base.Items;
            }

        }


        public new event EventHandler ItemClick;

        /// <summary>
        /// Layout example with 8 px padding: if rectItem.X is 0, Right is 200 and both images are
        /// 16 wide, the text starts at 32 and is 200-32-32=136 wide. The right image is drawn at
        /// 176, which leaves an 8 px gap after the text.
        /// </summary>
        protected override void DrawItem(Graphics g, PelsaVia.Controls.TalneNexItem _item, Rectangle rectItem)
        {
            TalneNexMenuItem item = _item as TalneNexMenuItem;
            // Items of any other type are skipped, so they leave their rectangle unpainted.
            if (item == null)
                return;
            bool hover = item == this.MouseItem;
            if (hover)
                using (SolidBrush brush = new SolidBrush(item.MouseBackColor))
                    g.FillRectangle(brush, rectItem);
            // Each hover image falls back to its normal image when it is null.
            Image image = (hover && item.HoverImage != null) ? item.HoverImage : item.Image;
            Image right = (hover && item.RightHoverImage != null) ? item.RightHoverImage : item.RightImage;
            int left = rectItem.X + 8;
            if (image != null)
            {
                g.DrawImage(image, left, rectItem.Y + (rectItem.Height - image.Height) / 2, image.Width, image.Height);
                left += image.Width + 8;
            }
            if (right != null)
                g.DrawImage(right, rectItem.Right - right.Width - 8, rectItem.Y + (rectItem.Height - right.Height) / 2, right.Width, right.Height);
            Rectangle textRect = new Rectangle(left, rectItem.Y, rectItem.Right - left - (right != null ? right.Width + 16 : 8), rectItem.Height);
            // A null Font falls back to the control's Font, and an empty ForeColor falls back to
            // the control's ForeColor. Long text is cut to one line with an ellipsis.
            TextRenderer.DrawText(g, item.Text, item.Font ?? this.Font, textRect, item.ForeColor.IsEmpty ? this.ForeColor : item.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis);
        }

       
        protected override void OnClick(EventArgs e)
        {
            // ItemClick is raised before base.OnClick, and only when an item is under the mouse.
            if (this.MouseItem != null && this.ItemClick != null)
                this.ItemClick(this.MouseItem, e);
            base.OnClick(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        #region "组件设计器生成的代码" 

		private System.ComponentModel.IContainer components;
	
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			this.SuspendLayout();
			//
			//TalneNex
			//
			this.Size = new System.Drawing.Size(103, 150);
			this.ResumeLayout(false);
		}
        #endregion
        public TalneNex()
        {
          
            // WinForms throws if BackColor is set to Transparent before this style is enabled, so
            // the order matters.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;


        }

        #region IDisposable Support
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on explicit disposal, not from a
            // finalizer.
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }
        #endregion

    }
}
