using System;
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Look-up of the detail types a licence can get: those of its licence type that are in effect and that the user
	/// may update in the licence's status. It closes with the licence type key, the status code and the chosen detail
	/// type key.
	/// </summary>
	public class TradeLicenseDetailsPopupApplet : Welririx.Search.SearchApplet
	{
		private const string m_STATE_LicenseTypeKey = "LicenseTypeKey";
		private const string m_STATE_StatusCode = "StatusCode";

		public TradeLicenseDetailsPopupApplet()
		{
			DefaultTitle = "License Details";
		}

		/// <summary>
		/// Opens on the detail types of a licence type, for a licence in a status.
		/// </summary>
		public Result InitView(int licenseTypeKey, string statusCode, bool modal)
		{
			Result res = Result.Success;
			SaveStateValue(m_STATE_LicenseTypeKey, licenseTypeKey);
			SaveStateValue(m_STATE_StatusCode, statusCode);
			DBOperativeCollection wheres = new DBOperativeCollection();
			wheres.Add(new IDOperativeByCommonID("CDR.TradeLicense", "LicenseDetailType.LicenseType.LicenseTypeKey", ComparisonOperator.Equal, licenseTypeKey));
			res = InitView(modal, true, PagePath + "/TradeLicenseDetailsPopup.ascx", wheres);
			return res;
		}

		/// <summary>
		/// Lists the detail types as the look-up opens.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result res = base.InitialLoad();
			res += PerformSearch();
			return res;
		}

		/// <summary>
		/// Keeps the detail types that are in effect and that the user may update in the licence's status.
		/// </summary>
		protected override Result LoadGridData(DataTablePager table, GridState gridState)
		{
			Result res = Result.Success;
			string status = (string)GetStateValue(m_STATE_StatusCode);
			for (int i = table.Rows.Count - 1; i >= 0; i--)
			{
				LicenseDetailType type = new LicenseDetailType();
				type.LicenseDetailTypeKey = Convert.ToInt32(table.Rows[i]["LicenseDetailType.LicenseDetailTypeKey"]);
				if (type.LoadByKey().IsNoDataFound || !type.IsEffective || !MayUpdate(type, status))
				{
					table.Rows.RemoveAt(i);
				}
			}
			res = base.LoadGridData(table, gridState);
			return res;
		}

		/// <summary>
		/// The type's own right path (its last node Update) and the status right of updating details.
		/// </summary>
		private bool MayUpdate(LicenseDetailType type, string status)
		{
			IList<string> path;
			if (type.AccessItem.AccessId > 1 && CurrentUser.GetAccessPath(type.AccessItem.AccessId, out path).IsSuccess)
			{
				path[path.Count - 1] = "Update";
				if (!CurrentUser.HasAccess(path))
				{
					return false;
				}
			}
			return CurrentUser.HaveAccRight("CDR/Trade License/Status Codes/License Detail/Update/Status/" + status);
		}

		/// <summary>
		/// Closes with the licence type key, the status code and the chosen detail type key.
		/// </summary>
		public override Result OnSelect()
		{
			Result res = Result.Success;
			GridState grid = (GridState)GetControlValueContaining("gDetailTypes");
			if (grid == null || grid.SelectedKey == null)
			{
				res = OpenMessageBox(LoadLocalString("GridEntryMustBeSelected"));
			}
			else
			{
				res = CloseView(new object[] { GetStateValue(m_STATE_LicenseTypeKey), GetStateValue(m_STATE_StatusCode), grid.SelectedKey });
			}
			return res;
		}
	}
}
