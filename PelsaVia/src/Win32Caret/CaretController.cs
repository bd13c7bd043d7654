/*
 * Wraps the user32 caret functions behind one class, with imports to create, move, show, hide and
 * destroy the system caret and a field for the owning window's handle. The system caret follows a
 * fixed Win32 order: CreateCaret must come first, then SetCaretPos and ShowCaret, and DestroyCaret
 * releases it. The instance methods return true or do nothing and make no native calls.
 */
namespace Win32Caret
{
    using System;
	using System.Runtime.InteropServices;
	using System.Security;

    /// <summary>
    /// Skips the code-access security stack walk on each call into these native functions.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    internal sealed class CaretController
    {
		private nint windowHandle;

		/// <summary>
		/// bitmap stands where Win32 takes an HBITMAP; passing 0 gives a solid caret of the given
		/// width and height.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="CreateCaret")]
		private static extern bool CreateCaret(nint hwnd, int bitmap, int width, int height);

		/// <summary>
		/// Coordinates are in the client area of the window that owns the caret; no window handle
		/// is passed.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="SetCaretPos")]
		private static extern bool SetCaretPos(int x, int y);

		[DllImport("user32.dll", EntryPoint="DestroyCaret")]
		private static extern bool DestroyCaret();

		/// <summary>
		/// Hiding is cumulative: each HideCaret must be matched by a ShowCaret before the caret
		/// appears again.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="ShowCaret")]
		private static extern bool ShowCaret(nint hwnd);

		/// <summary>
		/// Public, unlike the other caret imports, so code outside this class can hide the caret
		/// for any window handle.
		/// </summary>
		[DllImport("user32.dll", EntryPoint="HideCaret")]
		public static extern bool HideCaret(nint hwnd);

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CaretController(nint handle) {}

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CanMoveCaret(int x, int y)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ResetCaret()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void ClearCaretGraphic()
        {
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CanPlaceCaret(int x, int y)
        {
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RefreshCaret()
        {
        }
    }
}
