/*
 * Runs a search popup over status code links. InitView chooses the user control and how the
 * license type filters results: with the type window shown, the type text is kept in state and
 * matched as a prefix; otherwise the type is looked up and its integer key goes to session for an
 * exact match. PerformSearch rewrites the incoming criteria only on the first search after
 * InitView, turning the first value into a status code prefix. When a session exists, it adds the
 * key filter and the effective and expiry date windows around today on every search.
 * CleanUpStateSettings removes the session key and the state values.
 */
using System;
using System.Collections;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.Search;

namespace Welririx.CDR.TradeLicense
{
	public class TradeStatusCodeAppPopupApplet:Welririx.Search.SearchApplet
	{
		private const string m_STATUSCODELINK = "StatusCodeLink";
		private const string m_PAGENAV = "PageNav";
		private const string m_INITLOAD = "InitialLoad";
		private const string m_APPLTYPE = "ApplLicType";
		/// <summary>
		/// Read by PageUrl, so InitView sets it before calling base.InitView.
		/// </summary>
		private bool ShowApTypeControl = false;

		public TradeStatusCodeAppPopupApplet()
		{
		}

		protected override string PageUrl 
		{
			get 
			{
                if (ShowApTypeControl)	// No Need for Applicaiton Type Argument, so use the original URL
    				return PagePath + "/TradeStatusCodeAppPopup.ascx";
				else
					return PagePath + "/TradeStatusCodeAppPopupWApType.ascx";
			}
		}

		/// <summary>
		/// Per-instance session key holding the license type key when the type window is not shown.
		/// </summary>
		protected string SessionApplTypeKey
		{
			get { return VContext.InstanceId + "_APPLTYPEKEY"; }
		}

		protected string ApplLicType
		{
			// Gives an empty string when nothing is stored, so callers can test Length without a
			// null check.
			get { return ((GetStateValue(m_APPLTYPE) == null) ? "" : GetStateValue(m_APPLTYPE).ToString()); }
			set { SaveStateValue(m_APPLTYPE, value); }
		}

		protected override void CleanUpStateSettings()
		{
			if(VContext.Session != null)
			{
				if(VContext.Session[SessionApplTypeKey] != null)
					VContext.Session.Remove(SessionApplTypeKey);
			}

			base.CleanUpStateSettings ();
			ClearStateValue(m_PAGENAV);
			ClearStateValue(m_INITLOAD);
			ClearStateValue(m_APPLTYPE);
		}

		public Result InitView(bool modal, string licenseType, bool showTypeWindow)
		{
			ShowApTypeControl = showTypeWindow;			// Check for ShowApTypeControl before Calling Init
			if (showTypeWindow)
				ApplLicType = licenseType;
			else												// Get ADDN_APPL_LIC_TYPE_KEY and put it to session
			{
				// On this path only the loaded key goes to session and ApplLicType stays empty, so
				// no type prefix filter is added later.
				ILicenseType aTempType = (ILicenseType) ServerApplication.NewComponent("Welririx.CDR.TradeLicense.LicenseType", null, CurrentUser );
				if(aTempType != null)
				{
					aTempType.LicenseType = licenseType;
					aTempType.LoadByID();
					VContext.Session[SessionApplTypeKey] = aTempType.LicenseTypeKey;
				}
			}

			// Marks the next search as the first one, so PerformSearch rewrites its criteria once.
			SaveStateValue(m_INITLOAD, true);
			return base.InitView(modal, true, this.PageUrl, new DBOperativeCollection() );
		}

		protected override Result SetDefaultValues()
		{
			Result rsltDefault = Result.Success;

			try
			{
				// Each default state starts with an empty page-history stack.
				Stack stkPageHistory = new Stack();

				if (stkPageHistory != null) 
				{
					SaveStateValue(m_PAGENAV, stkPageHistory);
				}

				rsltDefault = base.SetDefaultValues ();

				if ( CompList != null ) 
				{
					// The list is emptied and then holds a single new status code link component.
					CompList.Clear();
				}

				CompList.Add(NewComponent("Welririx.CDR.TradeLicense.StatusCodeLink", Context.CurrentUser), m_STATUSCODELINK);

			} 
			catch (Exception errorException) 
			{
				OpenErrorBox (errorException);
			}
			return rsltDefault;
		}

