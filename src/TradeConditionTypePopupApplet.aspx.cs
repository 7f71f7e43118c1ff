/*
 * Search popup listing the condition types of one license type. InitView(modal, key) stores the
 * license type key in session under an instance-scoped key, and PerformSearch reads it back to
 * filter the search. When the effective-only checkbox is set, types are also filtered on their
 * effective and expire dates against today's date. Cleanup removes the session key.
 */
#region "Imports"

using System;
using System.Web;
using Welririx.UI.Web;
using Welririx.UI.Web.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;   
using Welririx.Resources;
using Welririx.UI.Web.Controls;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
#endregion


namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Search popup for condition types.
	/// </summary>
	public class TradeConditionTypePopupApplet  : Welririx.Search.SearchApplet
	{
		public TradeConditionTypePopupApplet () : base()			
		{
		}

		/// <summary>
		/// Variable describes Session key for applicant type key
		/// </summary>
		protected string SessionApplTypeKey
		{
			get { return VContext.InstanceId + "_APPLTYPEKEY"; }
		}

		/// <summary>
		/// Initializes the view.
		/// </summary>
		public override Result InitView()
		{
			return InitView(true, PagePath + "/TradeConditionTypePopup.ascx");
		}

		/// <summary>
		/// Initializes view with modal parameter
		/// </summary>
		public Result InitView(bool modal)
		{
			return InitView(modal, true, PagePath + "/TradeConditionTypePopup.ascx");
		}

		/// <summary>
		/// Initializes view with modal parameter and specified Trade Applicant Type key
		/// </summary>
		public Result InitView(bool modal, int nTradeApplTypeKey)
		{
			// The key is stored whatever result the view initialization returned.
			Result result = InitView(modal);
			VContext.Session[SessionApplTypeKey] = nTradeApplTypeKey;
			return result;
		}


		/// <summary>
		/// Performs search.
		/// </summary>
		protected override Result PerformSearch(DBOperativeCollection wheres, bool substitute)
		{
			Result result = Result.Success;
			// PerformSearch requires InitView(modal, key) to have run first, because with no
			// stored key this unboxing cast throws.
			int nLicTypeKey = (int)VContext.Session[SessionApplTypeKey];

			//Create Where-Statement
			if (wheres == null)
				wheres = new DBOperativeCollection();
			else if (wheres.Count > 0 && wheres[0].Value != null && wheres[0].Value.ToString().Length == 0)
				wheres.RemoveAt(0);	

			if (wheres != null)
			{	
				wheres.Add(new IDOperativeByCommonID("CDR.TradeLicense",
					"ConditionType.LicenseType.LicenseTypeKey", ComparisonOperator.Equals, nLicTypeKey));
				
				String egOnly = GetDecoratedName("cbEffectiveOnly");
				// When the checkbox name cannot be decorated, the date filters apply as if the box
				// were checked.
				if (egOnly == null || (bool)GetControlValue(egOnly))
				{
					String sComp = "CDR.TradeLicense";
					String sCompSub = "ConditionType";
					DBOperativeCollection effectiveDateColl = new DBOperativeCollection();

					// Each nested collection pairs a null test with a comparison against today's
					// date: first for the effective date, then for the expire date.
					effectiveDateColl.Add(new IDOperativeByCommonID(sComp,
						sCompSub+".EffectiveDate",  ComparisonOperator.IsNull, "null"));

					effectiveDateColl.Add(new IDOperativeByCommonID(sComp,
						sCompSub+".EffectiveDate",  ComparisonOperator.LessThanOrEquals, 
						ServerApplication.GetDateToday()));

					wheres.Add(new IDOpNestCollection (effectiveDateColl, Concatinator.And, Concatinator.None));

					DBOperativeCollection expireDateColl = new DBOperativeCollection();

					expireDateColl.Add(new IDOperativeByCommonID(sComp,
						sCompSub+".ExpireDate",  ComparisonOperator.IsNull, "null"));

					expireDateColl.Add(new IDOperativeByCommonID(sComp, 
						sCompSub+".ExpireDate", ComparisonOperator.GreaterThanOrEquals,
						ServerApplication.GetDateToday()));

					wheres.Add(new IDOpNestCollection (expireDateColl, Concatinator.And, Concatinator.None));
				}

				result = base.PerformSearch(wheres, substitute);
			}
			return result;
		}

		/// <summary>
		/// Invoked when the applet holding the control is destroyed.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			// The session key is removed before the base cleanup runs.
			if (VContext.Session != null && VContext.Session[SessionApplTypeKey] != null)
				VContext.Session.Remove(SessionApplTypeKey);			
			base.CleanUpStateSettings ();
		}


	}
}
