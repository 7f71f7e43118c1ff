// Stand-in for the platform's Welririx.CDR.ApplicationViewerBaseApplet: the base of the CDR application viewers. It
// keeps the tabs the viewer has filled (to fill them again for another record), the search group box of a viewer
// that searches, the milestone's constraints, the billing account and the fee tab.
using System.Collections;
using Welririx.Billing;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using System.Collections.Specialized;
using Welririx.Core;
using Welririx.UI.Web.Controls;
using System;

namespace Welririx.CDR
{
	public class ApplicationViewerBaseApplet : Welririx.UI.Web.InfoViewerApplet
	{
		private const string SearchGroupBox = "GBSearch";
		private static readonly string[] FeeGrids = { "gFees", "gAllFees", "gFeePayments", "gFeeTransactions", "gDepositAccts" };

		public virtual string CurrentFeesSubtab { get; set; }
		/// <summary>The client-id prefix of the header's controls.</summary>
		public virtual string DecoratorTabPane { get; set; }
		/// <summary>The tabs filled so far: title -> TabStruct (client id of the tab page, rule that fills it).</summary>
		public virtual HybridDictionary TabIds { get; set; }
		public virtual bool UseCDRBilling { get; set; }
		/// <summary>Set when the current tab was hidden: the default tab is shown instead.</summary>
		public virtual bool UseDefaultTab { get; set; }

		/// <summary>Remembers the tab page a rule filled, so that the rule can fill it again for another record.</summary>
		public virtual void AddTabId(string defaultTabID, string p1, string p2)
		{
			if (TabIds == null) TabIds = new HybridDictionary();
			TabIds[defaultTabID] = new TabStruct { ClientId = p1, Rule = p2 };
		}

		/// <summary>Remembers the search group box of the view, if it has one.</summary>
		public virtual void RegisterSearchGB()
		{
			if (FindControlDef(SearchGroupBox) != null) SaveStateValue(SearchGroupBox, GetDecoratedName(SearchGroupBox));
		}
		/// <summary>Folds the search group box away, once a record is shown.</summary>
		public virtual Result CollapseSearchGB()
		{
			string name = GetStateValue<string>(SearchGroupBox);
			return name == null ? Result.Success : Page.AddCommand(new CmdSetControlAttribute(name, "collapsed", true));
		}

		/// <summary>The control on the page shown, as a T; default when there is none.</summary>
		public virtual T FindControl<T>(string p0)
		{
			object o = FindControl(p0);
			return o is T ? (T)o : default(T);
		}

		/// <summary>The constraints of a milestone, in the collection class that implements T.</summary>
		public virtual T GetConstraints<T>(int milestoneKey)
		{
			ComponentCollection coll = (ComponentCollection)ServerApplication.NewInstance(typeof(T));
			string package = GetType().Namespace.Substring("Welririx.".Length);
			DBOperativeCollection ops = new DBOperativeCollection();
			ops.Add(new IDOperativeByCommonID(package, ComponentCollection.ItemMetaOf(coll.GetType()).Table + ".Milestone.ProcessStateKey", ComparisonOperator.Equal, milestoneKey));
			coll.Load(ops);
			return (T)(object)coll;
		}

		/// <summary>Loads the billing account into the "Account" component (there only with CDR Billing).</summary>
		public virtual Result SetAccountNumber(int p0)
		{
			IAccount account = CompList.GetByID("Account") as IAccount;
			if (account == null) return Result.Success;
			account.AccountKey = p0;
			return account.LoadByKey();
		}
		public virtual string GetResponsibleAccountHolderName()
		{
			throw new NotImplementedException();
		}

		/// <summary>Sets a text attribute of a control: a link label's method, a tool tip.</summary>
		public virtual void SetControlAttribute(string p0, string p1, string p2)
		{
			Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName(p0), p1, p2));
		}

		/// <summary>The viewer's header; the viewer fills its labels.</summary>
		protected virtual Result SetHeaderAreaText()
		{
			return Result.Success;
		}

		/// <summary>Shows the child applets in the view's containers again, with their components' values.</summary>
		public virtual Result ToChildApplets()
		{
			foreach (VisualDelegate d in ChildDelegates.ToArray())
			{
				VisualApplet child = d.Container == null ? null : AppletHost.Get(d.AppletID);
				if (child != null) child.BindToControls();
			}
			return Result.Success;
		}

		/// <summary>The first value of an array (or list) key, else the key.</summary>
		public virtual object UnwrapArray(object objKey)
		{
			IList list = objKey as IList;
			return list != null && list.Count > 0 ? UnwrapArray(list[0]) : objKey;
		}

		#region fees

		/// <summary>Fills the Fees tab: without CDR Billing its fees, payments and transactions.</summary>
		public Result Rule_swpFees(params object[] keys)
		{
			if (UseCDRBilling)
			{
				throw new NotImplementedException();
			}
			SaveStateValue("CurrentTab", "Fees");
			AddTabId("Fees", (string)keys[0], "Rule_swpFees");
			Result res = FillTab(DecoratorOfTab((string)keys[0]), (string)keys[0], PagePath + "/TradeApplViewerTabFees.ascx");
			res += SetAccessOnFeesArea();
			return res;
		}

		/// <summary>The tab pane that holds a tab page (its client id less the tab's own id).</summary>
		private static string DecoratorOfTab(string tabId)
		{
			return tabId.Substring(0, tabId.LastIndexOf('_') + 1);
		}

		/// <summary>Reads the fee grids again.</summary>
		public virtual void RefreshFeeGrids()
		{
			foreach (string grid in FeeGrids)
			{
				foreach (DictionaryEntry e in VContext.ControlValues)
				{
					GridState g = e.Value as GridState;
					if (g != null && ((string)e.Key).EndsWith("_" + grid)) g.Refresh(true);
				}
			}
		}

		/// <summary>Shows the fees again after a payment changed (the header's unpaid fees too).</summary>
		public virtual void UpdateFees(bool p0)
		{
			RefreshFeeGrids();
			SetHeaderAreaText();
		}

		protected virtual Result SetAccessOnFeesArea()
		{
			throw new NotImplementedException();
		}

		#endregion

		#region for the viewer of each kind of application

		protected virtual IApplication GetCDRApplicationObject()
		{
			throw new NotImplementedException();
		}
		public virtual Result OnApplicationReload(params object[] keys)
		{
			throw new NotImplementedException();
		}
		protected virtual Result SetAccessFromApType(TabPane tp)
		{
			throw new NotImplementedException();
		}

		#endregion
	}
}
