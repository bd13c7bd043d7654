/*
 * Holds one item's state (owner, identifier, layout rectangle, font, size and text color) as plain
 * get/set properties with no validation or change notification.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PelsaVia.Controls
{
	public class TalneNexItem
	{
		private TalneNex ownerChatListBox;

		/// <summary>
		/// ID starts at -1 until a caller assigns one; nothing here checks for duplicates.
		/// </summary>
		private int id = -1;

		/// <summary>
		/// Starts at the origin with width and height -1; the Bounds setter stores any rectangle
		/// unchanged.
		/// </summary>
		private Rectangle bounds = new Rectangle(0, 0, -1, -1);

		private Font font;

		/// <summary>
		/// Height and Width also start at -1 and are kept apart from bounds, so setting one never
		/// updates the other.
		/// </summary>
		private int height = -1;

		private int width = -1;

		private Color forecolor;

		public TalneNex OwnerChatListBox
		{
			get
			{
				return this.ownerChatListBox;
			}
			set
			{
				this.ownerChatListBox = value;
			}
		}

		public int ID
		{
			get
			{
				return this.id;
			}
			set
			{
				this.id = value;
			}
		}

		public Rectangle Bounds
		{
			get
			{
				return this.bounds;
			}
			set
			{
				this.bounds = value;
			}
		}

		public Font Font
		{
			get
			{
				return this.font;
			}
			set
			{
				this.font = value;
			}
		}

		public int Height
		{
			get
			{
				return this.height;
			}
			set
			{
				this.height = value;
			}
		}

		public int Width
		{
			get
			{
				return this.width;
			}
			set
			{
				this.width = value;
			}
		}

		public Color ForeColor
		{
			get
			{
				return this.forecolor;
			}
			set
			{
				this.forecolor = value;
			}
		}
	}
}
