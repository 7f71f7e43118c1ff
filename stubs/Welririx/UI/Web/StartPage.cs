// Stand-in for the platform's start page: Default.aspx?start=ClassName[&arg=...] starts an applet by its class name
// with the InitView overload that fits the arguments (whole numbers are passed as int, "true"/"false" as bool), or
// with the start method a host calls (&init=InitViewEx), then the browser goes to the applet's view.
using System.Collections.Generic;
using System.Globalization;
using System;

namespace Welririx.UI.Web
{
	public class StartPage : System.Web.UI.Page
	{
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			string start = Request.QueryString["start"];
			if (string.IsNullOrEmpty(start)) return;
			List<object> args = new List<object>();
			foreach (string s in Request.QueryString.GetValues("arg") ?? new string[0])
			{
				int n;
				bool b;
				if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out n)) args.Add(n);
				else if (bool.TryParse(s, out b)) args.Add(b);
				else args.Add(s);
			}
			// A hosted start names the method its host calls (init=InitViewEx); the others start with InitView.
			string init = Request.QueryString["init"];
			VisualApplet a = string.IsNullOrEmpty(init) ? AppletHost.Start(start, args.ToArray()) : AppletHost.StartHosted(start, init, args.ToArray());
			Response.Redirect(Welririx.UI.Web.Controls.Page.UrlOf(AppletHost.Active ?? a), false);
			Context.ApplicationInstance.CompleteRequest();
		}
	}
}
