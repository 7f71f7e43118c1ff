// Stand-in for the platform's Welririx.Core.Converter: value conversions the module calls.
using System.Globalization;
using System;

namespace Welririx.Core
{
	public class Converter
	{
		public static int CastToInt(object value)
		{
			if (value == null || value is DBNull) return 0;
			if (value is int) return (int)value;
			int n;
			return int.TryParse(value.ToString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out n) ? n : 0;
		}
		public static string CastToString(object value)
		{
			if (value == null || value is DBNull) return "";
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}
}
