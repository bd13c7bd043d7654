/*
 * Turns the standard WinForms tooltip into an owner-drawn one that is shown even when its form is
 * inactive. The constructor sets both flags and hooks two handlers. The Popup handler changes the
 * font size only when the sender is a Control. The Draw handler paints a flat light gray box with
 * the text centered in black. The Metro style, theme and style manager are only stored; drawing
 * uses fixed colors and sizes.
 */
using PelsaVia.Metro.Interfaces;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace PelsaVia.Metro.Components
{
    [ToolboxBitmap(typeof(ToolTip))]
    public class MetroToolTip : ToolTip, IMetroComponent
    {
        #region 属性

        /// <summary>
        /// Only read and written through the Metro Appearance properties; OnDraw never consults
        /// them.
        /// </summary>
        private MetroColorStyle metroStyle;
        private MetroThemeStyle metroTheme;
        private MetroStyleManager metroStyleManager;

        [Category("Metro Appearance")]
        public MetroColorStyle Style
        {
            get { return metroStyle; }
            set { metroStyle = value; }
        }

        [Category("Metro Appearance")]
        [Description("主题颜色")]
        public MetroThemeStyle Theme
        {
            get { return metroTheme; }
            set { metroTheme = value; }
        }

        [Browsable(false)]
        public MetroStyleManager StyleManager
        {
            get { return metroStyleManager; }
            set { metroStyleManager = value; }
        }

        /// <summary>
        /// DefaultValue(true) matches the value the constructor assigns, so the designer does not
        /// serialize it.
        /// </summary>
        [Browsable(false), DefaultValue(true)]
        public new bool ShowAlways
        {
            get { return base.ShowAlways; }
            set { base.ShowAlways = value; }
        }

        /// <summary>
        /// The Draw event is raised only while this is true, so clearing it bypasses OnDraw and
        /// restores system drawing.
        /// </summary>
        [Browsable(false), DefaultValue(true)]
        public new bool OwnerDraw
        {
            get { return base.OwnerDraw; }
            set { base.OwnerDraw = value; }
        }

        [Browsable(false)]
        public new bool IsBalloon
        {
            get { return base.IsBalloon; }
            set { base.IsBalloon = value; }
        }

        [Browsable(false)]
        public new Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; }
        }

        [Browsable(false)]
        public new Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        [Browsable(false)]
        public new string ToolTipTitle
        {
            get { return base.ToolTipTitle; }
            set { base.ToolTipTitle = value; }
        }

        [Browsable(false)]
        public new ToolTipIcon ToolTipIcon
        {
            get { return base.ToolTipIcon; }
            set { base.ToolTipIcon = value; }
        }

        #endregion

        public MetroToolTip()
        {
            // Set before any tip is shown so every popup goes through OnDraw.
            OwnerDraw = true;
            ShowAlways = true;
            Popup += OnPopUp;
            Draw += OnDraw;
        }

        /// <summary>
        /// 为指定的控件关联指定的文本。
        /// </summary>
        /// <param name="control">要在其上显示工具提示的 System.Windows.Forms.Control。</param>
        /// <param name="caption">与指定控件关联 System.Windows.Forms.Control 的文本。如果 caption， 值为 null 或 System.String.Empty， 有关联的工具，将删除。</param>
        public new void SetToolTip(Control control, string caption)
        {
            base.SetToolTip(control, caption);
        }

        private void OnPopUp(object sender, PopupEventArgs e)
        {
            var control = sender as Control;
            // When the sender is not a Control the font is left unchanged.
            if (control == null)
                return;
            // Keeps only the font family and sets 10 points, so any bold or italic style is
            // dropped.
            control.Font = new Font(control.Font.Name,10F);
        }

        private void OnDraw(object sender, DrawToolTipEventArgs e)
        {
            var g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;

            // Starts at the origin and takes the size from e.Bounds, so the fill covers the whole
            // tooltip surface.
            var bottomBackRect = new Rectangle(0, 0, e.Bounds.Width, e.Bounds.Height);

            Color borderColor = Color.FromArgb(0xcc, 0xcc, 0xcc);
            var fontColor = Color.Black;

            // The whole area is filled with this gray; no separate outline is drawn.
            using (var back = new SolidBrush(borderColor))
                g.FillRectangle(back, bottomBackRect);

            // NoWrap with EllipsisWord keeps long text on one line and cuts it at a word with an
            // ellipsis; the using blocks dispose each GDI object after the call.
            using (var font = new Font(e.Font.Name, 9, FontStyle.Regular))
            using (var brush = new SolidBrush(fontColor))
            using (var format = new StringFormat
            {
                FormatFlags = StringFormatFlags.NoWrap,
                LineAlignment = StringAlignment.Center,
                Alignment = StringAlignment.Center,
                Trimming = StringTrimming.EllipsisWord
            })
                g.DrawString(e.ToolTipText, font, brush, bottomBackRect, format);
        }
    }
}
