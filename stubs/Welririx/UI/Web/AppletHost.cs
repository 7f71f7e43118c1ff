// Stand-in for the platform's applet host: the applet instances of a user's session by instance id, which one
// is shown, how an applet is started by class name, and how a post reaches it. The page classes are a thin adapter
// over this; a test drives the same calls without a web server.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using System;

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

		/// <summary>Creates an applet by class name (its SetDefaultValues runs) and calls the InitView overload that
		/// fits the arguments.</summary>
		public static VisualApplet Start(string moniker, params object[] args)
		{
			Result r;
			return Start(moniker, null, null, null, args, out r);
		}

		/// <summary>Creates an applet by class name as a host (another module, a browser panel, the batch scheduler)
		/// does: calls the start method the host names (InitViewEx, DMTabTradeAppContractor...) with the arguments.</summary>
		public static VisualApplet StartHosted(string moniker, string method, params object[] args)
		{
			Result r;
			return Start(moniker, null, null, null, args, out r, method);
		}

		internal static VisualApplet Start(string moniker, VisualApplet parent, EventDelegate callback, string bind, object[] args, out Result result, string method = "InitView")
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
				// A child started from a control's event knows that control and the text in it (a look-up reads it).
				string source = parent.VContext.SourceID;
				if (source != null && parent.VContext.ControlValues[source] is string)
				{
					a.VContext.SourceID = source;
					a.VContext.ControlValues[source] = parent.VContext.ControlValues[source];
				}
			}
			Active = a;
			a.CreateDefaults();
			result = Invoke(a, method, args ?? new object[0]);
			a.SaveState();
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
				// The nearest applet above it that is still open is shown (one shown in a container of its parent's view,
				// with that view).
				VisualApplet up = a.ParentApplet;
				while (up != null && (!Applets.ContainsKey(up.AppletID) || up.Delegate.Container != null && up.ParentApplet != null)) up = up.ParentApplet;
				Active = up;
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
				// The fitting overload of the most parameters given; of the same, the one the most derived class declares
				// (a method that hides a base one of the same signature), then the one with the fewest object parameters.
				if (fitted != null && (best == null || m.GetParameters().Length == args.Length && best.GetParameters().Length != args.Length
					|| m.GetParameters().Length == best.GetParameters().Length && m.DeclaringType.IsSubclassOf(best.DeclaringType)
					|| m.GetParameters().Length == best.GetParameters().Length && m.DeclaringType == best.DeclaringType && ObjectParameters(m) < ObjectParameters(best)))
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

		private static int ObjectParameters(MethodInfo m)
		{
			return Array.FindAll(m.GetParameters(), p => p.ParameterType == typeof(object)).Length;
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

		/// <summary>Shows the active applet's view: on a view's first showing its InitialLoad runs, then the bound
		/// controls take the values of the components.</summary>
		public static VisualApplet Show()
		{
			VisualApplet a = Active;
			if (a != null) a.PrepareView();
			return Active;
		}

		/// <summary>A post from the active applet's view: the posted control values (by decorated name) go into
		/// VContext.ControlValues and the bound components (and into the child applets shown in its containers), then
		/// the named handler runs. Answers the applet shown next (prepared for showing unless show is false: a page
		/// that is about to send the browser elsewhere prepares it on the next request).</summary>
		public static VisualApplet Post(VisualApplet a, IDictionary values, string handler, string source, bool show = true)
		{
			a.Receive(values, source);
			foreach (VisualDelegate d in a.ChildDelegates.ToArray())
			{
				VisualApplet child = d.Container == null ? null : Get(d.AppletID);
				if (child != null) child.Receive(values, source);
			}
			if (!string.IsNullOrEmpty(handler))
			{
				Result r;
				try
				{
					// A control of a child applet's view raises the child's handler.
					VisualApplet target = a.ContainedApplets.Find(c => c.ViewControls.Exists(d => d.DecoratedName == source)) ?? a;
					r = target.RunHandler(handler, source);
					target.SaveState();
				}
				catch (ApplicationException e)
				{
					r = new Result(-1, ResultSeverity.Error, e.Message, e.InnerException);
					a.OpenErrorBox(e.InnerException ?? e);
				}
				a.LastResult = r;
			}
			return show ? Show() : Active;
		}

		/// <summary>What a zoom starts its applet with: the key, or the row's component when the grid lists a collection
		/// and the applet starts with that kind of component (InitView(ILicenseContact)).</summary>
		private static object ZoomArgument(VisualApplet a, ControlDef grid, Type zoomed, object key)
		{
			IEnumerable items = grid == null ? null : ControlBinding.Resolve(a.CompList, grid.Bind) as IEnumerable;
			if (items == null || key == null) return key;
			foreach (object item in items)
			{
				IComponent c = item as IComponent;
				if (c == null || Convert.ToString(c.PrimaryKey) != Convert.ToString(key)) continue;
				foreach (MethodInfo m in zoomed.GetMethods())
				{
					ParameterInfo[] ps = m.GetParameters();
					if (m.Name == "InitView" && ps.Length == 1 && ps[0].ParameterType != typeof(object) && ps[0].ParameterType.IsInstanceOfType(item)) return item;
				}
			}
			return key;
		}

		/// <summary>Runs a handler raised by a control. A handler that takes an argument gets the control's value: a
		/// grid's GridState (or, for a handler that takes no GridState, the key of its selected row), a tab page's id,
		/// a button's Argument; a handler that takes none gets none. A grid's DeleteHandler first marks its checked rows
		/// deleted. A handler that names an applet class starts that applet as a child (a zoom).</summary>
		internal static Result InvokeHandler(VisualApplet a, string handler, string source)
		{
			object value = source == null ? null : a.VContext.ControlValues[source];
			// A tab page passes its id to its method but holds no value after (a grid's name may end as its name does).
			if (source != null && source.Equals(value)) a.VContext.ControlValues.Remove(source);
			GridState grid = value as GridState;
			ControlDef def = grid == null ? null : a.FindControlDef(source);
			if (grid != null && def != null && def.Attr("DeleteHandler") == handler)
			{
				List<int> rows = new List<int>();
				foreach (GridState.GridRow row in grid.SelectedRows) rows.Add(row.Index);
				grid.Delete(rows.ToArray());
			}
			if (Array.TrueForAll(a.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance), m => m.Name != handler))
			{
				// A control that handles its own buttons (a static OnEvent of its class).
				ControlDef raiser = source == null ? null : a.FindControlDef(source);
				Type control = raiser == null ? null : typeof(Page).Assembly.GetType("Welririx.UI.Web.Controls." + raiser.Type);
				MethodInfo own = control == null ? null : control.GetMethod("OnEvent", BindingFlags.Public | BindingFlags.Static);
				if (own != null)
				{
					return (Result)own.Invoke(null, new object[] { a, raiser, handler });
				}
				// A zoom: the handler names an applet, which starts as a child with the key of the grid's selected row
				// (or the control's value); the grid column's ZoomDelegate gets what it closes with.
				Type zoomed = ServerApplication.FindType(handler);
				if (zoomed != null && typeof(VisualApplet).IsAssignableFrom(zoomed))
				{
					ControlDef column = def == null ? null : def.Children.Find(c => c.Attr("Zoom") == handler);
					string callback = column == null ? null : column.Attr("ZoomDelegate");
					EventDelegate cb = string.IsNullOrEmpty(callback) ? null : (EventDelegate)Delegate.CreateDelegate(typeof(EventDelegate), a, callback);
					return a.CallChildApplet(handler, cb, ZoomArgument(a, def, zoomed, grid != null ? grid.SelectedKey : value));
				}
			}
			foreach (MethodInfo m in a.GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (m.Name != handler || m.IsGenericMethodDefinition || ps.Length != 1) continue;
				Type pt = ps[0].ParameterType;
				object arg = grid != null && pt != typeof(GridState) ? grid.SelectedKey : value;
				if (arg == null || pt != typeof(object[]) && !pt.IsInstanceOfType(arg)) continue;
				try
				{
					object r = m.Invoke(a, pt == typeof(object[]) ? new object[] { new object[] { arg } } : new object[] { arg });
					return r as Result ?? Result.Success;
				}
				catch (TargetInvocationException e)
				{
					throw new ApplicationException(handler + ": " + e.InnerException.Message, e.InnerException);
				}
			}
			return Invoke(a, handler, new object[0]);
		}
	}
}
