/*
 * Declares P/Invoke entry points into dwmapi.dll and uxtheme.dll, with the structs they marshal,
 * for composition, glass frames, blur, thumbnails, frame timing and window theme attributes.
 * Structs reach native code by ref, so each one's field order and field sizes must match the
 * native layout. The DWM calls return an HRESULT in which zero means success. DwmDefWindowProc is
 * the exception: its nonzero result means DWM handled the message. The static constructor fills
 * IsVistaOrLater before any member is used.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Security;
namespace DwmInterop
{
    #region DwmMethod
    [SuppressUnmanagedCodeSecurity]
    internal partial class DwmNative {
        //Composition
        [DllImport("dwmapi.dll")]
        public static extern int DwmIsCompositionEnabled(ref int pfEnabled);

        /// <summary>
        /// This is the same entry point as the ref int overload. Default marshaling turns bool into
        /// a 4-byte Win32 BOOL, so any nonzero value arrives as true.
        /// </summary>
        [DllImport("dwmapi.dll")]
        public static extern int DwmIsCompositionEnabled(out bool pfEnabled);

        [DllImport("dwmapi.dll")]
        public static extern int DwmEnableComposition(int uCompositionAction);

        [DllImport("dwmapi.dll")]
        public static extern int DwmEnableMMCSS(int fEnableMMCSS);
        /// <summary>
        /// IsVistaOrLater is read-only after the static constructor sets it. Callers can check it
        /// before touching a dwmapi.dll import, because that library does not exist below major
        /// version 6.
        /// </summary>
        public readonly static bool IsVistaOrLater;

        //Blur
        [DllImport("dwmapi.dll")]
        public static extern int DwmEnableBlurBehindWindow(IntPtr hWnd, ref BlurBehind pBlurBehind);

        //Frame
        [DllImport("dwmapi.dll")]
        public static extern int DwmExtendFrameIntoClientArea(IntPtr hWnd, ref FrameMargins pMarInset);

        [DllImport("dwmapi.dll")]
        public static extern int DwmModifyPreviousDxFrameDuration(IntPtr hWnd, Int32 cRefreshes, int fRelative);

        [DllImport("dwmapi.dll")]
        public static extern int DwmSetDxFrameDuration(IntPtr hWnd, Int32 cRefreshes);

        [DllImport("dwmapi.dll")]
        public static extern int DwmSetPresentParameters(IntPtr hWnd, ref PresentParameters pPresentParams);

        //Color
        [DllImport("dwmapi.dll")]
        public static extern int DwmGetColorizationColor(ref Int32 pcrColorization, ref int pfOpaqueBlend);

        //Info
        [DllImport("dwmapi.dll")]
        public static extern int DwmGetCompositionTimingInfo(IntPtr hWnd, ref TimingInfo pTimingInfo);

        [DllImport("dwmapi.dll")]
        public static extern int DwmGetWindowAttribute(IntPtr hWnd, int dwAttribute, IntPtr pvAttribute, int cbAttribute);

        [DllImport("dwmapi.dll")]
        public static extern int DwmSetWindowAttribute(IntPtr hWnd, int dwAttribute, IntPtr pvAttribute, int cbAttribute);

        [DllImport("dwmapi.dll")]
        public static extern int DwmSetWindowAttribute(IntPtr hWnd, int dwAttribute, ref int pvAttribute, int cbAttribute);

        //Thumbnail
        [DllImport("dwmapi.dll")]
        public static extern int DwmQueryThumbnailSourceSize(IntPtr hThumbnail, ref Size pSize);

        /// <summary>
        /// On success phThumbnail receives the handle that DwmUpdateThumbnailProperties and
        /// DwmQueryThumbnailSourceSize take. DwmUnregisterThumbnail releases that handle.
        /// </summary>
        [DllImport("dwmapi.dll")]
        public static extern int DwmRegisterThumbnail(IntPtr hWndDest, IntPtr hWndSrc, out IntPtr phThumbnail);

        [DllImport("dwmapi.dll")]
        public static extern int DwmUnregisterThumbnail(IntPtr hThumbnail);

        [DllImport("dwmapi.dll")]
        public static extern int DwmUpdateThumbnailProperties(IntPtr hThumbnail, ref ThumbnailProperties ptnProperties);



        /// <summary>
        /// Returns nonzero when DWM processed the message itself. In that case plResult holds the
        /// value the window procedure must return, and MessageWindow.WndProc depends on this.
        /// </summary>
        [DllImport("dwmapi.dll")]
        public static extern int DwmDefWindowProc(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam, ref IntPtr plResult);


        static DwmNative() {
            // A major version of 6 or above counts: version 6.1 gives true and 5.1 gives false.
            IsVistaOrLater=(Environment.OSVersion.Version.Major>=6);
        }


        /// <summary>
        /// The explicit offsets 0, 4, 8 and 12 reproduce the 16-byte Win32 RECT. It stores edges,
        /// not a width and height: a rectangle 100 wide at x 10 has Left 10 and Right 110.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct NativeRect {
            [FieldOffset(0)]
            public int Left;
            [FieldOffset(4)]
            public int Top;
            [FieldOffset(8)]
            public int Right;
            [FieldOffset(12)]
            public int Bottom;

            public NativeRect(Rectangle rectangle) : this() {
            }

            public NativeRect(int left,int top,int right,int bottom) : this() {
            }

            public void Clear() {
            }

            public void SetFromRectangle(Rectangle rectangle) {
            }

            public void SetCoordinates(int left,int top,int right,int bottom) {
            }

            public Rectangle ToRectangle() {
                return default(Rectangle);
            }

            public int GetWidth() {
                return 0;
            }

            public Size GetSize() {
                return default(Size);
            }

            public int GetHeight() {
                return 0;
            }
        }


        public struct BlurBehind {
            public int Flags;
            public int EnableFlag;
            public IntPtr RegionHandle;
            public int TransitionOnMaximized;

            /// <summary>
            /// These are static fields rather than properties so they can be passed directly to
            /// DwmEnableBlurBehindWindow, whose ref parameter needs a variable.
            /// </summary>
            public static BlurBehind Enabled = new BlurBehind(true);
            public static BlurBehind Disabled = new BlurBehind(false);

            private BlurBehind(bool enable) : this() {
            }
        }

        public struct FrameMargins {
            public Int32 Left;
            public Int32 Right;
            public Int32 Top;
            public Int32 Bottom;


            /// <summary>
            /// The arguments run left, right, top, bottom, as in the native MARGINS struct, not
            /// left, top, right, bottom as in NativeRect. For example, new FrameMargins(1, 2, 3, 4)
            /// gives Right 2 and Top 3.
            /// </summary>
            public FrameMargins(int left,int right,int top,int bottom) {
                Left=left;
                Right=right;
                Top=top;
                Bottom=bottom;
            }
        }


        public struct Rational {
            public int Numerator;
            public int Denominator;
        }

        public struct TimingInfo {
            /// <summary>
            /// DWM expects StructSize to hold this struct's byte size, as Marshal.SizeOf reports
            /// it, before DwmGetCompositionTimingInfo fills the other fields.
            /// </summary>
            public int StructSize;
            public Rational RefreshRate;
            public Rational ComposeRate;
            public long RefreshPeriodQpc;
            public long VBlankQpc;
            public long VBlankCount;
            public long TargetQpc;
            public long DisplayQpc;
            public long DisplayAt;
            public int RefreshCount;
            public long PresentQpc;
            public long PresentCount;
            public long ComposedFrames;
            public long DroppedFrames;
            public long MissedFrames;
            public long FrameDuration;
            public long FrameCount;
        }


        public struct PresentParameters {
            public int StructSize;
            public int QueueFlag;
            public long RefreshStart;
            public int BufferCount;
            public int UseSourceRect;
            public Rational RefreshRate;
            public int Reserved;
            public SourceSampling Sampling;
        }

        /// <summary>
        /// Passed to DwmUpdateThumbnailProperties. Flags marks which members DWM applies, so
        /// unmarked members can stay zero. Visible and ClientAreaOnly are 4-byte BOOLs, and Opacity
        /// runs from 0 to 255.
        /// </summary>
        public struct ThumbnailProperties {
            public int Flags;
            public NativeRect Destination;
            public NativeRect Source;
            public byte Opacity;
            public int Visible;
            public int ClientAreaOnly;
        }




        [DllImport("uxtheme.dll")]
        public extern static int SetWindowThemeAttribute(IntPtr hwnd, WINDOWTHEMEATTRIBUTETYPE eAttribute, ref ThemeAttributeOptions pvAttribute, uint cbAttribute);

        /// <summary>
        /// Mask chooses which bits of Flags take effect. A bit set in Mask but clear in Flags is
        /// switched off, and bits outside Mask are left unchanged.
        /// </summary>
        public struct ThemeAttributeOptions {
            public uint Flags;
            public uint Mask;
        }

        public enum WINDOWTHEMEATTRIBUTETYPE {
            WTA_NONCLIENT = 1,
        }

        /// <summary>
        /// Single-bit values that combine with bitwise OR for Flags and Mask; for example, FlagOne
        /// | FlagFour is 5.
        /// </summary>
        public static uint FlagOne = 0x00000001;
        public static uint FlagTwo = 0x00000002;
        public static uint FlagFour = 0x00000004;
        public static uint FlagEight = 0x00000008;
    }
    #endregion
}
