/*
 * Defines a design-time component designer that holds fields for verbs, a designer host and a
 * change service, and declares helpers for applying a style manager to controls. The accessors for
 * verbs, host and change service return null, and the style, apply and property-setting helpers
 * have empty bodies, so nothing is read from or written to the design surface.
 */
namespace MetroDesign
{
	using System;
	using System.Windows.Forms;
	using System.ComponentModel.Design;
	using PelsaVia.Metro.Components;

	internal class MetroComponentDesigner : ComponentDesigner
	{
		/// <summary>
		/// All three are typed as object rather than as their service interfaces, so any use would
		/// need a cast.
		/// </summary>
		private object verbs, designerHost, changeService;

		public override DesignerVerbCollection Verbs {
			[System.Runtime.CompilerServices.MethodImpl(
				System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get { return null; }
		}

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IDesignerHost GetDesignerHost()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public IComponentChangeService GetComponentChangeService()
		{
			return null;
		}

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void OnApplyStyles(object sender, EventArgs e) {}

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ApplyStyleManager(MetroStyleManager styleManager, Control control) {}

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SetControlProperty(Control control, string propertyName, object value) {}
	}
}
