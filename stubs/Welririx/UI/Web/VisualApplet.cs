// Stand-in for the platform's Welririx.UI.Web.VisualApplet: the base of every applet. An applet lives in the
// session under its instance id, with its state values, its components (CompList), its child applets and its view
// (a page, or a user control in the host page, with the user controls swapped into its containers).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.CDR;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	public class VisualApplet
	{
		private readonly Hashtable state = new Hashtable();
		private readonly Stack<string> views = new Stack<string>();
		private readonly Dictionary<string, string> swaps = new Dictionary<string, string>();
		private readonly List<string> swapsToLoad = new List<string>();
		private readonly List<string> messages = new List<string>();
		private readonly List<Command> commands = new List<Command>();
		private readonly Dictionary<string, string> validation = new Dictionary<string, string>();
		private readonly VisualDelegateCollection children = new VisualDelegateCollection();
		private readonly ComponentList compList = new ComponentList();
		private VisualContext context;
		private EventDelegate parentCallback;
		private bool viewIsNew;
		private List<ControlDef> controls;

		internal void Attach(int id, VisualApplet parent, EventDelegate callback, string bind)
		{
			this.AppletID = id;
			this.ParentApplet = parent;
			this.parentCallback = callback;
			this.Delegate = new VisualDelegate(id, GetType().FullName, bind);
			this.context = new VisualContext(this);
		}

		public int AppletID { get; private set; }
		public string Moniker { get { return GetType().FullName; } }
		public VisualApplet ParentApplet { get; private set; }
		/// <summary>This applet as its parent sees it.</summary>
		public VisualDelegate Delegate { get; private set; }
		public virtual VisualDelegate ParentDelegate { get { return ParentApplet == null ? null : ParentApplet.Delegate; } }
		public virtual VisualDelegateCollection ChildDelegates { get { return children; } }
		public virtual ComponentList CompList { get { return compList; } }
		public virtual VisualContext VContext { get { return context; } }
		public virtual Context Context { get { return context; } }
		public virtual IAccessUser CurrentUser { get { return AppletHost.CurrentUser; } }
		/// <summary>Whether the CDR Billing product is licensed: the licence server's answer.</summary>
		public virtual bool HasCDRBillingLicense { get { return CurrentUser.HasPurchasedServerLicense("CDR Billing"); } }
		public virtual bool IsClean { get; set; }
		/// <summary>The page showing this applet; a page object of its own when no web page shows it.</summary>
		public virtual Page Page { get { return context.Page; } }
		/// <summary>The folder of the module's pages below the web root.</summary>
		public virtual string PagePath { get { return ""; } }
		protected virtual string PageUrl { get { return null; } }

		/// <summary>The page or user control the applet shows ("/X.aspx"); null when it shows none.</summary>
		public string ViewPage { get; private set; }
		public IList<string> Messages { get { return messages; } }
		public IList<Command> Commands { get { return commands; } }
		public IDictionary<string, string> ValidationMessages { get { return validation; } }
		public IDictionary<string, string> Swaps { get { return swaps; } }
		/// <summary>The result of the last handler a post ran.</summary>
		public Result LastResult { get; internal set; }

		#region state

		public virtual void SaveStateValue(string key, object value)
		{
			state[key] = value;
		}
		public virtual object GetStateValue(string key)
		{
			return state[key];
		}
		public virtual T GetStateValue<T>(string key)
		{
			object o = state[key];
			return o is T ? (T)o : default(T);
		}
		public virtual void ClearStateValue(string key)
		{
			state.Remove(key);
		}
		protected virtual void CleanUpStateSettings()
		{
		}
		protected virtual Result RetrieveStateSettings()
		{
			return Result.Success;
		}
		protected virtual void SaveStateSettings(bool final)
		{
		}

		#endregion

		#region starting and views

		public virtual Result InitView()
		{
			return PageUrl == null ? Result.Success : SetViewPage(PageUrl);
		}
		public virtual Result InitView(object objKey)
		{
			SaveStateValue("TheKey", objKey);
			return InitView();
		}
		protected virtual Result InitialLoad()
		{
			return RetrieveStateSettings();
		}
		protected virtual Result InitialLoad(string id)
		{
			return Result.Success;
		}
		protected virtual Result SetDefaultValues()
		{
			return Result.Success;
		}

		/// <summary>Shows a page (or a user control in the host page) as this applet's view.</summary>
		public virtual Result SetViewPage(string pageUrl)
		{
			ViewPage = pageUrl;
			viewIsNew = true;
			controls = null;
			AppletHost.Active = this;
			return Result.Success;
		}
		public virtual Result OpenWindow(string pageURL, int width, int height)
		{
			return OpenModalWindow(pageURL, width, height, null);
		}
		/// <summary>Shows another page; closing it comes back to the view shown now.</summary>
		public virtual Result OpenModalWindow(string pageURL, int width, int height, string title)
		{
			if (ViewPage != null) views.Push(ViewPage);
			return SetViewPage(pageURL);
		}
		/// <summary>Puts a user control into a container of the view.</summary>
		public virtual Result SwapView(string container, string source)
		{
			string name = GetDecoratedName(container);
			swaps[name] = source;
			controls = null;
			if (!swapsToLoad.Contains(name)) swapsToLoad.Add(name);
			return Result.Success;
		}
		/// <summary>Fills a tab page's container with a user control.</summary>
		public virtual Result FillTab(string source, string tabId, string page)
		{
			return SwapView(tabId, page);
		}

		/// <summary>Runs the steps of a view's first showing, then gives the bound controls their values.</summary>
		internal void PrepareView()
		{
			if (viewIsNew)
			{
				viewIsNew = false;
				swapsToLoad.Clear();
				Seed();
				Result r = InitialLoad();
				r += LoadSwaps();
				r += SetDefaultValues();
				if (r.HasFailed && r.Description.Length > 0) messages.Add(r.Description);
			}
			else
			{
				LoadSwaps();
			}
			BindToControls();
		}

		private Result LoadSwaps()
		{
			Result r = Result.Success;
			while (swapsToLoad.Count > 0)
			{
				string name = swapsToLoad[0];
				swapsToLoad.RemoveAt(0);
				Seed();
				string id = name.Substring(name.LastIndexOf('_') + 1);
				r += InitialLoad(id);
			}
			return r;
		}

		/// <summary>The controls of the current view, from its markup.</summary>
		public List<ControlDef> ViewControls
		{
			get { return controls ?? (controls = ViewModel.Controls(ViewPage, swaps, Delegate.Container == null || ParentApplet == null ? null : ParentApplet.GetDecoratedName(Delegate.Container))); }
		}

		public ControlDef FindControlDef(string name)
		{
			if (name == null) return null;
			foreach (ControlDef c in ViewControls)
			{
				if (c.DecoratedName == name) return c;
			}
			foreach (ControlDef c in ViewControls)
			{
				if (c.ID == name) return c;
			}
			return null;
		}

		/// <summary>Gives each control that has no value yet the value its markup sets.</summary>
		private void Seed()
		{
			foreach (ControlDef c in ViewControls)
			{
				if (c.ID == null || VContext.ControlValues.ContainsKey(c.DecoratedName)) continue;
				object v = ControlBinding.DefaultValue(c);
				if (v != null) VContext.ControlValues[c.DecoratedName] = v;
			}
		}

		/// <summary>Reads the bound values of the components into the controls.</summary>
		internal void BindToControls()
		{
			foreach (ControlDef c in ViewControls)
			{
				if (c.ID == null || string.IsNullOrEmpty(c.Bind)) continue;
				object v = ControlBinding.Read(this, c);
				if (v != ControlBinding.NoValue) VContext.ControlValues[c.DecoratedName] = v;
			}
		}

		/// <summary>Takes the posted values of the view's controls and writes the bound ones into the components.</summary>
		internal void Receive(IDictionary values, string source)
		{
			VContext.SourceID = source;
			if (values == null) return;
			foreach (ControlDef c in ViewControls)
			{
				if (c.ID == null || !values.Contains(c.DecoratedName)) continue;
				object v = ControlBinding.Posted(this, c, values[c.DecoratedName]);
				VContext.ControlValues[c.DecoratedName] = v;
				if (!string.IsNullOrEmpty(c.Bind) && !(v is GridState) && c.Attr("ReadOnly") != "true")
				{
					SetComponentProperty(c.Bind, v);
				}
			}
			foreach (DictionaryEntry e in values)
			{
				string key = (string)e.Key;
				if (FindControlDef(key) == null) VContext.ControlValues[key] = e.Value;
			}
		}

		internal Result RunHandler(string handler)
		{
			messages.Clear();
			validation.Clear();
			return AppletHost.Invoke(this, handler, new object[0]);
		}

		#endregion

		#region child applets and closing

		public virtual Result CallChildApplet(string moniker, EventDelegate callback = null, params object[] args)
		{
			Result r;
			AppletHost.Start(moniker, this, callback, null, args, out r);
			return r;
		}
		/// <summary>Calls a method of a child applet.</summary>
		public virtual Result CallChildApplet(VisualDelegate childDelegate, string methodName, params object[] args)
		{
			VisualApplet child = childDelegate == null ? null : AppletHost.Get(childDelegate.AppletID);
			if (child == null) return Result.NoDataFound;
			return AppletHost.Invoke(child, methodName, args ?? new object[0]);
		}
		/// <summary>Starts a child applet that shows inside a container of this applet's view.</summary>
		public virtual Result AddChildAppletEx(object key, string moniker, string container, string bind, object[] args)
		{
			AppletHost.Active = this;
			Result r;
			VisualApplet child = AppletHost.Start(moniker, this, null, bind, args, out r);
			if (child != null)
			{
				child.Delegate.Container = container;
				AppletHost.Active = this;
			}
			return r;
		}
		public virtual Result AddChildAppletEx(object p0, string controlName, string p2, string contacttype, bool p4, bool p5)
		{
			throw new NotImplementedException();
		}
		public virtual VisualDelegate FindChild(string moniker)
		{
			foreach (VisualDelegate d in children)
			{
				if (d.Moniker == moniker) return d;
			}
			return null;
		}
		public virtual void RemoveChild(int appletID)
		{
			VisualApplet a = AppletHost.Get(appletID);
			if (a != null) AppletHost.End(a);
			children.Remove(appletID);
		}
		public virtual object GetDelegateProperty(VisualDelegate child, string property)
		{
			VisualApplet a = AppletHost.Get(child.AppletID);
			PropertyInfo p = a == null ? null : a.GetType().GetProperty(property);
			return p == null ? null : p.GetValue(a, null);
		}
		public virtual Result SetDelegateProperty(VisualDelegate child, string property, object value)
		{
			VisualApplet a = AppletHost.Get(child.AppletID);
			PropertyInfo p = a == null ? null : a.GetType().GetProperty(property);
			if (p == null) return Result.NoDataFound;
			p.SetValue(a, value, null);
			return Result.Success;
		}
		public virtual Result ValidateChildApplets()
		{
			Result r = Result.Success;
			foreach (VisualDelegate d in children)
			{
				VisualApplet a = AppletHost.Get(d.AppletID);
				if (a != null) r += a.OnValidate();
			}
			return r;
		}
		public virtual Result OnValidate()
		{
			return Result.Success;
		}

		/// <summary>Closes the page opened last; with none open, ends the applet and hands the values to the
		/// parent's delegate.</summary>
		protected Result Close(bool callParent, object[] values)
		{
			if (views.Count > 0)
			{
				ViewPage = views.Pop();
				controls = null;
				AppletHost.Active = this;
				return Result.Success;
			}
			Closing();
			CleanUpStateSettings();
			AppletHost.End(this);
			if (callParent && parentCallback != null)
			{
				return parentCallback(values ?? new object[0]);
			}
			return Result.Success;
		}
		/// <summary>Runs as the applet ends, before its state is cleaned up.</summary>
		protected virtual void Closing()
		{
		}

		/// <summary>Closes as Close does, then runs a method of this applet (or, once it has ended, of its parent).</summary>
		protected Result CloseAndRun(string method)
		{
			bool ended = views.Count == 0;
			Result r = Close(false, null);
			if (string.IsNullOrEmpty(method)) return r;
			object target = ended ? (object)ParentApplet : this;
			if (target == null || target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) == null) return r;
			return r + AppletHost.Invoke(target, method, new object[0]);
		}
		public virtual Result CloseView()
		{
			return Close(true, null);
		}
		public virtual Result CloseView(bool callParent)
		{
			return Close(callParent, null);
		}
		public virtual Result CloseView(object[] values)
		{
			return Close(true, values);
		}
		public virtual Result CloseView(bool callParent, object[] values)
		{
			return Close(callParent, values);
		}
		public virtual Result CloseView(bool callParent, bool refresh)
		{
			return Close(callParent, null);
		}
		public virtual void CloseView(int licenseKey)
		{
			Close(true, new object[] { licenseKey });
		}
		public virtual void CloseView(int licenseKey, object p1, bool p2, bool p3, int p4, string p5, string licenseNumber, string p7, string p8, int p9)
		{
			Close(true, new object[] { licenseKey, p1, p2, p3, p4, p5, licenseNumber, p7, p8, p9 });
		}
		public virtual Result CloseModalView()
		{
			return Close(true, null);
		}
		public virtual Result CloseModalView(string method)
		{
			return CloseAndRun(method);
		}
		public virtual Result CloseModalView(string method, bool p1)
		{
			return CloseAndRun(method);
		}
		public virtual Result CloseModalView(object returnValues)
		{
			return Close(true, returnValues as object[] ?? new object[] { returnValues });
		}
		public virtual Result CloseModalView(bool callParent, bool refresh)
		{
			return Close(callParent, null);
		}

		#endregion

		#region events and messages

		/// <summary>Calls a public method of the applet of a context by name.</summary>
		public static Result CallEventProc(VisualContext vContext, string method, object sender, object[] specialParams)
		{
			VisualApplet a = AppletHost.Get(Converter.CastToInt(vContext.InstanceId));
			if (a == null) return Result.NoDataFound;
			return AppletHost.Invoke(a, method, specialParams ?? new object[0]);
		}
		public static Result GetAppletInstance(out VisualApplet va, VisualContext context)
		{
			va = AppletHost.Get(Converter.CastToInt(context.InstanceId));
			return va == null ? Result.NoDataFound : Result.Success;
		}

		public virtual Result OpenMessageBox(string text)
		{
			messages.Add(text);
			return Result.Success;
		}
		public virtual Result OpenMessageBox(string text, CmdShowMessageBox.MessageBoxType type)
		{
			return OpenMessageBox(text);
		}
		public virtual void OpenMessageBox(string prompt, CmdShowMessageBox.MessageBoxType type, EventDelegate callback, CmdShowMessageBox.MessageBoxButton buttons)
		{
			throw new NotImplementedException();
		}
		public virtual void OpenErrorBox(Exception exception)
		{
			messages.Add(exception.Message);
		}
		/// <summary>Shows a message beside a control.</summary>
		public virtual Result SetValidationMessage(string control, string message)
		{
			validation[control] = message;
			return Page.AddCommand(new CmdSetValidationMsg(control, message));
		}

		public virtual Result LoadLocalString(ref string text, string key, params string[] args)
		{
			string t;
			if (!ServerApplication.Strings.TryGet(key, out t, args)) return Result.NoDataFound;
			text = t;
			return Result.Success;
		}
		public virtual string LoadLocalString(string key, Type type)
		{
			return LoadLocalString(key);
		}
		public virtual string LoadLocalString(string key, params string[] args)
		{
			string t;
			return ServerApplication.Strings.TryGet(key, out t, args) ? t : key;
		}

		#endregion

		#region controls

		/// <summary>A control's decorated name (its client id); "_ctl0_" and the ID when the view has no such control.</summary>
		public virtual string GetDecoratedName(string id)
		{
			if (id == null) return null;
			if (id.StartsWith("_ctl")) return id;
			ControlDef c = FindControlDef(id);
			return c != null ? c.DecoratedName : ViewModel.Prefix + id;
		}
		/// <summary>The value of a control by decorated name, or by ID.</summary>
		public virtual object GetControlValue(string name)
		{
			if (name == null) return null;
			if (VContext.ControlValues.ContainsKey(name)) return VContext.ControlValues[name];
			ControlDef c = FindControlDef(name);
			if (c != null && VContext.ControlValues.ContainsKey(c.DecoratedName)) return VContext.ControlValues[c.DecoratedName];
			foreach (DictionaryEntry e in VContext.ControlValues)
			{
				if (((string)e.Key).EndsWith("_" + name)) return e.Value;
			}
			return null;
		}
		public virtual T GetControlValue<T>(string name)
		{
			object o = GetControlValue(name);
			return o is T ? (T)o : default(T);
		}
		/// <summary>The value of the first control whose decorated name contains the text.</summary>
		public virtual object GetControlValueContaining(string part)
		{
			foreach (ControlDef c in ViewControls)
			{
				if (c.DecoratedName.Contains(part) && VContext.ControlValues.ContainsKey(c.DecoratedName)) return VContext.ControlValues[c.DecoratedName];
			}
			foreach (DictionaryEntry e in VContext.ControlValues)
			{
				if (((string)e.Key).Contains(part)) return e.Value;
			}
			return null;
		}
		public virtual object GetControlValContaining(string part)
		{
			return GetControlValueContaining(part);
		}
		public virtual T GetControlValContaining<T>(string part)
		{
			object o = GetControlValueContaining(part);
			return o is T ? (T)o : default(T);
		}
		public virtual Result SetControlValue(string name, object value)
		{
			VContext.ControlValues[GetDecoratedName(name)] = value;
			return Result.Success;
		}
		public virtual void SetControlValueContaining(string part, string value)
		{
			foreach (ControlDef c in ViewControls)
			{
				if (c.DecoratedName.Contains(part))
				{
					VContext.ControlValues[c.DecoratedName] = value;
					return;
				}
			}
		}
		/// <summary>Sets the property a bind names ("TradeLicense.Licensee.ContactKey") on the component in CompList.</summary>
		public virtual void SetComponentProperty(string bind, object value)
		{
			ControlBinding.Write(this, bind, value);
		}
		/// <summary>The control on the page shown, by decorated name or ID; null without a page.</summary>
		public virtual object FindControl(string name)
		{
			return Page == null ? null : Page.FindWelririxControl(name);
		}
		public virtual Result EnableControl(string name, bool enable)
		{
			return Page.AddCommand(new CmdSetInternalButtonDisabled(GetDecoratedName(name), !enable));
		}
		public virtual Result ShowControl(string name, bool show)
		{
			return Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName(name), "visible", show));
		}
		/// <summary>Whether every required control of the view has a value; the empty ones get a message.</summary>
		public virtual bool ValidatePageControls()
		{
			bool ok = true;
			foreach (ControlDef c in ViewControls)
			{
				if (c.Attr("Required") != "true") continue;
				object v = VContext.ControlValues[c.DecoratedName];
				if (v == null || v.ToString().Trim().Length == 0)
				{
					ok = false;
					SetValidationMessage(c.DecoratedName, (c.Attr("Label") ?? c.ID) + " is required.");
				}
			}
			return ok;
		}
		public virtual Result GetSearchParams(object p0, DBOperativeCollection searchOp, bool p2)
		{
			throw new NotImplementedException();
		}

		#endregion

		#region components

		public virtual object NewComponent(string name)
		{
			return ServerApplication.NewComponent(name, null, CurrentUser);
		}
		public virtual object NewComponent(string name, object parent)
		{
			return ServerApplication.NewComponent(name, parent as IComponent, CurrentUser);
		}
		public virtual T NewComponent<T>()
		{
			object o = ServerApplication.NewInstance(typeof(T));
			Component c = o as Component;
			if (c != null) c.CurrentUser = CurrentUser;
			return (T)o;
		}

		#endregion

		public virtual Result ShowHideRespAccountHolderGridColumn(Grid gridApplicants, ICommonApplicationType p1, object p2, string respAcctHolderGridColumnId)
		{
			throw new NotImplementedException();
		}
		public virtual Result ShowHideRespAccountHolderGridColumn(GridState state, ICommonApplicationType p1, string p2, string respAcctHolderGridColumnId)
		{
			throw new NotImplementedException();
		}
		public virtual Result ShowHideRespAccountHolderGridColumn(string gridApplicants, ICommonApplicationType p1, string p2, string respAcctHolderGridColumnId)
		{
			throw new NotImplementedException();
		}
	}
}
