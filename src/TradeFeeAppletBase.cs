using System;
using System.Collections;
using System.Globalization;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// The base of the fee applets that the viewers call with a licence key: it loads the licence, lists the fees
	/// or payments the applet acts on and opens its page; Save makes the change in one transaction and closes back
	/// to the caller's delegate with the licence key, Close closes with "Close".
	/// </summary>
	public abstract class TradeFeeAppletBase : ChildVisualApplet
	{
		protected const string m_License = "TradeLicense";
		protected const string m_Fees = "Fees";
		protected const string m_Payments = "Payments";

		/// <summary>The page of the applet ("TradeFeeCreate.aspx").</summary>
		protected abstract string PageName { get; }

		/// <summary>The window title.</summary>
		protected abstract string Title { get; }

		/// <summary>Makes the change with the values of the page.</summary>
		protected abstract Result Apply();

		protected TradeLicense License
		{
			get { return CompList.GetById<TradeLicense>(m_License); }
		}

		protected Welririx.CDR.Application Application
		{
			get { return (Welririx.CDR.Application)License.Application; }
		}

		protected override Result SetDefaultValues()
		{
			Result res = Result.Success;
			res = base.SetDefaultValues();
			CompList.Add(NewComponent("Welririx.CDR.TradeLicense.TradeLicense"), m_License);
			return res;
		}

		/// <summary>Lists the fees or payments the page shows and fills in its first values, once the licence is loaded.</summary>
		protected virtual void InitPage()
		{
		}

		/// <summary>
		/// Loads the licence, opens the page and fills it in.
		/// </summary>
		public override Result InitView(object objKey)
		{
			Result res = Result.Success;
			License.TradeLicenseKey = Convert.ToInt32(objKey);
			res = License.LoadByKey();
			if (res.IsSuccess)
			{
				res = OpenModalWindow(PagePath + "/" + PageName, 700, 436, Title);
			}
			if (res.IsSuccess)
			{
				InitPage();
			}
			return res;
		}

		/// <summary>
		/// Lists in the component list, under an ID, those of the items the test accepts (the rows the page shows).
		/// </summary>
		protected void List(string id, IEnumerable items, Predicate<object> accept)
		{
			ComponentCollection list = new ComponentCollection();
			list.Clear();
			foreach (IComponent item in items)
			{
				if (accept(item))
				{
					list.Add(item);
				}
			}
			CompList.Add(list, id);
		}

		/// <summary>The listed item of the grid's checked row; null when none is checked.</summary>
		protected T Selected<T>(string grid, string id) where T : class
		{
			GridState state = GetControlValue(grid) as GridState;
			ComponentCollection list = CompList.GetById<ComponentCollection>(id);
			if (state == null || state.SelectedKey == null || list == null)
			{
				return null;
			}
			return list.FindByKey(state.SelectedKey) as T;
		}

		/// <summary>The amount typed into an edit box; 0 when it is not a number.</summary>
		protected decimal Amount(string control)
		{
			decimal amount;
			decimal.TryParse(Convert.ToString(GetControlValue(control)), NumberStyles.Number, CultureInfo.InvariantCulture, out amount);
			return amount;
		}

		/// <summary>The text of an edit box.</summary>
		protected string Text(string control)
		{
			return Convert.ToString(GetControlValue(control)).Trim();
		}

		/// <summary>
		/// Saves: the change is made in one transaction; it closes back to the caller, or shows why it was refused.
		/// </summary>
		public Result OnFeeSave()
		{
			Result res = Result.Success;
			if (ValidatePageControls())
			{
				License.BeginTransaction("FeeChange");
				try
				{
					res = Apply();
				}
				catch (Exception e)
				{
					res = new Result(this, -1, ResultSeverity.Error, e.Message);
				}
				if (res.IsSuccess)
				{
					License.CommitTransaction("FeeChange");
					res = CloseView(new object[] { License.TradeLicenseKey });
				}
				else
				{
					License.RollBackTransaction("FeeChange");
					OpenMessageBox(res.Description);
				}
			}
			return res;
		}

		/// <summary>
		/// Closes without a change.
		/// </summary>
		public Result OnFeeClose()
		{
			return CloseView(new object[] { "Close" });
		}
	}
}
