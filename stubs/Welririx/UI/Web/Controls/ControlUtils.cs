// Stand-in for the platform's Welririx.UI.Web.Controls.ControlUtils: script helpers.

namespace Welririx.UI.Web.Controls
{
	public class ControlUtils
	{
		/// <summary>A script that finds the element of a control by its client id and keeps it in a variable.</summary>
		public static string GetFindControlScript(string variable, string clientId)
		{
			return "var " + variable + " = document.getElementById('" + clientId.Replace("'", "") + "');";
		}
	}
}
