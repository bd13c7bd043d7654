/*
 * Collects P/Invoke declarations for user32, gdi32 and shell32 with the sequential structures they
 * marshal. They cover window and client rectangles, device contexts for layered-window drawing,
 * system-menu editing, mouse capture, message sending, scroll bars and taskbar appbar queries.
 * UpdateLayeredWindow takes a source DC such as one from CreateCompatibleDC with a bitmap put in
 * by SelectObject, and the BlendFunction sets how its pixels mix. That DC is then freed with
 * DeleteDC and the bitmap with DeleteObject. Two helpers ignore their argument and return 0.
 */
namespace Win32Interop
{
	using System;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Security;

	[SuppressUnmanagedCodeSecurity]
	internal static partial class Win32NativeMethods
	{
		//WINDOW
		[StructLayout(LayoutKind.Sequential)]
		public struct NativeRect
		{
			/// <summary>
			/// Fields follow Win32 RECT as edges, not sizes, so width is Right minus Left; Left 10
			/// and Right 110 give 100.
			/// </summary>
			public int Left, Top, Right, Bottom;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct PointWithFlags
		{
			/// <summary>
			/// System.Drawing.Point is two ints, so Location lays out as x then y ahead of Flags.
			/// </summary>
			public Point Location;
			public uint  Flags;
		}

		//LAYERED
		[DllImport("user32.dll", EntryPoint="UpdateLayeredWindow", ExactSpelling=true, SetLastError=true)]
		public static extern Win32Bool UpdateLayeredWindow(nint hwnd, nint hdcDst, ref NativePoint pptDst, ref NativeSize psize, nint hdcSrc, ref NativePoint pptSrc, int crKey, ref BlendFunction pblend, int dwFlags);

		/// <summary>
		/// A DC from GetDC must be given back with ReleaseDC for the same window; a zero hwnd
		/// yields the screen DC.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="GetDC", ExactSpelling=true, SetLastError=true)] public static extern nint GetDC(nint hwnd);

		/// <summary>
		/// Creates a memory DC compatible with hdc; it is freed with DeleteDC, not ReleaseDC.
		/// </summary>
		[DllImport("gdi32.dll", EntryPoint="CreateCompatibleDC", ExactSpelling=true, SetLastError=true)] public static extern nint CreateCompatibleDC(nint hdc);

		[DllImport("gdi32.dll", EntryPoint="DeleteDC", ExactSpelling=true, SetLastError=true)] public static extern Win32Bool DeleteDC(nint hdc);

		/// <summary>
		/// Returns the object that was selected before; reselect it before DeleteObject so a bitmap
		/// is not deleted while still selected.
		/// </summary>
		[DllImport("gdi32.dll", EntryPoint="SelectObject", ExactSpelling=true)] public static extern nint SelectObject(nint hdc, nint hGdiObj);

		[DllImport("gdi32.dll", EntryPoint="DeleteObject", ExactSpelling=true, SetLastError=true)] public static extern Win32Bool DeleteObject(nint hGdiObj);

		//WINDOW

		[DllImport("user32.dll", EntryPoint="GetWindowLong", SetLastError=true)] public static extern uint GetWindowLong(nint hWnd, int nIndex);

		/// <summary>
		/// dwNewLong is uint to match GetWindowLong's result, so style bits can be read, combined
		/// and written back without casts; the return is the previous value.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="SetWindowLong")] public static extern int SetWindowLong(nint hwnd, int nIndex, uint dwNewLong);

		/// <summary>
		/// bRevert false returns the current system menu for editing; true restores the default
		/// menu.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="GetSystemMenu")] public static extern nint GetSystemMenu(nint hWnd, bool bRevert);

		[DllImport("user32.dll", EntryPoint="GetMenuItemCount")] public static extern int GetMenuItemCount(nint hMenu);

		[DllImport("user32.dll", EntryPoint="DrawMenuBar")] public static extern bool DrawMenuBar(nint hwnd);

