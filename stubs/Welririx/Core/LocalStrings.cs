// Stand-in for the platform's localized strings: the module's strings file (setting StringsFile, by default
// App_Data/Strings.xml below the web root), one <string key="..."> element a text, "{0}" filled from the arguments.
using System.IO;
using System.Xml;
using System.Collections.Generic;
using Welririx.UI.Web;
using System;

namespace Welririx.Core
{
	public class LocalStrings
	{
		private Dictionary<string, string> texts;
		private string loadedFrom;

		private Dictionary<string, string> Texts
		{
			get
			{
				string path = ServerApplication.MapPath(ServerApplication.Setting("StringsFile") ?? "App_Data/Strings.xml");
				lock (this)
				{
					if (texts == null || loadedFrom != path)
					{
						Dictionary<string, string> d = new Dictionary<string, string>();
						if (File.Exists(path))
						{
							XmlDocument doc = new XmlDocument();
							doc.Load(path);
							foreach (XmlElement e in doc.DocumentElement.SelectNodes("string"))
							{
								d[e.GetAttribute("key")] = e.InnerText;
							}
						}
						texts = d;
						loadedFrom = path;
					}
					return texts;
				}
			}
		}

		/// <summary>The text of a key with "{0}".. filled in; false when the file has no such key.</summary>
		public bool TryGet(string key, out string text, params object[] args)
		{
			string t;
			if (key == null || !Texts.TryGetValue(key, out t))
			{
				text = null;
				return false;
			}
			text = args != null && args.Length > 0 ? string.Format(t, args) : t;
			return true;
		}

		/// <summary>Replaces sMessage with the text of the key; leaves it as it is and answers NoDataFound when the
		/// file has no such key.</summary>
		public virtual Result LoadLocalString(ref string sMessage, VisualApplet applet, string key)
		{
			string t;
			if (!TryGet(key, out t)) return Result.NoDataFound;
			sMessage = t;
			return Result.Success;
		}

		/// <summary>The text of the key; the key itself when the file has none.</summary>
		public virtual string LoadLocalString(string key, VisualApplet applet)
		{
			string t;
			return TryGet(key, out t) ? t : key;
		}
	}
}
