/*
 * Backs a trade license search screen: it filters search results by the user's status-code rights
 * and turns action-menu clicks on selected grid rows into child applets. Selection helpers find
 * the grid whose control key ends with "gdSearch" and read key, number or type cells by their
 * column binding. Most actions check access-right paths built from the license type and status
 * code before calling a child, and many pass OnCallLicenseStatus as the close callback. Delete
 * runs across requests through the "DeletedKey" and "CurrentPage" state values. Popups keep their
 * target control ID in session under SessionPopupSource.
 */
using System;
using System.Collections;
using System.Data.OleDb;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Controls.WebControls;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Forms;
using Welririx.Util;

namespace Welririx.CDR.TradeLicense
{
    /// <summary>
    /// Builds on the base search applet for form handling, search execution and child applet calls.
    /// The state values and the session key used below tie the delete-confirm and popup round trips
    /// across requests.
    /// </summary>
    public class SearchTradeLicenseApplet : Welririx.Search.SearchApplet
    {

        public SearchTradeLicenseApplet()
        {

        }

         /// <summary>
         /// Runs the base cleanup first, then drops both delete-flow state values and the pending
         /// popup target. A later load then cannot find a stale confirm page or write a popup
         /// result into an old control.
         /// </summary>
         protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            this.ClearStateValue("CurrentPage");
            this.ClearStateValue("DeletedKey");
            VContext.Session.Remove(SessionPopupSource);

        }

         /// <summary>
         /// The key is scoped by the instance ID, so each open instance of this applet keeps its
         /// own popup target in a shared session. For example, instance ID "A7" stores its target
         /// under "A7_SOURCE".
         /// </summary>
         protected string SessionPopupSource
         {
             get
             {
                 return VContext.InstanceId + "_SOURCE";
             }
         }

         public override Result InitView()
         {
             // Saving the search page as current means InitialLoad's comparison below fails for
             // this view, so the delete-confirm labelling is skipped on the normal search screen.
             SaveStateValue("CurrentPage", "SearchTradeLicenses.ascx");
             return base.InitView(false, PagePath + "/SearchTradeLicenses.ascx");
         }

        /// <summary>
        /// Runs the base load, then labels the delete-confirm button only when the view being
        /// loaded is the confirm window opened by OnDeleteLicense. The returned result is the last
        /// one assigned, so a failed license load is passed back to the caller.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result oRes = Result.Success;

