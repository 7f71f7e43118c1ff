/*
 * Runs a modal supervisor-override step that moves a trade license on to its next process state.
 * InitView loads the license by key and opens the override page. SetDefaultValues makes sure the
 * license and supervisor-approval components are in CompList under fixed IDs, and InitialLoad
 * later reads them back from there. InitialLoad works out whether the current user already holds
 * override rights, stores that flag in state, and fills in the from and to milestones.
 * OnSupervisorOverrideSave reads the flag to choose between the current user and a typed-in
 * supervisor whose password and access are checked, then advances the license and closes the
 * modal.
 */
using System;
using System.Linq;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using System.Web.UI;
using Welririx.Core.AccessControl;

namespace Welririx.CDR.TradeLicense
{
    public class TradeSupervisorOverrideApplet : ChildVisualApplet
    {
        #region Constants Declarations
        /// <summary>
        /// CompList ID for the supervisor-approval component; the same string is used to add it and
        /// to fetch it.
        /// </summary>
        private const string m_SUPOVR = "SupervisorApproval";
        /// <summary>
        /// CompList ID for the trade license component that InitView loads and the other methods
        /// read back.
        /// </summary>
        private const string m_APPL = "TradeLicense";
        #endregion
        #region Protected Props
        /// <summary>
        /// Reads as false when nothing has been stored yet. InitialLoad sets it,
        /// OnSupervisorOverrideSave reads it, and CleanUpStateSettings removes it.
        /// </summary>
        protected bool HasSupervisorOverrideAccess
        {
            get { return GetStateValue("HasSupervisorOverrideAccess") != null && (bool)GetStateValue("HasSupervisorOverrideAccess"); }
            set { SaveStateValue("HasSupervisorOverrideAccess", value); }
        }
        #endregion
        #region Public Functions
        /// <summary>
        /// constructor
        /// </summary>
        public TradeSupervisorOverrideApplet()
            : base()
        {
        }

