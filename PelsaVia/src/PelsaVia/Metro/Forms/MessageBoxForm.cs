using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PelsaVia.Definitions;

namespace PelsaVia.Metro.Forms
{
    /// <summary>
    /// The dialog MetroMessageBox shows: the message, up to three buttons along the bottom right
    /// and, when Icon is set, the matching system icon left of the message. The pressed button's
    /// DialogResult closes it.
    /// </summary>
    internal class MessageBoxForm : Form
    {
        private static readonly Dictionary<MessageBoxButtons, DialogResult[]> results = new Dictionary<MessageBoxButtons, DialogResult[]>
        {
            { MessageBoxButtons.OK, new[] { DialogResult.OK } },
            { MessageBoxButtons.OKCancel, new[] { DialogResult.OK, DialogResult.Cancel } },
            { MessageBoxButtons.AbortRetryIgnore, new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore } },
            { MessageBoxButtons.YesNoCancel, new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel } },
            { MessageBoxButtons.YesNo, new[] { DialogResult.Yes, DialogResult.No } },
            { MessageBoxButtons.RetryCancel, new[] { DialogResult.Retry, DialogResult.Cancel } },
        };

        internal Label lblMessage = new Label();
        internal Button btnOkay = new Button();
        internal Button btnCancel = new Button();

        /// <summary>
        /// The middle button, shown only for the three-button sets.
        /// </summary>
        private Button btnMiddle = new Button();

        private MessageBoxButtons buttons;
        private MessageBoxIcon icon;

        public MessageBoxForm()
        {
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.BackColor = Color.White;
            this.Controls.AddRange(new Control[] { this.lblMessage, this.btnOkay, this.btnMiddle, this.btnCancel });
            this.Buttons = MessageBoxButtons.OK;
        }

        /// <summary>
        /// Which buttons show: the first result goes to btnOkay, the last of two or three to
        /// btnCancel and the middle one of three to a third button between them.
        /// </summary>
        public MessageBoxButtons Buttons
        {
            get { return this.buttons; }
            set
            {
                DialogResult[] set = results[value];
                this.buttons = value;
                this.btnOkay.DialogResult = set[0];
                this.btnMiddle.Visible = set.Length == 3;
                this.btnMiddle.DialogResult = (set.Length == 3) ? set[1] : DialogResult.None;
                this.btnCancel.Visible = set.Length > 1;
                this.btnCancel.DialogResult = (set.Length > 1) ? set[set.Length - 1] : DialogResult.None;
                this.CancelButton = (set.Length > 1) ? this.btnCancel : this.btnOkay;
                this.DefaultButton = MessageBoxDefaultButton.Button1;
            }
        }

        /// <summary>
        /// The icon drawn left of the message; None draws no icon.
        /// </summary>
        public new MessageBoxIcon Icon
        {
            get { return this.icon; }
            set
            {
                this.icon = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Which of the shown buttons Enter presses; one past the shown buttons falls back to the
        /// first.
        /// </summary>
        public MessageBoxDefaultButton DefaultButton
        {
            get { return (MessageBoxDefaultButton)(Array.IndexOf(this.ShownButtons(), this.AcceptButton) << 8); }
            set
            {
                Button[] shown = this.ShownButtons();
                int index = (int)value >> 8;
                this.AcceptButton = shown[(index < shown.Length) ? index : 0];
                this.ActiveControl = (Button)this.AcceptButton;
            }
        }

        private Image IconImage
        {
            get
            {
                switch (this.icon)
                {
                    case MessageBoxIcon.Error: return SystemIcons.Error.ToBitmap();
                    case MessageBoxIcon.Question: return SystemIcons.Question.ToBitmap();
                    case MessageBoxIcon.Warning: return SystemIcons.Warning.ToBitmap();
                    case MessageBoxIcon.Information: return SystemIcons.Information.ToBitmap();
                    default: return null;
                }
            }
        }

        private Button[] ShownButtons()
        {
            List<Button> shown = new List<Button> { this.btnOkay };
            if (this.btnMiddle.Visible)
                shown.Add(this.btnMiddle);
            if (this.btnCancel.Visible)
                shown.Add(this.btnCancel);
            return shown.ToArray();
        }

        /// <summary>
        /// Captions are looked up as the form loads, so they follow the culture it is shown under;
        /// the buttons are then laid out right to left along the bottom.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            Button[] shown = this.ShownButtons();
            int left = this.ClientSize.Width - 12;
            for (int i = shown.Length - 1; i >= 0; i--)
            {
                shown[i].SetLocalizedText(shown[i].DialogResult.ToString());
                shown[i].Width = Math.Min(shown[i].Width, (this.ClientSize.Width - 12 * (shown.Length + 1)) / shown.Length);
                left -= shown[i].Width;
                shown[i].Location = new Point(left, this.ClientSize.Height - 12 - shown[i].Height);
                left -= 12;
            }
            int textLeft = (this.icon == MessageBoxIcon.None) ? 12 : 56;
            this.lblMessage.Location = new Point(textLeft, 12);
            this.lblMessage.Width = Math.Min(this.lblMessage.Width, this.ClientSize.Width - textLeft - 12);
            base.OnLoad(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Image image = this.IconImage;
            if (image != null)
                using (image)
                    e.Graphics.DrawImage(image, 12, 12, 32, 32);
        }
    }
}
