/*
 * A Windows Forms control that wraps a borderless inner text box and paints its own background, an
 * optional icon and a bottom underline around it. Most text properties and editing methods forward
 * straight to the inner box. The inner box's events are passed back through this control's base
 * On* methods, so subscribers see them as coming from the outer control. Style and Theme come from
 * an attached MetroStyleManager at run time, and from local fields otherwise. ApplyColors copies
 * theme colours onto both controls unless a custom-colour flag is set. OnResize holds all the
 * layout, and the font, icon, Multiline and WordWrap setters call it to reposition the inner box.
 */
using PelsaVia.Metro.Components;
using PelsaVia.Metro.Drawing;
using PelsaVia.Metro.Interfaces;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PelsaVia.Metro.Controls
{
	/// <summary>
	/// 自定义文本框
	/// </summary>
	[Designer(typeof(MetroTextBoxDesigns.MetroTextBoxDesigner))]
	public class MetroTextBox : System.Windows.Forms.Control, IMetroControl
	{
		/// <summary>
		/// 自定义背景事件
		/// </summary>
		[Category("Metro Appearance")]
		public event EventHandler<MetroPaintEventArgs> CustomPaintBackground;

		/// <summary>
		/// 自定义背景
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCustomPaintBackground(MetroPaintEventArgs e)
		{
			// The event is raised only while UserPaint is set; the constructor turns that style
			// on, so this guard only matters if it is later cleared.
			if (base.GetStyle(ControlStyles.UserPaint) && this.CustomPaintBackground != null)
			{
				this.CustomPaintBackground(this, e);
			}
		}
		/// <summary>
		/// 自定义事件
		/// </summary>
		[Category("Metro Appearance")]
		public event EventHandler<MetroPaintEventArgs> CustomPaint;

		/// <summary>
		/// 自定义
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCustomPaint(MetroPaintEventArgs e)
		{
			// Raised at the start of OnPaintForeground, before the Clear and background fill that
			// follow it there.
			if (base.GetStyle(ControlStyles.UserPaint) && this.CustomPaint != null)
			{
				this.CustomPaint(this, e);
			}
		}

		[Category("Metro Appearance")]
		public event EventHandler<MetroPaintEventArgs> CustomPaintForeground;

		/// <summary>
		/// 自定义头部
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnCustomPaintForeground(MetroPaintEventArgs e)
		{
			// Raised last in OnPaintForeground, so handlers draw on top of the underline, icon and
			// focus bar.
			if (base.GetStyle(ControlStyles.UserPaint) && this.CustomPaintForeground != null)
			{
				this.CustomPaintForeground(this, e);
			}
		}

		/// <summary>
		/// Local style, returned by the Style getter in design mode or when no manager is attached.
		/// </summary>
		private MetroColorStyle metroStyle = MetroColorStyle.Default;

		private MetroThemeStyle metroTheme = MetroThemeStyle.Default;

		/// <summary>
		/// Optional shared manager; outside design mode its Style and Theme replace the local
		/// fields in the getters.
		/// </summary>
		private MetroStyleManager metroStyleManager;

		/// <summary>
		/// While this flag, the fore-colour flag or the style-colours flag is true, ApplyColors
		/// returns without touching any colours.
		/// </summary>
		private bool useCustomBackColor;

		private bool useCustomForeColor;

		private bool useStyleColors;

		/// <summary>
		/// The inner editable box that holds the text, selection and keyboard input. It is created
		/// with the field, so the forwarding properties work from the constructor onward.
		/// </summary>
		private MetroTextBox.PromptTextBox baseTextBox = new MetroTextBox.PromptTextBox();

		/// <summary>
		/// Size and weight are the two inputs MetroFonts.TextBox uses in OnResize to build the
		/// inner box's font.
		/// </summary>
		private MetroTextBoxSize metroTextBoxSize = MetroTextBoxSize.Small;

		private MetroTextBoxWeight metroTextBoxWeight = MetroTextBoxWeight.Regular;

		private Image textBoxIcon;

		private bool displayIcon = true;

		private bool textBoxIconRight;

		/// <summary>
		/// 界面风格
		/// </summary>
		[DefaultValue(MetroColorStyle.Default)]
		[Category("Metro Appearance")]
		public MetroColorStyle Style
		{
			get
			{
				if (base.DesignMode || this.metroStyleManager == null)
				{
					return this.metroStyle;
				}
				else
				{
					return this.metroStyleManager.Style;
				}
			}
			set
			{
				// If the attached manager has a non-Default style, ApplyManagerStyle re-enters
				// this setter with the manager's value, replacing the assigned one. The inequality
				// check ends that recursion on the second pass.
				if (this.metroStyle != value)
				{
					this.metroStyle = value;
					this.ApplyManagerStyle();
					this.ApplyColors();
					this.baseTextBox.Invalidate();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// 主题风格
		/// </summary>
		[Category("Metro Appearance")]
		[Description("主题颜色")]
		[DefaultValue(MetroThemeStyle.Default)]
		public MetroThemeStyle Theme
		{
			get
			{
				if (base.DesignMode || this.metroStyleManager == null)
				{
					return this.metroTheme;
				}
				else
				{
					return this.metroStyleManager.Theme;
				}
			}
			set
			{
				// As in Style, a non-Default manager theme overrides the assigned value.
				// ApplyColors then reads Theme through the getter to pick the colours.
				if (this.metroTheme != value)
				{
					this.metroTheme = value;
					this.ApplyManagerTheme();
					this.ApplyColors();
					this.baseTextBox.Invalidate();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// 主题风格管理器
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public MetroStyleManager StyleManager
		{
			get
			{
				return this.metroStyleManager;
			}
			// ApplyColors runs before ApplyManagerTheme, but it already sees the manager's theme
			// because the Theme getter returns it outside design mode.
			set
			{
				this.metroStyleManager = value;
				this.ApplyColors();
				if (this.metroStyleManager != null)
				{
					this.ApplyManagerTheme();
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// 背景是否继承主题颜色
		/// </summary>
		[Category("Metro Appearance")]
		[Description("使用用户自定义的背景色")]
		[DefaultValue(false)]
		public bool DM_UseCustomBackColor
		{
			get
			{
				return this.useCustomBackColor;
			}
			set
			{
				// Setting this flag only repaints. It takes effect in ApplyColors, which skips
				// theme colours while the flag is true, on the next Style, Theme or manager
				// change.
				if (this.useCustomBackColor != value)
				{
					this.useCustomBackColor = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// 是否继承父控件文字颜色
		/// </summary>
		[Description("使用用户自定义的字体颜色")]
		[DefaultValue(false)]
		[Category("Metro Appearance")]
		public bool DM_UseCustomForeColor
		{
			get
			{
				return this.useCustomForeColor;
			}
			set
			{
				if (this.useCustomForeColor != value)
				{
					this.useCustomForeColor = value;
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// 使用全局方案（关闭该选项即可开启个性化设置皮肤项）
		/// </summary>
		[DefaultValue(false)]
		[Category("Metro Appearance")]
		[Description("使用用户自定义的全局颜色")]
		public bool DM_UseStyleColors
		{
			get
			{
				return this.useStyleColors;
			}
			set
			{
				// The field is updated first. When turning the flag on, the ApplyColors calls
				// inside the Style and Theme setters below therefore return early, and the colours
				// just copied to the inner box stay in place.
				if (this.useStyleColors != value)
				{
					this.useStyleColors = value;
					this.baseTextBox.BackColor = this.BackColor;
					this.baseTextBox.ForeColor = this.ForeColor;
					if (!base.DesignMode)
					{
						this.Style = MetroColorStyle.White;
						this.Theme = MetroThemeStyle.Light;
					}
					this.Invalidate();
				}
			}
		}

		[Category("Metro Behaviour")]
		[Browsable(false)]
		[DefaultValue(false)]
		public bool DM_UseSelectable
		{
			// Always reports true and ignores any assigned value.
			get
			{
				return true;
			}
			set
			{
			}
		}

		[Category("Metro Appearance")]
		[DefaultValue(MetroTextBoxSize.Small)]
		public MetroTextBoxSize DM_FontSize
		{
			get
			{
				return this.metroTextBoxSize;
			}
			set
			{
				// OnResize rebuilds the inner box's font from this size and the current weight,
				// then re-centres the box, because a new font changes a single-line box's height.
				if (this.metroTextBoxSize != value)
				{
					this.metroTextBoxSize = value;
					this.OnResize(EventArgs.Empty);
					this.Invalidate();
				}
			}
		}

		[Category("Metro Appearance")]
		[DefaultValue(MetroTextBoxWeight.Regular)]
		public MetroTextBoxWeight DM_FontWeight
		{
			get
			{
				return this.metroTextBoxWeight;
			}
			set
			{
				if (this.metroTextBoxWeight != value)
				{
					this.metroTextBoxWeight = value;
					this.OnResize(EventArgs.Empty);
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// 提示文本
		/// </summary>
		[DefaultValue("")]
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Category("Metro Appearance")]
		public string PromptText
		{
			get
			{
				return this.baseTextBox.PromptText;
			}
			set
			{
				// The inner box trims the value and turns null into an empty string, so the getter
				// can return something different from what was set.
				this.baseTextBox.PromptText = value;
			}
		}

		/// <summary>
		/// 图标
		/// </summary>
		[Category("Metro Appearance")]
		[DefaultValue(null)]
		[Browsable(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public Image Icon
		{
			get
			{
				return this.textBoxIcon;
			}
			set
			{
				// A new icon changes the width reserved beside the text, so layout runs again.
				if (this.textBoxIcon != value)
				{
					this.textBoxIcon = value;
					this.OnResize(EventArgs.Empty);
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// 图标位置
		/// </summary>
		[Category("Metro Appearance")]
		[Browsable(true)]
		[DefaultValue(false)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		public bool IconRight
		{
			get
			{
				return this.textBoxIconRight;
			}
			set
			{
				if (this.textBoxIconRight != value)
				{
					this.textBoxIconRight = value;
					this.OnResize(EventArgs.Empty);
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// 是否显示图标
		/// </summary>
		[DefaultValue(true)]
		[EditorBrowsable(EditorBrowsableState.Always)]
		[Browsable(true)]
		[Category("Metro Appearance")]
		public bool DisplayIcon
		{
			get
			{
				return this.displayIcon;
			}
			set
			{
				if (this.displayIcon != value)
				{
					this.displayIcon = value;
					this.OnResize(EventArgs.Empty);
					this.Invalidate();
				}
			}
		}

		/// <summary>
		/// This is zero when no icon is set, so the layout arithmetic in OnResize and
		/// OnPaintForeground then reserves only its fixed margins.
		/// </summary>
		protected System.Drawing.Size iconSize
		{
			get
			{
				return (this.textBoxIcon != null) ? this.textBoxIcon.Size : System.Drawing.Size.Empty;
			}
		}

		/// <summary>
		/// 右键菜单
		/// </summary>
		public override ContextMenu ContextMenu
		{
			get
			{
				// The menu is attached to the inner box, because that box receives the
				// right-clicks over the text area.
				return this.baseTextBox.ContextMenu;
			}
			set
			{
				this.baseTextBox.ContextMenu = value;
			}
		}

		/// <summary>
		/// 右键菜单
		/// </summary>
		public override ContextMenuStrip ContextMenuStrip
		{
			get
			{
				return this.baseTextBox.ContextMenuStrip;
			}
			set
			{
				this.baseTextBox.ContextMenuStrip = value;
			}
		}

		/// <summary>
		/// 多行文本
		/// </summary>
		[DefaultValue(false)]
		public bool Multiline
		{
			get
			{
				return this.baseTextBox.Multiline;
			}
			set
			{
				// OnResize stretches a multiline box to the control height instead of centring it;
				// the MultilineChanged relay also repaints.
				this.baseTextBox.Multiline = value;
				this.OnResize(EventArgs.Empty);
			}
		}

		/// <summary>
		/// 允许换行
		/// </summary>
		[DefaultValue(true)]
		public bool WordWrap
		{
			get
			{
				return this.baseTextBox.WordWrap;
			}
			set
			{
				this.baseTextBox.WordWrap = value;
				this.OnResize(EventArgs.Empty);
			}
		}

		/// <summary>
		/// 文本内容
		/// </summary>
		public override string Text
		{
			get
			{
				// The text lives only in the inner box; its TextChanged reaches this control's
				// subscribers through BaseTextBoxTextChanged.
				return this.baseTextBox.Text;
			}
			set
			{
				this.baseTextBox.Text = value;
			}
		}

		/// <summary>
		/// 文本行集合
		/// </summary>
		public string[] Lines
		{
			get
			{
				return this.baseTextBox.Lines;
			}
			set
			{
				this.baseTextBox.Lines = value;
			}
		}

		/// <summary>
		/// 选中文本
		/// </summary>
		[Browsable(false)]
		public string SelectedText
		{
			get
			{
				return this.baseTextBox.SelectedText;
			}
			set
			{
				this.baseTextBox.SelectedText = value;
			}
		}

		/// <summary>
		/// 从读写模式切换到只读模式
		/// </summary>
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get
			{
				return this.baseTextBox.ReadOnly;
			}
			set
			{
				this.baseTextBox.ReadOnly = value;
			}
		}

		/// <summary>
		/// 密码字符
		/// </summary>
		public char PasswordChar
		{
			get
			{
				return this.baseTextBox.PasswordChar;
			}
			set
			{
				this.baseTextBox.PasswordChar = value;
			}
		}

		/// <summary>
		/// 是否使用系统密码
		/// </summary>
		[DefaultValue(false)]
		public bool UseSystemPasswordChar
		{
			get
			{
				return this.baseTextBox.UseSystemPasswordChar;
			}
			set
			{
				this.baseTextBox.UseSystemPasswordChar = value;
			}
		}

		/// <summary>
		/// 文本对齐方向
		/// </summary>
		[DefaultValue(HorizontalAlignment.Left)]
		public HorizontalAlignment TextAlign
		{
			get
			{
				return this.baseTextBox.TextAlign;
			}
			set
			{
				this.baseTextBox.TextAlign = value;
			}
		}

		/// <summary>
		/// 是否选中控件
		/// </summary>
		[DefaultValue(true)]
		public new bool TabStop
		{
			get
			{
				// Hides the base TabStop. Only the inner box's tab stop is read or set, and the
				// outer control's own TabStop is left as it is.
				return this.baseTextBox.TabStop;
			}
			set
			{
				this.baseTextBox.TabStop = value;
			}
		}

		/// <summary>
		/// 文本最大长度
		/// </summary>
		public int MaxLength
		{
			get
			{
				return this.baseTextBox.MaxLength;
			}
			set
			{
				this.baseTextBox.MaxLength = value;
			}
		}

		/// <summary>
		/// 文本滚动条
		/// </summary>
		public ScrollBars ScrollBars
		{
			get
			{
				return this.baseTextBox.ScrollBars;
			}
			set
			{
				this.baseTextBox.ScrollBars = value;
			}
		}

		private void BaseTextBoxAcceptsTabChanged(object sender, EventArgs e)
		{
			// Re-raises the inner box's event with this control as the sender.
			if (this.AcceptsTabChanged != null)
			{
				this.AcceptsTabChanged(this, e);
			}
		}

		public event EventHandler AcceptsTabChanged;

		/// <summary>
		/// This relay and the ones after it call the base On* methods, so handlers attached to the
		/// outer control fire for activity in the inner box.
		/// </summary>
		private void BaseTextBoxAutoSizeChanged(object sender, EventArgs e)
		{
			base.OnAutoSizeChanged(e);
		}

		private void BaseTextBoxBackgroundImageChanged(object sender, EventArgs e)
		{
			base.OnBackgroundImageChanged(e);
		}

		private void BaseTextBoxBackgroundImageLayoutChanged(object sender, EventArgs e)
		{
			base.OnBackgroundImageLayoutChanged(e);
		}

		private void BaseTextBoxImeModeChanged(object sender, EventArgs e)
		{
			base.OnImeModeChanged(e);
		}

		private void BaseTextBoxCursorChanged(object sender, EventArgs e)
		{
			base.OnCursorChanged(e);
		}

		private void BaseTextBoxMultilineChanged(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		private void BaseTextBoxClick(object sender, EventArgs e)
		{
			base.OnClick(e);
		}

		private void BaseTextBoxChangeUICues(object sender, UICuesEventArgs e)
		{
			base.OnChangeUICues(e);
		}

		private void BaseTextBoxTextChanged(object sender, EventArgs e)
		{
			base.OnTextChanged(e);
		}

		private void BaseTextBoxKeyDown(object sender, KeyEventArgs e)
		{
			base.OnKeyDown(e);
		}

		private void BaseTextBoxKeyPress(object sender, KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
		}

		private void BaseTextBoxKeyUp(object sender, KeyEventArgs e)
		{
			base.OnKeyUp(e);
		}

		/// <summary>
		/// Repaints so OnPaintForeground draws the focus bar; the LostFocus lambda in the
		/// constructor repaints again to remove it.
		/// </summary>
		private void BaseTextBoxGotFocus(object sender, EventArgs e)
		{
			this.Invalidate();
		}

		/// <summary>
		/// 构造器
		/// </summary>
		public MetroTextBox() : base()
		{
			// ContainerControl lets the control host the inner box. UserPaint is what the three
			// custom paint events check before firing.
			base.SetStyle(ControlStyles.ContainerControl, true);
			base.SetStyle(ControlStyles.UserPaint, true);
			// The theme is still Default here, so this call changes nothing; colours are first
			// applied when Theme is set to Light two lines below.
			this.ApplyColors();
			this.Style = MetroColorStyle.White;
			this.Theme = MetroThemeStyle.Light;
			this.baseTextBox.BackColor = this.BackColor;
			this.baseTextBox.ForeColor = this.ForeColor;
			// The inner box has no border, because the outer control draws its own underline and
			// focus bar.
			this.baseTextBox.BorderStyle = BorderStyle.None;
			this.baseTextBox.Font = MetroFonts.TextBox(this.metroTextBoxSize, this.metroTextBoxWeight);
			this.baseTextBox.AcceptsTabChanged += this.BaseTextBoxAcceptsTabChanged;
			this.baseTextBox.AutoSizeChanged += this.BaseTextBoxAutoSizeChanged;
			this.baseTextBox.BackgroundImageChanged += this.BaseTextBoxBackgroundImageChanged;
			this.baseTextBox.BackgroundImageLayoutChanged += this.BaseTextBoxBackgroundImageLayoutChanged;
			this.baseTextBox.ImeModeChanged += this.BaseTextBoxImeModeChanged;
			this.baseTextBox.CursorChanged += this.BaseTextBoxCursorChanged;
			this.baseTextBox.MultilineChanged += this.BaseTextBoxMultilineChanged;
			this.baseTextBox.Click += this.BaseTextBoxClick;
			this.baseTextBox.ChangeUICues += this.BaseTextBoxChangeUICues;
			this.baseTextBox.TextChanged += this.BaseTextBoxTextChanged;
			this.baseTextBox.KeyDown += this.BaseTextBoxKeyDown;
			this.baseTextBox.KeyPress += this.BaseTextBoxKeyPress;
			this.baseTextBox.KeyUp += this.BaseTextBoxKeyUp;
			this.baseTextBox.GotFocus += this.BaseTextBoxGotFocus;
			this.baseTextBox.LostFocus += (sender, e) => { this.Invalidate(); };
			base.Controls.Add(this.baseTextBox);
		}

		/// <summary>
		/// 选中
		/// </summary>
		/// <param name="start"></param>
		/// <param name="length"></param>
		public void Select(int start, int length)
		{
			this.baseTextBox.Select(start, length);
		}

		/// <summary>
		/// 选中所有
		/// </summary>
		public void SelectAll()
		{
			this.baseTextBox.SelectAll();
		}

		/// <summary>
		/// 清除
		/// </summary>
		public void Clear()
		{
			this.baseTextBox.Clear();
		}

		/// <summary>
		/// 添加文本
		/// </summary>
		/// <param name="text"></param>
		public void AppendText(string text)
		{
			this.baseTextBox.AppendText(text);
		}

		/// <summary>
		/// 绘制背景
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Replaces the standard background fill with the custom event alone; the visible
			// background is painted in OnPaintForeground.
			this.OnCustomPaintBackground(new MetroPaintEventArgs(this.BackColor, this.ForeColor, e.Graphics));
		}

		/// <summary>
		/// 绘制
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			this.OnPaintForeground(e);
		}

		/// <summary>
		/// 绘制信息
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnPaintForeground(PaintEventArgs e)
		{
			this.OnCustomPaint(new MetroPaintEventArgs(this.BackColor, this.ForeColor, e.Graphics));
			Graphics graphics = e.Graphics;
			graphics.SmoothingMode = SmoothingMode.HighQuality;
			// Clears to the parent's back colour, then fills the full client rectangle with this
			// control's BackColor over it.
			graphics.Clear((base.Parent != null) ? base.Parent.BackColor : this.BackColor);
			using (SolidBrush solidBrush = new SolidBrush(this.BackColor))
			{
				graphics.FillRectangle(solidBrush, base.ClientRectangle);
			}
			Rectangle rectangle = this.baseTextBox.Bounds;
			// With the icon shown, the underline span is recomputed. Example: Width 200 with a 16
			// px icon on the left gives X 21 and width 200 - 2 - 16 - 5 = 177, ending at 198. With
			// the icon on the right it runs from 2 to 179, clear of the icon at 182. Otherwise the
			// underline follows the inner box's bounds.
			if (this.displayIcon)
			{
				rectangle = new Rectangle((!this.textBoxIconRight) ? (this.iconSize.Width + 5) : 2, 2, base.Width - 2 - this.iconSize.Width - 5, base.Height - 2);
			}
			if (this.displayIcon && this.textBoxIcon != null)
			{
				this.DrawIcon(graphics);
			}
			using (Pen pen = new Pen(Color.Gray))
			{
				// The gray underline uses the bottom pixel row.
				graphics.DrawLine(pen, new Point(rectangle.Left, base.Height - 1), new Point(rectangle.Right, base.Height - 1));
			}
			// While either this control or the inner box has focus, a full-width green bar is
			// drawn over the same bottom row and covers the gray underline.
			if (base.Focused || this.baseTextBox.Focused)
			{
				using (SolidBrush focusBrush = new SolidBrush(Color.Green))
				{
					graphics.FillRectangle(focusBrush, new Rectangle(0, base.Height - 1, base.Width, 1));
				}
			}
			this.OnCustomPaintForeground(new MetroPaintEventArgs(this.BackColor, this.ForeColor, e.Graphics));
		}

		private void DrawIcon(Graphics graphics)
		{
			// The icon is drawn at its own size, 2 px from the chosen edge and centred vertically.
			// Example: Height 30 with a 16 px icon gives Y 15 - 8 = 7.
			graphics.DrawImage(this.textBoxIcon, new Rectangle(this.textBoxIconRight ? (base.Width - this.iconSize.Width - 2) : 2, base.Height / 2 - this.iconSize.Height / 2, this.iconSize.Width, this.iconSize.Height));
		}

		/// <summary>
		/// 刷新
		/// </summary>
		public override void Refresh()
		{
			// The inner box is a separate child window, so both it and this control are
			// invalidated before the base refresh.
			this.Invalidate();
			this.baseTextBox.Invalidate();
			base.Refresh();
		}

		/// <summary>
		/// 尺寸变化
		/// </summary>
		/// <param name="e"></param>
		protected override void OnResize(System.EventArgs e)
		{
			// The font is set first, because a single-line box's height follows its font and the
			// vertical centring below reads that height.
			this.baseTextBox.Font = MetroFonts.TextBox(this.metroTextBoxSize, this.metroTextBoxWeight);
			// The box starts at X 1 when the icon is on the right, or at icon width + 3 when it is
			// on the left. Height >> 1 halves the control height; for example, Height 30 with a 20
			// px box gives Y 15 - 10 = 5.
			this.baseTextBox.Location = (this.displayIcon ? new Point((this.textBoxIconRight ? 1 : (this.iconSize.Width + 3)), (base.Height >> 1) - this.baseTextBox.Height / 2) : new Point(1, (base.Height >> 1) - this.baseTextBox.Height / 2));
			// Example: Width 200 with a 16 px icon gives 181, so a box placed at X 19 beside a
			// left icon reaches 200.
			this.baseTextBox.Width = (this.displayIcon ? (base.Width - 3 - this.iconSize.Width) : (base.Width - 2));
			// A multiline box does not size itself to its font, so it is stretched to the control
			// height minus 2 and pinned at Y 1 instead of being centred.
			if (this.baseTextBox.Multiline)
			{
				this.baseTextBox.Height = base.Height - 2;
				this.baseTextBox.Location = (this.displayIcon ? new Point((this.textBoxIconRight ? 1 : (this.iconSize.Width + 3)), 1) : new Point(1, 1));
			}
			// The base Resize event is raised only after the inner box has been laid out.
			base.OnResize(e);
		}

		private void ApplyManagerStyle()
		{
			// A Default manager style means the manager has no preference, so the local style is
			// kept.
			if (this.metroStyleManager != null && this.metroStyleManager.Style != MetroColorStyle.Default)
			{
				this.Style = this.metroStyleManager.Style;
			}
		}

		private void ApplyManagerTheme()
		{
			if (this.metroStyleManager != null && this.metroStyleManager.Theme != MetroThemeStyle.Default)
			{
				this.Theme = this.metroStyleManager.Theme;
			}
		}

		private void ApplyColors()
		{
			if (this.useCustomBackColor || this.useCustomForeColor || this.useStyleColors)
			{
				return;
			}
			// Theme is read through its getter, so an attached manager's theme wins outside design
			// mode. A Default theme leaves the colours as they are.
			if (this.Theme != MetroThemeStyle.Default)
			{
				this.ForeColor = MetroPaint.GetThemeForeColor(this.Theme);
				this.baseTextBox.ForeColor = this.ForeColor;
				this.BackColor = MetroPaint.GetThemeBackColor(this.Theme);
				this.baseTextBox.BackColor = this.BackColor;
			}
		}

		/// <summary>
		/// A TextBox that draws gray placeholder text over itself while its trimmed text is empty.
		/// </summary>
		private class PromptTextBox : TextBox
		{
			/// <summary>
			/// This is the Win32 paint message. The native TextBox paints without calling OnPaint
			/// unless UserPaint is set, so WndProc watches for this message.
			/// </summary>
			private const int WM_PAINT = 15;

			/// <summary>
			/// True while the trimmed text is empty, so text made only of spaces still shows the
			/// prompt.
			/// </summary>
			private bool drawPrompt;

			private string promptText = "";

			[Browsable(true)]
			[EditorBrowsable(EditorBrowsableState.Always)]
			[DefaultValue("")]
			public string PromptText
			{
				get
				{
					return this.promptText;
				}
				set
				{
					this.promptText = (value == null) ? "" : value.Trim();
					this.Invalidate();
				}
			}

			public PromptTextBox()
			{
				this.drawPrompt = this.Text.Trim().Length == 0;
			}

			private void DrawTextPrompt()
			{
				using (Graphics graphics = base.CreateGraphics())
				{
					this.DrawTextPrompt(graphics);
				}
			}

			private void DrawTextPrompt(Graphics graphics)
			{
				// EndEllipsis shortens a long prompt with an ellipsis. Each alignment case adds
				// the matching horizontal flag and shifts the rectangle down 1 px, and also right
				// 1 px for left alignment.
				TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.EndEllipsis;
				Rectangle clientRectangle = base.ClientRectangle;
				switch (this.TextAlign)
				{
				case HorizontalAlignment.Left:
					clientRectangle.Offset(1, 1);
					break;
				case HorizontalAlignment.Right:
					flags |= TextFormatFlags.Right;
					clientRectangle.Offset(0, 1);
					break;
				case HorizontalAlignment.Center:
					flags |= TextFormatFlags.HorizontalCenter;
					clientRectangle.Offset(0, 1);
					break;
				}
				// The prompt is drawn in the system gray-text colour on the box's own background.
				TextRenderer.DrawText(graphics, this.promptText, this.Font, clientRectangle, SystemColors.GrayText, this.BackColor, flags);
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				// This runs only when UserPaint is set; otherwise WndProc draws the prompt
				// instead.
				base.OnPaint(e);
				if (this.drawPrompt)
				{
					this.DrawTextPrompt(e.Graphics);
				}
			}

			protected override void OnTextAlignChanged(EventArgs e)
			{
				base.OnTextAlignChanged(e);
				this.Invalidate();
			}

			protected override void OnTextChanged(EventArgs e)
			{
				base.OnTextChanged(e);
				// The prompt flag is recomputed on every text change, and the repaint shows or
				// removes the prompt.
				this.drawPrompt = this.Text.Trim().Length == 0;
				this.Invalidate();
			}

			protected override void WndProc(ref Message m)
			{
				// The prompt is drawn after the native paint, through a fresh Graphics from
				// CreateGraphics, so it sits on top of it. It is skipped under UserPaint, where
				// OnPaint already draws it.
				base.WndProc(ref m);
				if (m.Msg == WM_PAINT && this.drawPrompt && !base.GetStyle(ControlStyles.UserPaint))
				{
					this.DrawTextPrompt();
				}
			}
		}
	}
}
