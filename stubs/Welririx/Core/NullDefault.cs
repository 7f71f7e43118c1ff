// Stand-in for the platform's Welririx.Core.NullDefault: the values that stand for "empty".
using System;

namespace Welririx.Core
{
	public class NullDefault
	{
		public static DateTime DateTimeDefault { get { return DateTime.MinValue; } }
		public static string StringDefault { get { return ""; } }
	}
}
