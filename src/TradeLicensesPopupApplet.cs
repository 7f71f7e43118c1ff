/*
 * Runs the license lookup popup on top of the framework search applet. The InitView overloads read
 * the value of the control that opened the popup; when that value is not blank, the search starts
 * with a license number filter. PerformSearch adds optional filters for hiding expired licenses
 * and for contact type, and excludes status codes the user has no lookup right for. The category
 * and status popups record the calling control ID in session under SessionPopupSource, so their
 * close callbacks can write the chosen code back into that control.
 */
using System;
using System.Collections;
using Welririx.UI.Web.Events;
using Welririx.Core.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Security;
using Welririx.Search;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.CDR.CDRCommon;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// TradeLicensesPopupApplet is a class to provide License Search Function.
	/// </summary>
	public class TradeLicensesPopupApplet : Welririx.Search.SearchApplet
	{
		#region Public Constructor
		public TradeLicensesPopupApplet()
		{
			DefaultTitle = "License Popup";
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Session key that is unique per applet instance, so two open popups do not overwrite each
		/// other's calling control; for example, an instance id of 7 gives 7_SOURCE.
		/// </summary>
		protected string SessionPopupSource
		{
			get { return VContext.InstanceId + "_SOURCE";}
		}
		#endregion

		#region Override methods
		
		public override Result InitView()
		{
			string strSourceId = VContext.SourceID;
			DBOperativeCollection dboCollection = new DBOperativeCollection();

			// A source ID that is null, empty or a single space means there is no calling control,
			// and the search opens unfiltered.
			if (strSourceId !=null && strSourceId.Length > 0 && strSourceId != " ")
			{
				foreach (System.Collections.DictionaryEntry ctlValues in VContext.ControlValues)
				{
					// Only the first entry whose key equals the source ID is used. A blank value
					// stops the scan without adding a filter.
					if( ctlValues.Key.ToString() == strSourceId )
					{
						string strLicenseNo = ctlValues.Value.ToString();
						if (strLicenseNo.Trim().Length <= 0)
						{
							break;
						}
						dboCollection.Add(new IDOperativeByCommonID("CDR.TradeLicense", "TradeLicense.LicenseNumber", ComparisonOperator.Like, strLicenseNo));
						break;
					}
				}
			}
			// The filtered overload is called only when a license number filter was built, so an
			// empty collection is never passed to it.
			if (dboCollection.Count > 0)
			{
				return base.InitView(true, PagePath + "/TradeLicensesPopup.ascx", dboCollection);
			}

			return base.InitView(true, PagePath + "/TradeLicensesPopup.ascx");
		}
		/// <summary>
		/// overrid method if need to display a given value the bDisplayExpired
		/// </summary>
		/// <param name="modal"></param>
		/// <param name="bDisplayExpired"></param>
		/// <returns></returns>
		public Result InitView( bool modal, bool bDisplayExpired)
		{
			// Stored before delegating because PerformSearch reads it on later requests;
			// CleanUpStateSettings clears it.
			SaveStateValue("DisplayExpired", bDisplayExpired);
			return InitView(modal);
		}
		/// <summary>
		/// Override InitView method
		/// </summary>
		/// <param name="modal"></param>
		/// <returns></returns>
		public Result InitView( bool modal)
		{
			string strSourceId = VContext.SourceID;
            DBOperativeCollection dboCollection = new DBOperativeCollection();
            if (strSourceId != null && strSourceId.Length > 0 && strSourceId != " ") 
			{
				foreach (System.Collections.DictionaryEntry ctlValues in VContext.ControlValues)
				{
					if( ctlValues.Key.ToString() == strSourceId )
					{
						string strLicenseNo = ctlValues.Value.ToString();
						if (strLicenseNo.Trim().Length <= 0)
						{
							break;
						}
                        dboCollection.Add(new IDOperativeByCommonID("CDR.TradeLicense", "TradeLicense.LicenseNumber", Welririx.Core.Data.ComparisonOperator.Like, strLicenseNo));
						break;
					}
				}
			}
			if (dboCollection.Count > 0)
			{
				return base.InitView(modal, true, PagePath + "/TradeLicensesPopup.ascx", dboCollection);
			}

			return base.InitView(modal, true, PagePath + "/TradeLicensesPopup.ascx");
		}
		/// <summary>
		/// CleanUpStateSettings is called whent he applet is closed.
		/// It is used to clean up state values.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			// Removes a calling control ID that is still stored when a popup was opened but its
			// callback did not run to completion.
			VContext.Session.Remove(SessionPopupSource);
			this.ClearStateValue("PageNav");
			this.ClearStateValue("DisplayExpired");
		}
		/// <summary>
		/// Perform the trade license type popup.
		/// </summary>
		/// <returns></returns>
		public Result OnLicenseCategoryPopup()
		{
			Result res = Result.Success;
			// Must be stored before the child applet is called, because OnFilterCodePopupClosed
			// reads it back to learn which control to fill.
			VContext.Session[SessionPopupSource] = VContext.SourceID;
			// The child receives the license category group type plus the current application type
			// and category values. It reports back through OnFilterCodePopupClosed.
			res += CallChildApplet("Welririx.CDR.TradeLicense.TradeFilterCodePopupApplet" ,new EventDelegate(OnFilterCodePopupClosed), CDRFilterCodeGroupType.TradeLicenseCategory, this.GetControlValue( GetDecoratedName("ebApplType")), this.GetControlValue( GetDecoratedName("ebLicenseCategory")));
			return res;
		}
		/// <summary>
		/// See method comments above
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
		public Result OnFilterCodePopupClosed(params object[] info)
		{
			Result res = Result.Success;
			if(info!=null && info.Length>0)
			{
				string controlName=(string)VContext.Session[SessionPopupSource];
				VContext.Session.Remove(SessionPopupSource);
				// The first element returned by the popup is written into the calling control, and
				// the focus then returns to that control.
				this.SetControlValue(controlName, info[0].ToString());
				res= this.Page.AddCommand(new CmdSetFocus(controlName));
			}
			return res;
		}


		protected override Result PerformSearch(DBOperativeCollection wheres, bool substitute)
		{		
			Result res = Result.Success;

			// Guard against no search values.
			string controlName = null;	
			bool bDisplayExpired = true;
			if(GetStateValue("DisplayExpired") != null)
			{
				bDisplayExpired = (bool)GetStateValue("DisplayExpired");
			}

			if(wheres == null)
			{
				wheres = new DBOperativeCollection();
			}
			else if(wheres.Count > 0 && wheres[0].Value != null && wheres[0].Value.ToString().Length == 0)
			{
				// Only the first operative is checked. When its value is an empty string, it is
				// dropped from the criteria.
				wheres.RemoveAt(0);
			}

			if (wheres != null && !bDisplayExpired)
			{
				DBOperativeCollection cllWheres = new DBOperativeCollection();
			
				cllWheres.Add(new IDOperativeByCommonID("CDR.TradeLicense", "TradeLicense.ExpireDateTime", Welririx.Core.Data.ComparisonOperator.Is, "null"));
				cllWheres.Add(new IDOperativeByCommonID("CDR.TradeLicense", "TradeLicense.ExpireDateTime", Welririx.Core.Data.ComparisonOperator.GreaterThanEqualTo, ServerApplication.GetDateToday()));
				
				
				// The nested pair reads as "expire date is null OR expire date is on or after
				// today" and is joined to the other criteria by And. A license that expired
				// yesterday drops out; one with no expire date stays.
				wheres.Add(new IDOpNestCollection(cllWheres,Welririx.Core.Data.Concatinator.Or, Welririx.Core.Data.Concatinator.And));
			}

			//OtherContact Type
			IDictionaryEnumerator dicEnumerator = this.VContext.ControlValues.GetEnumerator();
			if (dicEnumerator != null)
			{		
				while (dicEnumerator.MoveNext())
				{
					controlName = dicEnumerator.Key.ToString() ; 
					// Matches the applicant type drop-down by name suffix. Enum.Parse throws for a
					// value that is neither an OtherContactType name nor a number. Any parsed type
					// other than Licensee or Applicant adds no filter.
					if (controlName.EndsWith("ddbApplicantType") && !String.IsNullOrWhiteSpace((dicEnumerator.Value.ToString())))
					{
						OtherContactType oType = (OtherContactType)Enum.Parse(typeof(OtherContactType), dicEnumerator.Value.ToString());
						if (oType == OtherContactType.Licensee)
						{
							wheres.Add(new IDOperativeByCommonID("CDR.TradeLicense", "TradeLicense.LicenseContacts.ContactType", Welririx.Core.Data.ComparisonOperator.Equal, OtherContactType.Licensee));
						}
						else if (oType == OtherContactType.Applicant)
						{
							wheres.Add(new IDOperativeByCommonID("CDR.TradeLicense", "TradeLicense.LicenseContacts.ContactType", Welririx.Core.Data.ComparisonOperator.Equal, OtherContactType.Applicant));
						
						}
					}
				}
			}
            if (wheres != null)
            {
                ITradeStatusCodeCollection statusCodecolleciton = (ITradeStatusCodeCollection)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.TradeStatusCodeCollection", (IComponent)null, this.CurrentUser);
                if (statusCodecolleciton != null)
                {
                    ArrayList noAccessCodeList = new ArrayList();
                    // Making list of inaccessible status codes
                    string statusRightPath = "CDR/Trade License/Status Codes/License/Lookup Licenses/Status/";
                    res = statusCodecolleciton.Load();
                    if (res.IsSuccess)
                    {
                        foreach (ITradeStatusCode statusCode in statusCodecolleciton)
                        {
                            // For a code ACT, the right checked is the fixed path followed by ACT.
                            // Codes for which the user lacks the right are collected for
                            // exclusion.
                            if (!CurrentUser.HaveAccRight(statusRightPath + statusCode.Code))
                            {
                                noAccessCodeList.Add(statusCode.Code);
                            }
                        }
                        if (noAccessCodeList.Count > 0)
                        {
                            // One NotBetweenList operative excludes all collected codes. When the
                            // user lacks no rights, nothing is added.
                            wheres.Add(new IDOperativeByCommonID("CDR.TradeLicense", "TradeLicense.TradeStatus", Welririx.Core.Data.ComparisonOperator.NotBetweenList, noAccessCodeList));
                        }
                    }
                }
                // If the status codes fail to load, the search runs without the status
                // restriction, and its result replaces the load failure.
                res = base.PerformSearch(wheres, substitute);
            }
			return res;
		}

        /// <summary>
        /// Perform on appplication status popup close
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public Result OnApplicationStatusPopupClose(params object[] info)
        {
            Result res = Result.Success;
            // Acts only on a GridState result and only when a calling control was recorded.
            // Otherwise Success is returned and nothing changes.
            if (info != null && info.Length > 0 && info[0] is GridState && VContext.Session[SessionPopupSource] != null)
            {
                String controlName = VContext.Session[SessionPopupSource].ToString();
                VContext.Session.Remove(SessionPopupSource);
                GridState gState = info[0] as GridState;
                if (gState.SelectedRows.Count > 0)
                {
                    // Only the first selected row is read. The first cell bound to a status code,
                    // directly or through StatusCodeLink, supplies the value.
                    foreach (GridState.GridCell gCell in gState.SelectedRows[0].Cells)
                    {
                        if (gCell.Column.ID != null)
						{
							if (gCell.Column.Bind.CompareTo("TradeStatusCode.Code") == 0 ||
								gCell.Column.Bind.CompareTo("StatusCodeLink.TradeStatusCode.Code") == 0)
							{
								res = SetControlValue(controlName, gCell.Value.ToString());
								break;
							}
						}
                    }
                }
            }
            return res;
        }


        /// <summary>
        /// Perform the trade application status popup
        /// </summary>
        /// <returns></returns>
        public Result OnApplicationStatusPopup()
        {
            Result res = Result.Success;
            // Reads the application type from the control whose name contains ebApplType. A blank
            // or single-space value means no type filter.
            string sApplicationType = this.GetControlValueContaining("ebApplType").ToString();

            VContext.Session[SessionPopupSource] = VContext.SourceID;

            // Need to filter by applicationtype if this was specified
            if (sApplicationType.Length > 0 && sApplicationType.CompareTo(" ") != 0)
            {
                // When a type is given, the type-filtered status popup is used. Both branches
                // report back through OnApplicationStatusPopupClose, which reads the source stored
                // above.
                res = CallChildApplet("Welririx.CDR.TradeLicense.TradeStatusCodeAppPopupApplet",
                    new EventDelegate(OnApplicationStatusPopupClose),
                    true, sApplicationType, true);
            }
            else
            {
                // When no type is given, a system popup search over TradeStatus is opened with
                // TradeStatusCode.Code as its field.
                res = SystemPopupSearch("Welririx.CDR.TradeLicense.TradeStatus", "TradeStatusCode.Code",
                    new EventDelegate(OnApplicationStatusPopupClose));
            }
            return res;
        }

		#endregion
	}
}
