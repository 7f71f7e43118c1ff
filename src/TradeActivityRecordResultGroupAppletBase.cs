using System;
using System.Collections;
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// The base of the applets that record one result (code, date, comments) for several reviews or inspections of
	/// a licence. Closes with true when results were recorded, false when cancelled.
	/// </summary>
	public abstract class TradeActivityRecordResultGroupAppletBase : ChildVisualApplet
	{
		/// <summary>The activity whose bound result fields the page edits.</summary>
		protected const string m_ENTRY = "Entry";
		private readonly string m_Moniker;
		private readonly string m_ListID;
		private readonly string m_Page;
		private readonly string m_Title;

		/// <summary>
		/// The class of the activities, the ID of their list in the component list (the page's grid binds it), the
		/// page and its title.
		/// </summary>
		protected TradeActivityRecordResultGroupAppletBase(string moniker, string listID, string page, string title)
		{
			m_Moniker = moniker;
			m_ListID = listID;
			m_Page = page;
			m_Title = title;
		}

		protected override Result SetDefaultValues()
		{
			Result res = base.SetDefaultValues();
			CompList.Add(m_Moniker + "Collection", m_ListID);
			CompList.Add(m_Moniker, m_ENTRY);
			return res;
		}

		/// <summary>
		/// Lists the activities with these keys and opens the result page, dated today.
		/// </summary>
		public Result InitView(int[] keys)
		{
			Result res = Result.Success;
			IComponentCollection activities = (IComponentCollection)CompList.GetByID(m_ListID);
			foreach (int key in keys)
			{
				IComponent activity = (IComponent)NewComponent(m_Moniker);
				activity.PrimaryKey = key;
				if (activity.LoadByKey().IsSuccess)
				{
					activities.Add(activity);
				}
			}
			res = OpenResultPage();
			return res;
		}

		protected Result OpenResultPage()
		{
			((IApplicationActivity)CompList.GetByID(m_ENTRY)).ResultDate = ServerApplication.GetDateToday();
			return OpenModalWindow(PagePath + m_Page, 700, 500, m_Title);
		}

		/// <summary>
		/// The activities the result is recorded for: every one listed.
		/// </summary>
		protected virtual ArrayList ActivitiesToRecord()
		{
			ArrayList activities = new ArrayList();
			foreach (IApplicationActivity activity in (IEnumerable)CompList.GetByID(m_ListID))
			{
				activities.Add(activity);
			}
			return activities;
		}

		public Result OnRecordResults()
		{
			Result res = Result.Success;
			if (ValidatePageControls())
			{
				ArrayList activities = ActivitiesToRecord();
				if (activities.Count > 0)
				{
					IApplicationActivity entry = (IApplicationActivity)CompList.GetByID(m_ENTRY);
					foreach (IApplicationActivity activity in activities)
					{
						activity.ResultCode.Code = entry.ResultCode.Code;
						activity.ResultDate = entry.ResultDate;
						if (entry.Comments.Length > 0)
						{
							// The result's comments are appended after the activity's own, as a condition's are.
							activity.Comments = activity.Comments.Length > 0 ? string.Format("{0}<br /><br />{1}", activity.Comments, entry.Comments) : entry.Comments;
						}
						res += activity.Update();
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
