using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Search;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Look-up of the filter codes of a trade licence: the licence categories linked to a licence type (all types when
	/// none is given) that are in effect today. Select hands the code of the row picked to the caller.
	/// </summary>
	public class TradeFilterCodePopupApplet : SearchApplet
	{
		public TradeFilterCodePopupApplet()
			: base()
		{
			DefaultTitle = "License Category Popup";
		}

		/// <summary>
		/// Opens the look-up for a type, starting from the code given.
		/// </summary>
		public Result InitView(CDRFilterCodeGroupType groupType, string licenseType, string code)
		{
			Result res = Result.Success;
			string pkg = "CDR.TradeLicense";
			DBOperativeCollection wheres = new DBOperativeCollection();
			if (licenseType != null && licenseType.Trim().Length > 0)
			{
				wheres.Add(new IDOperativeByCommonID(pkg, "LicenseTypeCatLink.LicenseType.LicenseType", ComparisonOperator.EqualsIgnoreCaseTrailing, licenseType));
			}
			DBOperativeCollection effective = new DBOperativeCollection();
			effective.Add(new IDOperativeByCommonID(pkg, "LicenseTypeCatLink.LicenseCategory.EffectiveDate", ComparisonOperator.IsNull, "null"));
			effective.Add(new IDOperativeByCommonID(pkg, "LicenseTypeCatLink.LicenseCategory.EffectiveDate", ComparisonOperator.LessThanOrEqual, ServerApplication.GetDateToday()));
			wheres.Add(new IDOpNestCollection(effective, Concatinator.Or, Concatinator.And));
			DBOperativeCollection expire = new DBOperativeCollection();
			expire.Add(new IDOperativeByCommonID(pkg, "LicenseTypeCatLink.LicenseCategory.ExpireDate", ComparisonOperator.IsNull, "null"));
			expire.Add(new IDOperativeByCommonID(pkg, "LicenseTypeCatLink.LicenseCategory.ExpireDate", ComparisonOperator.GreaterThan, ServerApplication.GetDateToday()));
			wheres.Add(new IDOpNestCollection(expire, Concatinator.Or, Concatinator.And));
			res = InitView(true, true, PagePath + "/TradeFilterCodePopup.ascx", wheres);
			SaveStateValue("Code", code);
			return res;
		}

		/// <summary>
		/// The look-up starts listing the codes like the one given.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result res = Result.Success;
			res = base.InitialLoad();
			SetControlValue("ebCode", GetStateValue<string>("Code") ?? "");
			res += PerformSearch();
			return res;
		}

		/// <summary>
		/// Closes and hands the code of the row picked to the caller.
		/// </summary>
		public override Result OnSelect()
		{
			Result res = Result.Success;
			GridState grid = GetControlValue<GridState>("gdFilterCodes");
			if (grid == null || grid.SelectedRows.Count == 0)
			{
				return OpenMessageBox(LoadLocalString("GridEntryMustBeSelected"));
			}
			res = CloseView(new object[] { grid.SelectedKey });
			return res;
		}
	}
}
