namespace PelsaVia.Metro
{
    /// <summary>
    /// The accent colour of a Metro control; Default leaves the control's own choice.
    /// </summary>
    public enum MetroColorStyle
    {
        Default,
        White,
        Black,
        Blue,
        Green,
        Red
    }

    /// <summary>
    /// The theme of a Metro control; Default leaves the control's colours as they are.
    /// </summary>
    public enum MetroThemeStyle
    {
        Default,
        Light,
        Dark
    }

    /// <summary>
    /// The font size of a MetroTextBox.
    /// </summary>
    public enum MetroTextBoxSize
    {
        Small,
        Medium,
        Tall
    }

    /// <summary>
    /// The font weight of a MetroTextBox.
    /// </summary>
    public enum MetroTextBoxWeight
    {
        Light,
        Regular,
        Bold
    }
}
