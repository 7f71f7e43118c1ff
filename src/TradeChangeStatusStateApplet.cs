/*
 * Runs the dialog that changes the status code and milestone (process state) of one trade license,
 * or of several licenses sharing a license type. Each InitView overload opens its page and records
 * in state the change mode ("Single" or "Multiple") and the license type; the multiple overload
 * also stores the chosen keys. InitialLoad uses that stored type to list the allowed status codes.
 * The status-code and process-state popups save the calling control's ID in session under
 * SessionPopupSource, and their close callbacks write the picked value back into that control.
 * Save checks that the status code is linked to the stored type, then updates the one license or
 * the access-filtered batch through the StatusLog component and closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core.Data;
using Welririx.Core.Business;
using Welririx.CDR.CDRCommon;


namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Child applet holding a TradeLicense, a StatusLog and, after InitialLoad, a status code
	/// collection in CompList.
	/// </summary>
	public class TradeChangeStatusStateApplet: ChildVisualApplet
	{
		private const string m_APTRADE = "TradeLicense";
		private const string m_CurLicenseStatus = "CurAPTRADELicenseStatus";
        private const string m_CurProcessState = "CurAPTRADEProcessState";
        /// <summary>
        /// CompList ID of the StatusLog component that the update calls in OnChangeStateStatusSave
        /// receive.
        /// </summary>
        private const string m_STATLOG = "StatusLog";
        /// <summary>
        /// CompList ID under which InitialLoad registers the status codes allowed for the license
        /// type.
        /// </summary>
        private const string m_STATUS = "StatusCode";

        /// <summary>
        /// Copied from state in RetrieveStateSettings and written back in SaveStateSettings, so the
        /// value survives between requests.
        /// </summary>
        private string m_CurLicenseStatusVar = "";
        private string m_CurProcessStateVar = "";
		//-------------------------------------------

        protected string SessionPopupSource
        {
            // Session key unique to this applet instance; while a popup is open it holds the ID of
            // the control that opened it.
            get { return VContext.InstanceId + "_SOURCE"; }
        }

        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;

            try
            {
                // result for parent class function
                result = base.SetDefaultValues();

                // set up childern components
                if (CompList != null)
                    CompList.Clear();

                // Both components are created fresh each time defaults are set, replacing anything
                // left in CompList.
                CompList.Add(NewComponent("Welririx.CDR.TradeLicense.TradeLicense",
                    Context.CurrentUser), m_APTRADE);
                CompList.Add(NewComponent("Welririx.CDR.TradeLicense.StatusLog",
                    Context.CurrentUser), m_STATLOG);
            }
            catch (Exception ex)
            {
                OpenErrorBox(ex);
            }

            return result;
        }

        protected override Result RetrieveStateSettings()
        {
            Result result = base.RetrieveStateSettings();

            // Restores the fields saved by SaveStateSettings on the previous request.
            m_CurLicenseStatusVar = (string)GetStateValue(m_CurLicenseStatus);
            m_CurProcessStateVar = (string)GetStateValue(m_CurProcessState);

            return result;
        }

        protected override void SaveStateSettings(bool final)
        {
            base.SaveStateSettings(final);

            SaveStateValue(m_CurLicenseStatus, m_CurLicenseStatusVar);
            SaveStateValue(m_CurProcessState, m_CurProcessStateVar);
        }
        protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
            // remove all member var from session
            ClearStateValue(m_CurLicenseStatus);
            ClearStateValue(m_CurProcessState);
            // Removes every state key the InitView overloads write, plus any popup source left in
            // session.
            ClearStateValue("CurrentPage");
            ClearStateValue("MultiKeys");
            ClearStateValue("ChangeMode");
            ClearStateValue("SameType");
            ClearStateValue("APType");
            VContext.Session.Remove(SessionPopupSource);
		}
		//---------------------------------------------------

		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			result += base.InitialLoad();

			if(result.IsSuccess)
			{
                // These two components are created outside CompList; only the code collection is
                // added, at the end of this block.
                ITradeStatusCodeCollection oStatusCodes = (ITradeStatusCodeCollection)this.NewComponent("Welririx.CDR.TradeLicense.TradeStatusCodeCollection");
                IStatusCodeLinkCollection oStatusLinks = (IStatusCodeLinkCollection)this.NewComponent("Welririx.CDR.TradeLicense.StatusCodeLinkCollection");
                ITradeLicense oLicense = (ITradeLicense)CompList.GetByID(m_APTRADE);

                if (oLicense != null  && oStatusCodes != null && oStatusLinks != null)
                {
                    // Only the status codes linked to the chosen license type are offered. The type
                    // comes from state, because the multiple-license view never loads the license.
                    oStatusLinks.LicenseTypeKey = Converter.CastToInt(GetStateValue("APType"));
                    result += oStatusLinks.Load();
                    if (result.IsSuccess)
                    {
                        foreach (IStatusCodeLink oStatusLink in oStatusLinks)
                        {
                            // Copies the status code of each link into the collection offered to
                            // the page.
                            oStatusCodes.Add(oStatusLink.TradeStatusCode);
                        }
                    }
                    // Registered even when the link load failed, in which case the collection
                    // holds no codes.
                    CompList.Add(oStatusCodes, m_STATUS);
                }
			}
			return result;
		}
		//---------------------------------------------------

		public override Result InitView(object objKey)
		{
			Result result = Result.Success;
            
            try
            {
                // objKey must be a boxed int; exceptions from the cast or load end in
                // OpenErrorBox.
                int nkey = (int)objKey;
                
                ITradeLicense License = (ITradeLicense)CompList.GetByID(m_APTRADE);
                License.TradeLicenseKey = nkey;

                result = License.LoadByKey();
                
                if (result.IsSuccess)
				{
					// Recorded in the field so SaveStateSettings persists the license's process
					// state code from before the change.
					m_CurProcessStateVar = License.ProcessState.Code.ToString();
					
					result = OpenWindow(PagePath + "/TradeChangeStatusState.aspx", 800, 636);
					SaveStateValue("CurrentPage","TradeChangeStatusState.aspx");
                    // Tag this single change so that it's handled properly later
                    SaveStateValue("ChangeMode", "Single");
                    // The loaded license's type key is stored so InitialLoad, the popups and Save
                    // all use the same type.
                    SaveStateValue("APType", License.LicenseType.LicenseTypeKey);


				}
                else
                    // Determine what went wrong
                    throw (new Exception(result.Description));
            }
            catch (Exception ex)
            {
                OpenErrorBox(ex);
            }
            return result;
        } // InitView
        // End Method

        public Result InitView(ArrayList oKeys, Boolean bSameType, int nApTypeKey)
        {
            Result result = Result.Success;

            if (bSameType)
            {
                result = OpenWindow(PagePath + "/TradeChangeMultiStatusMilestone.aspx", 800, 636);
                SaveStateValue("CurrentPage", "TradeChangeMultiStatusMilestone.aspx");
            }
            else
            {
                result = new Result(this, 2406015L, 
                    ResultSeverity.Information, "Milestone and License Status cannot be changed for selected licenses with different license types");
            }
            if (result.IsSuccess)
            {
                // Keys and flags are saved only when the result is a success, so Save reads the
                // batch chosen here.
                SaveStateValue("MultiKeys", oKeys);
                // Tag this multiple change so that it's handled properly later
                SaveStateValue("ChangeMode", "Multiple");
                SaveStateValue("SameType", bSameType);
                SaveStateValue("APType", nApTypeKey);
            }
           
            return result;
           
        } // InitView()



        /// <summary>
        /// When a process state code is typed, looks it up for the license's type and copies its
        /// linked status code into ebApplStatus. Empty text does nothing.
        /// </summary>
        public Result OnProcessStateTextChanged()
        {
            Result result = Result.Success;
            String sValue = (String)GetControlValueContaining("ebProcessStatus");

            if (sValue.Length > 0)
            {
                ITradeLicense oAP = (ITradeLicense)CompList.GetByID(m_APTRADE);
                
                if (oAP != null)
                {
                    ILicenseProcessState oApProcessState =
                        (ILicenseProcessState)ServerApplication.NewComponent(
                        "Welririx.CDR.TradeLicense.LicenseProcessState", null,
                         CurrentUser);
                    if (oApProcessState != null)
                    {
                        oApProcessState.LicenseType.LicenseTypeKey =
                            oAP.LicenseType.LicenseTypeKey;
                        oApProcessState.Code = sValue;
                        result = oApProcessState.Load();
                        // Requires a non-empty, non-blank status code, so a code of only spaces
                        // leaves ebApplStatus unchanged.
                        if (result.IsSuccess && !result.IsNoDataFound &&
                            oApProcessState.TradeStatus.Code.Length > 0 &&
                            oApProcessState.TradeStatus.Code.Trim() != "")
                        {
                            // Since the state is already defined what is
                            // the need to set it into the AP object
                            SetControlValue("ebApplStatus",
                                oApProcessState.TradeStatus.Code);
                        }
                    }
                    else
                    {
                        OpenMessageBox("Cannot create ProcessState Object");
                    }
                }
            }
            return result;
        }
        //-------------------------------------
		public void OnChangeStateStatusCancel()
        {
			// Empties the component list and closes without passing a value to the parent.
			CompList.Clear();

			CloseView();
		} // OnChangeStateStatusCancel
		// End Method.

        public Result OnChangeStateStatusSave()
        {
            Result result = Result.Success;

            ITradeLicense oLicense = (ITradeLicense)CompList.GetByID(m_APTRADE);
            if (oLicense != null)
            {
                // Runs when a process state code is present but its key is still 1 or less. The
                // code is first checked against the license type, and only when it exists is the
                // license's own process state resolved by ID.
                if (oLicense.ProcessState.Code.Length > 0 &&
                    oLicense.ProcessState.Code != " " &&
                    oLicense.ProcessState.ProcessStateKey <= 1)
                {
                    ILicenseProcessState oApProcessState =
                        (ILicenseProcessState)ServerApplication.NewComponent(
                        "Welririx.CDR.TradeLicense.LicenseProcessState", null,
                         CurrentUser);

                    if (oApProcessState != null)
                    {
                        oApProcessState.Code = oLicense.ProcessState.Code;
                        oApProcessState.LicenseType = oLicense.LicenseType;
                        // What is the process state
                        Result loadResult = oApProcessState.LoadByID();

                        if (loadResult.IsSuccess && !loadResult.IsNoDataFound)
                        {
                            // Make the AP point to the correct process state
                            oLicense.ProcessState.LoadByID();
                        }
                    }
                    
                }

                // Nothing is saved unless the page controls pass validation.
                if (ValidatePageControls())
                {
                    // Make sure that that the specified sate is actuall valid
                    bool bRes = false;
                    string sMode = (String)GetStateValue("ChangeMode");
                    IStatusCodeLinkCollection oStatusLinks = (IStatusCodeLinkCollection)NewComponent("Welririx.CDR.TradeLicense.StatusCodeLinkCollection");
                    if (oStatusLinks != null)
                    {
                        // Loads links without a type filter; matching on type and code is done in
                        // the loop below.
                        oStatusLinks.Load();
                        string sCode = oLicense.TradeStatus.Code;
                        
                        Int32 APTypeKey = Converter.CastToInt(GetStateValue("APType"));
                        // A non-empty status code is valid only if a link pairs it with the stored
                        // type, e.g. type key 7 needs a link whose type key is 7 and whose code
                        // equals sCode.
                        if (sCode.Length > 0)
                        {
                            foreach (IStatusCodeLink oStatusLink in oStatusLinks)
                            {
                                if (oStatusLink.LicenseTypeKey.LicenseTypeKey == APTypeKey && oStatusLink.TradeStatusCode.Code == sCode)
                                {
                                    bRes = true;
                                    break;
                                }
                            }
                        }
                        // If sCode is empty and this is a multiple license milestone change, continue on
                        else if (sCode.Length == 0 && sMode.CompareTo("Multiple") == 0)
                        {
                            // In Multiple mode an empty code is accepted, so only the milestone
                            // changes; in Single mode an empty code is rejected.
                            bRes = true;
                        }
                        
                        if (bRes)
                        {
                            IStatusLog oStatLog = (IStatusLog)CompList.GetByID(m_STATLOG);

                            // what is the license status
                            if (oLicense != null && oStatLog != null)
                            {
                                // Single msg state change
                                if (sMode.CompareTo("Single") == 0)
                                {
                                    // Single mode updates only the loaded license, logging through
                                    // the StatusLog component.
                                    result = oLicense.UpdateProcessState(oStatLog);
                                    if (result.IsSuccess)
                                    {
                                        // Key and number are read after the update and passed to
                                        // CloseView with the success message.
                                        int nLicenseKey = oLicense.TradeLicenseKey;
                                        string sLicenseNumber = oLicense.LicenseNumber;

                                        // reset license object					
                                        CloseView(nLicenseKey, null, true, true, nLicenseKey, "Successfully changed the License Status and Milestone for License #", sLicenseNumber, "", "Welririx.CDR.TradeLicense.TradeLicenseViewerApplet", nLicenseKey);
                                    }
                                }
                                else
                                {
                                    // Multiple license state change
                                    ArrayList oFilterLicenses = new ArrayList();
                                    ArrayList oKeys = new ArrayList();
                                    if (oFilterLicenses != null && oKeys != null)
                                    {
                                        Boolean bFlag = (Boolean)GetStateValue("SameType");
                                        // The batch chosen in the multiple InitView overload.
                                        oKeys = (ArrayList)GetStateValue("MultiKeys");

                                        // Filter the licenses based on access rights
                                        for (int i = 0; i < oKeys.Count; i++)
                                        {
                                            // Each key is loaded into its own license so its type
                                            // name and current status code can build the two
                                            // access right paths checked here.
                                            ITradeLicense oTemplic = (ITradeLicense)NewComponent("Welririx.CDR.TradeLicense.TradeLicense");
                                            if (oTemplic != null)
                                            {
                                                oTemplic.TradeLicenseKey = Converter.CastToInt(oKeys[i]);
                                                oTemplic.LoadByKey();
                                                Boolean oBool = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + oTemplic.LicenseType.LicenseType + "/License/View License/Action Menu/Change License Status State", "CDR/Trade License/Status Codes/License/View License/Action Menu/Change License Status State/Status/" + (oTemplic.TradeStatus.Code));
                                                if (oBool)
                                                {
                                                    // Only licenses the user has rights for go into the
                                                    // update list.
                                                    oFilterLicenses.Add(oTemplic.TradeLicenseKey);
                                                }

                                            }
                                        }
                                        // The user is warned when some licenses were left out, but
                                        // the update still runs for the rest.
                                        if (oFilterLicenses.Count < oKeys.Count)
                                        {
                                            String sMsg = LoadLocalString("InsufficientAccessToChangeAllLicensesMsg");
                                            OpenMessageBox(sMsg);
                                        }
                                        // Sends the filtered keys to the update together with the
                                        // negated SameType flag from state.
                                        result = oLicense.UpdateStatusMilestoneForMultipleApplications(oFilterLicenses, oStatLog, !bFlag);
                                        if (result.IsSuccess)
                                        {
                                            // Closes and returns "Save" to the parent.
                                            result = CloseView(true, new object[] { "Save" });
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Shown when the code has no link to the license type, or when it is
                            // empty in Single mode.
                            SetValidationMessage("ebApplStatus", "Invalid Status Code");
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Status-code popup callback. It acts only when the first argument is a GridState and a
        /// source control was recorded.
        /// </summary>
        public Result OnApplicationStatusPopupClose(params object[] info)
        {
            Result result = Result.Success;

            if (info != null && info.Length > 0 && info[0] is GridState && VContext.Session[SessionPopupSource] != null)
            {
                string sEvent = VContext.Session[SessionPopupSource].ToString();
                // The session entry is removed before use so a later callback can't write into the
                // same control again.
                VContext.Session.Remove(SessionPopupSource);

                GridState oGridState = info[0] as GridState;

                if (oGridState.SelectedKey != null)
                {
                    // Writes the picked status code key into the control that opened the popup.
                    result = SetControlValue(sEvent, Converter.CastToString(oGridState.SelectedKey));
                }
            }

            return result;
        }

        public Result OnApplicationStatusPopup()
        {
            Result result = Result.Success;
            String sLicenseTypeCode = String.Empty;

            int licenseTypeKey = (int)GetStateValue("APType");
            // The license type code is looked up only for a key above 1; otherwise an empty code
            // goes to the popup.
            if (licenseTypeKey > 1)
            {
                // Create a License type object and get the license type code
                ILicenseType licenseType = (ILicenseType)NewComponent("Welririx.CDR.TradeLicense.LicenseType");
                if (licenseType != null)
                {
                    licenseType.LicenseTypeKey = licenseTypeKey;
                    licenseType.LoadByKey();
                    sLicenseTypeCode = licenseType.LicenseType;
                }
                else
                    result = new Result(this, 0L,
                           ResultSeverity.Error, "OnApplicationStatusPopup: Unable to create a LicenseType object.");
            }

            if (result.IsSuccess)
            {
                // Records the requesting control so OnApplicationStatusPopupClose knows where to
                // write the result.
                VContext.Session[SessionPopupSource] = VContext.SourceID;

                result = CallChildApplet("Welririx.CDR.TradeLicense.TradeStatusCodeAppPopupApplet", new EventDelegate(OnApplicationStatusPopupClose),
                    true, sLicenseTypeCode, false);
            }

            return result;
        }

        public Result ProcessStatePopup()
        {
            Result result = Result.Success;

			// Popup arguments: a true flag and the license type key stored by InitView.
			object[] poArg = {true, (int)GetStateValue("APType")}; 
		
			VContext.Session[SessionPopupSource] = VContext.SourceID;

			// PopupClosed receives the selection when the popup closes.
			result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeProcessStatePopupApplet", new EventDelegate(this.PopupClosed), poArg);

            return result;
        }

        /// <summary>
        /// Process-state popup callback. It sets the license's process state from the first
        /// selected ProcessStateKey above 1, fills ebApplStatus from that state's status code, and
        /// then writes SelectedKey into the source control.
        /// </summary>
        public Result PopupClosed(params object[] info)
        {
            Result result = Result.Success;

            if (info != null && info.Length > 0 && info[0] is GridState && VContext.Session[SessionPopupSource] != null)
            {
                string sEvent = (string)VContext.Session[SessionPopupSource];
                VContext.Session.Remove(SessionPopupSource);

                GridState oGridState = info[0] as GridState;

                if(oGridState != null && oGridState.SelectedRows.Count > 0)
                {
                    bool bUsed = false;
                    foreach(GridState.GridRow row in oGridState.SelectedRows)
                    {
                        // Stops the outer loop once the inner loop has used a key.
                        if (bUsed)
                        {
                            break;
                        }
                        foreach(GridState.GridCell cell in row.Cells)
                        {
                            if(cell.Column.ID != null && cell.Column.Bind.CompareTo("LicenseProcessState.ProcessStateKey") == 0)
                            {
                                int nProcessState = Int32.Parse(cell.Value.ToString());
                                // A key of 1 or less is skipped as unset. Only the first usable
                                // ProcessStateKey cell of the selected rows is used.
                                if(nProcessState > 1)
                                {
                                    ITradeLicense oTradeLicense = (ITradeLicense)CompList.GetByID(m_APTRADE);
                                    if (oTradeLicense != null)
                                    {
                                        // The key is set on the license before the lookup, so it
                                        // changes even if the lookup finds no status code.
                                        oTradeLicense.ProcessState.ProcessStateKey = nProcessState;
                                        ILicenseProcessState oApProcessState =
                                            (ILicenseProcessState)ServerApplication.NewComponent(
                                            "Welririx.CDR.TradeLicense.LicenseProcessState", null,
                                            CurrentUser);

                                        if (oApProcessState != null)
                                        {
                                            oApProcessState.ProcessStateKey = nProcessState;
                                            // This load result is returned unless SelectedKey is
                                            // set, in which case the SetControlValue result
                                            // replaces it.
                                            result = oApProcessState.LoadByKey();
                                            if (result.IsSuccess && !result.IsNoDataFound &&
                                                oApProcessState.TradeStatus.Code.Length > 0 &&
                                                oApProcessState.TradeStatus.Code.Trim() != "")
                                            {
                                                // Since the state is already defined what is
                                                // the need to set it into the AP object
                                                SetControlValue("ebApplStatus",
                                                    oApProcessState.TradeStatus.Code);
                                            }
                                        }
                                        else
                                        {
                                            OpenMessageBox("Cannot create ProcessState Object");
                                        }
                                        bUsed = true;
                                        break;
                                    }
                                }
                            }

                        }
                    }
                }

                if (oGridState.SelectedKey != null)
                {
                    // The source control gets the selected key whether or not a process state row
                    // was used above.
                    return SetControlValue(sEvent, Converter.CastToString(oGridState.SelectedKey));
                }
            }

            return result;
        }
	}
}
