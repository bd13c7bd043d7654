/*
 * Read-only event data pairing two list-box sub-items: the one under the mouse and the selected
 * one.
 */
namespace PelsaVia.Controls
{
	public class MyListBoxtEventArgs
	{
		private MyListBoxSubItem mouseOnSubItem;

		private MyListBoxSubItem selectSubItem;

		public MyListBoxSubItem MouseOnSubItem => mouseOnSubItem;

		public MyListBoxSubItem SelectSubItem => selectSubItem;

		/// <summary>
		/// Stores both references as given, without null checks.
		/// </summary>
		public MyListBoxtEventArgs(MyListBoxSubItem mouseonsubitem, MyListBoxSubItem selectsubitem)
		{
			selectSubItem = selectsubitem;
			mouseOnSubItem = mouseonsubitem;
		}
	}
}
