using System.Drawing;
using System.Windows.Forms;

namespace PelsaVia.Core
{
    /// <summary>
    /// Drawing helpers shared by the themed controls.
    /// </summary>
    public static class SThemeDrawing
    {
        /// <summary>
        /// Draws text with GDI inside bounds, placed as flags say.
        /// </summary>
        public static void DrawText(Graphics g, string text, Font font, Rectangle bounds, Color color, TextFormatFlags flags)
        {
            TextRenderer.DrawText(g, text, font, bounds, color, flags);
        }
    }
}
