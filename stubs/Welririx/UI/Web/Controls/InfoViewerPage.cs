// Stand-in for the platform's Welririx.UI.Web.Controls.InfoViewerPage: the page of an information viewer. A viewer
// opened on a row of its parent's grid steps to the previous and next row with the page's own buttons.
using System;

namespace Welririx.UI.Web.Controls
{
	public class InfoViewerPage : Page
	{
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
			InfoViewerApplet a = HostedApplet as InfoViewerApplet;
			if (a == null || !a.CanStepInfoViewer) return;
			NavigationBar steps = new NavigationBar { ID = "nbInfoViewer" };
			steps.Controls.Add(new Button { ID = "btnInfoViewerPrevious", Text = "Previous", Handler = "OnInfoViewerPrevious" });
			steps.Controls.Add(new Button { ID = "btnInfoViewerNext", Text = "Next", Handler = "OnInfoViewerNext" });
			Controls.Add(steps);
		}
	}
}
