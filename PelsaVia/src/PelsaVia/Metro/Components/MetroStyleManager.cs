using System.ComponentModel;

namespace PelsaVia.Metro.Components
{
    /// <summary>
    /// Holds one Style and Theme for many controls: a control given this manager reads both from
    /// it instead of its own values.
    /// </summary>
    public class MetroStyleManager : Component
    {
        private MetroColorStyle metroStyle = MetroColorStyle.White;

        private MetroThemeStyle metroTheme = MetroThemeStyle.Light;

        [Category("Metro Appearance")]
        [DefaultValue(MetroColorStyle.White)]
        public MetroColorStyle Style
        {
            get { return metroStyle; }
            set { metroStyle = value; }
        }

        [Category("Metro Appearance")]
        [DefaultValue(MetroThemeStyle.Light)]
        public MetroThemeStyle Theme
        {
            get { return metroTheme; }
            set { metroTheme = value; }
        }
    }
}