        public Result InitView(int key)
        {
            Result result = Result.Success;
            // Only keys greater than 1 are looked up; 1, 0 and negative keys go straight to the
            // invalid-key message.
            if (key > 1)
            {
                // The cast assumes SetDefaultValues has already put the license component into
                // CompList under this ID.
                ITradeLicense app = (ITradeLicense)CompList.GetByID(m_APPL);
                app.TradeLicenseKey = key;
                result = app.LoadByKey();
                if (result.IsSuccess)
                {
                    // A load can succeed yet find no row, so an unknown key is caught here rather
                    // than by IsSuccess.
                    if (!result.IsNoDataFound)
                    {
                        // Opens the override page as a 720 by 586 modal, and its InitialLoad then
                        // works on the license loaded just above.
                        result = OpenModalWindow(PagePath + "/TradeSupervisorOverride.aspx", 720, 586, "Supervisor Override");
                    }
                    else
                        result = OpenMessageBox("Invalid Trade License Key");
                }
            }
            else
                result = OpenMessageBox("Invalid Trade License Key");
            return result;
        }
        #endregion
        #region Overriden Functions
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;
            result = base.SetDefaultValues();
            if (result.IsSuccess)
            {
                // Each component is added only when its ID is missing, so repeated calls keep the
                // instances already in the list. If the base call fails, nothing is added.
                if (CompList.GetByID(m_SUPOVR) == null)
                {
                    ISupervisorApproval comp = NewComponent<ISupervisorApproval>();
                    if (comp != null)
                        CompList.Add(comp, m_SUPOVR);
                }
                if (CompList.GetByID(m_APPL) == null)
                {
                    ITradeLicense comp = NewComponent<ITradeLicense>();
                    if (comp != null)
                        CompList.Add(comp, m_APPL);
                }
            }
            return result;
        }

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            // Drops the access flag so it cannot carry over into a later use of this applet.
            ClearStateValue("HasSupervisorOverrideAccess");
        }
        
        protected override Result InitialLoad()
        {
            Result result = Result.Success;
            ITradeLicense app = (ITradeLicense)CompList.GetByID(m_APPL);
            if (app != null)
            {
                if (app.IsLoaded)
                {
                    // Check to see if user has SUPR OVR access
                    if (CurrentUser.HasAccess(new string[] { "CDR", "Trade License", "License Types", app.LicenseType.LicenseType, "License", "View License", "Action Menu", "Supervisor Override" })
                        && CurrentUser.HasAccess(new string[] { "CDR", "Trade License", "Status Codes", "License", "View License", "Action Menu", "Supervisor Override", "Status", app.TradeStatus.Code }))
                    {
                        HasSupervisorOverrideAccess = true;
                    }
                    else
                        HasSupervisorOverrideAccess = false;
                    // Both checks must pass: one path keyed by the license type and one keyed by
                    // the current status code. Passing only one leaves the flag false.
                    if (HasSupervisorOverrideAccess == true)
                    {
                        EditBox userNameEditBox = (EditBox)FindControl("ebUserName");
                        if (userNameEditBox != null)
                        {
                            // A user who already holds the right does not type credentials, so the
                            // fields show their own name and are locked.
                            userNameEditBox.Value = CurrentUser.UserName;
                            userNameEditBox.Enabled = false;
                        }
                        EditBox passwordEditBox = (EditBox)FindControl("ebPassword");
                        if (passwordEditBox != null)
                        {
                            // This fixed mask is never checked, because the save path skips the
                            // password comparison when the flag is true.
                            passwordEditBox.Value = "*********";
                            passwordEditBox.Enabled = false;
                        }
                    }
                    ISupervisorApproval supovr = (ISupervisorApproval)CompList.GetByID(m_SUPOVR);
                    if (supovr != null)
                    {
                        // The source milestone is the license's current process state.
                        supovr.MilestoneFrom.ProcessStateKey = app.ProcessState.ProcessStateKey;
                        result = supovr.MilestoneFrom.LoadByKey();
                        if (result.IsSuccess)
                        {
                            ILicenseProcessState nextProcState = null;
                            // When no next state exists, the returned result is this call's
                            // result. The target milestone's code is just set to a display text
                            // and nothing more is loaded.
                            result = app.GetNextProcessState(out nextProcState);
                            if (nextProcState != null)
                            {
                                supovr.MilestoneTo.ProcessStateKey = nextProcState.ProcessStateKey;
                                result = supovr.MilestoneTo.LoadByKey();
                            }
                            else
                                supovr.MilestoneTo.Code = "Not Available";
                        }
                    }
                    else
                        result = OpenMessageBox("Cannot find BuildingApplication object from CompList");
                }
                else
                    result = OpenMessageBox("TradeLicense is not loaded");
            }
            else
                result = OpenMessageBox("Cannot find TradeLicense object from CompList");
            return result;
        }

        public Result OnSupervisorOverrideSave()
        {
            Result result = Result.Success;
            bool validSupervisor = false;
            // A new AccessUser is built on every save to hold the supervisor being verified. It is
            // only used when the current user lacks override rights.
            IAccessUser supervisor = (IAccessUser)ServerApplication.NewComponent("Welririx.Core.AccessControl.AccessUser", null, CurrentUser);
            ITradeLicense app = (ITradeLicense)CompList.GetByID(m_APPL);
            if (supervisor != null)
            {
                if (app != null)
                {
                    ISupervisorApproval supovr = (ISupervisorApproval)CompList.GetByID(m_SUPOVR);
                    if (supovr != null)
                    {
                        // Without their own override rights, the user must name a supervisor whose
                        // password and access are verified here.
                        if (HasSupervisorOverrideAccess == false)
                        {
                            string password = "";
                            password = (string)GetControlValue("ebPassword");
                            // The username comes from the approval component's Supervisor, not
                            // from a control read in this method.
                            supervisor.UserName = supovr.Supervisor.UserName;
                            result = supervisor.Load();
                            if (result.IsSuccess)
                            {
                                if (!result.IsNoDataFound)
                                {
                                    bool retVal = true;
                                    // retVal starts as true and is overwritten by the comparison.
                                    // The comparison's result is added to the load result.
                                    result += supervisor.ComparePassword(password, ref retVal);
                                    if (result.IsSuccess)
                                    {
                                        if (retVal)
                                        {
                                            // Check to see if user has SUPR OVR access
                                            if (supervisor.HasAccess(new string[] { "CDR", "Trade License", "License Types", app.LicenseType.LicenseType, "License", "View License", "Action Menu", "Supervisor Override" })
                                                && supervisor.HasAccess(new string[] { "CDR", "Trade License", "Status Codes", "License", "View License", "Action Menu", "Supervisor Override", "Status", app.TradeStatus.Code }))
                                            {
                                                validSupervisor = true;
                                            }
                                            // The supervisor is attached to the approval only
                                            // after the password and both access paths pass.
                                            if (validSupervisor == true)
                                            {
                                                supovr.Supervisor = supervisor;
                                            }
                                            else
                                                result = SetValidationMessage("ebUserName", LoadLocalString("NoAccess", new string[0]));
                                        }
                                        else
                                            result = SetValidationMessage("ebPassword", LoadLocalString("InvalidPassword", new string[0]));
                                    }
                                }
                                else
                                    result = SetValidationMessage("ebUserName", LoadLocalString("InvalidUsername", new string[0]));
                            }
                        }
                        else
                        {
                            supovr.Supervisor = CurrentUser;
                        }
                        // Neither validation message sets validSupervisor, so a failed check never
                        // reaches ProcessNextState, even if SetValidationMessage returns success.
                        if (result.IsSuccess && (validSupervisor == true || HasSupervisorOverrideAccess == true))
                        {
                            // The modal closes only when the state change succeeds; otherwise it
                            // stays open with the returned result.
                            result = app.ProcessNextState(supovr);
                            if (result.IsSuccess)
                            {
                                result = CloseModalView();
                            }
                        }
                    }
                }
                else
                    result = OpenMessageBox("Cannot retrieve BusinessApplication from CompList");
            }
            else
                result = OpenMessageBox("Cannot Create AccessUser Component");
            return result;
        }
        #endregion
    }
}
