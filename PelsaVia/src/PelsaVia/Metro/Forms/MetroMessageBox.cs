/*
 * Shows a modal message box and returns the button the user chose. Each overload takes one more
 * setting than the one before it. Every overload builds a new MessageBoxForm, gives it a fixed
 * width of 340 and fixed label and button sizes, and sets its message through SetMessageText. It
 * then runs ShowDialog inside FormLocalizer.WithAppCulture and returns that DialogResult. A null
 * owner centers the box on the screen and shows it without a parent window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using PelsaVia.Definitions;
using PelsaVia.Metro;

namespace PelsaVia.Metro.Forms
{
    public static class MetroMessageBox
    {
        #region Static Methods

        /// <summary>
        /// Only the height can be changed; the width is always 340. For example, Show(null,
        /// "Saved") opens a 340 by 211 box in the middle of the screen.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult Show(IWin32Window owner, string message, int height = 211)
        {
            MessageBoxForm f = new MessageBoxForm();

            f.Size = new Size(340, height);
            // CenterParent needs an owner window to center on, so a null owner falls back to
            // CenterScreen.
            f.StartPosition = (owner == null) ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            // AutoSize is turned off first, so the fixed 296 by 76 size below is kept and long
            // text stays inside that box instead of growing the label.
            f.lblMessage.AutoSize = false;
            f.lblMessage.Size = new Size(296, 76);
            f.btnOkay.Size = new Size(120, 34);
            f.btnCancel.Size = new Size(120, 34);

            SetMessageText(f, message);

            if (owner == null)
            {
                // The form and the show call are both passed to WithAppCulture, and whatever it
                // returns is handed straight back as the dialog result.
                return FormLocalizer.WithAppCulture(f, () => f.ShowDialog());
            }
            else
            {
                return FormLocalizer.WithAppCulture(f, () => f.ShowDialog(owner));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult Show(IWin32Window owner, string message, string title, int height = 211)
        {
            MessageBoxForm f = new MessageBoxForm();

            f.Size = new Size(340, height);
            f.StartPosition = (owner == null) ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            f.lblMessage.AutoSize = false;
            f.lblMessage.Size = new Size(296, 76);
            f.btnOkay.Size = new Size(120, 34);
            f.btnCancel.Size = new Size(120, 34);

            // The title is used exactly as given; unlike the message, it is not looked up in
            // LocalizedStrings.
            f.Text = title;
            SetMessageText(f, message);

            if (owner == null)
            {
                return FormLocalizer.WithAppCulture(f, () => f.ShowDialog());
            }
            else
            {
                return FormLocalizer.WithAppCulture(f, () => f.ShowDialog(owner));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult Show(IWin32Window owner, string message, string title, MessageBoxButtons buttons, int height = 211)
        {
            MessageBoxForm f = new MessageBoxForm();

            f.Size = new Size(340, height);
            f.StartPosition = (owner == null) ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            f.lblMessage.AutoSize = false;
            f.lblMessage.Size = new Size(296, 76);
            f.btnOkay.Size = new Size(120, 34);
            f.btnCancel.Size = new Size(120, 34);

            f.Text = title;
            SetMessageText(f, message);

            // This sets which buttons appear. The shorter overloads never set it, so they keep the
            // form's default button set.
            f.Buttons = buttons;

            if (owner == null)
            {
                return FormLocalizer.WithAppCulture(f, () => f.ShowDialog());
            }
            else
            {
                return FormLocalizer.WithAppCulture(f, () => f.ShowDialog(owner));
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult Show(IWin32Window owner, string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon, int height = 211)
        {
            MessageBoxForm f = new MessageBoxForm();

            f.Size = new Size(340, height);
            f.StartPosition = (owner == null) ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            f.lblMessage.AutoSize = false;
            f.lblMessage.Size = new Size(296, 76);
            f.btnOkay.Size = new Size(120, 34);
            f.btnCancel.Size = new Size(120, 34);

            f.Text = title;
            SetMessageText(f, message);

            f.Buttons = buttons;
            // The icon is set only by this overload and the next one.
            f.Icon = icon;

            if (owner == null)
            {
                return FormLocalizer.WithAppCulture(f, () => f.ShowDialog());
            }
            else
            {
                return FormLocalizer.WithAppCulture(f, () => f.ShowDialog(owner));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DialogResult Show(IWin32Window owner, string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultbutton, int height = 211)
        {
            MessageBoxForm f = new MessageBoxForm();

            f.Size = new Size(340, height);
            f.StartPosition = (owner == null) ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            f.lblMessage.AutoSize = false;
            f.lblMessage.Size = new Size(296, 76);
            f.btnOkay.Size = new Size(120, 34);
            f.btnCancel.Size = new Size(120, 34);

            f.Text = title;
            SetMessageText(f, message);

            f.Buttons = buttons;
            f.Icon = icon;
            // This sets which button is chosen when the user presses Enter without clicking. It is
            // the only overload that sets this.
            f.DefaultButton = defaultbutton;

            if (owner == null)
            {
                return FormLocalizer.WithAppCulture(f, () => f.ShowDialog());
            }
            else
            {
                return FormLocalizer.WithAppCulture(f, () => f.ShowDialog(owner));
            }
        }

        #endregion

        /// <summary>
        /// If the message is a key in LocalizedStrings, the label is given the localized text for
        /// that key. Otherwise the message string is shown as written.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SetMessageText(MessageBoxForm f, string message)
        {
            if (LocalizedStrings.Contains(message))
            {
                f.lblMessage.SetLocalizedText(message);
            }
            else
            {
                f.lblMessage.Text = message;
            }
        }
    }
}
