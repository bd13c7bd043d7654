/*
 * Builds one WinForms window out of PelsaVia controls placed at fixed pixel positions, then runs
 * its message loop. Every event handler reports what happened by rewriting the window's title, so
 * the form is the only state the handlers share. The command-line fetch is finished and printed
 * before any control is built, so the window opens only after that call returns.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using PelsaVia;
using PelsaVia.Controls;
using PelsaVia.Metro.Animation;
using PelsaVia.Metro.Components;
using PelsaVia.Metro.Forms;

namespace PelsaViaExample
{
    /// <summary>
    /// One window with each of the library's controls; an address on the command line is fetched
    /// with HTTP.HttpGet and printed first.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// WinForms needs its UI thread in a single-threaded COM apartment for dialogs, the
        /// clipboard and drag and drop.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            if (args.Length > 0)
                Console.WriteLine(HTTP.HttpGet(args[0], Encoding.UTF8, "PelsaViaExample", 10000, new GZIP { AcceptGZIP = true }, null));

            Form form = new Form { Text = "PelsaVia example", ClientSize = new Size(460, 330), BackColor = Color.White };

            DMComboBox combo = new DMComboBox
            {
                Location = new Point(12, 12), Size = new Size(140, 30), Text = "Choose…", DM_Radius = 6,
                DM_BGNormalColor = Color.Gainsboro, DM_BGMoveColor = Color.LightSkyBlue,
                DM_TrianglePoint = new Point(118, 7), DM_TriangleSize = 16,
                DM_Items = new[] { "Red", "Green", "Blue" }
            };
            combo.DM_SelectedIndexChanged += (s, e) => form.Text = "Chosen: " + combo.DM_SelectItem.Text;

            MetroToolBar toolBar = new MetroToolBar { Location = new Point(12, 56), Size = new Size(300, 58) };
            foreach (string text in new[] { "Home", "Files", "Help" })
                toolBar.Items.Add(new MetroToolItem { Text = text });
            toolBar.SelectedItemChanged += (s, e) => form.Text = "Tool: " + toolBar.SelectedItem.Text;

            PelsaVia.TalneNex menu = new PelsaVia.TalneNex { Location = new Point(12, 126), Size = new Size(160, 90) };
            foreach (string text in new[] { "Profile", "Settings", "Sign out" })
                menu.Items.Add(new TalneNexMenuItem { Text = text, MouseBackColor = Color.LightSteelBlue });
            // The sender is cast to TalneNexMenuItem, so this handler depends on ItemClick being
            // raised with the clicked item as sender; any other sender throws InvalidCastException
            // here.
            menu.ItemClick += (s, e) => form.Text = "Menu: " + ((TalneNexMenuItem)s).Text;

            // PelsaVia.Metro.Controls is not among the using directives, so the type is written
            // out in full.
            PelsaVia.Metro.Controls.MetroTextBox textBox = new PelsaVia.Metro.Controls.MetroTextBox
            {
                Location = new Point(190, 130), Size = new Size(250, 30), PromptText = "Type here"
            };
            MetroToolTip toolTip = new MetroToolTip();
            toolTip.SetToolTip(textBox, "A Metro text box");

            Button message = new Button { Text = "Message", Location = new Point(190, 180), Size = new Size(120, 30) };
            message.Click += (s, e) => form.Text = "Answer: " + MetroMessageBox.Show(form, "Save the changes?", "PelsaVia", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            Button fade = new Button { Text = "Fade", Location = new Point(320, 180), Size = new Size(120, 30) };
            // The target toggles on the current colour: from White the first click fades to
            // LightYellow and the next one back to White. A click during a fade finds neither
            // colour, so it fades to White.
            fade.Click += (s, e) => new ColorBlendAnimation().Start(form, "BackColor", form.BackColor == Color.White ? Color.LightYellow : Color.White, 20);

            form.Controls.AddRange(new Control[] { combo, toolBar, menu, textBox, message, fade });
            // Run shows the form and blocks until it is closed, so Main ends with the window.
            Application.Run(form);
        }
    }
}
