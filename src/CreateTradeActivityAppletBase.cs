using System;
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// The base of the applets that create a review or an inspection of a licence, given by its licence number, and
	/// close back to the caller.
	/// </summary>
	public abstract class CreateTradeActivityAppletBase : ChildVisualApplet
	{
		private const string m_APPL = "TradeLicense";
		private readonly string m_Moniker;
		private readonly string m_ActivityID;
		private readonly string m_Page;
		private readonly string m_Title;

		/// <summary>
		/// The class of the new activity, its ID in the component list (the page binds it), the page and its title.
		/// </summary>
		protected CreateTradeActivityAppletBase(string moniker, string activityID, string page, string title)
		{
			m_Moniker = moniker;
			m_ActivityID = activityID;
			m_Page = page;
			m_Title = title;
		}

		/// <summary>Dates the new activity today.</summary>
		protected abstract void SetDateToday(IComponent activity);

		/// <summary>Stores the new activity.</summary>
		protected abstract Result AddActivity(IComponent activity);

		protected override Result SetDefaultValues()
		{
			Result res = base.SetDefaultValues();
			CompList.Add("Welririx.CDR.TradeLicense.TradeLicense", m_APPL);
			CompList.Add(m_Moniker, m_ActivityID);
			return res;
		}

		/// <summary>
		/// Loads the licence and opens the new activity's page, dated today.
		/// </summary>
		public Result InitView(string licenseNumber)
		{
			Result res = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
			license.LicenseNumber = licenseNumber;
			res = license.Load();
			if (res.IsSuccess && !res.IsNoDataFound)
			{
				IApplicationActivity activity = (IApplicationActivity)CompList.GetByID(m_ActivityID);
				activity.CommonApplication = license;
				SetDateToday(activity);
				res = OpenModalWindow(PagePath + m_Page, 600, 400, m_Title);
			}
			else
			{
				res = CloseView(false);
			}
			return res;
		}

		/// <summary>
		/// Stores the activity and closes back to the caller.
		/// </summary>
		public Result OnSave()
		{
			Result res = Result.Success;
			if (ValidatePageControls())
			{
				res = AddActivity((IComponent)CompList.GetByID(m_ActivityID));
				if (res.IsSuccess)
				{
					res = CloseView();
				}
			}
			return res;
		}

		public Result OnCancel()
		{
			return CloseView(false);
		}
	}
}
