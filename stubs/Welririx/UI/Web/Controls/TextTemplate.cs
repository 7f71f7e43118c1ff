// Stand-in for the platform's Welririx.UI.Web.Controls.TextTemplate: a line of labels.
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	[ParseChildren(false), PersistChildren(true)]
	public class TextTemplate : WebControl
	{
		public override string ClientID { get { return ControlSupport.DecoratedName(this); } }

		public virtual List<Label> Labels
		{
			get
			{
				List<Label> labels = new List<Label>();
				foreach (Control c in Controls)
				{
					if (c is Label) labels.Add((Label)c);
				}
				return labels;
			}
		}

		protected override void Render(HtmlTextWriter w)
		{
			if (!Visible) return;
			w.Write("<div id=\"" + ClientID + "\">");
			RenderChildren(w);
			w.Write("</div>");
		}
	}
}
