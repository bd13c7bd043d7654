/*
 * Expandable object converter that lets property editors expand an object into sub-properties.
 */
using System;
using System.ComponentModel;

namespace Converters
{
	internal class ExpandableItemConverter : ExpandableObjectConverter
	{
		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			// Reports success for every destination type, including null, without consulting the
			// context.
			return true;
		}

		public ExpandableItemConverter()
		{
		}
	}
}
