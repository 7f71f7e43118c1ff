// Stand-in for the platform's Welririx.UI.Web.Controls.DropDownItem: one choice of a DropDownBox.
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
	public class DropDownItem : Control
	{
		public virtual string Text { get; set; }
		public virtual string Value { get; set; }
	}
}