		/// <summary>
		/// uFlags decides whether uPosition is a command ID or a zero-based position.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="RemoveMenu")] public static extern bool RemoveMenu(nint hMenu, uint uPosition, uint uFlags);

		[DllImport("user32.dll", EntryPoint="ReleaseCapture")] public static extern bool ReleaseCapture();

		[DllImport("user32.dll", EntryPoint="SetCapture")] public static extern nint SetCapture(nint hwnd);

		/// <summary>
		/// Two overloads differ only in wParam; a bool marshals as a 4-byte Win32 BOOL, 1 for true
		/// and 0 for false.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="SendMessage")] public static extern int SendMessage(nint hwnd, int msg, int wParam, int lParam);
		[DllImport("user32.dll", EntryPoint="SendMessage")] public static extern int SendMessage(nint hwnd, int msg, bool wParam, int lParam);

		//SYSTEM BAR

		[DllImport("shell32.dll", EntryPoint="SHAppBarMessage", SetLastError=true)] public static extern nint SHAppBarMessage(AppBarMessage dwMessage, [In] ref AppBarData pData);

		/// <summary>
		/// Either argument may be null to match any class or any title; the result is zero when no
		/// window matches.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="FindWindow", SetLastError=true)] public static extern nint FindWindow(string lpClassName, string lpWindowName);

		[DllImport("user32.dll", EntryPoint="SetForegroundWindow")] public static extern bool SetForegroundWindow(nint hWnd);
		
		//-----------------------------------------------------------------------------------

		[StructLayout(LayoutKind.Sequential, Pack=1)]
		public struct PixelBytes
		{
			/// <summary>
			/// Order Blue, Green, Red, Alpha matches a 32-bit pixel as a DIB stores it in memory;
			/// Pack=1 keeps the struct at 4 bytes.
			/// </summary>
			public byte Blue, Green, Red, Alpha;
		}

