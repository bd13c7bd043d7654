using System.Windows.Forms;

namespace PelsaVia.Controls
{
	/// <summary>
	/// A check box with a transparent ground. A click toggles Checked before the Click handlers
	/// run, so a handler reads the new state.
	/// </summary>
	public class MetroCheckBox : CheckBox
	{
		public MetroCheckBox()
		{
			this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		}
	}
}
