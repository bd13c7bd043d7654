using System;

namespace Interop.Memory
{
	/// <summary>
	/// Reads the strings that the library keeps hidden in its own resources. They are not decoded
	/// here: every call throws.
	/// </summary>
	internal static class NativeInterop
	{
		internal static string ReadDecryptedString(int offset)
		{
			throw new NotSupportedException("Hidden string " + offset + " is not decoded.");
		}
	}
}
