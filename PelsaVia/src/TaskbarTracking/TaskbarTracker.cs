/*
 * Holds a snapshot of the taskbar's bounds, edge position, auto-hide state and always-on-top
 * state. Public getters expose these values, and only the class's private setters can change them.
 * Until a setter runs, every value keeps its type default: an empty rectangle at 0,0, the zero
 * value of TaskbarPosition, and false for both flags.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Security;
using PelsaVia.Metro.Native;

namespace TaskbarTracking
{
    internal class TaskbarTracker
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [SecuritySafeCritical]
        public TaskbarTracker() {
        }

        /// <summary>
        /// Location and GetSize derive from _bounds. Bounds of 0, 1040, 1920, 40 give Location
        /// 0,1040 and a size of 1920 by 40.
        /// </summary>
        public Point Location => _bounds.Location;

        private Rectangle _bounds;


        private TaskbarPosition _position;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public Rectangle GetTaskbarBounds() {
            return _bounds;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetTaskbarBounds(Rectangle value) {
            _bounds = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public TaskbarPosition GetTaskbarPosition() {
            return _position;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetTaskbarPosition(TaskbarPosition value) {
            _position = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public Size GetSize() {
            return _bounds.Size;
        }

        private bool _isAutoHide;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public bool GetIsAutoHide() {
            return _isAutoHide;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetIsAutoHide(bool value) {
            _isAutoHide=value;
        }

        private bool _isAlwaysOnTop;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public bool GetIsAlwaysOnTop() {
            return _isAlwaysOnTop;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        private void SetIsAlwaysOnTop(bool value) {
            _isAlwaysOnTop=value;
        }
    }
}
