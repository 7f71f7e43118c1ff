// Stand-in for the platform's Welririx.UI.Web.Controls.InfoViewerPage: the page of an information viewer.
namespace Welririx.UI.Web.Controls
{
	public class InfoViewerPage : Page
	{
	}
}
