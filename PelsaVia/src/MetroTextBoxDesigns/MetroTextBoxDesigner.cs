namespace MetroTextBoxDesigns
{
	/// <summary>
	/// The designer of PelsaVia.Metro.Controls.MetroTextBox: the library's control designer.
	/// </summary>
	internal class MetroTextBoxDesigner : ControlDesign.MetroControlDesigner
	{
	}
}
