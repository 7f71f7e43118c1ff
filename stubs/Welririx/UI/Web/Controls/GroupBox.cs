// Stand-in for the platform's Welririx.UI.Web.Controls.GroupBox: a fieldset with a title.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	[ParseChildren(false), PersistChildren(true)]
	public class GroupBox : WebControl
	{
		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }
		public virtual string GroupBoxTitle { get; set; }
		/// <summary>Whether only the title shows, the content folded away until opened.</summary>
		public virtual bool Collapsed { get; set; }

		protected override void Render(HtmlTextWriter w)
		{
			if (!Visible) return;
			w.Write("<fieldset id=\"" + ClientID + "\"><legend>" + ControlSupport.Html(GroupBoxTitle) + "</legend>");
			if (Collapsed) w.Write("<details><summary>...</summary>");
			RenderChildren(w);
			if (Collapsed) w.Write("</details>");
			w.Write("</fieldset>");
		}
	}
}
