/*
 * Exercises PelsaVia controls and the HTTP helper inside real WinForms forms. Each UI test puts
 * its control on a shown form through Show and drives it with synthetic mouse input through small
 * subclasses that reach protected handlers. It then asserts on public state and on the events
 * raised. Work that happens later, such as animations, tooltips and modal message boxes, is waited
 * for by pumping the message loop through PumpUntil or a WinForms timer. The HTTP tests start an
 * HttpListener on a loopback port that answers one or two requests, then check what HTTP.HttpGet
 * and HTTP.HttpPost return.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using PelsaVia;
using PelsaVia.Controls;
using PelsaVia.Metro;
using PelsaVia.Metro.Animation;
using PelsaVia.Metro.Components;
using PelsaVia.Metro.Forms;
using Xunit;
using MetroBox = PelsaVia.Metro.Controls.MetroTextBox;

namespace WebHelper.Tests
{
	public class PelsaViaLibraryTests
	{
		/// <summary>
		/// Exists only so the test can call the protected OnMouseDown. Press sends one left-button
		/// press at (5, 5), which is inside the box.
		/// </summary>
		private class Combo : DMComboBox
		{
			public void Press() { OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)); }
		}

		private class ToolBar : MetroToolBar
		{
			/// <summary>
			/// Sends move, down and up at the same point, in the order a real click arrives, so the
			/// bar sees hover, press and release at one position.
			/// </summary>
			public void ClickAt(int x, int y)
			{
				var e = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
				OnMouseMove(e);
				OnMouseDown(e);
				OnMouseUp(e);
			}
		}

		private class Menu : PelsaVia.TalneNex
		{
			/// <summary>
			/// OnClick carries no position, so a move to the point is sent first. The tests expect
			/// the clicked item to come from that last move.
			/// </summary>
			public void ClickAt(int x, int y)
			{
				OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, x, y, 0));
				OnClick(EventArgs.Empty);
			}
		}

		/// <summary>
		/// One DoEvents pass after Show lets the controls get handles and a first layout before the
		/// tests drive them. Callers wrap the form in using, and disposing a form disposes its
		/// child controls as well.
		/// </summary>
		private static Form Show(params Control[] controls)
		{
			var form = new Form { ClientSize = new Size(400, 300) };
			form.Controls.AddRange(controls);
			form.Show();
			Application.DoEvents();
			return form;
		}

		/// <summary>
		/// Polls the condition about every 10 ms while processing window messages, and gives up
		/// after 5 s without failing. The caller's own Assert then reports the timeout.
		/// </summary>
		private static void PumpUntil(Func<bool> done)
		{
			var watch = Stopwatch.StartNew();
			while (!done() && watch.ElapsedMilliseconds < 5000)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		[Fact]
		public void DMComboBox_ChoosingAMenuItemSetsSelectItemAndRaisesEvent()
		{
			var combo = new Combo { Size = new Size(120, 30), DM_Items = new[] { "A", "B", "C" } };
			int raised = 0;
			combo.DM_SelectedIndexChanged += (s, e) => raised++;
			using (Show(combo))
			{
				combo.Press();
				Assert.True(combo.menu.Visible);
				Assert.Equal(new[] { "A", "B", "C" }, combo.menu.Items.Cast<ToolStripItem>().Select(i => i.Text));
				// A mouse click on the item, as the menu receives it.
				var at = combo.menu.Items[1].Bounds;
				var e = new MouseEventArgs(MouseButtons.Left, 1, at.X + 5, at.Y + at.Height / 2, 0);
				// The drop-down's mouse handlers are protected members of ToolStrip, so they are
				// invoked by reflection. The point is 5 px in from the item's left edge, at its
				// vertical middle.
				foreach (var name in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
					typeof(ToolStrip).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo.menu, new object[] { e });
				Assert.Equal("B", combo.DM_SelectItem.Text);
				Assert.Equal(1, raised);
			}
		}

		[Fact]
		public void DMComboBox_SecondPressHidesMenuAndNewItemsReplaceOldOnes()
		{
			var combo = new Combo { Size = new Size(120, 30), DM_Items = new[] { "A", "B" } };
			using (Show(combo))
			{
				// The second press on the box is expected to close the menu that the first press
				// opened.
				combo.Press();
				combo.Press();
				Assert.False(combo.menu.Visible);
				combo.DM_Items = new[] { "X" };
				Assert.Equal("X", combo.menu.Items.Cast<ToolStripItem>().Single().Text);
				// Setting null is expected to empty the menu rather than keep the old items.
				combo.DM_Items = null;
				Assert.Empty(combo.menu.Items);
			}
		}

		// One item sits at 0..78, or at 0..114 when its spacing overflows the default width; three
		// overflow to 38 px items at x = 0, 43 and 86, and a fourth added after the first layout
		// makes four 28 px items at x = 0, 32, 64 and 96. Only the band from y = 20 down counts.
		[Theory]
		[InlineData(1, 0, 0, 30, 40, 0)]
		[InlineData(1, 0, 0, 30, 10, -1)]
		[InlineData(1, 100, 0, 100, 40, 0)]
		[InlineData(3, 0, 0, 60, 40, 1)]
		[InlineData(3, 0, 0, 160, 40, -1)]
		[InlineData(3, 0, 1, 100, 40, 3)]
		public void MetroToolBar_ClickInAnItemsBandSelectsIt(int count, int space, int later, int x, int y, int expected)
		{
			// count items are added before the bar is shown and later items after its first
			// layout. Traced: with 3 items, x = 60 lies in 43..81, so index 1; x = 160 lies past
			// 86 + 38 = 124, so none; with 3 + 1 items, x = 100 lies in 96..124, so index 3; y =
			// 10 lies above the band, so none.
			var bar = new ToolBar { Size = new Size(400, 58), ItemSpace = space };
			for (int i = 0; i < count; i++)
				bar.Items.Add(new MetroToolItem { Text = "Item" + i });
			int itemChanged = 0, indexChanged = 0;
			bar.SelectedItemChanged += (s, e) => itemChanged++;
			bar.SelectedIndexChanged += (s, e) => indexChanged++;
			using (Show(bar))
			{
				for (int i = 0; i < later; i++)
					bar.Items.Add(new MetroToolItem { Text = "Later" + i });
				bar.ClickAt(x, y);
				Assert.Equal(expected, bar.SelectedIndex);
				// A click that selects raises each change event exactly once, and a miss raises
				// neither.
				Assert.Equal(expected < 0 ? 0 : 1, itemChanged);
				Assert.Equal(itemChanged, indexChanged);
			}
		}

		// Items are 30 px tall, stacked from the top; below the last one no item is clicked.
		[Theory]
		[InlineData(45, 1)]
		[InlineData(5, 0)]
		[InlineData(120, -1)]
		public void TalneNex_ClickRaisesItemClickWithTheItemUnderTheMouse(int y, int expected)
		{
			// The menu is 150 px tall and holds three 30 px items covering y = 0..90. So y = 45
			// falls in the second item, y = 5 in the first, and y = 120 below all of them.
			var menu = new Menu { Size = new Size(100, 150) };
			var items = new[] { "One", "Two", "Three" }.Select(t => new TalneNexMenuItem { Text = t, Image = new Bitmap(16, 16) }).ToArray();
			foreach (var item in items)
				menu.Items.Add(item);
			object sender = null;
			menu.ItemClick += (s, e) => sender = s;
			using (Show(menu))
			{
				menu.ClickAt(10, y);
				// Refresh paints synchronously, so drawing after a click runs before the asserts.
				menu.Refresh();
				Assert.Same(expected < 0 ? null : items[expected], sender);
				// Adding an item to Items is expected to set that item's OwnerChatListBox to the
				// menu.
				Assert.All(items, i => Assert.Same(menu, i.OwnerChatListBox));
			}
		}

		[Theory]
		[InlineData(MessageBoxButtons.OK, DialogResult.OK, "OK")]
		[InlineData(MessageBoxButtons.OKCancel, DialogResult.Cancel, "Cancel")]
		[InlineData(MessageBoxButtons.YesNoCancel, DialogResult.No, "No")]
		public void MetroMessageBox_ReturnsThePressedButtonsResult(MessageBoxButtons buttons, DialogResult press, string caption)
		{
			string shownMessage = null, shownCaption = null;
			// MetroMessageBox.Show blocks in a modal loop, so the answer comes from a WinForms
			// timer whose ticks run on the same UI thread inside that loop. Each tick looks for an
			// open form whose type is named MessageBoxForm. Once that form is found, the tick
			// stops the timer, records the label and button text, and clicks the visible button
			// whose DialogResult matches the wanted one.
			var timer = new System.Windows.Forms.Timer { Interval = 50 };
			timer.Tick += (s, e) =>
			{
				var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
				if (box == null)
					return;
				timer.Stop();
				// Single over the visible buttons only: exactly one shown button may carry the
				// wanted result.
				var button = box.Controls.OfType<Button>().Single(b => b.Visible && b.DialogResult == press);
				shownMessage = box.Controls.OfType<Label>().Single().Text;
				shownCaption = button.Text;
				button.PerformClick();
			};
			timer.Start();
			var result = MetroMessageBox.Show(null, "Proceed?", "Title", buttons, MessageBoxIcon.Question);
			Assert.Equal(press, result);
			Assert.Equal("Proceed?", shownMessage);
			Assert.Equal(caption, shownCaption);
		}

		// Any property other than BackColor or ForeColor runs its ticks and changes nothing.
		[Theory]
		[InlineData("BackColor", "Red", "Red", "Black")]
		[InlineData("ForeColor", "Blue", "White", "Blue")]
		[InlineData("Text", "Red", "White", "Black")]
		public void ColorBlendAnimation_FadesToTheTargetAndCompletes(string property, string target, string back, string fore)
		{
			var panel = new Panel { BackColor = Color.White, ForeColor = Color.Black };
			bool completed = false;
			var animation = new ColorBlendAnimation();
			animation.AnimationCompleted += (s, e) => completed = true;
			using (Show(panel))
			{
				// Third row: a property that is neither colour leaves white on black, yet
				// AnimationCompleted must still fire.
				animation.Start(panel, property, Color.FromName(target), 5);
				PumpUntil(() => completed);
				Assert.True(completed);
				Assert.Equal(Color.FromName(back).ToArgb(), panel.BackColor.ToArgb());
				Assert.Equal(Color.FromName(fore).ToArgb(), panel.ForeColor.ToArgb());
			}
		}

		[Theory]
		[InlineData("gzip", true)]
		[InlineData("gzip", false)]
		[InlineData("deflate", false)]
		[InlineData(null, true)]
		[InlineData(null, false)]
		public void HttpGet_ReturnsThePageAndUnpacksGzip(string encoding, bool accept)
		{
			// Next(2000) gives 0..1999, so the port lies in 18000..19999. BeginGetContext is
			// called once, so the listener answers a single request.
			int port = 18000 + new Random().Next(2000);
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			// Every row expects the same text back. So the body must be unpacked by its
			// Content-Encoding, gzip or deflate, whether or not AcceptGZIP is set, and decoded as
			// UTF-8 so that 你好 survives.
			listener.BeginGetContext(ar =>
			{
				var context = listener.EndGetContext(ar);
				byte[] body = Encoding.UTF8.GetBytes("你好 page");
				if (encoding != null)
				{
					var packed = new MemoryStream();
					// Leaving the using flushes the compressor's final block before ToArray.
					// ToArray still works on the closed MemoryStream.
					using (Stream gz = encoding == "gzip" ? (Stream)new GZipStream(packed, CompressionMode.Compress) : new DeflateStream(packed, CompressionMode.Compress))
						gz.Write(body, 0, body.Length);
					body = packed.ToArray();
					context.Response.AddHeader("Content-Encoding", encoding);
				}
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}, null);
			try
			{
				string page = HTTP.HttpGet("http://127.0.0.1:" + port + "/", Encoding.UTF8, "test", 5000, new GZIP { AcceptGZIP = accept }, null);
				Assert.Equal("你好 page", page);
			}
			finally
			{
				listener.Close();
			}
		}

		// The page answers a GET with a redirect; the form goes by POST to where it points.
		[Fact]
		public void HttpPost_PostsTheFormWhereThePageRedirects()
		{
			int port = StandIns.FreePort();
			var listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			// answer is declared first so the lambda can register itself again after sending the
			// redirect. The GET gets a 302 to /post, and the next request's body is echoed back
			// behind its path.
			AsyncCallback answer = null;
			answer = ar =>
			{
				var context = listener.EndGetContext(ar);
				if (context.Request.HttpMethod == "GET")
				{
					context.Response.StatusCode = 302;
					context.Response.AddHeader("Location", "/post");
					context.Response.Close();
					listener.BeginGetContext(answer, null);
					return;
				}
				string form = new StreamReader(context.Request.InputStream).ReadToEnd();
				byte[] body = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath + " " + form);
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			};
			listener.BeginGetContext(answer, null);
			try
			{
				var form = new System.Collections.Generic.Dictionary<string, string> { { "name", "中" } };
				string reply = HTTP.HttpPost("http://127.0.0.1:" + port + "/form", form, Encoding.UTF8, null, null, "test", 5000, null, null);
				// Expected value: the path /post, then the form with 中 sent as its three UTF-8
				// bytes in lower-case hex.
				Assert.Equal("/post name=%e4%b8%ad", reply);
			}
			finally
			{
				listener.Close();
			}
		}

		[Fact]
		public void HttpGet_GivesNullWhenNothingAnswers()
		{
			// Nothing listens on loopback port 1, and an empty URL cannot be requested. Both calls
			// are expected to give null rather than throw.
			Assert.Null(HTTP.HttpGet("http://127.0.0.1:1/", Encoding.UTF8, "test", 2000, null, null));
			Assert.Null(HTTP.HttpGet("", Encoding.UTF8, "test", 2000, null, null));
		}

		[Theory]
		[InlineData("a b", "%61%20%62")]
		[InlineData("中", "%e4%b8%ad")]
		[InlineData("", "")]
		public void HttpUrlEncode_EncodesEveryUtf8Byte(string text, string expected)
		{
			// Every byte is percent-encoded, letters included: "a b" becomes 61 20 62, and 中
			// becomes its UTF-8 bytes e4 b8 ad, in lower-case hex.
			Assert.Equal(expected, HTTP.HttpUrlEncode(text));
		}

		[Fact]
		public void MetroTextBox_KeepsPromptAndTypedTextAndIcon()
		{
			// The padded prompt is expected back trimmed, and the inner TextBox sits at x = 19
			// when a 16 px icon is set.
			var box = new MetroBox { Size = new Size(200, 30), PromptText = "  Search  ", Icon = new Bitmap(16, 16) };
			using (Show(box))
			{
				Assert.Equal("Search", box.PromptText);
				var inner = box.Controls.OfType<TextBox>().Single();
				Assert.Equal(19, inner.Left);
				box.AppendText("abc");
				Assert.Equal("abc", box.Text);
				int resized = 0;
				box.Resize += (s, e) => resized++;
				// One width change must raise Resize exactly once.
				box.Width = 220;
				Assert.Equal(1, resized);
				box.Refresh();
				Application.DoEvents();
			}
		}

		// A style manager's theme wins over the box's own, and each theme brings its colours.
		[Theory]
		[InlineData(MetroThemeStyle.Dark, MetroThemeStyle.Dark, 17, 204)]
		[InlineData(MetroThemeStyle.Light, MetroThemeStyle.Light, 255, 0)]
		public void MetroTextBox_FollowsThemeAndStyleManager(MetroThemeStyle managerTheme, MetroThemeStyle expected, int back, int fore)
		{
			// The box asks for Dark, but the manager's theme wins. A Dark manager gives 17 grey on
			// back and 204 grey on fore; a Light manager gives white back and black fore.
			var box = new MetroBox { Theme = MetroThemeStyle.Dark };
			box.StyleManager = new MetroStyleManager { Theme = managerTheme };
			Assert.Equal(expected, box.Theme);
			Assert.Equal(Color.FromArgb(back, back, back).ToArgb(), box.BackColor.ToArgb());
			Assert.Equal(Color.FromArgb(fore, fore, fore).ToArgb(), box.ForeColor.ToArgb());
		}

		[Fact]
		public void MetroToolTip_DrawsTheControlsTip()
		{
			var button = new Button { Size = new Size(80, 30) };
			var tip = new MetroToolTip();
			string drawn = null;
			// The tip is owner-drawn, so its Draw event is expected to carry the tip text. Drawing
			// happens as messages are processed, which is why PumpUntil waits for it.
			tip.Draw += (s, e) => drawn = e.ToolTipText;
			using (Show(button))
			{
				tip.SetToolTip(button, "Tip text");
				tip.Show("Tip text", button, 0, 30);
				PumpUntil(() => drawn != null);
				Assert.Equal("Tip text", tip.GetToolTip(button));
				Assert.Equal("Tip text", drawn);
				tip.Hide(button);
			}
		}
	}
}
