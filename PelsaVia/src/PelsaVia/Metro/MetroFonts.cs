using System.Drawing;

namespace PelsaVia.Metro
{
    /// <summary>
    /// The fonts Metro controls draw with.
    /// </summary>
    public static class MetroFonts
    {
        /// <summary>
        /// A new font for a text box: 9, 11 or 13 points for Small, Medium or Tall; Light uses the
        /// light face of Segoe UI and Bold the bold style. A missing family falls back to the
        /// system's sans serif.
        /// </summary>
        public static Font TextBox(MetroTextBoxSize size, MetroTextBoxWeight weight)
        {
            float points = (size == MetroTextBoxSize.Small) ? 9f : (size == MetroTextBoxSize.Medium) ? 11f : 13f;
            string family = (weight == MetroTextBoxWeight.Light) ? "Segoe UI Light" : "Segoe UI";
            return new Font(family, points, (weight == MetroTextBoxWeight.Bold) ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Point);
        }
    }
}
