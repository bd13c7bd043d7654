using System;
using System.Windows.Forms;

namespace PelsaVia.Controls
{
	public delegate void MyTextValueChanged(object sender, EventArgs e);

	public delegate void MyValueChanged(object sender, EventArgs e);

	/// <summary>
	/// The inner box of MetroTextBox.
	/// </summary>
	public class DMTextBox : TextBox
	{
		public AutoScaleMode AutoScaleMode { get; set; }
	}
}
