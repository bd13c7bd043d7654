/*
 * Declares GDI+ flat-API effect bindings and a kernel32 memory copy, with static state for two
 * effect GUIDs, a native effect handle and a parameter buffer. The static constructor calls
 * Prepare, then Initialize, then builds the GUID fields from strings returned by
 * NativeInterop.ReadDecryptedString. The managed methods return fixed values: IsEnabled and
 * IsReady return true, the handle methods return IntPtr.Zero, and the count, index and status
 * methods return 0.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Interop.Memory;

namespace ImageEffects;

internal class GdiPlusEffectInterop
{
	/// <summary>
	/// Assigned only when IsReady returns false, so with IsReady returning true it keeps
	/// Guid.Empty.
	/// </summary>
	private static Guid primaryEffectGuid;

	private static Guid secondaryEffectGuid;

	private static nint effectHandle;

	private static nint parameterBuffer;

	private static int parameterSize;

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool IsEnabled()
	{
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool IsReady()
	{
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Bitmap CreateBitmap(object image, float radius)
	{
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static IntPtr GetEffectHandle(object bitmap)
	{
		return IntPtr.Zero;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static TResult ResolveAs<TResult>(object value, object type)
	{
		return default(TResult);
	}

	/// <summary>
	/// Copies length bytes from source to destination; the two ranges may overlap.
	/// </summary>
	[DllImport("kernel32.dll", EntryPoint = "RtlMoveMemory", SetLastError = true)]
	private static extern void RtlMoveMemory(IntPtr destination, IntPtr source, int length);

	/// <summary>
	/// Each GDI+ import returns a Status code where 0 means Ok, so callers must check the int
	/// rather than expect an exception.
	/// </summary>
	[DllImport("gdiplus.dll", EntryPoint = "GdipCreateEffect", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
	private static extern int GdipCreateEffect(Guid guid, out IntPtr effect);

	[DllImport("gdiplus.dll", EntryPoint = "GdipDeleteEffect", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
	private static extern int GdipDeleteEffect(IntPtr effect);

	[DllImport("gdiplus.dll", EntryPoint = "GdipGetEffectParameterSize", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
	private static extern int GdipGetEffectParameterSize(IntPtr effect, out uint size);

	[DllImport("gdiplus.dll", EntryPoint = "GdipSetEffectParameters", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
	private static extern int GdipSetEffectParameters(IntPtr effect, IntPtr parameters, uint size);

	/// <summary>
	/// size is passed by ref, so the call both reads the buffer length and can write back the
	/// length it used.
	/// </summary>
	[DllImport("gdiplus.dll", EntryPoint = "GdipGetEffectParameters", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
	private static extern int GdipGetEffectParameters(IntPtr effect, ref uint size, IntPtr parameters);

	/// <summary>
	/// Applies the effect in place to the bitmap within area, unlike the next import, which writes
	/// its result to a new output bitmap.
	/// </summary>
	[DllImport("gdiplus.dll", EntryPoint = "GdipBitmapApplyEffect", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
	private static extern int GdipBitmapApplyEffect(IntPtr bitmap, IntPtr effect, ref Rectangle area, bool useAuxData, IntPtr auxData, int auxDataSize);

	[DllImport("gdiplus.dll", EntryPoint = "GdipBitmapCreateApplyEffect", ExactSpelling = true, CharSet = CharSet.Unicode, SetLastError = true)]
	private static extern int GdipBitmapCreateApplyEffect(ref IntPtr inputBitmaps, int bitmapCount, IntPtr effect, ref Rectangle area, ref Rectangle outputArea, out IntPtr outputBitmap, bool useAuxData, IntPtr auxData, int auxDataSize);

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void ApplyEffect(object bitmap, ref Rectangle area, float radius = 10f, bool expandEdge = false)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public GdiPlusEffectInterop()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int GetStatus(object value)
	{
		return 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int GetCount(object value)
	{
		return 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Release(object value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Reset(object value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int GetIndex(object value)
	{
		return 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static IntPtr AllocateHandle(int size)
	{
		return IntPtr.Zero;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void WriteToHandle(object value, IntPtr handle, bool deleteOld)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static IntPtr ToHandle(object value)
	{
		return IntPtr.Zero;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void FreeHandle(IntPtr handle)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Initialize()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Flush(object value)
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void Prepare()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	static GdiPlusEffectInterop()
	{
		// Runs once, before first use of the type; Prepare and Initialize run before either GUID
		// is built.
		Prepare();
		Initialize();
		if (!IsReady())
		{
			// new Guid throws FormatException on a malformed string; thrown here, it surfaces as
			// TypeInitializationException, and the type stays unusable.
			primaryEffectGuid = new Guid(NativeInterop.ReadDecryptedString(9768));
		}
		secondaryEffectGuid = new Guid(NativeInterop.ReadDecryptedString(9848));
	}

	/// <summary>
	/// Structs default to sequential layout, so field order sets the marshaled memory order;
	/// reordering changes what native code reads.
	/// </summary>
	private struct ScalePair
	{
		internal float First;

		internal float Second;
	}

	private struct ThresholdSetting
	{
		internal float Value;

		/// <summary>
		/// As a struct field, bool marshals as a 4-byte Win32 BOOL by default, not a single byte.
		/// </summary>
		internal bool Enabled;
	}
}
