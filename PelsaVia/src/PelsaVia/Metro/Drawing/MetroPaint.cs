using System.Drawing;

namespace PelsaVia.Metro.Drawing
{
    /// <summary>
    /// The colours each Metro theme paints with.
    /// </summary>
    public static class MetroPaint
    {
        /// <summary>
        /// Dark text for Light (and Default), light grey text for Dark.
        /// </summary>
        public static Color GetThemeForeColor(MetroThemeStyle theme)
        {
            return (theme == MetroThemeStyle.Dark) ? Color.FromArgb(204, 204, 204) : Color.FromArgb(0, 0, 0);
        }

        /// <summary>
        /// White for Light (and Default), near black for Dark.
        /// </summary>
        public static Color GetThemeBackColor(MetroThemeStyle theme)
        {
            return (theme == MetroThemeStyle.Dark) ? Color.FromArgb(17, 17, 17) : Color.White;
        }
    }
}
