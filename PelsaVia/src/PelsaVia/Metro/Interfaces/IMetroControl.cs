namespace PelsaVia.Metro.Interfaces
{
    /// <summary>
    /// A control that takes a Metro style and theme, either its own or from a style manager, as a
    /// Metro component does.
    /// </summary>
    public interface IMetroControl : IMetroComponent
    {
    }
}
