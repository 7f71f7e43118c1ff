// Stand-in for the platform's Welririx.UI.Web.ChildVisualApplet (class): called members only.
using System;

namespace Welririx.UI.Web
{
	public class ChildVisualApplet : Welririx.UI.Web.VisualApplet
	{
		public ChildVisualApplet()
		{
		}
	}
}
