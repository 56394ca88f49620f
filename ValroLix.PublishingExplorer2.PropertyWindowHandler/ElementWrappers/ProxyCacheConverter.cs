/*
 * Lets a property grid show decimal cache-mode codes 0 to 3 as a fixed drop-down of names and turn
 * a chosen name back into its code. The constructor fills one dictionary that both conversion
 * directions read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ValroLix.PublishingExplorer2.PropertyWindowHandler.ElementWrappers
{
	internal class ProxyCacheConverter : DecimalConverter
	{
		private Dictionary<decimal, string> cacheTypes;

		public ProxyCacheConverter():base()
		{
			cacheTypes = new Dictionary<decimal, string>();
			cacheTypes[0] = "None";
			cacheTypes[1] = "Proxy caching";
			cacheTypes[2] = "Browser caching";
			cacheTypes[3] = "Proxy and Browser caching";
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// Offers the codes rather than the names; the grid shows each code through ConvertTo.
			return new TypeConverter.StandardValuesCollection(cacheTypes.Keys);
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
		{
			return true;
		}

		public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
		{
			// Ignores destinationType and always returns the name, so a code outside 0 to 3, such
			// as 4, throws KeyNotFoundException.
			return cacheTypes[Convert.ToDecimal(value)];
		}

		public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			foreach(KeyValuePair<decimal, string> kvp in cacheTypes)
			{
				// Names match exactly and case-sensitively; other text, such as "2", falls through
				// to the decimal parsing of the base class.
				if(kvp.Value == value.ToString())
				{
					return kvp.Key;
				}
			}
			return base.ConvertFrom(context, culture, value);
		}
	}
}
