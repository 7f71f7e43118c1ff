using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.AccessControl;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Customised version of the applet which is used to view, add and modify application
	/// conditions.
	/// </summary>
    public class TradeConditionApplet : InfoViewerApplet
    {
		/// <summary>
		/// Component list IDs shared by InitView, the save handlers and the supervisor page;
		/// changing one breaks the lookups made by CompList.GetByID.
		/// </summary>
		private const string m_Condition = "Condition";
		private const string m_APPL = "TradeLicense";
		private const string m_SupervisorApproval = "SupervisorApproval";
		private const string m_PageNav = "PageNav";

		/// <summary>
		/// Custom result codes returned with Information severity so OnConditionSaveClose can tell
		/// "waiting for supervisor" and "invalid page controls" apart from a finished save.
		/// </summary>
		private const int m_SUPERVISOR_REQUIRED = 100;
		private const int RESULTID_INVALIDPAGECTRL = 200;
		
		// Page urls
		protected override string PageUrl { get { return PagePath + "/TradeCondition.aspx";}}
        /// <summary>
        /// Session key scoped to this context instance, so two open condition windows do not
        /// overwrite each other's popup source control.
        /// </summary>
        protected string SessionPopupSource { get { return ((Welririx.Core.Context)VContext).InstanceId + "_SOURCE";} }

		#region InitViews

		/// <summary>
		/// Records the key and the grid's zoom column so the next and previous buttons can step
		/// through the grid rows; with no source grid the key is cleared and navigation has nothing
		/// to follow.
		/// </summary>
		public override Result InitInfoViewer(object key, string componentName)
		{
			// save the key value to state
			SaveStateValue("InfoViewerInitVal", key);
			SaveStateValue("InfoViewerComponentName", componentName);

            //on page 2, back button was not displaying as it required to overwrite GridState hidden fields with proper values
            GridState state = (GridState)GetControlValueContaining("gConditions");

            // With no source ID, or no conditions grid on the page it came from, the applet was not
            // opened from a grid, so the saved key and zoom column are cleared.
            if (VContext.SourceID != null && VContext.SourceID.Length > 0 && state != null)
            {
                string gName = state.ID;

                if (VContext.ControlValues[gName] != null && VContext.ControlValues[gName] is GridState)
                {
                    SaveStateValue("InfoViewerGridName", gName);
                    // A null or empty LastZoomColumn falls back to the grid's primary column, so
                    // navigation always has a column to step on.
                    if (state.LastZoomColumn == null || state.LastZoomColumn == "")
                    {
                        SaveStateValue("LastZoomColumn", state.PrimaryColumn);
                    }
                    else
                    {
                        SaveStateValue("LastZoomColumn", state.LastZoomColumn);
                    }
                }
                else
                {
                    SaveStateValue("InfoViewerInitVal", null);
                    SaveStateValue("LastZoomColumn", null);
                }
            }
            else
            {
                SaveStateValue("InfoViewerInitVal", null);
                SaveStateValue("LastZoomColumn", null);
            }

			return Result.Success;
		}

        ///Supervisor 
        public Result InitView(ICondition oConditionValues, ITradeLicense oTrade, string EditMode)
        {
            // Supervisor overload: opens the modal approval page over the data page with the same
            // condition and licence objects, so the supervisor save works on the values the user
            // entered.
            Result lret = Result.Success;
            //open the applet supervisor page
            SaveStateValue("ViewPage", "Supervisor");
            //store the edit mode
            SaveStateValue("CurrentMode", EditMode);

            // The Add order here is (ID, component), the opposite of the order in the other
            // InitView; that order is kept as it stands.
            this.CompList.Add(m_Condition, oConditionValues);
            this.CompList.Add(m_APPL, oTrade);
            lret = OpenModalWindow(base.PagePath + "/TradeConditionSupervisor.aspx", 400, 166, "Supervisor Approval");

            return lret;
        }
		/// <summary>
		/// Inits view supports calls from both the grid (or other) and the Supervisor modal page
		/// </summary>
		/// <param name="objKey">the key value for the condition</param>
		/// <param name="objTradeKey">the application key value</param>
		/// <param name="objMode">Update or Add</param>
		/// <returns>Result</returns>
		public Result InitView(object objKey, object objTradeKey, object objMode)
		{
			// Data overload, called from the grid or another page to open the condition editor in
			// Add or Update mode.
			Result lret = Result.Success;
			try
			{
				//store the current mode, initial key entity and applicationtype key
				SaveStateValue("CurrentMode", objMode);
				SaveStateValue("ApplicationKey", objTradeKey);
				SaveStateValue("InitialCondKey", objKey);
				// Original approval code and approver start empty; InitialLoad fills them in for
				// Update so OnConditionSave can tell whether the approval code changed.
				SaveStateValue("OrigApprCode", "");
				SaveStateValue("ViewPage", "Data");
				SaveStateValue("OrigApprBy", "");
			    
				lret=InitInfoViewer(objKey, TradeConditionApplet.m_Condition);

				// A key that is not an int throws here and is reported through OpenErrorBox.
				int nKey = (int)objKey;
				string strMode = objMode.ToString();

				
				ICondition cond =(ICondition) ServerApplication.NewComponent(
                            "Welririx.CDR.TradeLicense.Condition", null, CurrentUser);
				ITradeLicense oTradeLicense = (ITradeLicense)ServerApplication.NewComponent(
                            "Welririx.CDR.TradeLicense.TradeLicense", null, CurrentUser);


				//add the trade license and the condition
				if (oTradeLicense != null)
				{
                    CompList.Add(oTradeLicense, TradeConditionApplet.m_APPL);
				}
                if (cond != null)
                {
                    CompList.Add(cond, TradeConditionApplet.m_Condition);
                }

				// Keys of 1 or below count as "no record", so only a real key in Update mode loads
				// the stored condition.
				if (nKey > 1 && strMode == "Update")
				{
					cond.ConditionKey = nKey;
					lret = cond.LoadByKey();					
				}

				// The licence is always loaded because its licence type filters the condition
				// types and its key is written onto the saved condition.
				oTradeLicense.TradeLicenseKey = (int) objTradeKey;
				lret = oTradeLicense.LoadByKey();

				if (lret.IsSuccess)
				{
                    // The window opens only if the licence loaded; a failed condition load is
                    // overwritten by the licence result and does not stop it.
                    lret = OpenWindow(PageUrl, 700, 636);
				}
			}
			catch (Exception ex)
			{
				OpenErrorBox(ex);
			}
			return lret;
		}

		#endregion

		#region Event Handlers

        /// <summary>
        /// Called when an applet is opened
        /// </summary>
        /// <returns></returns>
        protected override Result InitialLoad()
        {
            Result lret = Result.Success;
            try
            {
                string strMode = (string)GetStateValue("CurrentMode");
                string strOrigApprCode = (string)GetStateValue("OrigApprCode");
                string strViewPage = (string)GetStateValue("ViewPage");
                string strOrigApprBy = (string)GetStateValue("OrigApprBy");

                // The supervisor modal shares this applet but needs none of the data page setup,
                // so it returns straight away.
                if (strViewPage.CompareTo("Supervisor") == 0)
                {
                    return lret;
                }

                // A new condition has no neighbours to step to and saves through the normal
                // button, so the Previous, Next and Save and Close buttons are hidden.
                if (strMode == "Add")
                {
                    Button btPrevBldgSubType = (Button)FindControl("btPrev");
                    if (btPrevBldgSubType != null)
                    {
                        btPrevBldgSubType.Visible = false;
                    }

                    Button btNextBldgSubType = (Button)FindControl("btNext");
                    if (btNextBldgSubType != null)
                    {
                        btNextBldgSubType.Visible = false;
                    }

                    Button btSaveClose = (Button)FindControl("btSaveClose");
                    if (btSaveClose != null)
                    {
                        btSaveClose.Visible = false;
                    }
                }
                
                
                if (strViewPage.CompareTo("Data") == 0)
                {
                    //call the base class to load everything
                    lret = base.InitialLoad();
                    int nInitialCondKey = (int)GetStateValue("InitialCondKey");


                    // The condition is reloaded so the controls show the stored values and the
                    // original approval code and approver are captured for the change check at
                    // save.
                    if (strMode == "Update" && nInitialCondKey > 1)
                    {
                        ICondition cond = (ICondition)NewComponent("Welririx.CDR.TradeLicense.Condition");
                        if (cond != null)
                        {
                            cond.ConditionKey = nInitialCondKey;
                            lret = cond.LoadByKey();
                            if (lret.IsSuccess)
                            {
                                SetControlValue("ebConditionType", cond.ConditionType.Code);
                                SetControlValue("ebApproval", cond.ApprovalCode.Code);
                                SetControlValue("ebApprovedBy", cond.ApprovedBy.EmployeeID);
                                SetControlValue("ebAssignedTo", cond.AssignedTo.EmployeeID);
                                SetControlValue("HTMLComments2", cond.Comments);
                                SaveStateValue("OrigApprBy", cond.ApprovedBy.EmployeeID);
                                SaveStateValue("OrigApprCode", cond.ApprovalCode.Code);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                OpenErrorBox(ex);
            }
            return lret;
        }

		/// <summary>
		/// Called from OnConditionSave and direct from trade condition grid as an OnSave event call.
		/// </summary>
		/// <returns></returns>
		public Result OnConditionSave()
		{
			Result lret = Result.Success;
			bool bProceed = false;

            // The condition and licence come from the component list filled by InitView; a missing
            // condition makes the save return Success with nothing done.
            ICondition cond = (ICondition)CompList.GetByID(m_Condition);
			ITradeLicense oApplication = (ITradeLicense)CompList.GetByID(m_APPL);

			//is the condition initialised
			if (cond != null)
			{
				//is a conditiontype unknown for the license type
				if (cond.ConditionType.ConditionTypeKey <= 1 && cond.ConditionType.ConditionTypeKey <= 1)
				{
					//set up the condition reference
					IConditionTypeCollection conds = (IConditionTypeCollection)ServerApplication.NewComponent(
						"Welririx.CDR.TradeLicense.ConditionTypeCollection", null, CurrentUser);

					if (conds != null)
					{
						//set the filter on the license type
                        conds.LicenseType = oApplication.LicenseType.LicenseTypeKey;
						conds.Load();
					
						//set the type
						foreach (IConditionType ct in conds)
						{
							if (ct.Code.ToUpper().CompareTo(cond.ConditionType.Code.ToUpper()) == 0)
							{
								cond.ConditionType = ct;
								break;
							}
						}
					}
				}

				if (ValidatePageControls())
				{
					string strMode = (string)GetStateValue("CurrentMode");
					string strOrigApprCode = (string)GetStateValue("OrigApprCode");
					// DateTime(1,1,1) is the "no approval date" value written when approval is
					// cleared.
					DateTime dtmMin = new DateTime(1, 1, 1);
					cond.TradeLicense.TradeLicenseKey = oApplication.TradeLicenseKey;
					bProceed = true;

					//code copied across from BOA version of condition dataEntry
					//if is supervisor approval required
					if (cond.ConditionType.IsSupervisorApprovalRequired)
					{
						bool bIsSupervisorRequired = false;

						//verify if the condition is approved
						if (cond.IsApproved)
						{
							// A blank code is either empty or a single space; both count as "no
							// approval code".
							if (cond.ApprovalCode.Code.Length == 0 || cond.ApprovalCode.Code.CompareTo(" ") == 0)
							{
								bIsSupervisorRequired = true;
							}
							else if (strOrigApprCode.CompareTo(cond.ApprovalCode.Code) != 0)
							{
								bIsSupervisorRequired = true;
							}
						}
						else
						{
							if (cond.ApprovalCode.Code.Length > 0 && cond.ApprovalCode.Code.CompareTo(" ") != 0)
							{
								bIsSupervisorRequired = true;
							}
							else
							{
								// Unapproved with a blank code: approval date and approver are
								// reset so no stale approval data stays on the condition.
								cond.ApprovedDateTime = dtmMin;
								cond.ApprovedBy.EmployeeID = "";
								cond.IsApproved = false;
							}
						}

						if (bIsSupervisorRequired)
						{
							// Opens this applet again as a child in supervisor mode;
							// SupervisorDelegate handles the result when that window closes.
							lret = CallChildApplet("Welririx.CDR.TradeLicense.TradeConditionApplet", 
								new EventDelegate(SupervisorDelegate), cond, oApplication, strMode);
							if (lret.IsSuccess)
							{
								//returning a custom result to indicate that supervisor approval is needed
                                lret = new Result(TradeConditionApplet.m_SUPERVISOR_REQUIRED, ResultSeverity.Information, "");
							}
							bProceed = false;
						}
					}
					else
					{
						// Types with no supervisor requirement still clear the approval fields
						// when the code is blank, but a code may be set without a check.
						if (cond.ApprovalCode.Code.Length == 0 || cond.ApprovalCode.Code.CompareTo(" ") == 0)
						{
							cond.ApprovedDateTime = dtmMin;
							cond.ApprovedBy.EmployeeID = "";
							cond.IsApproved = false;
						}
					}

					//insert the new data into the database
					if (bProceed)
					{
						if (strMode == "Add")
						{							
							// A successful Add closes the window, since an added condition has no
							// Update view to go back to.
							lret = oApplication.AddCondition(cond);

							//close the window of necessary
							if (lret.IsSuccess)
							{
								lret = OnCloseCondition();
							}
						}
						else
						{							
							lret = oApplication.UpdateCondition(cond);
						}

						// Marked clean even if the add or update failed, so the page does not warn
						// about unsaved changes.
						IsClean = true;
					}
				}
				else
				{
                    lret = new Result(TradeConditionApplet.RESULTID_INVALIDPAGECTRL, ResultSeverity.Information, "");
				}
			}

			return lret;
		}

		/// <summary>
		/// Called from OnSaveClose event from trade condition grid. Closes condition window on exit
		/// and save, unless supervisor approval is required
		/// </summary>
		/// <returns>Result</returns>
		public Result OnConditionSaveClose()
		{
			Result lret = Result.Success;
			lret = OnConditionSave();
			
			//if there are no problems
			if (lret.IsSuccess)
			{
                // Closes only on a real save. The && binds tighter than ||, so a result that is
                // not Information always closes, and an Information result closes unless its code
                // is SUPERVISOR_REQUIRED or RESULTID_INVALIDPAGECTRL.
                if (lret.Severity != ResultSeverity.Information || lret.Code != TradeConditionApplet.m_SUPERVISOR_REQUIRED && lret.Code != TradeConditionApplet.RESULTID_INVALIDPAGECTRL)
				{
					CompList.Clear();
					lret = OnCloseCondition();
				}
			}
			return lret;
		}
        /// <summary>
        /// Called when the supervisor General window is closed
        /// </summary>
        /// <param name="vals">Passthrough settings containing true or false depending on the exit status</param>
        /// <returns>Result</returns>
        public Result SupervisorDelegate(params object[] vals)
        {
            Result lret = Result.Success;

            // vals[0] false means the supervisor window was cancelled, so the condition window
            // closes too; a true value or an empty array leaves it open.
            if (vals.Length > 0 && (bool)vals[0] == false)
            {
                lret = OnCloseCondition();
            }

            return lret;
        }

		/// <summary>
		/// Closes the view if cancel is triggered from the supervisor page
		/// </summary>
		/// <returns>Result object containing success or failure</returns>
        public Result OnCloseCondition()
        {
            Result cLret = Result.Success;
            // The component list is cleared before closing so no condition or licence object
            // carries over to the next open of this applet.
            CompList.Clear();
            cLret = CloseView(true, false);

            return cLret;
        }

		/// <summary>
		/// Called when a zoom window is closed. Sets the value in the control to the selected row
		/// in TradeConditionTypeGrid
		/// </summary>
		/// <param name="val">the rowcell values</param>
		/// <returns>Result</returns>
        public Result ConditionPopupClosed(params object[] val)
        {
            // Only a GridState result is handled; a cancelled popup passes nothing and the method
            // returns Success without changing anything.
            if (val != null && val.Length > 0 && val[0] is GridState)
            {
                GridState g = val[0] as GridState;
                ICondition cond = (ICondition)CompList.GetByID(m_Condition);
                // get the matching condition from the list
                if (cond != null && g.SelectedRows.Count > 0)
                {
                    foreach (Welririx.UI.Web.Controls.GridState.GridRow row in g.SelectedRows)
                    {
                        foreach (GridState.GridCell gCell in row.Cells)
                        {
                            if (gCell.Column.ID != null)
                            {
                                if (gCell.Column.Bind.CompareTo("ConditionType.ConditionTypeKey") == 0)
                                {
                                    // Int32.Parse throws if the key cell is not numeric; keys of 1
                                    // or below are ignored as "no selection".
                                    int nKey = Int32.Parse(gCell.Value.ToString());
                                    if (nKey > 1)
                                    {
                                        cond.ConditionType.ConditionTypeKey = nKey;
                                    }
                                }
                                else if (gCell.Column.Bind.CompareTo("ConditionType.Code") == 0)
                                {
                                    // The code goes into the control that opened the popup
                                    // (SourceID), so the visible text matches the key set on the
                                    // condition.
                                    SetControlValue(VContext.SourceID, gCell.Value.ToString());
                                }
                            }
                        }
                    }
                }
            }
            return Result.Success;
        }
		
		/// <summary>
		/// Spawns the trade condition type popup window
		/// </summary>
		/// <returns></returns>
		public Result TradeConditionTypePopup()
		{
			Result lret = Result.Success;
			// vals[1] stays null when no licence component exists, and the popup then gets no
			// licence type filter.
			object[] vals = new object[2];

			// compound primary key whether this child applet is being opened from the record
			// found page.
			vals[0] = true;

			// Control passes license type
			// first check if we have a TradeLicense component
			// or if we have a TradeLicense control with a real value (has key)
			// if not, disable the lookup
			ITradeLicense oLicense = (ITradeLicense)CompList.GetByID(m_APPL);
			if (oLicense != null)
			{
				if(!oLicense.IsLoaded) 
					oLicense.LoadByKey();
				vals[1] = oLicense.LicenseType.LicenseTypeKey;
			}
			
			//hang onto the source control id
			VContext.Session[SessionPopupSource] = VContext.SourceID;
            lret = CallChildApplet(
                "Welririx.CDR.TradeLicense.TradeConditionTypePopupApplet", 
                new EventDelegate(ConditionPopupClosed), 
                vals);

			return lret;
		}

        public void OnConditionSuperClose()
        {
            CloseModalView(true, true);
        }

        /// <summary>
        /// Called when the supervisor saves
        /// </summary>
        /// <returns>Result of success or error</returns>
		public Result OnConditionSuperSave()
		{
			Result lret = Result.Success;
			bool bProceed = true;
			DateTime dtmMin = new DateTime(1, 1, 1);

			string strMode = (string)GetStateValue("CurrentMode");

			// The supervisor approval component is created in SetDefaultValues; if it or the
			// condition or licence is missing, nothing is done and Success is returned.
			ISupervisorApproval oSApproval = (ISupervisorApproval)CompList.GetByID(m_SupervisorApproval);
			ICondition cond = (ICondition)CompList.GetByID(m_Condition);
			ITradeLicense oApplication = (ITradeLicense)CompList.GetByID(m_APPL);

			if (oSApproval != null && cond != null && oApplication != null)
			{
				if (strMode == "Add")
				{
					// A condition added through the supervisor path starts unapproved before
					// approval is applied below.
					cond.IsApproved = false;
				}

				//load the supervisor from the component
				//if they havent supplied a name don't do anything
				if (oSApproval.Supervisor.UserName.Length > 0 && 
					oSApproval.Supervisor.UserName.CompareTo(" ") != 0)
				{
					lret = oSApproval.Supervisor.Load();
					if (lret.IsSuccess)
					{
						if (!oSApproval.Supervisor.Employee.IsSupervisor)
						{
							SetValidationMessage("ebUserName", "This user name does not belong to a supervisor");
							bProceed = false;
						}
						else
						{
							IAccessUser user = 
								(IAccessUser)ServerApplication.NewComponent(
                                "Welririx.Core.AccessControl.AccessUser", null, CurrentUser);

							if (user != null)
							{
								string strPassword = (string)GetControlValue("ebPassword");
								bool bLogState = true;

								user.UserName = oSApproval.Supervisor.UserName;
								user.Load();

								// An ExpireDate of DateTime(1,1,1) means "never expires";
								// otherwise it has to be later than now.
								if (user.Employee.ExpireDate.CompareTo(new DateTime(1, 1, 1)) == 0 ||
									user.Employee.ExpireDate.CompareTo(DateTime.Now) > 0)
								{
									// ComparePassword reports a match through bLogState; a failed
									// call is added to lret and the save below is skipped.
									lret = lret + user.ComparePassword(strPassword, ref bLogState);
									if (lret.IsSuccess)
									{
										if (!bLogState)
										{
											bProceed = false;
											SetValidationMessage("ebPassword", "Invalid Password");
										}
									}
								}
								else
								{
									SetValidationMessage("ebUserName", "This supervisor has expired");
									bProceed = false;
								}
							}
						}
					}
				}
				else
				{
					SetValidationMessage("ebUserName", "A supervisor user name is required");
					bProceed = false;
				}

				//let supervisor approved
				if (lret.IsSuccess)
				{
					if (bProceed)
					{
						cond.TradeLicense.TradeLicenseKey = oApplication.TradeLicenseKey;
						// The supervisor is recorded as approver; the blank-code check below can
						// still clear the approval, so a blank code never ends up approved.
						cond.ApprovedBy.EmployeeID = oSApproval.Supervisor.Employee.EmployeeID;
						cond.IsApproved = true;

						if (cond.ApprovalCode.Code.Length == 0 ||
							cond.ApprovalCode.Code.CompareTo(" ") == 0)
						{
							if (cond.IsApproved)
							{
								cond.ApprovedDateTime = dtmMin;
								cond.ApprovedBy.EmployeeID = "";
								cond.IsApproved = false;
							}
						}

						if (strMode == "Add")
						{
							lret = oApplication.AddCondition(cond);
						}
						else
						{
							lret = oApplication.UpdateCondition(cond);
						}
					}
				}

				if (lret.IsSuccess)
				{
					if (bProceed)
					{
						// The modal closes only after a successful save; on validation failure it
						// stays open to show the messages.
						CompList.Clear(); 
						lret = CloseModalView(true, false);
					}
				}
			}
			return lret;
		}

        /// <summary>
        /// Called when next button clicked
        /// </summary>
        /// <param name="val">an object - probable null</param>
        /// <param name="windowClosed">true if this event closes the window</param>
        /// <returns></returns>
        public Result InfoNextButtonClicked(object val, bool windowClosed)
        {
            Result lret = base.InfoNextButtonClicked(val, windowClosed);
            return lret;
        }

        /// <summary>
        /// Called when the previous button is clicked
        /// </summary>
        /// <param name="val">an object - probably null</param>
        /// <param name="windowClosed">set to true if this event closes the window</param>
        /// <returns></returns>
        public Result InfoPreviousButtonClicked(object val, bool windowClosed)
        {
            Result lret = base.InfoPreviousButtonClicked(val, windowClosed);
            return lret;
        }
		#endregion


		#region Infrastructure Code Generated to be Overridden

		/// <summary>
		/// Removes state settings from the server
		/// </summary>
        protected override void CleanUpStateSettings()
        {
            // The base runs first, then the keys this applet added are cleared so the next open
            // starts with no mode, key or original approval code.
            base.CleanUpStateSettings();
            ClearStateValue("CurrentMode");
            ClearStateValue("ApplicationKey");
            ClearStateValue("InitialCondKey");
            ClearStateValue("OrigApprCode");
            ClearStateValue("OrigApprBy");
            ClearStateValue("ViewPage");
            if (VContext.Session[this.SessionPopupSource] != null)
            {
                VContext.Session.Remove(this.SessionPopupSource);
            }
        }

		/// <summary>
		/// Sets the default state values and creates the supervisor approval component
		/// </summary>
		/// <returns>Result object containing Result.Success or Result.Failure</returns>
		protected override Result SetDefaultValues()
		{
			Result lret = Result.Success;
			// Local validation mode is set before the base defaults run.
			this.PageValidationMode = PageValidationMode.Local;
			try
			{
				SaveStateValue("CurrentMode", "");
				SaveStateValue("ApplicationKey",1);
				
				lret = base.SetDefaultValues();

				// Remove any earlier components from the list
				if (CompList != null) 
					CompList.Clear();
			
				//add the supervisorapproval component
				ISupervisorApproval sApproval =(ISupervisorApproval) ServerApplication.NewComponent(
                                    "Welririx.CDR.TradeLicense.SupervisorApproval", null, this.CurrentUser);

				if (sApproval != null)
				{
                    CompList.Add(sApproval, TradeConditionApplet.m_SupervisorApproval);
				}
			}
			catch (Exception ex)
			{
				OpenErrorBox(ex);
			}

			return lret;
		}
		#endregion
    }
}