            try
            {
                oRes = base.InitialLoad();
                
                    if (oRes.IsSuccess)
                    {
                        // If no page was ever saved, the cast gives null and the comparison
                        // throws; the catch below then reports it through OpenErrorBox.
                        string sCurrentPage = (string)GetStateValue("CurrentPage");

                        if (sCurrentPage.CompareTo("TradeLicenseDeleteConfirm.aspx") == 0)
                        {
                            // The key was saved by OnDeleteLicense. Keys of 0 or 1 are treated as
                            // no license, the same threshold GetTradeLicenseKey's callers use, and
                            // the button then keeps its default text.
                            int nKey = (int)GetStateValue("DeletedKey");
                            TextButton tbTradeDeleteConfirm = (TextButton)FindControl("tbTradeDeleteConfirm");
                            if ((tbTradeDeleteConfirm != null) && (nKey > 1))
                            {
                                ITradeLicense oTL = (ITradeLicense)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.TradeLicense", null, CurrentUser);
                                if (oTL != null)
                                {
                                    oTL.TradeLicenseKey = nKey;
                                    oRes = oTL.LoadByKey();
                                    if (oRes.IsSuccess)
                                    {
                                        // For license number "TL-100" the button reads "  Delete
                                        // License # TL-100?", underlined like a link.
                                        string sLicNo = "  Delete License # " + oTL.LicenseNumber + "?";
                                        tbTradeDeleteConfirm.Text = sLicNo;
                                        tbTradeDeleteConfirm.Font.Underline = true;
                                    }
                                }
                            }
                        }
                    }
                
            }
            catch (Exception e)
            {
                // Failures from the state casts or the component calls end up here; oRes keeps
                // whatever value it held before the throw.
                OpenErrorBox(e);
            }
            return oRes;
        }

        // override to exclude license status codes which user has no access to
        public override Result PerformSearch()
        {
            // Extends the base search with one extra where-operator that hides licenses in status
            // codes the user may not look up.
            Result oRes = Result.Success;

            // Collects the extra where-operators passed to the base search; it stays empty when
            // the user may see every status.
            DBOperativeCollection doc = new DBOperativeCollection();
            IDictionaryEnumerator vai = VContext.ControlValues.GetEnumerator();
            if (vai != null)
            {
                while (vai.MoveNext())
                    ;
            }


            // Add tradestatus codes which user has no access to
            ITradeStatusCodeCollection TradeStatusCodes = (ITradeStatusCodeCollection)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.TradeStatusCodeCollection", null, CurrentUser);
            // Each status code gets its own lookup right. For example, with codes A, B and C and a
            // right only for A, the search adds TradeStatus NOT IN (B, C); with rights for all
            // three, no operator is added.
            if (TradeStatusCodes != null)
            {
                ArrayList arrTradeStatus = new ArrayList();
                string sTradeStatusAccessRight = "CDR/Trade License/Status Codes/License/Lookup Licenses/Status/";
                // If the codes fail to load, no status filter is added and the search below still
                // runs, its result replacing this one.
                oRes = TradeStatusCodes.Load();
                if (oRes.IsSuccess)
                {
                    foreach (ITradeStatusCode objTradeStatus in TradeStatusCodes)
                    {
                        if (!(CurrentUser.HaveAccRight(sTradeStatusAccessRight + objTradeStatus.Code)))
                        {
                            arrTradeStatus.Add(objTradeStatus.Code);
                        }
                    }
                    if (arrTradeStatus.Count > 0)
                    {
                        doc.Add(new IDOperativeByCommonID("CDR.TradeLicense", "TradeLicense.TradeStatus", (
                            ComparisonOperator.NotIn),
                            arrTradeStatus));
                    }
                }

            }

            // The base class runs the search with the collected operators and returns the result
            // this method passes back.
            oRes = PerformSearchAddingWhereOps(doc);

            if (Page != null)
            {
               // Switches the result tab pane to its "List" tab so the new rows are visible. The
               // client ID is fixed, so renaming the tab pane control breaks this step.
               Page.AddCommand(new CmdSetCurrentTab("_ctl0_gdSearchTabPane", "List"));
            }

            return oRes;
        }

        // Change A/P Info Action
        public void OnChangeAPInfo()
        {
            // GetTradeLicenseKey returns 0 when nothing or more than one row is selected, after it
            // has already shown the user a message.
            int nKey = 0;
            nKey = GetTradeLicenseKey();

            if (nKey > 1)
            {
                ITradeLicense oTL = (ITradeLicense)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.TradeLicense", null, CurrentUser);
                if (oTL != null)
                {
                    oTL.TradeLicenseKey = nKey;
                    oTL.LoadByKey();

                    // Builds two right paths from the loaded license: one under its license type
                    // and one under its current status code. For example, type "FOOD" and status
                    // "ACT" give ".../License Types/FOOD/License/View License/..." and
                    // ".../Status/ACT".
                    bool bAccessRight = CurrentUser.HaveAccRight("CDR/Trade License/License Types/"
                        + oTL.LicenseType.LicenseType
                        + "/License/View License/Action Menu/Change License Information",
                         "CDR/Trade License/Status Codes/License/View License/Action Menu/Change License Information/Status/"
                        + ((IComponentCode)oTL.TradeStatus).Code);
                    
                    if (bAccessRight)
                    {
                        // create the applet
                        CallChildApplet("Welririx.CDR.TradeLicense.TradeChangeAPInfoApplet", new EventDelegate(OnCallLicenseStatus), new object[] { nKey });
                    }
                    else
                    {
                        // Shows the localized no-access text; the action stops here without
                        // opening any applet.
                        string strMsg = LoadLocalString("NoAccessToChangeLicenseInfoMsg");
                        OpenMessageBox(strMsg);
                    }
                }
            }
        }

        // Change Site/Property Info Action
        public void OnChangeSitePropertyInfo()
        {
            // Unlike the other change actions, this method checks no access right before opening
            // the child; it needs only exactly one selected key above 1.
            int nKey = 0;
            nKey = GetTradeLicenseKey();

            if (nKey > 1)
            {
                // create the applet
                CallChildApplet("Welririx.CDR.TradeLicense.TradeChangeSitePropertyApplet", new EventDelegate(OnCallLicenseStatus), new object[] { nKey });
            }
        }

        // Change Additional Applicants Action
        public Result OnChangeApplicants()
        {
            // Handles both multi-row and single-row selections. Several rows go through
            // CheckApTypeAccess, which shows its own message naming the licenses the user lacks
            // rights for. One row is checked directly. Mixed license types are allowed here, and
            // an empty selection does nothing beyond the helper's message.
            Result oRes = Result.Success;

            int nKey = 0;
            int nAPTypeKey = 0;

            bool bSameType = true;
            ArrayList arrSelectedKeys = new ArrayList();

            if (arrSelectedKeys is ArrayList)
            {
                // Returns every selected key; the same-type flag and type key are filled in but
                // not used by this action.
                arrSelectedKeys = GetSelectedApplications(out bSameType, out nAPTypeKey);

                if (arrSelectedKeys != null)
                {
                    // check selected records
                    // if more than one record is selected
                    // go into change applicant state
                    if ((arrSelectedKeys.Count > 1))
                    {
                        // check records' apptype access
                        bool bAcc = CheckApTypeAccess(arrSelectedKeys, "Action Menu/Change Additional Contacts/Change Additional Contacts", "Action Menu/Change Additional Contacts/View", "Change Additional Contacts");

                        if (bAcc)
                        {
                            // The whole key list goes to the child in one call, with
                            // OnCallLicenseStatus as its close callback.
                            oRes = CallChildApplet("Welririx.CDR.TradeLicense.TradeChangeApplicantsApplet", new EventDelegate(OnCallLicenseStatus), new object[] { arrSelectedKeys });
                        }
                    }
                    // else if only one record is selected
                    // go into change applicant state
                    else if (arrSelectedKeys.Count == 1)
                    {
                        // Takes the one selected key. This path accepts any key above 0, while the
                        // single-key helpers elsewhere require keys above 1.
                        nKey = (int)arrSelectedKeys[0];

                        if (nKey > 0)
                        {
                            ITradeLicense oTL = (ITradeLicense)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.TradeLicense", null, CurrentUser);
                            if (oTL != null)
                            {
                                oTL.TradeLicenseKey = nKey;
                                oTL.LoadByKey();

                                bool bAccessRight = CurrentUser.HaveAccRight("CDR/Trade License/License Types/"
                                    + oTL.LicenseType.LicenseType
                                    + "/License/View License/Action Menu/Change Additional Contacts/Change Additional Contacts",
                                    "CDR/Trade License/Status Codes/License/View License/Action Menu/Change Additional Contacts/View/Status/"
                                    + ((IComponentCode)oTL.TradeStatus).Code);

                                if (bAccessRight)
                                {
                                    // create the applet
                                    oRes = CallChildApplet("Welririx.CDR.TradeLicense.TradeChangeApplicantsApplet", null, new object[] { nKey, "SEARCHTRADEAPPLICATIONS" });
                                }
                                else
                                {
                                    string strMsg = LoadLocalString("NoAccessToChangeAddlApplicantsMsg");
                                    OpenMessageBox(strMsg);
                                }

                            }
                        }
                    }
                }
            }

            return oRes;
        }

        // Change Status/State Action
        public Result OnChangeStatusState()
        {
            // Decides by selection size and type mix. Several rows of one license type are
            // access-checked together and sent as one batch. Several rows of mixed types are
            // refused with a warning. A single row is checked against its own type and status
            // rights.
            Result oRes = Result.Success;

            int nKey = 0;
            int nAPTypeKey = 0;
            
            bool bSameType = true;
            ArrayList arrSelectedKeys = new ArrayList();

            if (arrSelectedKeys is ArrayList)
            {
                arrSelectedKeys = GetSelectedApplications(out bSameType, out nAPTypeKey);

                if (arrSelectedKeys != null)
                {
                    // check selected records
                    // if records more than one and record types in the list are the same
                    // go into change status/milestone state
                    if ((arrSelectedKeys.Count > 1) && (bSameType != false))
                    {
                        // Here the same menu item is used for both the type path and the status
                        // path of each license.
                        bool bAcc = CheckApTypeAccess(arrSelectedKeys, "Action Menu/Change License Status State", "Action Menu/Change License Status State", "Change License Status/Milestone");

                        if (bAcc)
                        {
                            // Sends the keys, the same-type flag (true on this path) and the
                            // shared license type key, which the child can use for type-specific
                            // statuses and milestones.
                            oRes = CallChildApplet("Welririx.CDR.TradeLicense.TradeChangeStatusStateApplet", new EventDelegate(OnCallLicenseStatus), new object[] { arrSelectedKeys, bSameType, nAPTypeKey });
                        } 
                    }
                    // else if multiple records are selected
                    // and record types are different
                    // show error message
                    else if ((arrSelectedKeys.Count > 1))
                    {
                        string strErrMessage = "Milestone and License Status cannot be changed for selected licenses with different license types";
                        // Returns a warning result with this code and text alongside the message
                        // box, so callers can see the refusal without reading the UI.
                        oRes = new Result(this, 2406015, ResultSeverity.Warning, strErrMessage);
                        OpenMessageBox(strErrMessage);
                    }
                    // else if only one record is selected
                    // go into change status/milestone state
                    else if (arrSelectedKeys.Count == 1)
                    {
                        nKey = (int)arrSelectedKeys[0];

                        if (nKey > 0)
                        {
                            ITradeLicense oTL = (ITradeLicense)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.TradeLicense", null, CurrentUser);
                            if (oTL != null)
                            {
                                oTL.TradeLicenseKey = nKey;
                                oTL.LoadByKey();

                                bool bAccessRight = CurrentUser.HaveAccRight("CDR/Trade License/License Types/"
                                    + oTL.LicenseType.LicenseType
                                    + "/License/View License/Action Menu/Change License Status State",
                                    "CDR/Trade License/Status Codes/License/View License/Action Menu/Change License Status State/Status/"
                                    + ((IComponentCode)oTL.TradeStatus).Code);

                                if (bAccessRight)
                                {
                                    // create the applet
                                    oRes = CallChildApplet("Welririx.CDR.TradeLicense.TradeChangeStatusStateApplet", new EventDelegate(OnCallLicenseStatus), new object[] { nKey });
                                }
                                else
                                {
                                    string strMsg = LoadLocalString("NoAccessToChangeStatusMilestoneMsg");
                                    OpenMessageBox(strMsg);
                                }
                            }
                        }
                    }
                }
            }

            return oRes;
        }

        // Set parent relationship Action
        public Result OnSetParent()
        {
            // Reads the grid directly instead of through the selection helpers, so no type check,
            // no access check and no multi-select warning apply here.
            Result oRes = Result.Success;

            // process selected records and call the parent relationship applet
            GridState gsnGroupGrid = (GridState)GetControlValueContaining("gdSearch") as GridState;

            if (gsnGroupGrid != null)
            {
                if (gsnGroupGrid.SelectedRows.Count > 0)
                {
                    ArrayList arrSelectedKeys = new ArrayList();
                    foreach (GridState.GridRow gsrRow in gsnGroupGrid.SelectedRows)
                    {
                        // Rows whose key is 0 or 1 are dropped. For example, selected keys 0, 15
                        // and 22 give the list [15, 22]. A non-numeric cell makes int.Parse throw
                        // out of this method.
                        if (int.Parse(gsrRow.Cells["TradeLicense.TradeLicenseKey"].Value.ToString()) > 1)
                        {
                            arrSelectedKeys.Add(int.Parse(gsrRow.Cells["TradeLicense.TradeLicenseKey"].Value.ToString()));
                        }
                    }
                    // If every selected row was dropped, nothing opens and Success is returned
                    // without a message.
                    if (arrSelectedKeys.Count > 0)
                    {
                        // No close callback is passed, so the search is not rerun when the parent
                        // relationship applet closes.
                        oRes = CallChildApplet("Welririx.CDR.TradeLicense.TradeGroupParentRelationshipApplet", null, new object[] { arrSelectedKeys });
                    }
                }
                // In the case of "Nothing selected" message, show a better message
                else
                {
                    OpenSelectGridEntryMessageBox();
                }
            }
            return oRes;
        }

        // Delete License Action
        public Result OnDeleteLicense()
        {
            // First step of the two-step delete: stores what the confirm window needs and opens
            // it, then DeleteTradeLicense finishes the delete after OK.
            Result oRes = Result.Success;
            int nSelectedKey = 0;
            nSelectedKey = GetTradeLicenseKey();

            if (nSelectedKey > 1)
            {
                // InitialLoad reads both values when the confirm window loads, to put the license
                // number on its button.
                SaveStateValue("DeletedKey", nSelectedKey);
                SaveStateValue("CurrentPage", "TradeLicenseDeleteConfirm.aspx");
                // Opens the confirm page as a 350 by 161 modal window.
                oRes = OpenModalWindow(PagePath + "/TradeLicenseDeleteConfirm.aspx", 350, 161, "Trade License Delete Confirm");
            }

            return oRes;
        }

        // create a review for the specified license
        public void OnCreateReview()
        {
            // Uses the license number instead of the key; GetTradeLicenseNumber returns null for
            // no selection or several, and nothing is opened then.
            string sLicenseNumber = null;
            sLicenseNumber = GetTradeLicenseNumber();

            if (sLicenseNumber != null)
            {
                // create the applet
                CallChildApplet("Welririx.CDR.TradeLicense.CreateTradeReviewApplet", new EventDelegate(OnCallLicenseStatus), new object[] { sLicenseNumber });
            
            }
        }
            

        // create an inspection for the specified license
        public void OnCreateInspection()
        {
            // Same selection rule as OnCreateReview: exactly one selected row with a license
            // number cell.
            string sLicenseNumber = null;
            sLicenseNumber = GetTradeLicenseNumber();

            if (sLicenseNumber != null)
            {
                // create the applet
                CallChildApplet("Welririx.CDR.TradeLicense.CreateTradeInspectionApplet", new EventDelegate(OnCallLicenseStatus), new object[] { sLicenseNumber });

            }

        }

        public Result OnClickClear()
        {
            Result oRes = Result.Success;
            // Adds the forced clear result to Success, so any failure it reports reaches the
            // caller.
            oRes += ForcedClearForm();
            return oRes;
        }

        /// <summary>
        /// Matches by substring anywhere in the control ID, so decorated IDs such as
        /// "_ctl0_gdSearchTabPane" match. True is returned only for the grid name edit box and the
        /// tab pane; every other control gets false.
        /// </summary>
        protected override bool OnClearingControlValue(string sControlID, object objCurrentValue)
        {
            if (sControlID.IndexOf("searchEditBoxGridName") > -1 || sControlID.IndexOf("gdSearchTabPane") > -1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public Result OnDeleteConfirmCancel()
        {
            // Closes the confirm window with false and runs no delete; DeletedKey stays in state
            // until cleanup or the next delete.
            return CloseView(false);
        }

        public Result OnDeleteConfirmOK()
        {
            // Closes the modal window, naming the DeleteTradeLicense method below, which carries
            // out the delete.
            return CloseModalView("DeleteTradeLicense");
        }

        /// <summary>
        /// Second step of the delete flow; it uses the key saved by OnDeleteLicense rather than the
        /// current grid selection.
        /// </summary>
        public Result DeleteTradeLicense()
        {
            Result oRes = Result.Success;
            try
            {
                // If the key was never saved, the cast throws and the catch shows an error box
                // while Success is returned.
                int nKeyForDelete = (int)GetStateValue("DeletedKey");

                if (nKeyForDelete > 1)
                {
                    oRes = DoTradeDelete(nKeyForDelete);
                }
            }
            catch (Exception e)
            {
                OpenErrorBox(e);
            }
            return oRes;
        }

        // Open Trade License Status Detail applet
        public Result OnCallLicenseStatus(params object[] keys)
        {
            // Close callback shared by several child applets, with behaviour chosen by argument
            // count. Ten or more arguments open the status detail applet with the eight values at
            // indexes 2 to 9. Two to nine arguments show the success message and rerun the search.
            // Zero or one argument does nothing. For example, a ten-item array forwards keys[2]
            // through keys[9].
            Result oRes = Result.Success;

            // call the detail applet
            if (keys.Length > 9)
            {
                oRes = CallChildApplet("Welririx.CDR.TradeLicense.TradeLicenseStatusApplet", null, 
                    new object[] {keys[2], keys[3], keys[4], keys[5], keys[6], keys[7], keys[8], keys[9] });
            }
            else if (keys.Length > 1)
            {
                string strMsg = "";
                LoadLocalString(ref strMsg, "UpdateSuccessful");
                OpenMessageBox(strMsg);
                // get back to search window
                PerformSearch();
            }

            return oRes;
        }

        // Pop-up for License Category Codes
        public Result OnLicenseCategoryPopup()
        {
            Result oRes = Result.Success;

            // Remembers which control opened the popup so OnFilterCodePopupClosed knows where to
            // write the picked code.
            VContext.Session[SessionPopupSource] = VContext.SourceID;
            // Passes the category group type plus the current application type and category
            // values, so the popup can start pre-filtered.
            oRes = CallChildApplet("Welririx.CDR.TradeLicense.TradeFilterCodePopupApplet", new EventDelegate(OnFilterCodePopupClosed),
                 (CDRFilterCodeGroupType.LicenseCategory), 
                 (string) GetControlValue(GetDecoratedName("ebApplType")), (string) GetControlValue(GetDecoratedName("ebLicenseCategory")));

            return oRes;

        }

        // Return value from Trade License Category code popup
        public Result OnFilterCodePopupClosed(params object[] info)
        {
            Result oRes = Result.Success;

            // A close with no data leaves the session entry in place; CleanUpStateSettings or the
            // next popup replaces or clears it.
            if( info != null && info.Length > 0)
            {
                string strSource = (string)VContext.Session[SessionPopupSource];
                VContext.Session.Remove(SessionPopupSource);
                // Writes the first returned value as a string into the remembered control and then
                // moves focus to that control.
                SetControlValue(strSource, info[0].ToString());
                oRes = Page.AddCommand(new CmdSetFocus(strSource));
            }

            return oRes;
        }

        // Pop-up for Milestone Status Code
        public Result OnMileStonePopup()
        {
            Result oRes = Result.Success;

            // Criteria are [true, license type key]; if the license type component cannot be
            // created, slot 1 stays null.
            object[] objAPMilestonePopupCriteria = new object[2];
            objAPMilestonePopupCriteria[0] = true;

            ILicenseType oLicType = (ILicenseType)NewComponent("Welririx.CDR.TradeLicense.LicenseType");

            VContext.Session[SessionPopupSource] = VContext.SourceID;
            // Reads the type edit by its fully decorated ID, while the category popup uses
            // GetDecoratedName, so a change in control nesting affects only this lookup.
            string sLicType = (string)GetControlValue("_ctl0_SearchEdit_ebApplType");

            if (oLicType != null)
            {
                // Loads the license type by the typed code only when the component is not already
                // loaded; the loaded key then filters the milestone popup.
                if (oLicType.IsLoaded == false)
                {
                    oLicType.LicenseType = sLicType;
                    oLicType.Load();
                }

                objAPMilestonePopupCriteria[1] = oLicType.LicenseTypeKey;
            }

            oRes = CallChildApplet("Welririx.CDR.TradeLicense.TradeProcessStatePopupApplet", new EventDelegate(MileStonePopupClosed), objAPMilestonePopupCriteria);

            return oRes;
        }

        // Return value from Milestone Status Code popup
        public Result MileStonePopupClosed(params object[] info)
        {
            Result oRes = Result.Success;

            // Acts only when the popup returned a grid state and a target control is still
            // remembered; otherwise Success is returned and nothing changes.
            if (info != null && info.Length > 0 && info[0] is GridState && VContext.Session[SessionPopupSource] != null)
            {
                string strSource = (string)VContext.Session[SessionPopupSource];
                VContext.Session.Remove(SessionPopupSource);
                GridState gsSelected = info[0] as GridState;
                if (gsSelected != null && gsSelected.SelectedKey != null)
                {
                    // Converts the grid's selected key to a string for the remembered control and
                    // returns that call's result directly.
                    return SetControlValue(strSource, Converter.CastToString(gsSelected.SelectedKey));
                }
            }

            return oRes;
        }

        // License status code popup close
        public Result OnApplicationStatusPopupClose(params object[] info)
        {
            Result oRes = Result.Success;
            // Same guard as MileStonePopupClosed. Here the value comes from a cell of the first
            // selected row, not from the grid's selected key.
            if (info != null && info.Length > 0 && info[0] is GridState && VContext.Session[SessionPopupSource] != null)
            {
                string strSource = VContext.Session[SessionPopupSource].ToString();
                VContext.Session.Remove(SessionPopupSource);
                GridState g = info[0] as GridState;
                // The type test above ensures g is a GridState. A grid with no selected rows still
                // clears the session entry but sets no value.
                if (g.SelectedRows.Count > 0)
                {
                    foreach (GridState.GridCell cell in g.SelectedRows[0].Cells)
                    {
                        if (cell.Column.ID != null)
                        {
                            // Either of two bindings is accepted, so both status code popups can
                            // use this handler; the first matching cell wins and the loop stops.
                            if (cell.Column.Bind.CompareTo("TradeStatusCode.Code") == 0 
                                || cell.Column.Bind.CompareTo("StatusCodeLink.TradeStatusCode.Code") == 0)
                            {
                                oRes = SetControlValue(strSource, cell.Value.ToString());
                                break;
                            }
                        }
                    }
                }
            }
            return oRes;
        }

        // Launch the License status code popup
        public Result OnApplicationStatusPopup()
        {
            // Chooses the popup by whether an application type is entered. A filled type opens the
            // type-specific status popup; an empty value or a single space opens the generic
            // status search.
            Result oRes = Result.Success;

            string strApplType = GetControlValueContaining("ebApplType").ToString();
            VContext.Session[SessionPopupSource] = VContext.SourceID;

            if (strApplType.Length > 0 && strApplType.CompareTo(" ") != 0)
            {
                // Passes the type code between two true flags; both popups report back through
                // OnApplicationStatusPopupClose.
                oRes = CallChildApplet("Welririx.CDR.TradeLicense.TradeStatusCodeAppPopupApplet", new EventDelegate(OnApplicationStatusPopupClose), new object[] { true, strApplType, true });
            }
            else
            {
                oRes = SystemPopupSearch("Welririx.CDR.TradeLicense.TradeStatus", "TradeStatusCode.Code", new EventDelegate(OnApplicationStatusPopupClose));
            }
            return oRes;
        }

         // Do Trade License delete
        private Result DoTradeDelete(int nSelectedKey)
        {
            // Loads the license, deletes it, then chooses the user message from the fees still
            // recorded for its application, and reruns the search. Any other delete failure is
            // returned unchanged to DeleteTradeLicense.
            Result oRes = Result.Success;
            
            // load the license
            ITradeLicense oTL = (ITradeLicense)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.TradeLicense", null, CurrentUser);
            if (oTL != null)
            {
                oTL.TradeLicenseKey = nSelectedKey;
                oRes = oTL.LoadByKey();

                if (oRes.IsSuccess)
                {
                    // The number is captured before the delete so the failure message below can
                    // still name the license.
                    string sLicNo = oTL.LicenseNumber;

                    oRes = oTL.DeleteTradeLicense();

                    // Delete Licence
                    if (oRes.IsSuccess)
                    {
                        string sMess = null;

                        // Check if it was the last licence and the Application was deleted
                        IFeeCollection AppFees = (IFeeCollection)ServerApplication.NewComponent("Welririx.CDR.FeeCollection", null, CurrentUser);
                        AppFees.Application = oTL.Application.ApplicationKey;
                        // The fee load result replaces the delete result, and the message loads
                        // below are added onto it.
                        oRes = AppFees.Load();

                        // The remaining fee count picks the message. For example, two fees left
                        // gives RecordMarkedAsDeleted, and none gives ApplicationDeleted; both
                        // then refresh the search.
                        if (AppFees.Count >= 1)
                        {
                            oRes += LoadLocalString(ref sMess, "RecordMarkedAsDeleted");
                            OpenMessageBox(sMess);
                            // get back to search window
                            PerformSearch();
                        }
                        else
                        {
                            oRes += LoadLocalString(ref sMess, "ApplicationDeleted");
                            OpenMessageBox(sMess);
                            // get back to search window
                            PerformSearch();
                        }

                    }
                    else if (oRes.Code == 6012)
                    {
                        // specific message when the trade licence cannot be deleted
                        string sMess = null;
                        // This branch handles result code 6012 from DeleteTradeLicense with a
                        // named-license message plus the result's description text.
                        oRes += LoadLocalString(ref sMess, "CannotDeleteLIC");
                        if (sMess != null && sMess.Length > 0)
                        {
                            // The localized text's {0} placeholder receives the license number
                            // captured before the delete.
                            sMess = String.Format(sMess, sLicNo);
                            StringBuilder sb = new StringBuilder();
                            sb.Append(sMess);
                            sb.Append("<br><br>" + "Error Message:" + oRes.Description);
                            OpenMessageBox(sb.ToString());
                            // Returns Success only when the message was shown; if the localized
                            // text is empty, the failed delete result goes back to the caller.
                            oRes = Result.Success;
                        }
                    }


                }

                
            }

            return oRes;
        }

        // get the key of the trade license selected in the search grid
        private int GetTradeLicenseKey()
        {
            // Returns the key of the one selected row, or 0. Zero comes back when no grid is
            // found, nothing is selected (with a message), or several rows are selected (with a
            // warning). Each selected row contributes its first cell bound to the key column, and
            // the row count decides the outcome.
            int nKey = 0;
            int nRecordSelected = 0;
            string sKey = "";

            // locate the search grid state in ControlValues
            // the grid is the one whose name ends with 'gdSearch'
            foreach (DictionaryEntry de in VContext.ControlValues)
            {
                // The first control value whose key ends with "gdSearch" is taken, in the
                // dictionary's enumeration order.
                if (de.Key.ToString().EndsWith("gdSearch"))
                {
                    sKey = de.Key.ToString();
                    break;
                }
            }

            if (sKey != null)
            {
                GridState gsnGroupGrid = GetControlValue(sKey) as GridState;
                if (gsnGroupGrid != null)
                {
                    if (gsnGroupGrid.SelectedRows.Count > 0)
                    {
                        foreach (GridState.GridRow gsrRow in gsnGroupGrid.SelectedRows)
                        {
                            foreach (GridState.GridCell cgTemp in gsrRow.Cells)
                            {
                                if (cgTemp.Column.ID != null
                                    && cgTemp.Column.Bind.CompareTo("TradeLicense.TradeLicenseKey") == 0)
                                {
                                    // A non-numeric key cell makes int.Parse throw out of this
                                    // method and the calling action.
                                    nKey = int.Parse(cgTemp.Value.ToString());
                                    nRecordSelected++;
                                    break;
                                }
                            }
                        }
                    }
                    // else show a better message to user
                    else
                    {
                        OpenSelectGridEntryMessageBox();
                    }
                }
            }

            // warn user if he/she chooses more than one license by mistake
            if (nRecordSelected > 1)
            {
                string sMessage = "";
                sMessage = LoadLocalString("MultipleSelectWarning");
                OpenMessageBox(sMessage);
                nKey = 0;
            }

            return nKey;
        }

        // get selected license number.. we are not passing the key this time
        private string GetTradeLicenseNumber()
        {
            // Works like GetTradeLicenseKey but reads the cell bound to the license number. It
            // returns null for no selection or several rows, which the review and inspection
            // actions treat as nothing to do.
            string sLicenseNumber = null;
            int nRecordSelected = 0;
            string sKey = "";

            // locate the search grid state
            foreach (DictionaryEntry de in VContext.ControlValues)
            {
                if (de.Key.ToString().EndsWith("gdSearch"))
                {
                    sKey = de.Key.ToString();
                    break;
                }
            }

            if (sKey != null)
            {
                GridState gsnGroupGrid = GetControlValue(sKey) as GridState;
                if (gsnGroupGrid != null)
                {
                    if (gsnGroupGrid.SelectedRows.Count > 0)
                    {
                        foreach (GridState.GridRow gsrRow in gsnGroupGrid.SelectedRows)
                        {
                            foreach (GridState.GridCell cgTemp in gsrRow.Cells)
                            {
                                if (cgTemp.Column.ID != null
                                    && cgTemp.Column.Bind.CompareTo("TradeLicense.LicenseNumber") == 0)
                                {
                                    sLicenseNumber = cgTemp.Value.ToString();
                                    nRecordSelected++;
                                    break;
                                }
                            }//cell for
                        }//row for each row:gsnGroupGrid.SelectedRows
                    }//if (gsnGroupGrid.SelectedRows.Count>0)
                    // else show a better message to user
                    else
                    {
                        OpenSelectGridEntryMessageBox();
                    }
                }//if (gsnGroupGrid != null)
            }

            // warn user if he/she chooses more than one license by mistake
            if (nRecordSelected > 1)
            {
                string sMessage = "";
                sMessage = LoadLocalString("MultipleSelectWarning");
                OpenMessageBox(sMessage);
                sLicenseNumber = null;
            }

            return sLicenseNumber;
        }

        // select a list of records from search form for some record type modifications.. eg. change a.p. info
        // if selected records are of the same record type, bSameType = true
        // otherwise, bSameType = false
        private ArrayList GetSelectedApplications(out bool bSameType, out int nApType)
        {
            // Returns the keys of all selected rows, in grid order, plus whether they share one
            // license type and that type's key. Each row's type key is compared with the previous
            // row's. For example, types 5, 5, 7 set bSameType false at the third row, and nApType
            // ends as 0. With no selected rows it shows a message and returns an empty list, not
            // null.
            ArrayList arrSelectedLicenses = new ArrayList();
            string sKey = "";
            bSameType = true;
            nApType = 0;

            // locate the search grid state
            foreach (DictionaryEntry de in VContext.ControlValues)
            {
                if (de.Key.ToString().EndsWith("gdSearch"))
                {
                    sKey = de.Key.ToString();
                    break;
                }
            }

            if (sKey != null)
            {
                GridState gsnGroupGrid = GetControlValue(sKey) as GridState;
                if (gsnGroupGrid != null)
                {
                    if (gsnGroupGrid.SelectedRows.Count > 0)
                    {
                        int nPreAPTypeKey = 0;
                        int nCurrAPTypeKey = 0;

                        // The list is sized to the selection, but rows without a key cell add
                        // nothing, so the count can be lower than the selected row count.
                        arrSelectedLicenses = new ArrayList(gsnGroupGrid.SelectedRows.Count);

                        foreach (GridState.GridRow gsrRow in gsnGroupGrid.SelectedRows)
                        {
                            // Carries the previous row's type key into this row. A row with no
                            // type cell keeps the previous value, so it counts as the same type.
                            nPreAPTypeKey = nCurrAPTypeKey;
                            foreach (GridState.GridCell cgTemp in gsrRow.Cells)
                            {
                                if (cgTemp.Column.ID != null)
                                {
                                    // get cell value from key column
                                    if (cgTemp.Column.Bind.CompareTo("TradeLicense.TradeLicenseKey") == 0)
                                    {
                                        arrSelectedLicenses.Add(int.Parse(cgTemp.Value.ToString()));
                                    }
                                    // check record type
                                    else if (cgTemp.Column.Bind.CompareTo("TradeLicense.LicenseType.LicenseTypeKey") == 0)
                                    {
                                        nCurrAPTypeKey = int.Parse(cgTemp.Value.ToString());
                                        nApType = nCurrAPTypeKey;
                                        // The first row has no previous type (0), so the
                                        // comparison starts with the second row; types of 0 or 1
                                        // on a previous row are also skipped.
                                        if (nPreAPTypeKey > 1)
                                        {
                                            if (nCurrAPTypeKey != nPreAPTypeKey)
                                                bSameType = false;
                                        }
                                    }
                                }

                            }//cell for
                        }//row for
                    }//if (gsnGroupGrid.SelectedRows.Count>0)
                    // In the case of "Nothing selected" message, show a better message
                    else
                    {
                        OpenSelectGridEntryMessageBox();
                    }
                }//if (gsnGroupGrid != null)
            }

            if (!bSameType)// if user is to choose license with different license types.. nApType = 0
            {
                // A mixed selection reports type key 0 so callers cannot use one row's type for
                // the whole batch.
                nApType = 0;
            }
            return arrSelectedLicenses;
        }

        // Check user's access right
        private bool CheckApTypeAccess(ArrayList oSelectedAp, string typeMenuItem, string statusMenuItem, string msg)
        {
            // Checks every selected license's type right and status right and collects the numbers
            // of those that fail. If any fail, it shows one message and returns false; otherwise
            // it returns true. If the license component cannot be created, no check runs and true
            // is returned.
            int nAPKey = 0;
            string strRecordNames = "";
            bool bRetVal = true;

            ITradeLicense tradeLic = (ITradeLicense)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.TradeLicense", null, CurrentUser);
            if (tradeLic != null)
            {
                for (int i = 0; i < oSelectedAp.Count; i++)
                {
                    nAPKey = (int)oSelectedAp[i];

                    // One component is reused for all keys, so it is cleared before each load to
                    // keep values from the previous license out.
                    tradeLic.Clear();
                    tradeLic.TradeLicenseKey = nAPKey;
                    tradeLic.LoadByKey();

                    bool bAccessRight = CurrentUser.HaveAccRight("CDR/Trade License/License Types/"
                        + tradeLic.LicenseType.LicenseType
                        + "/License/View License/" + typeMenuItem,
                         "CDR/Trade License/Status Codes/License/View License/" + statusMenuItem + "/Status/"
                         + ((IComponentCode)tradeLic.TradeStatus).Code);

                    if (bAccessRight == false)
                    {
                        // Builds a comma-separated list. For example, failures on TL-1 and TL-3
                        // give "TL-1, TL-3".
                        if (strRecordNames.Length > 0)
                            strRecordNames += ", ";

                        strRecordNames += tradeLic.LicenseNumber;
                    }
                }

                if (strRecordNames.Length > 0)
                {
                    bRetVal = false;
                    string strMsg = LoadLocalString("NoAccessForLicensesMsg");
                    // The localized text is formatted only when present: {0} is the action name in
                    // msg and {1} is the license list.
                    if (strMsg.CompareTo(string.Empty) != 0)
                    {
                        strMsg = String.Format(strMsg, msg, strRecordNames);
                    }
                    OpenMessageBox(strMsg);
                }
            }
            return bRetVal;
        }

        //if not records are selected when they are needed
        private void OpenSelectGridEntryMessageBox()
        {
            // Shared "select a row first" message, used by every selection helper and OnSetParent
            // when the grid has no selected rows.
            string strMsg = "";
            strMsg = LoadLocalString("GridEntryMustBeSelected");
            OpenMessageBox(strMsg);
        }

    }
}
