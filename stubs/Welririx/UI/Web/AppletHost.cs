// Stand-in for the platform's applet host: the applet instances of a user's session by instance id, which one
// is shown, how an applet is started by class name, and how a post reaches it. The page classes are a thin adapter
// over this; a test drives the same calls without a web server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using Welririx.Core;
using Welririx.Core.AccessControl;

namespace Welririx.UI.Web
{
	public static class AppletHost
	{
		/// <summary>The container of the host page that shows an applet whose view is a user control.</summary>
		public const string HostContainer = "SearchEdit";
		/// <summary>The page that shows a user-control view.</summary>
		public const string HostPage = "/AppletView.aspx";

		private static Hashtable testStore = new Hashtable();

		/// <summary>The store of the current user: the ASP.NET session, or one store for a process without one.</summary>
		private static Hashtable Store
		{
			get
			{
				HttpContext ctx = HttpContext.Current;
				HttpSessionState session = ctx == null ? null : ctx.Session;
				if (session == null) return testStore;
				Hashtable h = session["Welririx.Applets"] as Hashtable;
				if (h == null)
				{
					h = new Hashtable();
					session["Welririx.Applets"] = h;
				}
				return h;
			}
		}

		/// <summary>Forgets every applet and session value (a new session).</summary>
		public static void Reset()
		{
			testStore = new Hashtable();
		}

		private static Dictionary<int, VisualApplet> Applets
		{
			get
			{
				Dictionary<int, VisualApplet> d = Store["applets"] as Dictionary<int, VisualApplet>;
				if (d == null)
				{
					d = new Dictionary<int, VisualApplet>();
					Store["applets"] = d;
				}
				return d;
			}
		}

		/// <summary>The session values applets share (VContext.Session).</summary>
		public static Hashtable Session
		{
			get
			{
				Hashtable h = Store["session"] as Hashtable;
				if (h == null)
				{
					h = new Hashtable();
					Store["session"] = h;
				}
				return h;
			}
		}

		/// <summary>The signed-in user: the one the CurrentUser setting names.</summary>
		public static IAccessUser CurrentUser
		{
			get
			{
				string name = ServerApplication.Setting("CurrentUser");
				IAccessUser u = Store["user"] as IAccessUser;
				if (u == null || u.UserName != name)
				{
					u = (IAccessUser)ServerApplication.NewComponent("Welririx.Core.AccessControl.AccessUser", null, null);
					u.UserName = name;
					u.Load();
					Store["user"] = u;
				}
				return u;
			}
		}

		/// <summary>The applet whose view the browser is to show next; null for the start page.</summary>
		public static VisualApplet Active
		{
			get
			{
				object id = Store["active"];
				return id == null ? null : Get((int)id);
			}
			set { Store["active"] = value == null ? null : (object)value.AppletID; }
		}

		public static VisualApplet Get(int id)
		{
			VisualApplet a;
			return Applets.TryGetValue(id, out a) ? a : null;
		}

		/// <summary>Creates an applet by class name and calls the InitView overload that fits the arguments.</summary>
		public static VisualApplet Start(string moniker, params object[] args)
		{
			Result r;
			return Start(moniker, null, null, null, args, out r);
		}

		internal static VisualApplet Start(string moniker, VisualApplet parent, EventDelegate callback, string bind, object[] args, out Result result)
		{
			Type t = ServerApplication.FindType(moniker);
			if (t == null || !typeof(VisualApplet).IsAssignableFrom(t))
			{
				result = new Result(-1, ResultSeverity.Error, "No applet " + moniker);
				if (parent != null) parent.OpenMessageBox("This function is not available: " + moniker);
				return null;
			}
			VisualApplet a = (VisualApplet)Activator.CreateInstance(t);
			int id = Store["next"] == null ? 1 : (int)Store["next"];
			Store["next"] = id + 1;
			a.Attach(id, parent, callback, bind);
			Applets[id] = a;
			if (parent != null)
			{
				parent.ChildDelegates.Add(a.Delegate);
			}
			Active = a;
			result = Invoke(a, "InitView", args ?? new object[0]);
			return a;
		}

		/// <summary>Ends an applet and its children; the parent (if any) becomes the one shown.</summary>
		internal static void End(VisualApplet a)
		{
			foreach (VisualDelegate child in a.ChildDelegates.ToArray())
			{
				VisualApplet c = Get(child.AppletID);
				if (c != null) End(c);
			}
			Applets.Remove(a.AppletID);
			if (a.ParentApplet != null)
			{
				a.ParentApplet.ChildDelegates.Remove(a.AppletID);
			}
			VisualApplet active = Active;
			if (active == null || active == a || !Applets.ContainsKey(active.AppletID))
			{
				Active = a.ParentApplet != null && Applets.ContainsKey(a.ParentApplet.AppletID) ? a.ParentApplet : null;
			}
		}

		/// <summary>Calls a public method by name with the overload that fits the arguments. A method with a
		/// params array takes them all; a void method answers Success.</summary>
		public static Result Invoke(object target, string method, object[] args)
		{
			MethodInfo best = null;
			object[] callArgs = null;
			foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
			{
				if (m.Name != method || m.IsGenericMethodDefinition) continue;
				object[] fitted = Fit(m.GetParameters(), args);
				if (fitted != null && (best == null || m.GetParameters().Length == args.Length && best.GetParameters().Length != args.Length))
				{
					best = m;
					callArgs = fitted;
				}
			}
			if (best == null)
			{
				throw new MissingMethodException(target.GetType().FullName, method);
			}
			try
			{
				object r = best.Invoke(target, callArgs);
				return r as Result ?? Result.Success;
			}
			catch (TargetInvocationException e)
			{
				throw new ApplicationException(method + ": " + e.InnerException.Message, e.InnerException);
			}
		}

		private static object[] Fit(ParameterInfo[] ps, object[] args)
		{
			if (ps.Length == 1 && ps[0].ParameterType == typeof(object[]) && Attribute.IsDefined(ps[0], typeof(ParamArrayAttribute)))
			{
				return new object[] { args };
			}
			if (ps.Length != args.Length) return null;
			object[] fitted = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				Type pt = ps[i].ParameterType;
				if (args[i] == null)
				{
					if (pt.IsValueType) return null;
				}
				else if (!pt.IsInstanceOfType(args[i]))
				{
					return null;
				}
				fitted[i] = args[i];
			}
			return fitted;
		}

		/// <summary>Shows the active applet's view: on a view's first showing its InitialLoad and SetDefaultValues
		/// run, then the bound controls take the values of the components.</summary>
		public static VisualApplet Show()
		{
			VisualApplet a = Active;
			if (a != null) a.PrepareView();
			return Active;
		}

		/// <summary>A post from the active applet's view: the posted control values (by decorated name) go into
		/// VContext.ControlValues and the bound components, then the named handler runs. Answers the applet shown
		/// next.</summary>
		public static VisualApplet Post(VisualApplet a, IDictionary values, string handler, string source)
		{
			a.Receive(values, source);
			if (!string.IsNullOrEmpty(handler))
			{
				Result r;
				try
				{
					r = a.RunHandler(handler);
				}
				catch (ApplicationException e)
				{
					r = new Result(-1, ResultSeverity.Error, e.Message, e.InnerException);
					a.OpenErrorBox(e.InnerException ?? e);
				}
				a.LastResult = r;
			}
			return Show();
		}
	}
}
