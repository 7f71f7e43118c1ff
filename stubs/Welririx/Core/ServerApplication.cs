// Stand-in for the platform's Welririx.Core.ServerApplication: settings (Web.config appSettings, which a test may
// override), components created by class name from the loaded assemblies, the module's strings and the date.
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Web;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using System;

namespace Welririx.Core
{
	public class ServerApplication
	{
		private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		private static readonly LocalStrings strings = new LocalStrings();

		/// <summary>Settings that take the place of Web.config's appSettings (tests set them).</summary>
		public static readonly Hashtable Settings = Hashtable.Synchronized(new Hashtable());

		public static string Setting(string name)
		{
			string v = Settings[name] as string;
			return v ?? ConfigurationManager.AppSettings[name];
		}

		/// <summary>The web root: the WebRoot setting, else the application's folder.</summary>
		public static string WebRoot
		{
			get
			{
				string root = Setting("WebRoot");
				if (root != null) return root;
				return HttpRuntime.AppDomainAppPath ?? AppDomain.CurrentDomain.BaseDirectory;
			}
		}

		/// <summary>A path below the web root ("~/X", "/X" or "X") as a file path; absolute paths stay.</summary>
		public static string MapPath(string path)
		{
			if (path.StartsWith("/"))
			{
				string dir = Path.GetDirectoryName(path);
				if (dir != "/" && dir != "\\" && Directory.Exists(dir)) return path;
			}
			else if (Path.IsPathRooted(path))
			{
				return path;
			}
			return Path.Combine(WebRoot, path.TrimStart('~').TrimStart('/', '\\'));
		}

		public static LocalStrings Strings { get { return strings; } }

		public static DateTime GetDateNow()
		{
			return DateTime.Now;
		}
		public static DateTime GetDateToday()
		{
			return DateTime.Today;
		}

		/// <summary>The loaded type with this full name (the assemblies beside this one are loaded first).</summary>
		public static Type FindType(string fullName)
		{
			if (string.IsNullOrEmpty(fullName)) return null;
			lock (types)
			{
				Type t;
				if (types.TryGetValue(fullName, out t)) return t;
				LoadBinAssemblies();
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					t = a.GetType(fullName, false);
					if (t != null) break;
				}
				types[fullName] = t;
				return t;
			}
		}

		private static bool binLoaded;
		private static void LoadBinAssemblies()
		{
			if (binLoaded) return;
			binLoaded = true;
			string dir = Path.GetDirectoryName(typeof(ServerApplication).Assembly.Location);
			foreach (string f in Directory.GetFiles(dir, "Welririx*.dll"))
			{
				try
				{
					Assembly.LoadFrom(f);
				}
				catch (BadImageFormatException)
				{
				}
			}
		}

		private static IEnumerable<Type> AllTypes()
		{
			LoadBinAssemblies();
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (!a.FullName.StartsWith("Welririx")) continue;
				Type[] ts;
				try
				{
					ts = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					ts = e.Types;
				}
				foreach (Type t in ts)
				{
					if (t != null) yield return t;
				}
			}
		}

		/// <summary>The class created for a type: itself when it is a class, else the class that implements the
		/// interface, the one named like it without the "I" first.</summary>
		public static Type ImplementationOf(Type type)
		{
			if (!type.IsInterface && !type.IsAbstract) return type;
			lock (types)
			{
				string key = "impl:" + type.AssemblyQualifiedName;
				Type found;
				if (types.TryGetValue(key, out found)) return found;
				string wanted = type.Name.StartsWith("I") ? type.Name.Substring(1) : type.Name;
				foreach (Type t in AllTypes())
				{
					if (t.IsClass && !t.IsAbstract && type.IsAssignableFrom(t) && (found == null || t.Name == wanted))
					{
						found = t;
						if (t.Name == wanted) break;
					}
				}
				types[key] = found;
				return found;
			}
		}

		/// <summary>The component class whose table has this name.</summary>
		public static Type FindComponentType(string table)
		{
			lock (types)
			{
				string key = "table:" + table;
				Type found;
				if (types.TryGetValue(key, out found)) return found;
				foreach (Type t in AllTypes())
				{
					if (t.IsClass && !t.IsAbstract && typeof(Component).IsAssignableFrom(t) && ComponentMeta.For(t).Table == table)
					{
						found = t;
						break;
					}
				}
				types[key] = found;
				return found;
			}
		}

		public static object NewInstance(Type type)
		{
			Type t = ImplementationOf(type);
			return t == null ? null : Activator.CreateInstance(t);
		}

		/// <summary>A new component of the class with this full name; null when there is no such class.</summary>
		public static object NewComponent(string name, IComponent parent, IAccessUser currentUser)
		{
			Type t = FindType(name);
			if (t == null || t.IsAbstract || t.IsInterface) return null;
			object o = Activator.CreateInstance(t);
			Component c = o as Component;
			if (c != null) c.CurrentUser = currentUser;
			return o;
		}

		public static Result GetPageExtensionCollection(ArrayList codeArray, out AgencyPageExtensionColl extension)
		{
			throw new NotImplementedException();
		}
		/// <summary>The schema loader of a data provider (this installation has one store).</summary>
		public static SchemaLoader GetSchemaLoader(object p0)
		{
			return new SchemaLoader();
		}

		/// <summary>Runs the agency (customer) extensions registered for a component event. This installation
		/// registers none, so nothing runs.</summary>
		public static Result InvokeAllAgencyEvents(string component, string eventName, IAccessUser currentUser, ref object oResult, object[] args)
		{
			return Result.Success;
		}
		public static Result InvokeSpecificEvent(int p0, object p1, ref object retVal, object[] p3)
		{
			throw new NotImplementedException();
		}
		public static void LogEntry(ResultSeverity severity, string text)
		{
			Trace.WriteLine(severity + ": " + text);
		}
	}
}