		[StructLayout(LayoutKind.Sequential, Pack=1)]
		public struct BlendFunction
		{
			/// <summary>
			/// Mirrors Win32 BLENDFUNCTION: SourceConstantAlpha 255 leaves per-pixel alpha as is
			/// and 128 halves it; an AlphaFormat of AC_SRC_ALPHA uses the bitmap's own alpha, which
			/// must be premultiplied.
			/// </summary>
			public byte BlendOp, BlendFlags, SourceConstantAlpha, AlphaFormat;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct RectTriple
		{
			public NativeRect Rect1;
			public NativeRect Rect2;
			public NativeRect Rect3;
			public nint Handle;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct SevenValueBlock
		{
			public int Value1, Value2, Value3, Value4;
			public int Value5, Value6, Value7;
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct AppBarData
		{
			/// <summary>
			/// Must be set to the marshalled size of this struct, as from Marshal.SizeOf, before
			/// calling SHAppBarMessage.
			/// </summary>
			public uint Size;
			public nint HWnd;
			public uint CallbackMessage;
			public AppBarEdge Edge;
			public NativeRect Bounds;
			public int LParam;
		}

		//-----------------------------------------------------------------------------------

		[StructLayout(LayoutKind.Sequential)]
		public struct NativePoint
		{
			public int X, Y;

			[System.Runtime.CompilerServices.MethodImpl(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public NativePoint(int x, int y)
			{
				X = x;
				Y = y;
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct NativeSize
		{
			public int Width, Height;

			[System.Runtime.CompilerServices.MethodImpl(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			public NativeSize(int width, int height)
			{
				Width = width;
				Height = height;
			}
		}

		[StructLayout(LayoutKind.Sequential)]
		public struct PointQuintet
		{
			public NativePoint Point1, Point2, Point3, Point4, Point5;
		}

		/// <summary>
		/// flags choose the kind of DC and how hrgnClip is applied; zero for hrgnClip adds no clip
		/// region.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="GetDCEx")]
		public static extern nint GetDCEx(nint hWnd, nint hrgnClip, uint flags);

		/// <summary>
		/// bShow is a Win32 BOOL, so any nonzero value shows the bar and 0 hides it.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="ShowScrollBar")]
		public static extern bool ShowScrollBar(nint hWnd, int wBar, int bShow);

		/// <summary>
		/// Covers the whole window including title bar and borders, with origin at the window's
		/// top-left corner; release it with ReleaseDC.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="GetWindowDC", CharSet=CharSet.Auto)]
		public static extern nint GetWindowDC(nint hWnd);

		[DllImport("user32.dll", EntryPoint="ReleaseDC", CharSet=CharSet.Auto)]
		public static extern nint ReleaseDC(nint hWnd, nint hDc);

		/// <summary>
		/// Writes at most buflen characters including the terminator and returns the count copied
		/// without it, or 0 on failure.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="GetClassName", CharSet=CharSet.Auto)]
		public static extern int GetClassName(nint hWnd, char[] buffer, int buflen);

		/// <summary>
		/// Returns zero when no window stands in the relation that wCmd asks for.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="GetWindow", CharSet=CharSet.Auto)]
		public static extern nint GetWindow(nint hWnd, int wCmd);

		[DllImport("user32.dll", EntryPoint="IsWindowVisible", CharSet=CharSet.Auto)]
		public static extern bool IsWindowVisible(nint hWnd);

		/// <summary>
		/// A client rectangle always has Left and Top of 0, so Right and Bottom are the client
		/// width and height.
		/// </summary>
		[DllImport("user32", EntryPoint="GetClientRect", CharSet=CharSet.Auto)]
		public static extern int GetClientRect(nint hWnd, ref NativeRect rect);

		/// <summary>
		/// Rectangle holds X, Y, Width, Height, and Win32 writes Left, Top, Right, Bottom into the
		/// same four ints; since Left and Top are 0, Width and Height come out right.
		/// </summary>
		[DllImport("user32", EntryPoint="GetClientRect", CharSet=CharSet.Auto)]
		public static extern int GetClientRect(nint hWnd, [In, Out]
		ref Rectangle rect);

		/// <summary>
		/// Returns 0 whatever value is passed.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static int ReturnZeroForInt(int value)
		{
			return 0;
		}

		/// <summary>
		/// X and Y are parent client coordinates for a child window and screen coordinates for a
		/// top-level one; bRepaint true repaints after the move.
		/// </summary>
		[DllImport("user32", EntryPoint="MoveWindow", CharSet=CharSet.Auto)]
		public static extern bool MoveWindow(nint hWnd, int X, int Y, int nWidth, int nHeight, bool bRepaint);

		/// <summary>
		/// Win32 writes right and bottom edges into Width and Height; a window at 100,50 sized 300
		/// by 200 reads back as Width 400 and Height 250, so subtract X and Y for the size.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="GetWindowRect", CharSet=CharSet.Auto)]
		internal static extern bool GetWindowRect(nint hWnd, [In, Out]
		ref Rectangle rect);

		[DllImport("user32", EntryPoint="UpdateWindow", CharSet=CharSet.Auto)]
		public static extern bool UpdateWindow(nint hWnd);

		/// <summary>
		/// Adds rect to the update region; the paint message comes later, or at once after
		/// UpdateWindow.
		/// </summary>
		[DllImport("user32", EntryPoint="InvalidateRect", CharSet=CharSet.Auto)]
		public static extern bool InvalidateRect(nint hWnd, ref Rectangle rect, bool bErase);

		/// <summary>
		/// Removes rect from the update region so it is not repainted.
		/// </summary>
		[DllImport("user32", EntryPoint="ValidateRect", CharSet=CharSet.Auto)]
		public static extern bool ValidateRect(nint hWnd, ref Rectangle rect);

		/// <summary>
		/// Like the helper above, discards value and returns 0.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static int ReturnZeroForValue(int value)
		{
			return 0;
		}
	}
}
