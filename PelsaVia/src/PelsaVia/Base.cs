using System.Drawing;
using System.Resources;

namespace PelsaVia
{
    /// <summary>
    /// Images kept in PelsaVia.dll's own resources (Base.resx); both are blank placeholders until
    /// real art replaces the files under Resources.
    /// </summary>
    internal static class Base
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("PelsaVia.Base", typeof(Base).Assembly);

        /// <summary>
        /// The drop-down mark DMComboBox draws while its menu is closed.
        /// </summary>
        internal static Image DMComboBoxIcon
        {
            get { return (Image)resourceManager.GetObject("DMComboBoxIcon"); }
        }

        /// <summary>
        /// The drop-down mark DMComboBox draws while its menu is open.
        /// </summary>
        internal static Image DMComboBoxSelectIcon
        {
            get { return (Image)resourceManager.GetObject("DMComboBoxSelectIcon"); }
        }
    }
}
