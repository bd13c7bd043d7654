namespace Win32Interop
{
	/// <summary>
	/// The Win32 BOOL that the imported calls return: zero is false, any other value true.
	/// </summary>
	public enum Win32Bool
	{
		False = 0,
		True = 1
	}

	/// <summary>
	/// The dwMessage values of SHAppBarMessage.
	/// </summary>
	public enum AppBarMessage
	{
		New = 0,
		Remove = 1,
		QueryPos = 2,
		SetPos = 3,
		GetState = 4,
		GetTaskbarPos = 5,
		Activate = 6,
		GetAutoHideBar = 7,
		SetAutoHideBar = 8,
		WindowPosChanged = 9,
		SetState = 10
	}

	/// <summary>
	/// The screen edge an application bar is docked to (APPBARDATA.uEdge).
	/// </summary>
	public enum AppBarEdge
	{
		Left = 0,
		Top = 1,
		Right = 2,
		Bottom = 3
	}
}
