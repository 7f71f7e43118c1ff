// Stand-in for the platform's Welririx.UI.Web.ResultCodesApplet (class): called members only.
using System;

namespace Welririx.UI.Web
{
	public class ResultCodesApplet
	{
		public static long NULLComponent { get; set; }
	}
}
