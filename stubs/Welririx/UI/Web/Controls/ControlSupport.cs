// Stand-in for the platform's control plumbing: a control's decorated name ("_ctl0_" and the IDs of the
// UserControlContainers around it), the applet whose view it belongs to, its value, and plain HTML output.
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System;

namespace Welririx.UI.Web.Controls
{
	public static class ControlSupport
	{
		public static string DecoratedName(Control c)
		{
			List<string> parts = new List<string>();
			for (Control p = c.Parent; p != null; p = p.Parent)
			{
				if (p is UserControlContainer && p.ID != null) parts.Insert(0, p.ID);
			}
			parts.Add(c.ID);
			return ViewModel.Prefix + string.Join("_", parts.ToArray());
		}

		/// <summary>The applet the control shows: the one of the container around it that holds a child applet's
		/// view, else the page's.</summary>
		public static VisualApplet AppletOf(Control c)
		{
			for (Control p = c.Parent; p != null; p = p.Parent)
			{
				UserControlContainer u = p as UserControlContainer;
				if (u != null && u.ChildApplet != null) return u.ChildApplet;
			}
			Page page = c.Page as Page;
			return page == null ? null : page.HostedApplet;
		}

		public static object Value(Control c)
		{
			VisualApplet a = AppletOf(c);
			return a == null ? null : a.VContext.ControlValues[DecoratedName(c)];
		}

		public static string Text(Control c)
		{
			return ControlBinding.Format(Value(c));
		}

		public static string Html(string s)
		{
			return HttpUtility.HtmlEncode(s ?? "");
		}

		/// <summary>A submit button that runs an applet handler, naming the control that raised it.</summary>
		/// <summary>The attribute that posts the form when the control's value changes, running a handler.</summary>
		public static string OnChange(string handler, string source)
		{
			if (string.IsNullOrEmpty(handler)) return "";
			return " onchange=\"var f=this.form,i=document.createElement('input');i.type='hidden';i.name='__event';i.value='"
				+ Html(handler + "|" + source) + "';f.appendChild(i);f.submit();\"";
		}

		public static void SubmitButton(HtmlTextWriter w, string handler, string source, string text, bool enabled)
		{
			w.Write("<button type=\"submit\" name=\"__event\" value=\"" + Html(handler + "|" + source) + "\"" + (enabled ? "" : " disabled=\"disabled\"") + ">" + Html(text) + "</button> ");
		}

		public static void ValidationMessage(HtmlTextWriter w, Control c)
		{
			VisualApplet a = AppletOf(c);
			string msg;
			if (a != null && a.ValidationMessages.TryGetValue(DecoratedName(c), out msg))
			{
				w.Write(" <span class=\"validation\">" + Html(msg) + "</span>");
			}
		}
	}
}
