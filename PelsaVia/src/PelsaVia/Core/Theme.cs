using System.Collections.Generic;
using System.Drawing;

namespace PelsaVia.Core
{
    /// <summary>
    /// A table of named colours that controls read by key when they paint.
    /// </summary>
    public class Theme
    {
        private static readonly Theme current = new Theme();

        private readonly Dictionary<string, Color> colors = new Dictionary<string, Color>
        {
            { "MetroToolBar.ForeColor", Color.FromArgb(64, 64, 64) },
            { "MetroToolBar.Hover.ForeColor", Color.White },
            { "MetroToolBar.Hover.FillColor", Color.FromArgb(0, 122, 204) },
        };

        /// <summary>
        /// The theme every control of the library paints with.
        /// </summary>
        public static Theme Current
        {
            get { return current; }
        }

        /// <summary>
        /// Returns the colour held for key, or Color.Empty for a key the table lacks.
        /// </summary>
        public Color GetColor(string key)
        {
            Color color;
            return this.colors.TryGetValue(key, out color) ? color : Color.Empty;
        }
    }
}
