namespace PelsaVia.Metro.Native
{
	/// <summary>
	/// The screen edge the taskbar stands at.
	/// </summary>
	public enum TaskbarPosition
	{
		Unknown = -1,
		Left = 0,
		Top = 1,
		Right = 2,
		Bottom = 3
	}
}
