namespace PelsaVia.Controls
{
	/// <summary>
	/// An entry of a list box that MyListBoxtEventArgs hands to its handlers.
	/// </summary>
	public class MyListBoxSubItem
	{
	}
}
