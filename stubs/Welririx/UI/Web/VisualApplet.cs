// Stand-in for the platform's Welririx.UI.Web.VisualApplet: the base of every applet. An applet lives in the
// session under its instance id, with its state values, its components (CompList), its child applets and its view
// (a page, or a user control in the host page, with the user controls swapped into its containers).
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
using System;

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
		private readonly Dictionary<string, Command> kept = new Dictionary<string, Command>();
		private readonly Dictionary<string, object> keptState = new Dictionary<string, object>();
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
		/// <summary>The commands whose effect the page keeps (see Command.Key), by view page and key.</summary>
		public IDictionary<string, Command> KeptCommands { get { return kept; } }
		/// <summary>The properties the applet gave the controls of its views (by view page, decorated name and
		/// property), so that the next page of the same view shows them as the last one did.</summary>
		public IDictionary<string, object> KeptControlState { get { return keptState; } }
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
			// A page opened afresh has none of the state commands gave it before.
			foreach (string key in new List<string>(kept.Keys))
			{
				if (key.StartsWith(pageUrl + "|")) kept.Remove(key);
			}
			foreach (string key in new List<string>(keptState.Keys))
			{
				if (key.StartsWith(pageUrl + "|")) keptState.Remove(key);
			}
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
			// The container gets a fresh control: what was swapped into the controls it held goes.
			foreach (string inner in new List<string>(swaps.Keys))
			{
				if (inner.StartsWith(name + "_")) swaps.Remove(inner);
			}
			swaps[name] = source;
			controls = null;
			ShowSwap(name);
			if (!swapsToLoad.Contains(name)) swapsToLoad.Add(name);
			return Result.Success;
		}
		/// <summary>Fills a tab page's container with a user control.</summary>
		public virtual Result FillTab(string source, string tabId, string page)
		{
			return SwapView(tabId, page);
		}

		/// <summary>Runs as the applet is created, before its InitView: its default state and components.</summary>
		internal void CreateDefaults()
		{
			Result r = SetDefaultValues();
			if (r.HasFailed && r.Description.Length > 0) messages.Add(r.Description);
			SaveStateSettings(false);
		}

		/// <summary>Keeps the applet's state settings (SaveStateSettings) after a step: its start, a handler.</summary>
		internal void SaveState()
		{
			SaveStateSettings(false);
		}

		/// <summary>Runs the steps of a view's first showing, then gives the bound controls their values.</summary>
		internal void PrepareView()
		{
			if (viewIsNew)
			{
				viewIsNew = false;
				swapsToLoad.Clear();
				Seed();
				StartContainedApplets();
				Result r = InitialLoad();
				r += LoadSwaps();
				if (r.HasFailed && r.Description.Length > 0) messages.Add(r.Description);
			}
			else
			{
				LoadSwaps();
			}
			StartContainedApplets();
			BindToControls();
			foreach (VisualApplet child in ContainedApplets)
			{
				child.PrepareView();
			}
		}

		/// <summary>The child applets whose views show in containers of this applet's view.</summary>
		internal List<VisualApplet> ContainedApplets
		{
			get
			{
				List<VisualApplet> shown = new List<VisualApplet>();
				foreach (VisualDelegate d in children.ToArray())
				{
					VisualApplet child = d.Container == null ? null : AppletHost.Get(d.AppletID);
					if (child != null && child.ViewPage != null) shown.Add(child);
				}
				return shown;
			}
		}

		private Result LoadSwaps()
		{
			Result r = Result.Success;
			List<string> notShown = new List<string>();
			while (swapsToLoad.Count > 0)
			{
				string name = swapsToLoad[0];
				swapsToLoad.RemoveAt(0);
				// A web page loads a swapped control as it starts: one swapped in during this request shows (and
				// loads) on the next.
				if (!IsShown(name))
				{
					notShown.Add(name);
					continue;
				}
				Seed();
				string id = name.Substring(name.LastIndexOf('_') + 1);
				r += InitialLoad(id);
			}
			swapsToLoad.AddRange(notShown);
			return r;
		}

		/// <summary>The web page being shown, if any.</summary>
		private static Page LivePage
		{
			get { return System.Web.HttpContext.Current == null ? null : System.Web.HttpContext.Current.Handler as Page; }
		}

		/// <summary>Whether the control swapped into a container is in the page being shown (always so without a
		/// web page; never when the page has no such container).</summary>
		private bool IsShown(string name)
		{
			Page live = LivePage;
			if (live == null) return true;
			System.Web.UI.Control c = live.FindByClientID(name);
			string source;
			swaps.TryGetValue(name, out source);
			if (c is UserControlContainer) return ((UserControlContainer)c).LoadedSource == source;
			if (c is TabPage) return ((TabPage)c).LoadedSource == source;
			return false;
		}

		/// <summary>Loads a swapped control into its container on the page being shown, if the page has it.</summary>
		private void ShowSwap(string name)
		{
			Page live = LivePage;
			System.Web.UI.Control c = live == null ? null : live.FindByClientID(name);
			if (c is UserControlContainer) ((UserControlContainer)c).Show(swaps[name]);
			if (c is TabPage) ((TabPage)c).LoadContent();
		}

		/// <summary>Whether each swapped control whose container is on the page being shown is loaded there.</summary>
		internal bool SwapsShown()
		{
			Page live = LivePage;
			foreach (string name in swaps.Keys)
			{
				if (live != null && live.FindByClientID(name) != null && !IsShown(name)) return false;
			}
			return true;
		}

		/// <summary>Starts the child applet each container of the view names (AppletMoniker), once.</summary>
		private void StartContainedApplets()
		{
			foreach (ControlDef c in ViewControls)
			{
				string moniker = c.Type == "UserControlContainer" ? c.Attr("AppletMoniker") : null;
				if (string.IsNullOrEmpty(moniker)) continue;
				bool started = false;
				foreach (VisualDelegate d in children)
				{
					if (d.Container != null && GetDecoratedName(d.Container) == c.DecoratedName) started = true;
				}
				if (!started) AddChildAppletEx(null, moniker, c.DecoratedName, c.Bind, new object[0]);
			}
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
				// An attachments control's bind names its application, not its value (the checked files).
				if (c.ID == null || string.IsNullOrEmpty(c.Bind) || c.Type == "AttachmentsCtl") continue;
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
				if (v is GridState && !(values[c.DecoratedName] is GridState)) ControlBinding.PostedRows((GridState)v, values);
				VContext.ControlValues[c.DecoratedName] = v;
				if (!string.IsNullOrEmpty(c.Bind) && !(v is GridState) && c.Attr("ReadOnly") != "true" && c.Type != "AttachmentsCtl")
				{
					SetComponentProperty(c.Bind, v);
				}
			}
			foreach (DictionaryEntry e in values)
			{
				string key = (string)e.Key;
				ControlDef grid = key.IndexOf('$') > 0 ? FindControlDef(key.Substring(0, key.IndexOf('$'))) : null;
				// A grid's edit fields went into its AddedRows and UpdatedRows: the next showing starts them afresh.
				if (grid != null && grid.Type == "Grid") VContext.ControlValues.Remove(key);
				else if (FindControlDef(key) == null) VContext.ControlValues[key] = e.Value;
			}
		}

		internal Result RunHandler(string handler, string source)
		{
			messages.Clear();
			validation.Clear();
			return AppletHost.InvokeHandler(this, handler, source);
		}

		#endregion

		#region child applets and closing

		public virtual Result CallChildApplet(string moniker, EventDelegate callback = null, params object[] args)
		{
			Result r;
			AppletHost.Start(moniker, this, callback, null, args, out r);
			return r;
		}
		/// <summary>A zoom link: starts, as a child, the applet that the state value "ZoomMoniker" names with the key
		/// "ZoomKey".</summary>
		public virtual Result OnZoom()
		{
			string moniker = GetStateValue("ZoomMoniker") as string;
			return string.IsNullOrEmpty(moniker) ? Result.NoDataFound : CallChildApplet(moniker, null, GetStateValue("ZoomKey"));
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
				// On the page being shown, the container shows the child's view at once.
				UserControlContainer ucc = LivePage == null ? null : LivePage.FindWelririxControl(GetDecoratedName(container)) as UserControlContainer;
				if (ucc != null && child.ViewPage != null) ucc.ShowChild(child);
			}
			return r;
		}
		/// <summary>Starts a child applet in a container, with two flags for its InitView.</summary>
		public virtual Result AddChildAppletEx(object key, string moniker, string container, string bind, bool p4, bool p5)
		{
			return AddChildAppletEx(key, moniker, container, bind, new object[] { p4, p5 });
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
		/// <summary>Validates the child applets; a bound child that validates gives its PrimaryKey to the property
		/// its bind names.</summary>
		public virtual Result ValidateChildApplets()
		{
			Result r = Result.Success;
			foreach (VisualDelegate d in children.ToArray())
			{
				VisualApplet a = AppletHost.Get(d.AppletID);
				if (a == null) continue;
				Result v = a.OnValidate();
				object key = v.IsSuccess && !string.IsNullOrEmpty(d.Bind) ? GetDelegateProperty(d, "PrimaryKey") : null;
				if (key != null) SetComponentProperty(d.Bind, key);
				r += v;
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
			// The method is this applet's when it has one of that name (even once its only page has closed), else the parent's.
			object target = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) != null ? this
				: ended ? (object)ParentApplet : null;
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
		/// <summary>Ends the applet; the parent's delegate gets the flag (whether anything was saved) and the values.</summary>
		public virtual Result CloseView(bool saved, object[] values)
		{
			object[] all = new object[(values == null ? 0 : values.Length) + 1];
			all[0] = saved;
			if (values != null) values.CopyTo(all, 1);
			return Close(true, all);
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
		/// <summary>Closes as CloseView does; the parent's delegate gets the flag (false once the dialog has done its
		/// work, true when it was cancelled).</summary>
		public virtual Result CloseModalView(bool callParent, bool flag)
		{
			return Close(callParent, new object[] { flag });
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
		/// <summary>Asks a question (shown with the messages of the next page); the answer goes to the callback.</summary>
		public virtual void OpenMessageBox(string prompt, CmdShowMessageBox.MessageBoxType type, EventDelegate callback, CmdShowMessageBox.MessageBoxButton buttons)
		{
			messages.Add(prompt);
			Question = new MessageBoxQuestion(callback, buttons);
		}
		/// <summary>The question waiting for an answer, if any.</summary>
		public MessageBoxQuestion Question { get; private set; }
		/// <summary>Answers the question: "Ok" (Yes or OK) or "Cancel" (No or Cancel) goes to its callback.</summary>
		public virtual Result OnMessageBoxAnswer(string answer)
		{
			MessageBoxQuestion q = Question;
			Question = null;
			if (q == null || q.Callback == null) return Result.Success;
			return q.Callback(new object[] { answer });
		}
		public virtual void OpenErrorBox(Exception exception)
		{
			messages.Add(exception.Message);
		}
		/// <summary>Shows a message beside a control.</summary>
		public virtual Result SetValidationMessage(string control, string message)
		{
			validation[GetDecoratedName(control)] = message;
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
			// The controls of the child applets shown in the view's containers are the page's too.
			foreach (VisualApplet child in ContainedApplets)
			{
				object v = child.GetControlValueContaining(part);
				if (v != null) return v;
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
		/// <summary>Sets a control's value; a bound control's component takes it too, as from a post.</summary>
		public virtual Result SetControlValue(string name, object value)
		{
			string decorated = GetDecoratedName(name);
			VContext.ControlValues[decorated] = value;
			ControlDef c = FindControlDef(decorated);
			if (c != null && !string.IsNullOrEmpty(c.Bind) && !(value is GridState) && c.Attr("ReadOnly") != "true")
			{
				SetComponentProperty(c.Bind, value);
			}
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
			// A child applet shown in a container of the page finds its controls there, by their decorated names.
			if (Delegate.Container != null && LivePage != null) return LivePage.FindWelririxControl(GetDecoratedName(name));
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
				// A bound control shows its component's value (a handler may have set it since the post).
				object bound = string.IsNullOrEmpty(c.Bind) ? ControlBinding.NoValue : ControlBinding.Read(this, c);
				if (bound != ControlBinding.NoValue) v = bound;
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
		/// <summary>The responsible account holder column of an applicants grid is a billing matter: without CDR
		/// Billing it is hidden.</summary>
		public virtual Result ShowHideRespAccountHolderGridColumn(GridState state, ICommonApplicationType p1, string p2, string respAcctHolderGridColumnId)
		{
			if (HasCDRBillingLicense) throw new NotImplementedException();
			GridColumn column = state == null ? null : state.Column(respAcctHolderGridColumnId);
			if (column != null) column.HideAlways = true;
			return Result.Success;
		}
		public virtual Result ShowHideRespAccountHolderGridColumn(string gridApplicants, ICommonApplicationType p1, string p2, string respAcctHolderGridColumnId)
		{
			return ShowHideRespAccountHolderGridColumn(GetControlValContaining<GridState>(gridApplicants), p1, p2, respAcctHolderGridColumnId);
		}
	}
}

namespace Welririx.UI.Web
{
	/// <summary>A question of an applet waiting for its answer: the callback and the buttons.</summary>
	public class MessageBoxQuestion
	{
		public MessageBoxQuestion(EventDelegate callback, CmdShowMessageBox.MessageBoxButton buttons)
		{
			this.Callback = callback;
			this.Buttons = buttons;
		}
		public EventDelegate Callback { get; private set; }
		public CmdShowMessageBox.MessageBoxButton Buttons { get; private set; }
	}
}
