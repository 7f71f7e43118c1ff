/*
 * Applies one approval code and comment to several conditions of a trade licence at once. The
 * two-argument InitView loads the licence and the chosen conditions into CompList and opens the
 * dialog. OnConditionSave then updates every condition inside a transaction. If any condition type
 * needs supervisor approval, it instead opens a second instance of this applet with the
 * collection, the value holder and the licence, matching the three-parameter InitView. In that
 * instance OnConditionSuperSave checks the supervisor's name and password before running the same
 * update. Both paths call UpdateCondition for each condition and call ProcessNextState on the
 * licence only after a successful commit.
 */
using System;
using System.Collections;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.AccessControl;
using Welririx.Resources;
using Welririx.CDR.TradeLicense;
using Welririx.Core.Calendar;


namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Provides UI logic for TradeConditionMultiApproval.aspx
	/// </summary>
	public class TradeConditionMultiApprovalApplet : ChildVisualApplet
	{
		/// <summary>
		/// These IDs key the components held in CompList. m_Conditions is the conditions being
		/// approved, m_Condition is a single condition used only as a holder for the values entered
		/// on the page, and m_APPL is the licence.
		/// </summary>
		private const string m_Conditions = "Conditions";
		private const string m_Condition = "Condition";
		private const string m_APPL = "TradeLicense";
		private const string m_SupervisorApproval = "SupervisorApproval";
		private const string m_PageNav = "PageNav";

		public TradeConditionMultiApprovalApplet()
		{
		}

		protected override string PageUrl
		{
			get { return PagePath + "/TradeConditionMultiApproval.aspx"; }
		}

		/// <summary>
		/// The session variable that stores the id of the instance that launched this modal dialog
		/// </summary>
		protected string SessionPopupSource
		{
			// The key includes the instance ID, so each open dialog records its popup source under
			// its own session entry.
			get { return VContext.InstanceId + "_SOURCE"; }
		}
		#region Private Functions

		/// <summary>
		/// Loads each key into a new condition and adds it to the collection. It stops at the first
		/// failed load and returns that result, and conditions loaded before the failure stay in
		/// the collection. If no collection is registered, it returns success and adds nothing.
		/// </summary>
		Result CreateConditionCollection(ArrayList keys)
		{
			Result result = Result.Success;

			IConditionCollection conditions = (IConditionCollection)CompList.GetByID(m_Conditions); 

            if (conditions != null)
            {
                foreach (int key in keys)
                {
                    ICondition newCondition = (ICondition)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.Condition", null, CurrentUser);
                    newCondition.ConditionKey = key;
                    result = newCondition.LoadByKey();

                    if (!result.IsSuccess) break;

                    conditions.Add(newCondition);
                }
            }
			return result;
		}
		#endregion

		#region Public Functions

		/// <summary>
		/// Entry point for the supervisor dialog. It takes the components from the calling instance
		/// instead of loading them again.
		/// </summary>
		public Result InitView(IConditionCollection oConditions, ICondition oConditionValues, ITradeLicense oTrade)
		{
			Result result = Result.Success;

			CompList.Add(m_Conditions, oConditions);
			CompList.Add(m_Condition, oConditionValues);
			CompList.Add(m_APPL, oTrade);

			result = OpenModalWindow(PagePath + "/TradeConditionSupervisor.aspx", 400, 166, "Supervisor Approval");

			return result;
		}

		/// <summary>
		/// Entry point for the multi-approval dialog. keyList holds condition keys and objTradeKey
		/// must unbox to an int licence key. The dialog opens only if the licence and every
		/// condition loaded.
		/// </summary>
		public Result InitView(ArrayList keyList, object objTradeKey)
		{
			Result result = Result.Success;
			try{
				SaveStateValue("ApplicationKey", objTradeKey);

				ICondition oCondition = (ICondition)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.Condition", null, CurrentUser);
				ITradeLicense oTrade = (ITradeLicense)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.TradeLicense", null, CurrentUser);
				IConditionCollection oConditions = (IConditionCollection)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.ConditionCollection", null, CurrentUser);
				if (oConditions != null) { CompList.Add(oConditions, m_Conditions); }
				if (oTrade != null) { CompList.Add(oTrade, m_APPL); }
				if (oCondition != null) { CompList.Add(oCondition, m_Condition); }

				// A non-int objTradeKey throws here, which the catch below turns into an error
				// box.
				oTrade.TradeLicenseKey = ((int)objTradeKey);
				result = oTrade.LoadByKey();

				// The += keeps the licence load result, so a failure in either step blocks the
				// dialog from opening.
				result += CreateConditionCollection (keyList);

				if (result.IsSuccess)
				{
					result = OpenModalWindow (PageUrl, 600, 436, "Approve Conditions");
				}
			}
			catch(Exception e)
			{
				OpenErrorBox(e);
			}
			return result;
		}
		#region Overrides

		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			try
			{

				result = base.InitialLoad();

			}
			catch (Exception e)
			{
				OpenErrorBox(e);
			}
			return result;
		}

		#endregion

		/// <summary>
		/// TradeConditionTypePopup
		/// </summary>
		public Result TradeConditionTypePopup()
		{
			Result result = Result.Success;
			//we will pass true to indicate that the search is to be performed immediately and that panel is not displayed
			object[] vals = new object[]{true, null};

            // vals[1] stays null when no licence is registered, so the type search then runs
            // without a licence-type filter.
            ITradeLicense oPermit = (ITradeLicense)CompList.GetByID(m_APPL);
            if (oPermit != null)
            {
                // load permit if opened from somewhere it is not already loaded
                if (!oPermit.IsLoaded) { oPermit.LoadByKey(); }

                // set the permit type key for the search
                vals[1] = oPermit.LicenseType.LicenseTypeKey;
            }
            
			// Store Applet InstanceID in Session
			VContext.Session[SessionPopupSource] = VContext.SourceID;

			// ConditionPopupClosed receives the selected grid rows when the popup closes.
			result = CallChildApplet("Welririx.CDR.TradeLicense.TradeConditionTypePopupApplet", new EventDelegate(ConditionPopupClosed), vals);
			return result;
		}

		/// <summary>
		/// Returns true as soon as one condition's type requires supervisor approval. An empty
		/// collection returns false.
		/// </summary>
		private bool CheckApproval(IConditionCollection oConditions)
		{
			bool isApprReq = false;
			foreach (ICondition oCondition in oConditions)
			{
				if (oCondition.ConditionType.IsSupervisorApprovalRequired)
				{
					isApprReq = true;
					break;
				}
			}
			return isApprReq;
		}

		/// <summary>
		/// Callback for the supervisor dialog. This dialog closes only when the first value is
		/// false; with true or no values it stays open.
		/// </summary>
		public Result SupervisorDelegate(params object[] vals)
		{
			Result result = Result.Success;

			if (vals.Length > 0 && !((bool)vals[0])) result = OnCloseCondition();

			return result;
		}

		/// <summary>
		///   Called by the save button. Applies the entered approval values to all conditions, or
		///     asks for supervisor approval when a condition requires it.
		/// </summary>
		public Result OnConditionSave()
		{
			Result result = Result.Success;
            ITradeLicense oTrade = (ITradeLicense)CompList.GetByID(m_APPL);
			ICondition oConditionValues = (ICondition)CompList.GetByID(m_Condition);
			IConditionCollection Conditions = (IConditionCollection)CompList.GetByID(m_Conditions);

			// Nothing is saved and success is returned when a component is missing or a page
			// control fails validation.
			if (oTrade != null && Conditions != null && oConditionValues != null && ValidatePageControls())
			{
				try
				{
					// In this branch nothing is written here. The save happens in the child
					// dialog, so the method returns right after launching it.
					if (CheckApproval(Conditions)) 
					{
						ISupervisorApproval objSuperApp = (ISupervisorApproval)CompList.GetByID(m_SupervisorApproval);
						// clear the supervisor if it has already been used
						objSuperApp.Clear();

						// The child is another instance of this applet, so it receives these three
						// components through the three-parameter InitView.
						result = CallChildApplet("Welririx.CDR.TradeLicense.TradeConditionMultiApprovalApplet", new EventDelegate(SupervisorDelegate), new object[]{Conditions, oConditionValues, oTrade});
						return result;
					}

					result = Conditions.BeginTransaction("MultiApproval");

					foreach (ICondition Condition in Conditions)
					{
                        // After the first failed update the remaining conditions are skipped, and
                        // the failure drives the rollback below.
                        if (result.IsSuccess)
                        {
                            result += UpdateCondition(Condition, oConditionValues, null);
                        }
					}

					// ProcessNextState runs only after the commit succeeds, so the licence never
					// advances on conditions that were rolled back.
					if (result.IsSuccess)
					{
						result = Conditions.CommitTransaction("MultiApproval");
	                    if (result.IsSuccess) result = oTrade.ProcessNextState();
					}
					else 
					{
						result += Conditions.RollBackTransaction("MultiApproval");
					}

                    if (result.IsSuccess)
                    {
                        result = CloseModalView(true, false);
                    }
                }
				catch(Exception e)
				{
					OpenErrorBox(e);
					// Rolls back whatever the transaction had done before the exception.
					result += Conditions.RollBackTransaction("MultiApproval");
				}
			}

			return result;
		}

		public Result OnConditionSaveClose()
		{
			Result result = Result.Success;


			// On success, OnConditionSave has either closed the view or launched the supervisor
			// dialog. In either case the list is then cleared and the view is closed.
			result = OnConditionSave();

			if (result.IsSuccess)
			{
				CompList.Clear();
				result = OnCloseCondition();
			}

			return result;
		}

		public Result OnCloseCondition()
		{
			Result result = Result.Success;

			// Clearing first drops the components held for this dialog before it closes.
			CompList.Clear();
			result = CloseModalView(true, false);

			return result;
		}

		public Result ConditionPopupClosed(params object[] val)
		{
			// Only a GridState result is handled. Any other result is ignored and success is
			// returned.
			if (val != null && val.Length > 0 && val[0] is GridState)
			{
				GridState state = val[0] as GridState;

				ICondition oCondition = (ICondition)CompList.GetByID(m_Condition);
				if (oCondition != null && state.SelectedRows.Count > 0) 
				{
					foreach (GridState.GridRow aRow in state.SelectedRows)
					{
						foreach (GridState.GridCell cell in aRow.Cells)
						{
							if (cell.Column.ID != null)
							{
								// When several rows are selected, cells are read row by row, so
								// the last row's values win.
								if (cell.Column.Bind.CompareTo("ConditionType.ConditionTypeKey") == 0) 
								{
									// int.Parse throws if the cell does not hold an integer.
									int key = int.Parse(cell.Value.ToString());
									// Keys of 1 or less are not copied to the value holder. For
									// example, a cell value of 1 leaves the current condition type
									// unchanged.
									if (key > 1) { oCondition.ConditionType.ConditionTypeKey = key; }
								}
								else if(cell.Column.Bind.CompareTo("ConditionType.Code") == 0)
								{
									// Writes the selected code into the control that opened the
									// popup.
									SetControlValue(VContext.SourceID, cell.Value.ToString());
								}
							}
						}
					}
				}
			}

            return Result.Success;
		}

        public void OnConditionSuperClose()
        {
            this.CloseModalView(true, true);
        }

		public Result OnConditionSuperSave()
		{
			Result result = Result.Success;

			bool valid = true;
			// The mode comes from state set by SetDefaultValues, where it starts empty. In "Add"
			// mode the value holder is first marked as not approved.
			string sMode = (string)GetStateValue("CurrentMode");

			ISupervisorApproval objSuperApp = (ISupervisorApproval)CompList.GetByID(m_SupervisorApproval);
			ICondition Condition = (ICondition)CompList.GetByID(m_Condition);
            ITradeLicense oTrade = (ITradeLicense)CompList.GetByID(m_APPL);

			if (objSuperApp != null && Condition != null && oTrade != null)
			{
				if (sMode == "Add") { Condition.IsApproved = false; }

				// check if superisor username is empty or just a space
				if (objSuperApp.Supervisor.UserName.Length > 0 && objSuperApp.Supervisor.UserName.CompareTo(" ") != 0)
				{
					result = objSuperApp.Supervisor.Load();

					if (result.IsSuccess)
					{
						// check if the employee is a supervisor
						if (objSuperApp.Supervisor.Employee.IsSupervisor == false)
						{
							SetValidationMessage("ebUserName", "This user name does not belong to a supervisor");
							valid = false;
						}
						else
						{
							IAccessUser objAccessUser = (IAccessUser)ServerApplication.NewComponent ("Welririx.Core.AccessControl.AccessUser", null, CurrentUser);
							// Ensure that the entered Password matches the password for supervisorid
							if (objAccessUser != null)
							{
								// Get the password value the user entered
								string SuperUserPassword = (string)GetControlValue("ebPassword");
								// Starts true, so the password counts as invalid only when
								// ComparePassword explicitly sets it to false.
								bool bComparepassword = true;
								// if username and password match
								objAccessUser.UserName = objSuperApp.Supervisor.UserName;
								objAccessUser.Load();
								DateTime expireDate = objAccessUser.Employee.ExpireDate;

								// A default date of 1/1/0001 means the supervisor has no expiry.
								// Otherwise the expiry date must be later than now.
								if( expireDate.CompareTo(new DateTime(1,1,1)) == 0 || objAccessUser.Employee.ExpireDate.CompareTo(DateTime.Now) > 0)
								{
									result += objAccessUser.ComparePassword (SuperUserPassword, ref bComparepassword);
									if (result.IsSuccess && bComparepassword == false) 
									{
										valid = false;
										SetValidationMessage("ebPassword", "Invalid Password");
									}
								}
								else
								{
									SetValidationMessage("ebUserName", "This supervisor has expired");
									valid = false;
								}
							}
						}
					}
				}
				else
				{
					SetValidationMessage("ebUserName", "A supervisor user name is required");
					valid = false;
				}

				// Validation messages only set valid to false, while a failed supervisor load
				// makes result fail. Either way nothing below is written and the dialog stays
				// open.
				IConditionCollection oConditions = (IConditionCollection)CompList.GetByID(m_Conditions);

				if (result.IsSuccess)
				{
                    if (valid && oConditions != null)
					{
						result = oConditions.BeginTransaction("MultiUpdate");

						// Unlike OnConditionSave, every condition is updated even after a failure,
						// and the combined result decides whether to commit or roll back.
						foreach (ICondition oCondition in oConditions)
						{
							result += UpdateCondition(oCondition, Condition, objSuperApp);
						}

						if (result.IsSuccess)
						{
							result += oConditions.CommitTransaction("MultiUpdate");

							if (result.IsSuccess) result = oTrade.ProcessNextState();
						}
						else 
						{
							result += oConditions.RollBackTransaction("MultiUpdate");
						}
					}
				}

				if (result.IsSuccess)
				{
					if (valid)
                    {
                        result = CloseModalView(true, false);
                    }
				}
			}

			return result;
		}

		/// <summary>
		/// Copies the entered values onto one condition and saves it. A non-empty approval code
		/// marks the condition approved, and an empty code clears its approval. The caller owns the
		/// transaction.
		/// </summary>
		Result UpdateCondition(ICondition Condition, ICondition ConditionValues, ISupervisorApproval SupervisorApproval)
		{
			Result result = Result.Success;

			Condition.ApprovalCode = ConditionValues.ApprovalCode;
			// Empty entered comments leave the existing ones unchanged. For example, existing "A"
			// and entered "B" become "A<br /><br />B".
			if (ConditionValues.Comments.Length > 0)
			{
				if (Condition.Comments.Length > 0) { Condition.Comments = string.Format("{0}<br /><br />{1}", Condition.Comments, ConditionValues.Comments); }
				else {Condition.Comments = ConditionValues.Comments;}
			}

			if (ConditionValues.ApprovalCode.Code.Length > 0)
			{
				// The supervisor is recorded as approver only when this condition's type requires
				// it and a supervisor approval was supplied. Otherwise the current user is
				// recorded.
				if (Condition.ConditionType.IsSupervisorApprovalRequired && SupervisorApproval != null)
				{ Condition.ApprovedBy = SupervisorApproval.Supervisor.Employee; }
				else 
				{ Condition.ApprovedBy = CurrentUser.Employee; }

				Condition.IsApproved = true;
				Condition.ApprovedDateTime = DateTime.Now;

			}
			else
			{
				// Clears the approval date, approver ID and flag so the condition reads as
				// unapproved.
				Condition.ConditionType.LoadByKey();
				Condition.ApprovedDateTime = DateTime.MinValue;
				Condition.ApprovedBy.EmployeeID = "";
				Condition.IsApproved = false;
			}

			result += Condition.Update();
			return result;
		}
		#endregion

		#region Cleanup
		/// <summary>
		/// Removes the state values and the popup-source session entry kept for this instance.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue("CurrentMode");
			ClearStateValue("ApplicationKey");
			ClearStateValue("InitialCondKey");
			ClearStateValue ("OrigApprCode");
			ClearStateValue ("OrigApprBy");
			ClearStateValue ("ViewPage");
			ClearStateValue("SelectedKey");

			if( VContext.Session[SessionPopupSource] != null )
				VContext.Session.Remove( SessionPopupSource );
		}
		#endregion

		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;
			try
			{
				// Gives CurrentMode and ApplicationKey starting values before the base defaults
				// run.
				SaveStateValue ("CurrentMode", "");
				SaveStateValue ("ApplicationKey", 1);
				
				result = base.SetDefaultValues ();

				// CompList is cleared after the base defaults run, so the fresh SupervisorApproval
				// below is the only entry until InitView adds the rest.
				if( CompList != null )
					CompList.Clear();
				
				ISupervisorApproval objSuperApp = (ISupervisorApproval)ServerApplication.NewComponent ("Welririx.CDR.TradeLicense.SupervisorApproval", null, CurrentUser);
				if (objSuperApp != null) { CompList.Add(objSuperApp, m_SupervisorApproval); }
			}
			catch(Exception ex)
			{
				OpenErrorBox(ex);
			}
			return result;
		}
	}
}
