using PelsaVia.Metro.Components;

namespace PelsaVia.Metro.Interfaces
{
    /// <summary>
    /// A component that takes a Metro style and theme, either its own or from a style manager.
    /// </summary>
    public interface IMetroComponent
    {
        MetroColorStyle Style { get; set; }

        MetroThemeStyle Theme { get; set; }

        MetroStyleManager StyleManager { get; set; }
    }
}
