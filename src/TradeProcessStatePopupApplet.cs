using System;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Search;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Milestone look-up: lists the milestones of a licence type in their order. The caller gets the grid state
	/// with the chosen row (its ProcessStateKey and Code).
	/// </summary>
	public class TradeProcessStatePopupApplet : SearchApplet
	{
		private const string m_LICTYPEKEY = "LicenseTypeKey";

		public TradeProcessStatePopupApplet()
		{
			DefaultTitle = "Milestones";
		}

		/// <summary>
		/// Opens the look-up on the milestones of the licence type with this key (all types when it is 1 or less).
		/// </summary>
		public Result InitView(bool modal, int nLicenseTypeKey)
		{
			SaveStateValue(m_LICTYPEKEY, nLicenseTypeKey);
			return InitView(modal, true, PagePath + "/TradeProcessStatePopup.ascx");
		}

		/// <summary>
		/// The milestones are listed as the look-up opens.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result result = base.InitialLoad();
			if (result.IsSuccess)
			{
				result = PerformSearch();
			}
			return result;
		}

		/// <summary>
		/// Adds the licence type to the search fields' filters.
		/// </summary>
		protected override Result PerformSearch(DBOperativeCollection wheres, bool substitute)
		{
			int nLicenseTypeKey = Converter.CastToInt(GetStateValue(m_LICTYPEKEY));
			if (nLicenseTypeKey > 1)
			{
				wheres.Add(new IDOperativeByCommonID("CDR.TradeLicense", "LicenseProcessState.LicenseType.LicenseTypeKey", ComparisonOperator.Equal, nLicenseTypeKey));
			}
			return base.PerformSearch(wheres, substitute);
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(m_LICTYPEKEY);
		}
	}
}
