/*
 * Wraps a borderless inner text box in a white panel and uses that box's own text to show a grey
 * placeholder whenever it holds nothing. Whether the placeholder is showing is worked out by
 * comparing the box's text with WaterText, so every method that changes state (setters, focus and
 * click handlers) re-checks that comparison and then sets or clears the text, colour and '*' mask
 * together. The inner box's TextChanged is passed on through three public events, so they also
 * fire when the placeholder is written or cleared.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace PelsaVia.Controls
{
	[DefaultEvent("Click")]
	[ToolboxBitmap(typeof(TextBox))]
	public partial class MetroTextBox : UserControl
	{
		private string waterText;

		private string valueText;

		/// <summary>
		/// The inner box takes this colour for its text through ForeColor; left empty, its text
		/// would be drawn in a transparent colour.
		/// </summary>
		private Color foreColor = SystemColors.WindowText;

		/// <summary>
		/// Kept apart from the box's PasswordChar because the mask is dropped while the placeholder
		/// shows and must be put back once real text appears.
		/// </summary>
		private bool isPassword;

		/// <summary>
		/// The font the inner box takes when its placeholder is set or its focus changes, made once.
		/// </summary>
		private static readonly Font inputFont = new Font("微软雅黑", 10f, FontStyle.Regular);

		private IContainer components;

		private Panel panel1;

		private DMTextBox inputText;

		public MetroTextBox()
		{
			this.InitializeComponent();
		}

		public event MyTextValueChanged OnMyTextValueChanged;

		public event MyTextValueChanged OnTextValueChanged;

		private void HandleMyTextValueChanged(object sender, EventArgs e)
		{
			if (this.OnMyTextValueChanged != null)
			{
				this.OnMyTextValueChanged(sender, e);
			}
		}

		/// <summary>
		/// Placeholder "Search" on an empty box: the first branch writes "Search" in grey,
		/// unmasked. Any other text keeps its mask and the user colour.
		/// </summary>
		private void UpdateWaterText()
		{
			if (this.inputText.Text.Length == 0 || this.inputText.Text == this.WaterText)
			{
				this.inputText.PasswordChar = '\0';
				this.inputText.Font = inputFont;
				this.inputText.Text = this.WaterText;
				this.inputText.ForeColor = Color.Gray;
				return;
			}
			if (this.isPassword)
			{
				this.inputText.PasswordChar = '*';
			}
			this.inputText.Font = inputFont;
			this.inputText.ForeColor = this.foreColor;
		}

		private void HandleTextValueChanged(object sender, EventArgs e)
		{
			if (this.OnTextValueChanged != null)
			{
				this.OnTextValueChanged(sender, e);
			}
		}

		public string WaterText
		{
			get
			{
				return this.waterText;
			}
			set
			{
				this.waterText = value;
				this.UpdateWaterText();
			}
		}

		public override Color ForeColor
		{
			get
			{
				return this.foreColor;
			}
			set
			{
				this.foreColor = value;
				// A box in the placeholder colour keeps it, so the placeholder stays grey until
				// real text replaces it.
				if (this.inputText.ForeColor != this.WaterColor)
				{
					this.inputText.ForeColor = this.foreColor;
				}
			}
		}

		[EditorBrowsable(EditorBrowsableState.Always)]
		[Category("Skin")]
		[Browsable(true)]
		[Description("文字")]
		public new string Text
		{
			get
			{
				// A box that shows its placeholder, or text matching it, reads as empty.
				return this.inputText.Text == this.WaterText ? "" : this.inputText.Text;
			}
			set
			{
				// Assigning the inner text raises its TextChanged, so all three events fire, and
				// RefreshWaterText may fire them again when it swaps in or clears the placeholder.
				this.inputText.Text = value;
				this.inputText.ForeColor = this.foreColor;
				this.RefreshWaterText();
			}
		}

		private void RefreshWaterText()
		{
			// Setting Text to the placeholder string clears the box instead, and setting it empty
			// shows the placeholder in WaterColor.
			if (this.WaterText == this.inputText.Text && this.WaterText.Length > 0)
			{
				this.inputText.ForeColor = this.foreColor;
				this.inputText.Text = "";
				this.inputText.PasswordChar = '\0';
				return;
			}
			if (this.inputText.Text.Length == 0)
			{
				this.inputText.ForeColor = this.WaterColor;
				this.inputText.PasswordChar = '\0';
				this.inputText.Text = this.WaterText;
				return;
			}
			this.inputText.ForeColor = this.foreColor;
			if (this.isPassword)
			{
				this.inputText.PasswordChar = '*';
			}
			this.OnInputMouseClick(this, null);
		}

		/// <summary>
		/// Both Enter and Leave are routed here. On Enter a showing placeholder is cleared for
		/// typing. On Leave an empty box gets the placeholder back.
		/// </summary>
		private void HandleFocusEnter(object sender, EventArgs e)
		{
			this.inputText.Font = inputFont;
			if (this.WaterText == this.inputText.Text)
			{
				this.inputText.Text = "";
				this.inputText.PasswordChar = '\0';
				this.inputText.ForeColor = this.foreColor;
			}
			else if (this.Text.Length == 0)
			{
				this.inputText.ForeColor = Color.Gray;
				this.inputText.Font = inputFont;
				this.inputText.Text = this.WaterText;
				this.inputText.PasswordChar = '\0';
			}
			else
			{
				this.inputText.ForeColor = this.foreColor;
				if (this.isPassword)
				{
					this.inputText.PasswordChar = '*';
				}
			}
		}

		private void ForwardMyTextValueChanged(object sender, EventArgs e)
		{
			if (this.OnMyTextValueChanged != null)
			{
				this.OnMyTextValueChanged(sender, e);
			}
		}

		/// <summary>
		/// The colour the placeholder is shown in.
		/// </summary>
		[Category("Skin")]
		public Color WaterColor { get; set; } = Color.Gray;

		/// <summary>
		/// The inner box's MouseClick handler (RefreshWaterText also calls it, with null): a click
		/// into the box while it shows the placeholder clears it for typing.
		/// </summary>
		private void OnInputMouseClick(object sender, EventArgs e)
		{
			if (this.WaterText == this.inputText.Text)
			{
				this.inputText.Text = "";
				this.inputText.PasswordChar = '\0';
				this.inputText.ForeColor = this.foreColor;
			}
		}

		public bool IsPassWord
		{
			get
			{
				return this.isPassword;
			}
			set
			{
				this.isPassword = value;
				if (this.isPassword)
				{
					this.inputText.PasswordChar = '*';
				}
				else
				{
					this.inputText.PasswordChar = '\0';
				}
				// The mask is lifted again while the placeholder shows, so it stays readable
				// instead of turning into asterisks.
				if (this.WaterText == this.inputText.Text && this.inputText.PasswordChar == '*')
				{
					this.inputText.PasswordChar = '\0';
				}
			}
		}

		public event MyValueChanged OnMyValueChanged;

		private void HandleMyValueChanged(object sender, EventArgs e)
		{
			if (this.OnMyValueChanged != null)
			{
				this.OnMyValueChanged(sender, e);
			}
		}

		/// <summary>
		/// Raises the value event with this control as sender and null arguments.
		/// </summary>
		private void RaiseMyValueChanged()
		{
			if (this.OnMyValueChanged != null)
			{
				this.OnMyValueChanged(this, null);
			}
		}

		private void ForwardMyValueChanged(object sender, EventArgs e)
		{
			if (this.OnMyValueChanged != null)
			{
				this.OnMyValueChanged(sender, e);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The panel and the inner box both dock to fill, so the box's Location and Size here are
		/// replaced by the layout. The inner TextChanged feeds all three public events.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.panel1 = new Panel();
			this.inputText = new DMTextBox();
			this.panel1.SuspendLayout();
			base.SuspendLayout();
			this.panel1.BackColor = Color.White;
			this.panel1.Controls.Add(this.inputText);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(200, 30);
			this.panel1.TabIndex = 0;
			this.inputText.AutoScaleMode = AutoScaleMode.Font;
			this.inputText.BackColor = Color.White;
			this.inputText.BorderStyle = BorderStyle.None;
			this.inputText.Dock = DockStyle.Fill;
			this.inputText.Location = new Point(16, 18);
			this.inputText.Name = "inputText";
			this.inputText.Size = new Size(166, 28);
			this.inputText.TabIndex = 0;
			this.inputText.Enter += this.HandleFocusEnter;
			this.inputText.Leave += this.HandleFocusEnter;
			this.inputText.MouseClick += this.OnInputMouseClick;
			this.inputText.TextChanged += this.HandleTextValueChanged;
			this.inputText.TextChanged += this.HandleMyTextValueChanged;
			this.inputText.TextChanged += this.HandleMyValueChanged;
			this.AutoScaleDimensions = new SizeF(6f, 12f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			this.Controls.Add(this.panel1);
			this.Name = "MetroTextBox";
			this.Size = new Size(200, 30);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
