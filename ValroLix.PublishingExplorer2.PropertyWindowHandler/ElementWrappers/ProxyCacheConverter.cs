using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
	/// <summary>
	/// Maps the numeric caching mode to a display name for the property grid; only the codes 0 to 3
	/// have names.
	/// </summary>
	internal class ProxyCacheConverter : DecimalConverter
	{
		private Dictionary<decimal, string> casheTypes;

		public ProxyCacheConverter():base()
		{
			casheTypes = new Dictionary<decimal, string>();
			casheTypes[0] = "None";
			casheTypes[1] = "Proxy caching";
			casheTypes[2] = "Browser caching";
			casheTypes[3] = "Proxy and Browser caching";
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			ICollection c = casheTypes.Keys;
			TypeConverter.StandardValuesCollection svc = new TypeConverter.StandardValuesCollection(c);
			return svc;
		}

		/// <summary>
		/// Exclusive values make the grid show a drop-down limited to the four keys.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// Any value outside 0 to 3 throws KeyNotFoundException, and destinationType is
			// ignored, so a name is always returned.
			return casheTypes[Convert.ToDecimal(value)];
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			foreach(KeyValuePair<decimal, string> kvp in casheTypes)
			{
				// Matching is exact and case-sensitive; text that is not one of the four names
				// falls through to ordinary decimal parsing.
				if(kvp.Value == value.ToString())
				{
					return kvp.Key;
				}
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
