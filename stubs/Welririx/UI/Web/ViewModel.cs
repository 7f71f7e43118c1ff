// Stand-in for the platform's view definitions: the Welririx controls of a page or user control, read from its
// markup (tag prefix "wx"), with the user controls that its containers hold. The page renders them through ASP.NET;
// the applet reads binds, defaults and decorated names from here, so that a test can work without a web server.
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Welririx.Core;
using System;

namespace Welririx.UI.Web
{
	public class ControlDef
	{
		public ControlDef()
		{
			Attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			Children = new List<ControlDef>();
		}
		public string Type { get; set; }
		public string ID { get { return Attr("ID"); } }
		public string Bind { get { return Attr("Bind"); } }
		public string DecoratedName { get; set; }
		/// <summary>The decorated name of the container the control sits in ("" at page level).</summary>
		public string Container { get; set; }
		public Dictionary<string, string> Attributes { get; private set; }
		public List<ControlDef> Children { get; private set; }
		public ControlDef Parent { get; set; }

		public string Attr(string name)
		{
			string v;
			return Attributes.TryGetValue(name, out v) ? v : null;
		}

		public IEnumerable<ControlDef> Descendants()
		{
			foreach (ControlDef c in Children)
			{
				yield return c;
				foreach (ControlDef d in c.Descendants()) yield return d;
			}
		}
	}

	public static class ViewModel
	{
		public const string Prefix = "_ctl0_";
		private static readonly Regex Tag = new Regex(@"<(/?)wx:(\w+)((?:\s+[\w:.-]+\s*=\s*""[^""]*"")*)\s*(/?)>", RegexOptions.Singleline);
		private static readonly Regex Attribute = new Regex(@"([\w:.-]+)\s*=\s*""([^""]*)""");
		private static readonly Dictionary<string, KeyValuePair<DateTime, List<ControlDef>>> cache = new Dictionary<string, KeyValuePair<DateTime, List<ControlDef>>>();

		/// <summary>The top-level Welririx controls of a markup file ("/X.aspx" below the web root).</summary>
		public static List<ControlDef> Parse(string url)
		{
			string path = ServerApplication.MapPath(url);
			if (!File.Exists(path)) return new List<ControlDef>();
			DateTime stamp = File.GetLastWriteTimeUtc(path);
			lock (cache)
			{
				KeyValuePair<DateTime, List<ControlDef>> hit;
				if (cache.TryGetValue(path, out hit) && hit.Key == stamp) return hit.Value;
			}
			List<ControlDef> roots = new List<ControlDef>();
			Stack<ControlDef> open = new Stack<ControlDef>();
			foreach (Match m in Tag.Matches(File.ReadAllText(path)))
			{
				if (m.Groups[1].Value == "/")
				{
					if (open.Count > 0) open.Pop();
					continue;
				}
				ControlDef c = new ControlDef { Type = m.Groups[2].Value };
				foreach (Match a in Attribute.Matches(m.Groups[3].Value))
				{
					c.Attributes[a.Groups[1].Value] = System.Web.HttpUtility.HtmlDecode(a.Groups[2].Value);
				}
				if (open.Count > 0)
				{
					c.Parent = open.Peek();
					open.Peek().Children.Add(c);
				}
				else
				{
					roots.Add(c);
				}
				if (m.Groups[4].Value != "/") open.Push(c);
			}
			lock (cache)
			{
				cache[path] = new KeyValuePair<DateTime, List<ControlDef>>(stamp, roots);
			}
			return roots;
		}

		/// <summary>Every control of a view with its decorated name: the page (or the user control shown in the
		/// host page's container) and, inside each UserControlContainer, the user control it holds.</summary>
		/// <param name="container">the decorated name of the container that shows a user-control view; null for
		/// the host page's</param>
		public static List<ControlDef> Controls(string viewPage, IDictionary<string, string> swaps, string container)
		{
			List<ControlDef> all = new List<ControlDef>();
			if (string.IsNullOrEmpty(viewPage)) return all;
			string root = viewPage.EndsWith(".ascx", StringComparison.OrdinalIgnoreCase) ? (container ?? Prefix + AppletHost.HostContainer) + "_" : Prefix;
			Add(all, Parse(viewPage), root, swaps);
			// A control swapped into a tab page that the applet added (none in the markup) sits beside the tab page:
			// in the container that holds the tab pane.
			if (swaps == null) return all;
			bool added = true;
			while (added)
			{
				added = false;
				foreach (KeyValuePair<string, string> kv in swaps)
				{
					string prefix = kv.Key.Substring(0, kv.Key.LastIndexOf('_') + 1);
					if (all.Exists(c => c.DecoratedName == kv.Key || c.Attr("$filled") == kv.Key)) continue;
					if (prefix != root && !all.Exists(c => c.Type == "UserControlContainer" && c.DecoratedName + "_" == prefix)) continue;
					int before = all.Count;
					Add(all, Parse(kv.Value), prefix, swaps);
					if (all.Count > before)
					{
						all[before].Attributes["$filled"] = kv.Key;
						added = true;
						break;
					}
				}
			}
			return all;
		}

		private static void Add(List<ControlDef> all, List<ControlDef> defs, string prefix, IDictionary<string, string> swaps)
		{
			foreach (ControlDef d in defs)
			{
				ControlDef c = Copy(d);
				c.Container = prefix;
				c.DecoratedName = prefix + c.ID;
				all.Add(c);
				if (c.Type == "UserControlContainer")
				{
					string source;
					if (swaps == null || !swaps.TryGetValue(c.DecoratedName, out source))
					{
						source = c.Attr("RemoteSource");
					}
					if (!string.IsNullOrEmpty(source))
					{
						Add(all, Parse(source), c.DecoratedName + "_", swaps);
					}
					Add(all, d.Children, c.DecoratedName + "_", swaps);
					continue;
				}
				string filled;
				if (c.Type == "TabPage" && swaps != null && swaps.TryGetValue(c.DecoratedName, out filled))
				{
					// A tab page holds the control swapped into it beside its own controls.
					Add(all, Parse(filled), prefix, swaps);
				}
				Add(all, d.Children, prefix, swaps);
			}
		}

		private static ControlDef Copy(ControlDef d)
		{
			ControlDef c = new ControlDef { Type = d.Type, Parent = d.Parent };
			foreach (KeyValuePair<string, string> kv in d.Attributes) c.Attributes[kv.Key] = kv.Value;
			c.Children.AddRange(d.Children);
			return c;
		}
	}
}
