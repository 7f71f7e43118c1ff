using System;
using System.Collections;
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Records one result (code, date, comments) for several inspections of a licence. Closes with true
	/// when results were recorded, false when cancelled.
	/// </summary>
	public class TradeInspectionRecordResultGroupApplet : ChildVisualApplet
	{
		protected const string m_INSPECTIONS = "Inspections";
		/// <summary>The inspection whose bound result fields the page edits.</summary>
		protected const string m_ENTRY = "Entry";

		protected override Result SetDefaultValues()
		{
			Result res = base.SetDefaultValues();
			CompList.Add("Welririx.CDR.InspectionCollection", m_INSPECTIONS);
			CompList.Add("Welririx.CDR.Inspection", m_ENTRY);
			return res;
		}

		/// <summary>
		/// Lists the inspections with these keys and opens the result page, dated today.
		/// </summary>
		public Result InitView(int[] keys)
		{
			Result res = Result.Success;
			IComponentCollection inspections = (IComponentCollection)CompList.GetByID(m_INSPECTIONS);
			foreach (int key in keys)
			{
				Inspection inspection = (Inspection)NewComponent("Welririx.CDR.Inspection");
				inspection.InspectionKey = key;
				if (inspection.LoadByKey().IsSuccess)
				{
					inspections.Add(inspection);
				}
			}
			res = OpenResultPage();
			return res;
		}

		protected Result OpenResultPage()
		{
			((Inspection)CompList.GetByID(m_ENTRY)).ResultDate = ServerApplication.GetDateToday();
			return OpenModalWindow(PagePath + "/TradeInspectionRecordResult.aspx", 700, 500, "Record Inspection Results");
		}

		/// <summary>
		/// The inspections the result is recorded for: every one listed.
		/// </summary>
		protected virtual ArrayList InspectionsToRecord()
		{
			ArrayList inspections = new ArrayList();
			foreach (Inspection inspection in (IEnumerable)CompList.GetByID(m_INSPECTIONS))
			{
				inspections.Add(inspection);
			}
			return inspections;
		}

		public Result OnRecordResults()
		{
			Result res = Result.Success;
			if (ValidatePageControls())
			{
				ArrayList inspections = InspectionsToRecord();
				if (inspections.Count > 0)
				{
					Inspection entry = (Inspection)CompList.GetByID(m_ENTRY);
					foreach (Inspection inspection in inspections)
					{
						inspection.InspectionResult.Code = entry.InspectionResult.Code;
						inspection.ResultDate = entry.ResultDate;
						inspection.Comments = entry.Comments;
						res += inspection.Update();
					}
					if (res.IsSuccess)
					{
						res = CloseView(new object[] { true });
					}
				}
				else
				{
					OpenMessageBox(LoadLocalString("NoRowsSelectedInGrid"));
				}
			}
			return res;
		}

		public Result OnCancel()
		{
			return CloseView(new object[] { false });
		}
	}
}
