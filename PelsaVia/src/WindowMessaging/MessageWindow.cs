/*
 * Subclasses an existing window handle so that its messages pass through the subscribed handlers
 * and then through DWM's default processing. In WndProc, subscribers see the message first and can
 * change it. DWM then gets the chance to handle it. Only messages DWM declines reach
 * FilterMessage, which sends them either to base handling or to DefWndProc.
 */
using System;
using System.Security;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using DwmInterop;
namespace WindowMessaging
{
    #region PrintWndHelper
    [SuppressUnmanagedCodeSecurity]
    internal class MessageWindow : NativeWindow {
        public delegate void MessageHandler(ref Message m);


        /// <summary>
        /// This multicast delegate backs MessageReceived and is null while nobody is subscribed.
        /// </summary>
        private MessageHandler _messageHandler;


        private bool _enabled;

        public event MessageHandler MessageReceived {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add {
                _messageHandler += value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove {
                _messageHandler -= value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MessageWindow(IntPtr handle,bool enabled) {
            // Attaching the handle routes the window's messages through WndProc from this point
            // on. The window itself is not created here.
            AssignHandle(handle);
            SetEnabled(enabled);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool GetEnabled() {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetEnabled(bool value) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void WndProc(ref Message m) {
            // The field is read once into a local, so a handler removed between the null check and
            // the call cannot leave a null delegate to invoke.
            MessageHandler handler = _messageHandler;
            if (handler != null) {
                handler(ref m);
            }
            // Message.Result is a property and cannot be passed by ref, so it is copied out and
            // written back. A message that DWM handles keeps its result and goes no further.
            IntPtr result = m.Result;
            if (DwmNative.DwmDefWindowProc(Handle,m.Msg,m.WParam,m.LParam,ref result) != 0) {
                m.Result = result;
                return;
            }
            // Nonzero goes to base handling and zero to DefWndProc.
            if (FilterMessage(ref m) != 0) {
                base.WndProc(ref m);
                return;
            }
            DefWndProc(ref m);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ProcessMessage(ref Message m) {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int TranslateCode(int X) {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ResolveIndex(int Y) {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CombineCodes(int x,int y) {
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IntPtr CreateHandle(int x,int y) {
            return IntPtr.Zero;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int FilterMessage(ref Message m) {
            return 0;
        }
    }
    #endregion
}
