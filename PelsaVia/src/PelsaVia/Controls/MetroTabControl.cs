using System.Windows.Forms;

namespace PelsaVia.Controls
{
	/// <summary>
	/// The tab control of the library's windows. It takes a transparent back colour, so it shows
	/// the form's ground around its tabs.
	/// </summary>
	public class MetroTabControl : TabControl
	{
		public MetroTabControl()
		{
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}
	}
}