		protected override Result PerformSearch (DBOperativeCollection wheres, bool substitute)
		{
			Result r = Result.Success;
			string strSearchString="";

			// Unboxed without a check, so a bool must already be stored under InitialLoad, as
			// InitView does.
			bool blnValue = (bool)GetStateValue(m_INITLOAD);

			if(wheres == null)
				wheres = new DBOperativeCollection();
			else
				if(wheres.Count > 0)	//if any search is conducted
				{
					if(blnValue)	
					{
						// On the first search the first criterion's value text becomes the status
						// code prefix and the criterion is removed; a null or empty value leaves
						// the prefix empty.
						if(wheres[0].Value == null || wheres[0].Value.ToString().Length == 0)
							strSearchString = "";
						else
							strSearchString = wheres[0].Value.ToString();

						wheres.RemoveAt(0);
					}
				}


			if(wheres != null)
			{
				if(VContext.Session != null)
				{
					if(blnValue)
					{
						// If exactly one criterion remains, it is dropped too: two incoming
						// criteria leave none but the filters added below.
						if(wheres.Count == 1) wheres.RemoveAt(0);								//Remove default search criteria

						// Case-insensitive prefix match, so the text ab finds codes AB1 and ABX.
						if(strSearchString.Length > 0)
							wheres.Add(new IDOperativeByCommonID("CDR.TradeLicense","StatusCodeLink.TradeStatusCode.Code",ComparisonOperator.BeginsWithIgnoreCase, strSearchString));

						if(ApplLicType.Length > 0)
							wheres.Add(new IDOperativeByCommonID("CDR.TradeLicense", "StatusCodeLink.LicenseTypeKey.LicenseType", ComparisonOperator.BeginsWithIgnoreCase, ApplLicType ));

						// Cleared after the first pass, so later searches keep the user's criteria
						// as they come.
						SaveStateValue(m_INITLOAD, false);
					}
					int intApplLicTypeKey = 0;
					if(VContext.Session[SessionApplTypeKey] != null)
					{
						// The cast needs an int in session, as InitView stores.
						intApplLicTypeKey = (int) VContext.Session[SessionApplTypeKey];

						// Keys of 1 or less add no type filter.
						if(intApplLicTypeKey > 1)					//Default is 1 for None Selected
							wheres.Add(new IDOperativeByCommonID("CDR.TradeLicense", "StatusCodeLink.LicenseTypeKey.LicenseTypeKey", ComparisonOperator.EqualTo, intApplLicTypeKey));
					}
					//added for the open-ended nature of ExpireDate and EffectiveDate on StatusCode.
					DBOperativeCollection DBTSC_1 = new DBOperativeCollection();
					DBTSC_1.Add(new IDOperativeByCommonID("CDR.TradeLicense","StatusCodeLink.TradeStatusCode.EffectiveDate", ComparisonOperator.IsNull, "null"));
					DBTSC_1.Add(new IDOperativeByCommonID("CDR.TradeLicense","StatusCodeLink.TradeStatusCode.EffectiveDate", ComparisonOperator.LessThanOrEqual, ServerApplication.GetDateToday()));
					// Each nest ORs its two conditions, so a code passes the date nests when its
					// effective date is empty or not after today and its expiry date is empty or
					// not before today.
					wheres.Add(new IDOpNestCollection(DBTSC_1, Concatinator.OR));
					DBOperativeCollection DBTSC_2 = new DBOperativeCollection();
					DBTSC_2.Add(new IDOperativeByCommonID("CDR.TradeLicense","StatusCodeLink.TradeStatusCode.ExpireDate", ComparisonOperator.IsNull, "null"));
					DBTSC_2.Add(new IDOperativeByCommonID("CDR.TradeLicense","StatusCodeLink.TradeStatusCode.ExpireDate", ComparisonOperator.GreaterThanOrEqual, ServerApplication.GetDateToday()));
					wheres.Add(new IDOpNestCollection(DBTSC_2, Concatinator.OR));
				}
				// Without a session, the key and date filters are skipped and the criteria reach
				// the base search as they stand.
				r = base.PerformSearch( wheres, substitute);
			}
			return r;
		}
	}
}
