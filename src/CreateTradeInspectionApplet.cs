using System;
using Welririx.CDR;
using Welririx.Core;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Creates an inspection of a licence, given by its licence number, and closes back to the caller.
	/// </summary>
	public class CreateTradeInspectionApplet : ChildVisualApplet
	{
		private const string m_APPL = "TradeLicense";
		private const string m_INSPECTION = "Inspection";

		protected override Result SetDefaultValues()
		{
			Result res = base.SetDefaultValues();
			CompList.Add("Welririx.CDR.TradeLicense.TradeLicense", m_APPL);
			CompList.Add("Welririx.CDR.Inspection", m_INSPECTION);
			return res;
		}

		/// <summary>
		/// Loads the licence and opens the new inspection's page, scheduled for today.
		/// </summary>
		public Result InitView(string licenseNumber)
		{
			Result res = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
			license.LicenseNumber = licenseNumber;
			res = license.Load();
			if (res.IsSuccess && !res.IsNoDataFound)
			{
				Inspection inspection = (Inspection)CompList.GetByID(m_INSPECTION);
				inspection.CommonApplication = license;
				inspection.ScheduledDate = ServerApplication.GetDateToday();
				res = OpenModalWindow(PagePath + "/CreateTradeInspection.aspx", 600, 400, "Create Inspection");
			}
			else
			{
				res = CloseView(false);
			}
			return res;
		}

		/// <summary>
		/// Stores the inspection and closes back to the caller.
		/// </summary>
		public Result OnSave()
		{
			Result res = Result.Success;
			if (ValidatePageControls())
			{
				Inspection inspection = (Inspection)CompList.GetByID(m_INSPECTION);
				res = inspection.AddInspection();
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
