/*
 * Supplies a Windows Forms control designer whose property pre-filter override leaves the
 * designer's property dictionary as it was.
 */
namespace ControlDesign
{
	using System.Collections;
	using System.Windows.Forms.Design;

	internal class MetroControlDesigner : ControlDesigner
	{
		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected override void PreFilterProperties(IDictionary properties) {}
	}
}
