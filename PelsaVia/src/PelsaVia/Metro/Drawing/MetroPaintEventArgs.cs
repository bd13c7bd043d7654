/*
 * Bundles what a paint handler needs to draw: a back color, a fore color and a Graphics surface.
 * The constructor is the only place these values are set, because every setter is private, so a
 * handler can read them but not replace them.
 */
using System;
using System.Drawing;
using PelsaVia.Definitions;
using System.Runtime.CompilerServices;

namespace PelsaVia.Metro.Drawing
{
    public class MetroPaintEventArgs : EventArgs
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MetroPaintEventArgs(Color backColor, Color foreColor, Graphics g)
        {
            this.BackColor = backColor;
            this.ForeColor = foreColor;
            this.Graphics = g;
        }

        #region Class Properties

        public Color BackColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public Color ForeColor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public Graphics Graphics
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        #endregion
    }
}
