/*
 * Manages the screens that change the contacts attached to trade licenses, either for one license
 * or for a list of license keys, and the billing-account change that can follow. Its components
 * sit in CompList under fixed ids: the license, the contact being edited, a supervisor approval
 * and a collection of failed licenses. Its wider state is kept in saved state values: the
 * page-navigation stack, ChangeMode (Single or Multiple), ChangeType, MultiKeys and the modal
 * flag. The InitView overloads load data, open a page and push its name on the stack, and
 * InitialLoad then shapes the page that is on top of that stack. Save handlers validate the
 * contact and, in single mode, run CheckBeforeAddOrUpdate, which can open a confirmation page and
 * hold back the save; multi mode writes each keyed license and collects the failures.
 * Billing-account changes go through an options page, an optional supervisor approval check and a
 * final confirmation whose OK handler writes inside a transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Project.ServerControls;
using Welririx.Core.ProjectStrings;
using Welririx.Reports;
using Welririx.Resources;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.CDR.TradeLicense
{
	#region Schema Generated Code

	public class TradeChangeApplicantsApplet : CDRChangeApplicantsAppletBase
	{
		/// <summary>
		/// Ids used in CompList: m_APTRADE holds the trade license, m_APPL the contact being edited
		/// and m_SUPOVR the supervisor approval. m_PAGENAV is instead the state key of the
		/// page-navigation stack.
		/// </summary>
		private const string m_APTRADE = "TradeLicense";
		private const string m_APPL = "LicenseContact";
        private const string m_PAGENAV = "PageNav";
        private const string m_SUPOVR = "SupervisorApproval";
        /// <summary>
        /// Column ids on the applicants grid; InitialLoad passes the responsible-account-holder id
        /// to ShowHideRespAccountHolderGridColumn.
        /// </summary>
        private const string RespAcctHolderGridColumnId = "gcRespAccountHolder";
        private const string PrimaryApplicantGridColumnId = "gcPrimaryApplicant";

        #region Properties
		
        /// <summary>
        /// Kept in applet state under "IsModal". InitView(bool, int, int) sets it, SetDefaultValues
        /// resets it to false and CleanUpStateSettings clears it. After a single-mode save it
        /// decides between CloseModalView and CloseView.
        /// </summary>
        private bool IsModal
        {
            get
            {
                return GetStateValue<bool>("IsModal");
            }
            set
            {
                SaveStateValue("IsModal", value);
            }
        }

        #endregion

        /// <summary>
        /// Opens the account change options page as a modal. The page name is pushed on the
        /// navigation stack before the window opens, so GetCurrentPage and InitialLoad see it as
        /// the current page. The English title is passed by reference to LoadLocalString, which may
        /// replace it with the local string for that id.
        /// </summary>
        public override Welririx.Core.Result ChangeAccount()
        {
            Result oResult = Result.Success;
            string title = "Account Change Options";
            LoadLocalString(ref title, "LicenseBillAcctChngOptionPageTitle");
            AddCurrentPage("LicenseBillAcctChngOptionPage.aspx");
            oResult = OpenModalWindow(string.Concat(PagePath, "/LicenseBillAcctChngOptionPage.aspx"), 450, 425, title);
            return oResult;
        }

        /// <summary>
        /// Hands straight to the base Yes handler; unlike the No handler, nothing is closed here.
        /// </summary>
        public Result OnRespAccountCheckYesClick()
        {
            return RespAccountCheckYesClickHandler();
        }

        /// <summary>
        /// Runs the base No handler with the contact component, and calls CloseAndCancel only when
        /// that handler succeeds. An exception is not shown in an error box; it becomes a Critical
        /// result with code -1 that is returned to the caller.
        /// </summary>
        public Result OnRespAccountCheckNoClick()
        {
            Result oResult = Result.Success;
            try
            {
                oResult = OnRespAccountCheckNoClick(CompList.GetById<ICommonApplicant>(m_APPL));
                if (oResult.IsSuccess)
                {
                    oResult = CloseAndCancel();
                }
            }
            catch (Exception ex)
            {
                oResult = new Result(-1L, ResultSeverity.Critical, ex);
            }
            return oResult;
        }

        public override Result OnCheckApplicantOk()
        {
            return CheckApplicantOkHandler();
        }

        public override Result OnCheckApplicantCancel()
        {
            return OnCheckApplicantCancel(CompList.GetById<ICommonApplicant>(m_APPL));
        }

        public Result OnPrimaryCheckYesClick()
        {
            return PrimaryCheckYesClickHandler();
        }

        /// <summary>
        /// Same shape as OnRespAccountCheckNoClick: the base No handler runs first, CloseAndCancel
        /// runs only on success, and an exception becomes a Critical result with code -1.
        /// </summary>
        public Result OnPrimaryCheckNoClick()
        {
            Result oResult = Result.Success;
            try
            {
                oResult = OnPrimaryCheckNoClick(CompList.GetById<ICommonApplicant>(m_APPL));
                if (oResult.IsSuccess)
                {
                    oResult = CloseAndCancel();
                }
            }
            catch (Exception ex)
            {
                oResult = new Result(-1L, ResultSeverity.Critical, ex);
            }
            return oResult;
        }

        /// <summary>
        /// After the base keys, this clears every state key that this class saves: the navigation
        /// stack, CurrentSwap, parentPage, MultiKeys, ChangeMode, ChangeType and IsModal. The next
        /// use therefore starts with no page history, no mode and no stored key list.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue(m_PAGENAV);
            ClearStateValue("Finish");
            ClearStateValue("CurrentSwap");
            ClearStateValue("parentPage");
            ClearStateValue("MultiKeys");
            ClearStateValue("ChangeMode");
            ClearStateValue("ChangeType");
            ClearStateValue("IsModal");
        }
        /// <summary>
        /// Resets the applet in order: IsModal becomes false, a fresh empty navigation stack is
        /// saved, the base defaults run, and CompList is emptied and refilled.
        /// ApplicationComponentId and ApplicantComponentId are set to the fixed ids so the base
        /// class looks up the application and applicant under them. An exception goes to the error
        /// box, and the base result is still returned.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result oResult = Result.Success;

            try
            {
                IsModal = false;
                Stack oStack = new Stack();

                if (oStack != null)
                {
                    // The stack has to exist before any AddCurrentPage call, because
                    // AddCurrentPage does nothing when the state value is missing.
                    SaveStateValue(m_PAGENAV, oStack);
                }

                oResult = base.SetDefaultValues();

                if (CompList != null)
                {
                    CompList.Clear();
                }

                //Trade License
                ApplicationComponentId = m_APTRADE;
                ApplicantComponentId = m_APPL;

                // The license is always added. The contact, the supervisor approval and the
                // failed-license collection are each added only when no component already has
                // their id.
                CompList.Add(NewComponent<ITradeLicense>(), m_APTRADE);
                if (CompList.GetByID(m_APPL) == null)
                {
                    CompList.Add(NewComponent<ILicenseContact>(), m_APPL);
                }
                if (CompList.GetByID(m_SUPOVR) == null)
                {
                    CompList.Add(NewComponent<ISupervisorApproval>(), m_SUPOVR);
                }
                if (CompList.GetByID("FailedApplications") == null)
                {
                    CompList.Add(NewComponent<ITradeLicenseCollection>(), "FailedApplications");
                }
            }
            catch (Exception ex)
            {
                OpenErrorBox(ex);
            }

            return oResult;
        }

        /// <summary>
        /// Runs the base load, then shapes the page according to the page name on top of the
        /// navigation stack, not according to a parameter. Three page groups get their own setup.
        /// Any other page gets only the base load and the drop-down command.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result oResult = Result.Success;
            oResult += base.InitialLoad();

            // Takes the "---" entry out of the contact type drop-down. This runs on every page,
            // before the page-specific branches.
            oResult += Page.AddCommand(new CmdRemoveDropDownSelection(GetDecoratedName("ddbLicenseContactType"), "---"));

            if (oResult.IsSuccess)
            {
                string sCurrentPage = GetCurrentPage();
                // CompareTo returns 0 only for an exact, case-sensitive match, so these names must
                // equal the strings pushed by AddCurrentPage.
                if (sCurrentPage.CompareTo("TradeChangeApplicants.aspx") == 0)
                {
                    if (oResult.IsSuccess)
                    {
                        // The access and constraint rules below are applied only when the
                        // gApplicants grid is found.
                        Grid oGrid = (Grid)FindControl("gApplicants");

                        ITradeLicense oTradeLicense = (ITradeLicense)CompList.GetByID(m_APTRADE);

                        // Throughout this class, keys of 1 or less count as nothing loaded, so the
                        // grid rules are skipped for such a license.
                        if (oTradeLicense != null && oTradeLicense.TradeLicenseKey > 1)
                        {
                            oResult = oTradeLicense.LoadByKey();

                            //Disable Applicants Add/delete/edit based on Constraints
                            if (oGrid != null)
                            {
                                string sLicType = oTradeLicense.LicenseType.LicenseType;
                                // Each right is checked with two paths, one built from the license
                                // type and one from the status code. For license type "Food" and
                                // status "A", the Add check passes ".../License
                                // Types/Food/.../Change Additional Contacts/Add" together with
                                // ".../Add/Status/A". Delete and Update follow the same pattern.
                                oGrid.CanAdd = CurrentUser.HaveAccRight(@"CDR/Trade License/License Types/" + sLicType + @"/License/View License/Action Menu/Change Additional Contacts/Add"
                                                                        , @"CDR/Trade License/Status Codes/License/View License/Action Menu/Change Additional Contacts/Add/Status/" + oTradeLicense.TradeStatus.Code);
                                oGrid.CanDelete = CurrentUser.HaveAccRight(@"CDR/Trade License/License Types/" + sLicType + @"/License/View License/Action Menu/Change Additional Contacts/Delete"
                                                                        , @"CDR/Trade License/Status Codes/License/View License/Action Menu/Change Additional Contacts/Delete/Status/" + oTradeLicense.TradeStatus.Code);

                                oGrid.CanEdit = CurrentUser.HaveAccRight(@"CDR/Trade License/License Types/" + sLicType + @"/License/View License/Action Menu/Change Additional Contacts/Update"
                                                                        , @"CDR/Trade License/Status Codes/License/View License/Action Menu/Change Additional Contacts/Update/Status/" + oTradeLicense.TradeStatus.Code);


                                // A constraint for adding or removing applicants at the license's
                                // current process state can override the rights above. NotAllowed
                                // hides the grid and ReadOnly disables it. With no matching
                                // constraint, or any other setting, the rights stay as set.
                                if (oTradeLicense.ProcessState.ProcessStateKey > 1)
                                {
                                    IConstraint oConstraint = (IConstraint)ServerApplication.NewComponent(@"Welririx.CDR.TradeLicense.Constraint", null, CurrentUser);

                                    if (oConstraint != null)
                                    {
                                        DBOperativeCollection oDBOps = new DBOperativeCollection();
                                        // The filter selects the AddRemoveApplicants control type
                                        // together with the milestone whose process state key
                                        // equals the license's current one.
                                        oDBOps.Add(new IDOperativeByCommonID("CDR.TradeLicense", "Constraint.ConstraintControlType", ComparisonOperator.EqualsTo, CDRConstraintControlEnum.AddRemoveApplicants));
                                        oDBOps.Add(new IDOperativeByCommonID("CDR.TradeLicense", "Constraint.Milestone.ProcessStateKey", ComparisonOperator.EqualsTo, oTradeLicense.ProcessState.ProcessStateKey));

                                        oResult = oConstraint.Load(oDBOps);
                                        // The IsNoDataFound test separates "no constraint found"
                                        // from a loaded constraint, so Setting is read only when a
                                        // row was actually loaded.
                                        if (oResult.IsSuccess && !oResult.IsNoDataFound)
                                        {
                                            if (oConstraint.Setting == CDRConstraintsEnum.NotAllowed)
                                            {
                                                oGrid.Visible = false;
                                            }
                                            else if (oConstraint.Setting == CDRConstraintsEnum.ReadOnly)
                                            {
                                                oGrid.Enabled = false;
                                            }
                                        }
                                    }
                                }
                            }
                            
                        }

                        // With the billing license, the responsible-account-holder column is shown
                        // or hidden according to the license's application type.
                        if (HasCDRBillingLicense)
                        {
                            oResult += ShowHideRespAccountHolderGridColumn(oGrid.State, (oTradeLicense as ICommonApplication).CommonApplicationType, string.Empty, RespAcctHolderGridColumnId);
                        }
                    }
                }
                else if (sCurrentPage.CompareTo("TradeApplicantEdit.aspx") == 0 || sCurrentPage.CompareTo("TradeChangeMultiApplicant.aspx") == 0)
                {
                    ITradeLicense oTradeLicense = CompList.GetById<ITradeLicense>(m_APTRADE);
                    string sMoniker = "";
                    string sBind = "";

                    ILicenseContact oApp = (ILicenseContact)CompList.GetByID(m_APPL);

                    if (oApp != null)
                    {
                        // Both the contact edit page and the multi-license page rebuild the
                        // contact child applet. Existing applets with this moniker and bind are
                        // removed first, so exactly one stays bound to
                        // LicenseContact.Contact.ContactKey, and CheckContinue later reads its key
                        // back.
                        sMoniker = "Welririx.Resources.ContactControlApplet";
                        sBind = "LicenseContact.Contact.ContactKey";

                        //Delete all ContactControlApplets
                        DeleteChildApplet(sMoniker, sBind);

                        //Add a contact applet
                        oResult = AddChildAppletEx(null, sMoniker, "uccLicenseContactSwap", sBind, new object[] { true, false });
                        // The contact type is remembered as CurrentSwap; InitView(ArrayList) saves
                        // the string "AddContact" under the same key.
                        SaveStateValue("CurrentSwap", oApp.ContactType);
                        if (oResult.IsSuccess)
                        {
                            // Sends IsLicensed to the new contact applet; it is true only when the
                            // contact type is Owner.
                            OnSelectApplicantType();
                            
                        }
                        IsClean = false;

                        // On the multi-license page the change type defaults to "Add" in both the
                        // drop-down and state. The first OnSelectChangeType call therefore sees
                        // "Add" as the previous type.
                        if (sCurrentPage == "TradeChangeMultiApplicant.aspx")
                        {
                            DropDownBox ddb = (DropDownBox)FindControl("ddbChangeType");
                            if (ddb != null)
                            {
                                ddb.DefaultValue = "Add";
                                SaveStateValue("ChangeType", "Add");
                            }

                            // InitView(ArrayList) loads no license, so here the checkbox follows
                            // the application type reached through the contact.
                            oResult += SetRespAccountHolderCheckBoxProperties(oApp.CommonApplication.CommonApplicationType, "cbRespAccountHolder");
                        }
                        else
                        {
                            if (oTradeLicense != null)
                            {
                                // Links the contact to the loaded license before the checkbox
                                // reads that license's application type.
                                oApp.TradeLicense = oTradeLicense;

                                oResult = SetRespAccountHolderCheckBoxProperties(oTradeLicense.CommonApplicationType, "cbRespAccountHolder");
                            }

                            // When the contact is not already the licensee, the Licensee option is
                            // removed from the applicant type drop-down.
                            if (!oApp.IsLicensee)
                            {
                                Page.AddCommand(new CmdRemoveDropDownSelection("ddbApplicantType", OtherContactType.Licensee.ToString()));
                            }
                        }
                    }
                }
                else if (sCurrentPage.CompareTo("LicensePrimaryChkBillAcctChng.aspx") == 0)
                {
                    // When the transfer needs no approval, the supervisor group and its user name
                    // and password boxes are hidden and disabled. The user name also stops being
                    // required, so page validation can pass without it.
                    if (!TransferRequiresApproval())
                    {
                        GroupBox gbSupApp = (GroupBox)FindControl("gbSupApproval");
                        if (gbSupApp != null)
                        {
                            gbSupApp.Visible = false;

                            EditBox ebSupUserName = (EditBox)FindControl("ebsupusername");

                            if (ebSupUserName != null)
                            {
                                ebSupUserName.Visible = false;
                                ebSupUserName.Required = false;
                                ebSupUserName.Enabled = false;
                            }

                            EditBox ebSupPassword = (EditBox)FindControl("ebSupPassword");

                            if (ebSupPassword != null)
                            {
                                ebSupPassword.Visible = false;
                                ebSupPassword.Enabled = false;
                            }
                        }

                        GroupBox gbComments = (GroupBox)FindControl("gbComments");

                        if (gbComments != null)
                        {
                            // The comments group takes the supervisor group's top and left
                            // position, so it moves into the space that the hidden group leaves.
                            gbComments.Style["Top"] = gbSupApp.Style["Top"];
                            gbComments.Style["Left"] = gbSupApp.Style["Left"];
                        }
                    }

                    
                }
            }

            return oResult;
        }

        /// <summary>
        /// Opens the contact edit page as a modal for one license. An applicantKey above 1 loads
        /// that existing contact; any other key loads the license and links a new contact of type
        /// Contact to it. For example, (true, 42, 1) takes the new-contact branch and (true, 42, 7)
        /// loads contact 7. In both cases the other InitView overload then loads license licenseKey
        /// and opens TradeApplicantEdit.aspx.
        /// </summary>
        public Result InitView(bool modal, int licenseKey, int applicantKey)
        {
            Result oResult = Result.Success;
            IsModal = modal;

            ILicenseContact oApp = CompList.GetById<ILicenseContact>(m_APPL);
            ITradeLicense oTradeLicense = CompList.GetById<ITradeLicense>(m_APTRADE);

            if (oApp != null && oTradeLicense != null)
            {
                if (applicantKey > 1)
                {
                    oApp.ApplicantKey = applicantKey;
                    oResult = oApp.LoadByKey();
                }
                else
                {
                    oTradeLicense.TradeLicenseKey = licenseKey;
                    oResult = oTradeLicense.LoadByKey();

                    oApp.TradeLicense = oTradeLicense;
                    oApp.ContactType = OtherContactType.Contact;
                }
            }

            if (oResult.IsSuccess)
            {
                oResult = InitView(licenseKey, "TradeApplicantEdit.aspx");
            }

            return oResult;
        }

        /// <summary>
        /// Loads the license whose key is objKey, which must be a boxed int or the cast throws. For
        /// "TradeApplicantEdit.aspx" it opens the modal edit page; for any other page name it opens
        /// the applicants list window. Either way it pushes the page name and saves ChangeMode as
        /// Single. A failed load is rethrown so it reaches the error box; then parentPage is not
        /// saved and the failed result is returned.
        /// </summary>
        public Result InitView(object objKey, string page)
        {
            Result oResult = Result.Success;

            try
            {
                int iLicKey = (int)objKey;

                ITradeLicense oTradeLicense = (ITradeLicense)CompList.GetByID(m_APTRADE);
                oTradeLicense.TradeLicenseKey = iLicKey;
                oResult = oTradeLicense.LoadByKey();

                if (oResult.IsSuccess)
                {
                    if (page == "TradeApplicantEdit.aspx")
                    {
                        AddCurrentPage("TradeApplicantEdit.aspx");
                        string title = "License Applicant";

                        if (oResult.IsSuccess)
                        {
                            if (title != null && title.Length > 0)
                            {
                                oResult = OpenModalWindow(PagePath + "/TradeApplicantEdit.aspx", 800, 636, title);
                            }
                        }
                    }
                    else
                    {
                        // For the list window the page name is pushed after the window opens,
                        // which is the reverse of the edit branch.
                        oResult = OpenWindow(PagePath + "/TradeChangeApplicants.aspx", 800, 636);

                        AddCurrentPage("TradeChangeApplicants.aspx");
                    }

                    SaveStateValue("ChangeMode", "Single");
                }
                else
                {
                    throw (new Exception(oResult.Description));
                }

                SaveStateValue("parentPage", page);
            }
            catch (Exception ex)
            {
                OpenErrorBox(ex);
            }
            return oResult;
        }

        /// <summary>
        /// Starts multi-license mode by opening TradeChangeMultiApplicant.aspx. It sets the
        /// contact's defaults for adding to many licenses: type Contact, not the licensee, and
        /// RespAccountHolder No on its license type. The key list is saved under MultiKeys with
        /// ChangeMode Multiple, and that mode later sends saves to
        /// ChangeApplicantInfoForApplications.
        /// </summary>
        public Result InitView(ArrayList oKeys)
        {
            Result oResult = Result.Success;

            oResult = OpenWindow(PagePath + "/TradeChangeMultiApplicant.aspx", 800, 658);

            ILicenseContact oApp = (ILicenseContact)CompList.GetByID(m_APPL);
            if (oApp != null)
            {
                oApp.ContactType = OtherContactType.Contact;

                SaveStateValue("CurrentSwap", "AddContact");

                //Set different default values for multi LicContact
                oApp.IsLicensee = false;
                oApp.TradeLicense.LicenseType.RespAccountHolder = CDRRespAccountHolder.No;
            }

            AddCurrentPage("TradeChangeMultiApplicant.aspx");

            SaveStateValue("MultiKeys", oKeys);
            SaveStateValue("ChangeMode", "Multiple");

            return oResult;
        }

        /// <summary>
        /// Sets IsLicensed on the contact child applet: true for an Owner contact and false for any
        /// other type. Nothing happens when either the child applet or the contact component is
        /// missing.
        /// </summary>
        public Result OnSelectApplicantType()
        {
            Result oResult = Result.Success;
            bool bLicensed = false;

            ILicenseContact oApp = (ILicenseContact)CompList.GetByID(m_APPL);
            VisualDelegate oAptd = FindChild("Welririx.Resources.ContactControlApplet");

            if (oAptd != null && oApp != null)
            {
                if (oApp.ContactType == OtherContactType.Owner)
                {
                    bLicensed = true;
                }

                SetDelegateProperty(oAptd, "IsLicensed", bLicensed);
            }

            return oResult;
        }

        /// <summary>
        /// Copies the key chosen in the contact child applet into the contact component. The first
        /// child whose moniker and bind match has its PrimaryKey written to the component property
        /// named by its bind, LicenseContact.Contact.ContactKey. Later matches are ignored because
        /// the loop breaks. The result is always Success, and exceptions go to the error box.
        /// </summary>
        protected override Result CheckContinue()
        {
            Result oResult = Result.Success;
            string sMoniker = "";
            string sBind = "";

            try
            {
                ILicenseContact oApp = (ILicenseContact)CompList.GetByID(m_APPL);
                if (oApp != null)
                {
                    sMoniker = "Welririx.Resources.ContactControlApplet";
                    sBind = "LicenseContact.Contact.ContactKey";
                    if (ChildDelegates.Count > 0)
                    {
                        foreach (VisualDelegate oVda in ChildDelegates)
                        {
                            if (oVda != null && oVda.Moniker.CompareTo(sMoniker) == 0 &&
                                oVda.Bind.CompareTo(sBind) == 0)
                            {
                                GetDelegateProperty(oVda, "PrimaryKey");
                                if (oVda.Bind != null && oVda.Bind.Length > 0)
                                {
                                    SetComponentProperty(oVda.Bind, GetDelegateProperty(oVda, "PrimaryKey"));
                                    break;
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                OpenErrorBox(ex);
            }

            return oResult;
        }

        public Result OnApplicantModalClose()
        {
            return CloseView(false);
        }

        public void OnApplicantCancel()
        {
        }

        /// <summary>
        /// Moves back one page. GetPreviousPage drops the current page and returns the one below
        /// it, which is then shown and pushed again. With stack [A, B] and B on top, the view goes
        /// to A and the stack becomes [A, A]. With one page or none, nothing changes.
        /// </summary>
        public void OnOtherTradeApplicantEditPrevious()
        {
            string sPrevPage = "";

            string sUrl = "";

            sPrevPage = GetPreviousPage();

            if (sPrevPage.Length > 0)
            {
                sUrl = PagePath + "/" + sPrevPage;

                SetViewPage(sUrl);
                AddCurrentPage(sPrevPage);
            }
        }

        /// <summary>
        /// Handles a delete on the applicants grid, checking only the first deleted key. If that
        /// key belongs to the licensee, the delete is refused with code 2290980 and the grid is
        /// refreshed. Otherwise the contacts collection and the grid id go to DeleteApplicants. A
        /// failure with Error severity is shown as a validation message; any other result is
        /// returned unchanged.
        /// </summary>
        public Result OnDeleteApplicant()
        {
            Result oResult = Result.Success;

            ITradeLicense oBase = CompList.GetById<ITradeLicense>(m_APTRADE);
            GridState oGridState = base.GetControlValContaining<GridState>("gApplicants");

            if (oGridState != null && oGridState.DeletedKeys.Count > 0)
            {
                ILicenseContact oEnt = null;
                oResult = oBase.LicenseContacts.FindByKey(oGridState.DeletedKeys[0], ref oEnt);
                if (oResult.IsSuccess && oEnt != null)
                {
                    if (oEnt.IsLicensee)
                    {
                        oResult = new Result(2290980L, ResultSeverity.Error, "No Licensee");
                        oGridState.Refresh(true);
                    }
                    else
                    {
                        oResult = DeleteApplicants<ILicenseContactCollection>(oBase.LicenseContacts, "gApplicants");
                    }
                }
            }

            if (!oResult.IsSuccess && oResult.Severity == ResultSeverity.Error)
            {
                oResult = OpenMessageBox(GetValidationMessage(oBase as ICommonApplication, oResult));
            }

            return oResult;
        } 

        /// <summary>
        /// Empties CompList and sets the navigation stack to null before closing, without calling
        /// Update on anything. AddCurrentPage then does nothing until SetDefaultValues creates a
        /// new stack.
        /// </summary>
        public void OnTradeChangeApplicantsCancel()
        {
            CompList.Clear();

            SaveStateValue(m_PAGENAV, null);

            CloseView();
        }
        
        #region Methods

        /// <summary>
        /// Compares the licensee identity held in memory with the stored one. A fresh license is
        /// loaded by the same key, and the licensee identity keys of the two are compared. For
        /// example, in-memory identity 15 against stored identity 9 gives true.
        /// </summary>
        private bool HasLicenseeIdentityChanged()
        {
            bool bIsChanged = false;

            ITradeLicense oNewLic = (ITradeLicense)CompList.GetByID(m_APTRADE);
            ITradeLicense oOldLic = NewComponent<ITradeLicense>();

            if (oOldLic != null && oNewLic != null)
            {
                oOldLic.TradeLicenseKey = oNewLic.TradeLicenseKey;
                oOldLic.LoadByKey();

                if (oOldLic.Licensee.Identity.IdentityKey != oNewLic.Licensee.Identity.IdentityKey)
                {
                    bIsChanged = true;
                }
            }

            return bIsChanged;
        }

        /// <summary>
        /// Finish on the applicants list. It continues only when page controls validate and the
        /// contact check succeeds with Information severity. An inactive license shows the
        /// LicInactive message and nothing is saved. With the CDR Billing server license and a
        /// changed licensee identity, the billing change path opens instead of a save. Otherwise
        /// the license is updated, CompList and the stack are cleared, and the view closes.
        /// </summary>
        public Result OnTradeChangeApplicantsFinish()
        {
            Result oResult = Result.Success;

            if (ValidatePageControls())
            {
                oResult = CallContactOnClose();
                // Success alone is not enough: a successful result with any severity other than
                // Information stops here without a message.
                if (oResult.IsSuccess && oResult.Severity == ResultSeverity.Information)
                {
                    ITradeLicense oLicense = (ITradeLicense)CompList.GetByID(m_APTRADE);
                    if (oLicense != null)
                    {
                        if (!oLicense.IsInactive)
                        {
                            if (CurrentUser.HasPurchasedServerLicense("CDR Billing")
                                && HasLicenseeIdentityChanged())
                            {
                                // When CheckBeforeChangingBillingAccount succeeds, any earlier
                                // supervisor approval is cleared and the transfer type is reset to
                                // None before the options page opens. The user's choice on that
                                // page therefore starts from nothing.
                                Result oTempResult = oLicense.Application.CheckBeforeChangingBillingAccount();

                                if (oTempResult.IsSuccess)
                                {
                                    ISupervisorApproval oSupAppBase = (ISupervisorApproval)CompList.GetByID(m_SUPOVR);
                                    if (oSupAppBase != null)
                                    {
                                        oSupAppBase.Clear();
                                    }

                                    ChangeAccountTransferType = BillingAccountChangeTransferType.None;

                                    string title = "Account Change Options";
                                    LoadLocalString(ref title, "LicenseBillAcctChngOptionPageTitle");
                                    OpenModalWindow(string.Concat(PagePath, "/LicenseBillAcctChngOptionPage.aspx"), 447, 309, title);

                                    AddCurrentPage("LicenseBillAcctChngOptionPage.aspx");
                                }
                                else
                                {
                                    //Applicant to Licensee Change fails
                                    string Msg = "";

                                    // Only codes 2290998 and 2290997 set a message, one for unpaid
                                    // fees and one for a deposit balance. Any other failing code
                                    // leaves Msg empty when the box opens.
                                    if (oTempResult.Code == 2290998)
                                    {
                                        //Changing the licensee will also change the associated account.  However, the associated account cannot be changed because the application has unpaid fees.
                                        Msg = "Changing the licensee will also change the associated account.  However, the associated account cannot be changed because the application has unpaid fees.";
                                        LoadLocalString(ref Msg, "CannotChangeBillAcctUnpaidFeesMsg");
                                    }
                                    else if (oTempResult.Code == 2290997)
                                    {
                                        //Changing the licensee will also change the associated account.  However, the associated account cannot be changed because the application has a deposit balance.
                                        Msg = "Changing the licensee will also change the associated account.  However, the associated account cannot be changed because the application has a deposit balance.";
                                        LoadLocalString(ref Msg, "CannotChangeBillAcctDepositBalanceMsg");
                                    }

                                    OpenMessageBox(Msg, CmdShowMessageBox.MessageBoxType.Information);
                                }
                            }
                            else
                            {
                                // This is the only branch of Finish that calls Update on the
                                // license.
                                oResult = oLicense.Update();
                                if (oResult.IsSuccess)
                                {
                                    CompList.Clear();
                                    SaveStateValue(m_PAGENAV, null);

                                    // The license key is passed back only when there is a parent
                                    // delegate and the key is above 1; otherwise the view closes
                                    // with no arguments.
                                    if (ParentDelegate != null && oLicense.TradeLicenseKey > 1)
                                    {
                                        CloseView(new object[] { oLicense.TradeLicenseKey });
                                    }
                                    else
                                    {
                                        CloseView();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // The inactive message is loaded from local strings by id. When no
                            // text comes back nothing is shown, and the lookup result is what
                            // Finish returns.
                            string sMessage = null;
                            string sMsgID = "LicInactive";

                            if (ServerApplication.Strings != null)
                                oResult = ServerApplication.Strings.LoadLocalString(
                                    ref sMessage,
                                    this,
                                    sMsgID);

                            if (oResult.IsSuccess && sMessage != null && sMessage.Length > 0)
                            {
                                OpenMessageBox(sMessage);
                            }
                        }
                    }
                }
            }

            return oResult;
        }

        /// <summary>
        /// Used as the CallChildApplet callback by the row add and row change handlers. It reloads
        /// the license from the store and refreshes the grid, so the grid lists the stored
        /// contacts.
        /// </summary>
        public Result OnApplicantGridReload(params object[] keys)
        {
            Result oResult = Result.Success;
            ITradeLicense oLic = (ITradeLicense)CompList.GetByID(m_APTRADE);
            GridState oGrid = (GridState)GetControlValueContaining("gApplicants");

            if (oGrid != null && oLic != null)
            {
                oResult = oLic.LoadByKey();
                oGrid.Refresh(true);
            }

            return oResult;
        }

        /// <summary>
        /// Save on the multi-license page. The change type drop-down sets ApplicantChangeAction and
        /// whether the contact is primary: Add and Remove make it non-primary, Replace makes it
        /// primary. Any other value leaves the action None, and ChangeApplicantInfoForApplications
        /// does nothing for None. The failed-license collection is created if missing and emptied,
        /// so only this run's failures are listed, and then the shared save runs.
        /// </summary>
        public Result OnChangeMultipleApplicants()
        {
            Result oResult = Result.Success;
            ICommonApplicant oApp = CompList.GetById<ICommonApplicant>(m_APPL);

            ArrayList oKeys = GetStateValue<ArrayList>("MultiKeys");

            ApplicantChangeAction = CDRApplicantChangeAction.None;
            switch (GetControlValue<string>("ddbChangeType"))
            {
                case "Add":
                    ApplicantChangeAction = CDRApplicantChangeAction.InsertApplicant;
                    oApp.IsPrimary = false;
                    break;
                case "Remove":
                    ApplicantChangeAction = CDRApplicantChangeAction.RemoveApplicant;
                    oApp.IsPrimary = false;
                    break;
                case "Replace":
                    ApplicantChangeAction = CDRApplicantChangeAction.InsertReplaceApplicant;
                    oApp.IsPrimary = true;
                    break;
                default:
                    break;
            }


            ITradeLicenseCollection oFailed = CompList.GetById<ITradeLicenseCollection>("FailedApplications");
            if (oFailed == null)
            {
                oFailed = NewComponent<ITradeLicenseCollection>();
                CompList.Add(oFailed, "FailedApplications");
            }
            oFailed.Clear();

            oResult = OnTradeLicenseContactEditSave();
            return oResult;
        }

        /// <summary>
        /// Shared save for both modes. The chosen change type is stored and the contact is checked,
        /// then ChangeMode picks the path. Single runs CheckBeforeAddOrUpdate and then saves and
        /// closes; Multiple hands over to ChangeApplicantInfoForApplications. When no ChangeMode is
        /// stored, nothing is saved.
        /// </summary>
        public Result OnTradeLicenseContactEditSave()
        {
            Result oResult = Result.Success;

            if (ValidatePageControls())
            {
                string attributeValue = GetControlValue<string>("ddbChangeType");

                if (attributeValue != null)
                {
                    SaveStateValue("ChangeType", attributeValue);
                }

                oResult = CallContactOnClose();
                if (oResult.IsSuccess && oResult.Severity == ResultSeverity.Information)
                {
                    try
                    {
                        string sMode = (string)GetStateValue("ChangeMode");
                        if (sMode != null)
                        {
                            if (sMode.CompareTo("Single") == 0)
                            {
                                oResult = CheckBeforeAddOrUpdate();

                                if (oResult.IsSuccess)
                                {
                                    //This check only applies to CDR with Billing
                                    if (HasCDRBillingLicense)
                                    {
                                        // Code 2290971 marks the Warning results from
                                        // CheckBeforeAddOrUpdate: either child validation failed
                                        // or a confirmation or account page was opened. With that
                                        // code nothing is saved and the view stays open.
                                        if (!(oResult.Code == 2290971))
                                        {
                                            oResult = AddOrUpdateApplicantInfo();

                                            // A modal edit closes with CloseModalView and any
                                            // other edit closes with CloseView, according to the
                                            // IsModal value saved by InitView.
                                            if (oResult.IsSuccess && IsModal)
                                            {
                                                oResult = CloseModalView();
                                            }
                                            else if (oResult.IsSuccess)
                                            {
                                                oResult = CloseView();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //This check applies to CDR without Billing and others
                                        oResult = AddOrUpdateApplicantInfo();

                                        if (oResult.IsSuccess && IsModal)
                                        {
                                            oResult = CloseModalView();
                                        }
                                        else if (oResult.IsSuccess)
                                        {
                                            oResult = CloseView();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                oResult = ChangeApplicantInfoForApplications();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        OpenErrorBox(ex);
                    }
                }
            }

            return oResult;
        }
        


        /// <summary>
        /// Saves the contact and its account key, then closes the modal or normal view according to
        /// isModal. When the save fails, the view stays open.
        /// </summary>
        public Result OnCloseAndReload(bool isModal)
        {
            Result oResult = Result.Success;
            oResult = AddOrUpdateApplicantInfo();
            if (oResult.IsSuccess)
            {
                if (isModal)
                {
                    oResult = CloseModalView();
                }
                else
                {
                    oResult = CloseView();
                }
            }

            return oResult;
        }
        
        /// <summary>
        /// Runs before a single-license save. A contact with PrimaryKey above 1 counts as existing
        /// and sets InsertReplaceApplicant; any other contact sets InsertApplicant. Failed or
        /// warning child validation becomes a Warning with code 2290971. The application is then
        /// reloaded, and CDRUtils.ValidateApplicants returns a code that may call for a
        /// confirmation page before saving.
        /// </summary>
        protected override Result CheckBeforeAddOrUpdate()
        {
            Result oResult = Result.Success;
            ICommonApplicant oAppl = CompList.GetById<ICommonApplicant>(m_APPL);
            ICommonApplication oApl = CompList.GetById<ICommonApplication>(m_APTRADE);
            // Reset first, so a URL left over from an earlier call cannot reopen a prompt page
            // when the current code does not ask for one.
            _ChangeApplicantURL = string.Empty;

            if (oAppl.PrimaryKey > 1)
            {
                ApplicantChangeAction = CDRApplicantChangeAction.InsertReplaceApplicant;
            }
            else
            {
                ApplicantChangeAction = CDRApplicantChangeAction.InsertApplicant;
            }

            if (ValidatePageControls())
            {
                oResult = ValidateChildApplets();

                if (!oResult.IsSuccess || oResult.Severity == ResultSeverity.Warning)
                {
                    return new Result(2290971L, ResultSeverity.Warning, "ValidateChildApplet failed");
                }

                if (oResult.IsSuccess)
                {
                    oResult = oApl.LoadByKey();
                }

                if (oResult.IsSuccess)
                {
                    oResult = CDRUtils.ValidateApplicants(oApl, oApl.CommonApplicationType, oAppl, ApplicantChangeAction);

                    if (oResult.IsSuccess)
                    {
                        string sConfirmApplicantChangeWindowTitle = string.Empty;

                        switch (oResult.Code)
                        {
                            case 2290981:
                                // The regex replaces the last path segment of PagePath with the
                                // common applet page. For example, "/Apps/TradeLicense" becomes
                                // "/Apps/CDRCommonApplet/ChangeApplicantCheck.aspx". A PagePath
                                // that ends in "/" has no final segment to match and comes back
                                // unchanged.
                                _ChangeApplicantURL = Regex.Replace(PagePath, @"([^/]+)$", @"CDRCommonApplet/ChangeApplicantCheck.aspx");
                                sConfirmApplicantChangeWindowTitle = GetConfirmApplicantChangeWindowTitle(2290981);
                                break;
                            case 2290982:
                                _ChangeApplicantURL = Regex.Replace(PagePath, @"([^/]+)$", @"CDRCommonApplet/RespAccountHolderCheck.aspx");
                                sConfirmApplicantChangeWindowTitle = GetConfirmApplicantChangeWindowTitle(2290982);
                                break;
                            case 2290988:
                                if (HasCDRBillingLicense)
                                {
                                    // With billing, code 2290988 opens the account change options
                                    // page; a successful open becomes the 2290971 Warning so the
                                    // caller does not save yet.
                                    oResult = ChangeAccount();

                                    if (oResult.IsSuccess)
                                    {
                                        oResult = new Result(2290971L, ResultSeverity.Warning, "Prompt User");
                                    }
                                }

                                break;
                            default:
                                // Codes that call for no prompt are turned into plain Success, so
                                // the caller goes ahead and saves.
                                oResult = Result.Success;
                                break;
                        }

                        // Prompt pages open as 600x236 modals, and the result becomes the 2290971
                        // Warning. The save then waits for the Yes/No or OK/Cancel handlers of
                        // that page.
                        if (_ChangeApplicantURL.Length > 0)
                        {
                            AddCurrentPage(_ChangeApplicantURL);
                            oResult = OpenModalWindow(_ChangeApplicantURL, 600, 236, sConfirmApplicantChangeWindowTitle);
                            if (oResult.IsSuccess)
                            {
                                oResult = new Result(2290971L, ResultSeverity.Warning, "ValidateChildApplet failed");
                            }
                        }
                    }
                }
            }

            return oResult;
        }

        /// <summary>
        /// Loads the local string with the given message id and shows it when it is not empty; the
        /// lookup result is returned. When ServerApplication.Strings is null, nothing is looked up
        /// or shown.
        /// </summary>
        private Result DisplayMessage(string sMsgID)
        {
            Result oResult = Result.Success;
            string sMessageKey = null;

            if (ServerApplication.Strings != null)
                oResult = ServerApplication.Strings.LoadLocalString(ref sMessageKey, this, sMsgID);

            if (oResult.IsSuccess && sMessageKey != null && sMessageKey.Length > 0)
            {
                OpenMessageBox(sMessageKey);
            }

            return oResult;
        }


        /// <summary>
        /// Opens a child instance of this same applet to add a contact, with OnApplicantGridReload
        /// as the callback. The arguments true, the license key and 1 fit InitView(bool, int, int),
        /// where an applicant key of 1 takes the new-contact branch.
        /// </summary>
        public Result OnApplicantRowAdd()
        {
            Result oResult = Result.Success;

            try
            {
                ILicenseContact oEnt = (ILicenseContact)CompList.GetByID(m_APPL);
                ITradeLicense oLic = (ITradeLicense)CompList.GetByID(m_APTRADE);

                if (oEnt != null && oLic != null)
                {
                    oResult = CallChildApplet(
                        "Welririx.CDR.TradeLicense.TradeChangeApplicantsApplet",
                        OnApplicantGridReload,
                        true,
                        oLic.TradeLicenseKey,
                        1);
                }
            }
            catch (Exception ex)
            {
                OpenErrorBox(ex);
            }

            return oResult;
        }

        /// <summary>
        /// Loads the chosen contact when the license is loaded, then opens the child applet with
        /// that contact's key. A key above 1 there leads to the existing-contact branch of
        /// InitView(bool, int, int). The key must be a boxed int; a failed cast goes to the error
        /// box.
        /// </summary>
        public Result OnApplicantRowChange(object key)
        {
            Result oResult = Result.Success;

            try
            {
                ITradeLicense oLic = (ITradeLicense)CompList.GetByID(m_APTRADE);
                ILicenseContact oEnt = (ILicenseContact)CompList.GetByID(m_APPL);

                if (oEnt != null && oLic != null)
                {
                    if (oLic.IsLoaded)
                    {
                        oEnt.ApplicantKey = (int)key;
                        oResult = oEnt.LoadByKey();
                    }

                    if (oResult.IsSuccess)
                    {
                        oResult = CallChildApplet(
                            "Welririx.CDR.TradeLicense.TradeChangeApplicantsApplet",
                            OnApplicantGridReload,
                            true,
                            oLic.TradeLicenseKey,
                            oEnt.ApplicantKey);
                    }
                }
            }
            catch (Exception ex)
            {
                OpenErrorBox(ex);
            }

            return oResult;
        }

        /// <summary>
        /// Pushes a page name on the navigation stack; the top entry is what GetCurrentPage returns
        /// and what InitialLoad branches on. Nothing is pushed when the stack is missing, for
        /// example after Cancel or Finish has saved null under its key.
        /// </summary>
        private void AddCurrentPage(string sCurrentPageUrl)
        {
            Stack oStack = (Stack)GetStateValue(m_PAGENAV);
            if (oStack != null)
            {
                oStack.Push(sCurrentPageUrl);
            }
        }

        /// <summary>
        /// Returns "" when the stack is missing or holds fewer than two pages, so callers check
        /// Length before using the result.
        /// </summary>
        private string GetPreviousPage()
        {
            string sPreviousUrl = "";
            Stack oStack = (Stack)GetStateValue(m_PAGENAV);

            // With only the current page on the stack there is no previous page, and the stack
            // is left as it is.
            if (oStack != null && oStack.Count > 1)
            {
                oStack.Pop();
                // Pop discards the current page and Peek returns the one beneath it, so the
                // current page leaves the stack while the previous page stays on top.
                sPreviousUrl = (string)oStack.Peek();
            }

            return sPreviousUrl;
        }

        /// <summary>
        /// Reads the top of the navigation stack without removing it. A missing or empty stack
        /// gives "", which matches none of InitialLoad's page names.
        /// </summary>
        private string GetCurrentPage()
        {
            string sCurrentUrl = "";
            Stack oStack = (Stack)GetStateValue(m_PAGENAV);

            if (oStack != null && oStack.Count > 0)
            {
                sCurrentUrl = (string)oStack.Peek();
            }

            return sCurrentUrl;
        }

        /// <summary>
        /// Runs ValidateContact when the contact component exists and adds its result to Success;
        /// without that component it returns plain Success. Finish and the shared save continue
        /// only when this result has Information severity.
        /// </summary>
        private Result CallContactOnClose()
        {
            Result oResult = Result.Success;
            ILicenseContact oEnt = (ILicenseContact)CompList.GetByID(m_APPL);

            if (oEnt != null)
            {
                oResult += ValidateContact();
            }

            return oResult;
        }

        /// <summary>
        /// Loads the contact selected in the grid into the contact component; a selected key of 1
        /// or less leaves the component unchanged. With no grid state or no selection, a message
        /// asks for a row and NoDataFound is returned.
        /// </summary>
        private Result GetApplicantDataFromGrid()
        {
            Result oResult = Result.Success;
            GridState gridState = GetControlValue("gApplicants") as GridState;

            if (gridState != null && gridState.SelectedKey != null)
            {
                int iSelKey = 0;
                iSelKey = (int)gridState.SelectedKey;

                //Populate LicApplicant
                ILicenseContact oApp = (ILicenseContact)CompList.GetByID(m_APPL);
                if (oApp != null)
                {
                    if (iSelKey > 1)
                    {
                        oApp.ApplicantKey = iSelKey;
                        oResult = oApp.LoadByKey();
                    }
                }
            }
            else
            {
                OpenMessageBox("Select a row from the grid.");
                oResult = Result.NoDataFound;
            }

            return oResult;
        }

        /// <summary>
        /// Deletes the contact whose key is the grid's first deleted key. DeleteLicenseContact
        /// removes it from the store first, and only if that succeeds is it removed from the
        /// license's in-memory contacts. The loop breaks right after Remove, so the changed
        /// collection is not enumerated again.
        /// </summary>
        private Result DeleteApplicantDataFromGrid()
        {
            Result oResult = Result.Success;

            GridState gridState = GetControlValue("gApplicants") as GridState;

            if (gridState != null && gridState.DeletedKeys != null)
            {
                int iSelKey = 0;
                iSelKey = (int)gridState.DeletedKeys[0];

                //Populate LicApplicant
                if (iSelKey > 1)
                {
                    ITradeLicense oLic = (ITradeLicense)CompList.GetByID(m_APTRADE);
                    if (oLic != null)
                    {
                        foreach (ILicenseContact oEnt in oLic.LicenseContacts)
                        {
                            if (oEnt.ApplicantKey == iSelKey)
                            {
                                oResult = oEnt.DeleteLicenseContact();
                                
                                if (!oResult.IsSuccess)
                                {
                                    break;
                                }

                                oLic.LicenseContacts.Remove(oEnt);

                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                OpenMessageBox("Select a row from the grid.");
                oResult = Result.NoDataFound;
            }

            return oResult;
        }

        /// <summary>
        /// Here Success means a duplicate was found and NoDataFound means none was. A duplicate is
        /// a contact on the license with the same contact key, which must be above 1, and the same
        /// trimmed capacity code. In any mode other than "Add", the applicant keys must also
        /// differ, so an edited contact does not match its own row.
        /// </summary>
        private Result CheckForDuplicates(ILicenseContact objCur, string sMode)
        {
            Result oResult = Result.NoDataFound;

            ITradeLicense oLic = (ITradeLicense)CompList.GetByID(m_APTRADE);
            if (oLic != null)
            {
                foreach (ILicenseContact oEnt in oLic.LicenseContacts)
                {
                    if (sMode == "Add")
                    {
                        string currentTypeCode = objCur.Capacity.Code.Trim();
                        string existingTypeCode = oEnt.Capacity.Code.Trim();

                        // For example, adding contact 30 as "OWN " matches an existing row with
                        // contact 30 and code "OWN", because both codes are trimmed before the
                        // comparison.
                        if (objCur.Contact.ContactKey > 1 && currentTypeCode == existingTypeCode && objCur.Contact.ContactKey == oEnt.Contact.ContactKey)
                        {
                            oResult = Result.Success;
                            break;
                        }
                    }
                    else
                    {
                        string currentTypeCode = objCur.Capacity.Code.Trim();
                        string existingTypeCode = oEnt.Capacity.Code.Trim();

                        if (objCur.Contact.ContactKey > 1 && currentTypeCode == existingTypeCode && objCur.Contact.ContactKey == oEnt.Contact.ContactKey
                            && objCur.ApplicantKey != oEnt.ApplicantKey)
                        {
                            oResult = Result.Success;
                            break;
                        }
                    }
                }
            }

            return oResult;
        }

        /// <summary>
        /// Removes every child applet with the given moniker and bind. Matches are collected first
        /// and removed in a second loop, so ChildDelegates is not changed while it is being
        /// enumerated. The result is always Success.
        /// </summary>
        private Result DeleteChildApplet(string sMoniker, string sBind)
        {
            Result oResult = Result.Success;
            VisualDelegateCollection oRemoveList = new VisualDelegateCollection();
            foreach (VisualDelegate oChild in ChildDelegates)
            {
                if (oChild != null && oChild.Moniker.CompareTo(sMoniker) == 0 && oChild.Bind.CompareTo(sBind) == 0)
                {
                    oRemoveList.Add(oChild);
                }
            }

            foreach (VisualDelegate oChild in oRemoveList)
            {
                RemoveChild(oChild.AppletID);
            }

            return oResult;
        }
  
        /// <summary>
        /// Applies the contact change to the licenses in MultiKeys according to
        /// ApplicantChangeAction. The insert actions first ask IsApprovalNeeded, and Remove calls
        /// RemoveApplicants. Afterwards a non-empty failed collection opens the failed-licenses
        /// page; otherwise the view closes with "Save". Update and any other action do nothing, and
        /// nothing happens without both the contact and the failed collection in CompList.
        /// </summary>
        private Result ChangeApplicantInfoForApplications()
        {
            Result oResult = Result.Success;

            ICommonApplicant o_Licens = (ICommonApplicant)CompList.GetByID(m_APPL);
            ITradeLicenseCollection o_Failed = CompList.GetById<ITradeLicenseCollection>("FailedApplications");

            if (o_Licens != null && o_Failed != null)
            {
                ArrayList oKeys = GetStateValue<ArrayList>("MultiKeys");

                switch (ApplicantChangeAction)
                {
                    case CDRApplicantChangeAction.Update:
                        //skip
                        break;
                    case CDRApplicantChangeAction.InsertApplicant:
                    case CDRApplicantChangeAction.InsertReplaceApplicant:

                        // Code 2290971 from IsApprovalNeeded sends the user to ChangeAccount,
                        // which opens the account change options page, and nothing is written at
                        // this point. Any other successful code updates every license.
                        oResult = IsApprovalNeeded<ITradeLicense>(o_Licens, oKeys, ApplicantChangeAction);
                        if (oResult.IsSuccess)
                        {
                            if (oResult.Code == 2290971)
                            {
                                oResult = ChangeAccount();
                            }
                            else
                            {
                                oResult = UpdateMultipleApplications(o_Failed);

                                if (o_Failed.Count > 0)
                                {
                                    oResult = ShowFailedApplications();
                                }
                                else
                                {
                                    this.CloseView(true
                                            , new object[] {"Save"}
                                        );
                                }
                            }
                        }

                        
                        break;
                    case CDRApplicantChangeAction.RemoveApplicant:
                        // Removal collects its own failures in o_Failed, and the same
                        // summary-or-close step follows.
                        oResult = RemoveApplicants<ITradeLicense>(o_Licens, oKeys, o_Failed);

                        if (o_Failed.Count > 0)
                        {
                            oResult = ShowFailedApplications();
                        }
                        else
                        {
                            this.CloseView(true
                                    , new object[] { "Save" }
                                );
                        }
                        break;
                    default:
                        break;
                }
            }

            return oResult;
        }

        /// <summary>
        /// Writes the contact to each license in MultiKeys, one at a time. A license is added to
        /// failedApplications when it cannot be loaded, fails ValidateApplicant or fails to save.
        /// The returned result belongs only to the last license, so callers read failedApplications
        /// to learn the outcome.
        /// </summary>
        private Result UpdateMultipleApplications(IComponentCollection failedApplications)
        {
            Result oResult = Result.Success;
            ArrayList oKeys = GetStateValue<ArrayList>("MultiKeys");
            
            ISupervisorApproval oApproval = (ISupervisorApproval)CompList.GetByID(m_SUPOVR);

            ICommonApplication oApl = CompList.GetById<ITradeLicense>(m_APTRADE) as ICommonApplication;
            if (oApl == null)
            {
                CompList.Add(m_APTRADE);
            }
            ICommonApplicant oApp = CompList.GetById<ICommonApplicant>(m_APPL);
            // The responsible-account-holder choice is captured once before the loop, because the
            // loop overwrites IsRespAccountHolder for each license.
            bool bToggleResponsible = oApp.IsRespAccountHolder;

            foreach (object item in oKeys)
            {
                // The component under m_APTRADE is replaced on every pass.
                // AddOrUpdateApplicantInfo and OnFinalBillingAccountChangePrompt read the
                // application from CompList by that id, so they act on the license of the current
                // pass.
                CompList.RemoveByID(m_APTRADE);
                oApl = NewComponent<ITradeLicense>() as ICommonApplication;
                CompList.Add(oApl, m_APTRADE);

                oApl.PrimaryKey = item;
                oResult = oApl.LoadByKey();

                if (oResult.IsSuccess && !oResult.IsNoDataFound)
                {
                    oResult = ValidateApplicant(oApl, oApp);
                }
            
                if (oResult.IsSuccess && !oResult.IsNoDataFound)
                {
                    oApp.CommonApplication = oApl;
                    // Setting PrimaryKey to 1 puts the contact at or below the value that this
                    // class treats as not yet stored, so each license gets its own contact record
                    // rather than the previous pass's.
                    oApp.PrimaryKey = 1;
                    // An application type with RespAccountHolder Yes and a primary contact makes
                    // the contact the responsible account holder. In every other case the value
                    // captured before the loop is restored.
                    oApp.IsRespAccountHolder = (oApl.CommonApplicationType.RespAccountHolder == CDRRespAccountHolder.Yes && oApp.IsPrimary) ? true : bToggleResponsible;

                    if (oResult.IsSuccess)
                    {
                        if (HasCDRBillingLicense && oApp.IsRespAccountHolder)
                        {

                            if (oApp.IsRespAccountHolder)
                            {
                                oResult = CDRUtils.SetRespAccountHolder(oApl, oApp, oApl.CommonApplicationType.AccountType);
                            }

                            if (oResult.IsSuccess)
                            {
                                // A license with no fees changes its account and saves directly. A
                                // license with fees goes through
                                // OnFinalBillingAccountChangePrompt("Ok", true), whose second
                                // argument stops it from clearing the stack and closing the modal.
                                // Success then sets the supervisor approval key to 1.
                                if (oApl.Application.Fees.Count == 0)
                                {
                                    oResult = ChangeAccountAndUpdate(oApl, oApp);
                                }
                                else
                                {
                                    oResult = OnFinalBillingAccountChangePrompt("Ok", true);

                                    if (oResult.IsSuccess)
                                    {
                                        oApproval.SupervisorApprovalKey = 1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            oResult = AddOrUpdateApplicantInfo();
                        }
                    }

                    if (!oResult.IsSuccess)
                    {
                        failedApplications.Add(oApl);
                    }
                }
                else
                {
                    failedApplications.Add(oApl);
                }
            }

            return oResult;
        }

        /// <summary>
        /// Opens the failed-licenses summary as a 650x616 modal and pushes its page name. The
        /// window result is not used, and Success is returned.
        /// </summary>
        private Result ShowFailedApplications()
        {
            Result oResult = Result.Success;

            string title = "Failed Applications";
            LoadLocalString(ref title, "TradeChangeApplicantsFailedApplicationsTitle");
            AddCurrentPage("TradeChangeApplicantsFailedApplications.aspx");
            OpenModalWindow(string.Concat(PagePath, "/TradeChangeApplicantsFailedApplications.aspx"), 650, 616, title);

            return oResult;
        }

        /// <summary>
        /// Removes from oApplications every license whose add-or-remove-applicants constraint, at
        /// its current process state, is NotAllowed or ReadOnly, and lists their license numbers
        /// one per line in a message box. The CompList license component is reused for each load,
        /// so afterwards it holds the last key loaded. The returned result comes from the last load
        /// or constraint lookup.
        /// </summary>
        private Result RemoveDisplayOnlyApplications(ref ArrayList oApplications)
        {
            Result oResult = Result.Success;
            ArrayList oRemovedApps = new ArrayList();
            string sConstraintMsg = "";

            for (int i = 0; i < oApplications.Count; i++)
            {
                ITradeLicense oLic = (ITradeLicense)CompList.GetByID(m_APTRADE);
                if (oLic != null)
                {
                    oLic.TradeLicenseKey = Converter.CastToInt(oApplications[i]);
                    oResult = oLic.LoadByKey();
                    if (oResult.IsSuccess && !oResult.IsNoDataFound)
                    {
                        if (oLic.ProcessState.ProcessStateKey > 1)
                        {
                            IConstraint oConstraint = (IConstraint)ServerApplication.NewComponent(@"Welririx.CDR.TradeLicense.Constraint", null, CurrentUser);

                            if (oConstraint != null)
                            {
                                DBOperativeCollection oDBOps = new DBOperativeCollection();
                                oDBOps.Add(new IDOperativeByCommonID("CDR.TradeLicense", "Constraint.ConstraintControlType", ComparisonOperator.EqualsTo, CDRConstraintControlEnum.AddRemoveApplicants));
                                oDBOps.Add(new IDOperativeByCommonID("CDR.TradeLicense", "Constraint.Milestone.ProcessStateKey", ComparisonOperator.EqualsTo, oLic.ProcessState.ProcessStateKey));

                                oResult = oConstraint.Load(oDBOps);
                                if (oResult.IsSuccess && !oResult.IsNoDataFound)
                                {
                                    if (oConstraint.Setting == CDRConstraintsEnum.NotAllowed || oConstraint.Setting == CDRConstraintsEnum.ReadOnly)
                                    {
                                        oRemovedApps.Add(oLic.TradeLicenseKey);
                                        sConstraintMsg = sConstraintMsg + oLic.LicenseNumber;
                                        sConstraintMsg += "\n";
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Keys are removed after the scan, so the list is not changed while it is being
            // indexed. ArrayList.Remove compares with Equals, so an entry goes only when it is a
            // boxed int with the same value.
            foreach (int item in oRemovedApps)
            {
                oApplications.Remove(item);
            }

            if (oRemovedApps.Count > 0)
            {
                OpenMessageBox("Constraints doesn't allow the following license(s) to be updated: \n" + sConstraintMsg);
            }

            return oResult;
        }

        /// <summary>
        /// Reacts to the change type drop-down on the multi-license page. With the billing license,
        /// both Add and Remove make the contact non-primary and not the responsible account holder;
        /// the checkbox is shown for Add and hidden for Remove. The new type is always saved, but
        /// the contact fields are reset only on certain changes.
        /// </summary>
        public void OnSelectChangeType()
        {
            string strType = (string)GetControlValue("ddbChangeType");
            string sPreviousModeType = (string)GetStateValue("ChangeType");
            bool bDisabled = false;
            
            ICommonApplication oApl = CompList.GetById<ICommonApplication>(m_APTRADE);
            ICommonApplicant oApp = CompList.GetById<ICommonApplicant>(m_APPL);
            
            //Account Controls
            if (HasCDRBillingLicense)
            {
                switch (GetControlValue<string>("ddbChangeType"))
                {
                    case "Add":
                        oApp.IsPrimary = false;
                        oApp.IsRespAccountHolder = false;
                        SetControlAttribute(GetDecoratedName("cbRespAccountHolder"), 
                            "visible",
                            "true");
                        break;
                    case "Remove":
                        oApp.IsPrimary = false;
                        oApp.IsRespAccountHolder = false;
                        SetControlAttribute(GetDecoratedName("cbRespAccountHolder"),
                            "visible",
                            "false");
                        break;

                    default:
                        break;
                }
            }

            if (strType != null)
            {
                SaveStateValue("ChangeType", strType);

                // Because && binds tighter than ||, this test reads: no previous type, or Replace
                // to Add/Remove, or Add/Remove to Replace. For example, going from "Add" to
                // "Replace" passes, while going from "Add" to "Remove" does not, so the fields
                // stay as they are.
                if (sPreviousModeType == null || (sPreviousModeType.CompareTo("Replace") == 0 && (strType.CompareTo("Add") == 0 || strType.CompareTo("Remove") == 0)
                    || (strType.CompareTo("Replace") == 0 && (sPreviousModeType.CompareTo("Add") == 0 || sPreviousModeType.CompareTo("Remove") == 0))))
                {
                    // For Replace, the capacity, the dates and the comments are blanked and
                    // EnableControl is called with false; for Add or Remove it is called with
                    // true.
                    if (strType.CompareTo("Replace") == 0)
                    {
                        bDisabled = false;
                        SetControlValue("ebCapacityType", NullDefault.StringDefault);
                        SetControlValue("ebEffectiveDate", NullDefault.DateTimeDefault);
                        SetControlValue("ebExpireDate", NullDefault.DateTimeDefault);
                        SetControlValue("PropOwnerEditComments", NullDefault.StringDefault);
                    }
                    else
                    {
                        bDisabled = true;
                    }
                    EnableControl("ddbLicenseContactType", bDisabled);
                    EnableControl("ebCapacityType", bDisabled);
                    EnableControl("ebEffectiveDate", bDisabled);
                    EnableControl("ebExpireDate", bDisabled);
                    EnableControl("PropOwnerEditComments", bDisabled);
                }
            }
        }

        #endregion

        /// <summary>
        /// Opens the account change approval page as a modal, and InitialLoad hides its supervisor
        /// section when no approval is needed. Here the page name is pushed after the window opens.
        /// </summary>
        public void OpenChangeBillAccountApproval()
        {
            string title = "Change Associated Account";
            LoadLocalString(ref title, "LicensePrimaryChkBillAcctChngTitle");
            OpenModalWindow(string.Concat(PagePath, "/LicensePrimaryChkBillAcctChng.aspx"), 650, 616, title);

            AddCurrentPage("LicensePrimaryChkBillAcctChng.aspx");
        }

        /// <summary>
        /// Checks the supervisor credentials on the approval page. Approval needs valid page
        /// controls and an approval component. The user name must not be empty or a single space,
        /// and must load a record flagged as supervisor. The password must match, and the user must
        /// hold the Change Billing Account right. Each failure sets a validation message or opens a
        /// box and returns false.
        /// </summary>
        private bool HasBillingAccountChangeBeenApproved()
        {
            bool bApproved = true;
            Result result = Result.Success;

            ISupervisorApproval oSupApp = (ISupervisorApproval)CompList.GetByID(m_SUPOVR);

            if (ValidatePageControls())
            {
                if (oSupApp != null)
                {
                    //InvalidSupervisor Check !!!
                    if (oSupApp.Supervisor.UserName.Length > 0 && oSupApp.Supervisor.UserName.CompareTo(" ") != 0)
                    {
                        result = oSupApp.Supervisor.Load();

                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            if (!(oSupApp.Supervisor.Employee.IsSupervisor))
                            {
                                string msg = @"This user name does not belong to a supervisor";
                                LoadLocalString(ref msg, "BillAcctChangeApprovalInvalidSupervisor");
                                SetValidationMessage("ebSupUserName", msg);
                                bApproved = false;
                            }
                            else
                            {
                                // A separate AccessUser is loaded by the supervisor's name, so
                                // both the password comparison and the access right are checked
                                // for the supervisor rather than for CurrentUser.
                                IAccessUser oAccessUser = (IAccessUser)ServerApplication.NewComponent(@"Welririx.Core.AccessControl.AccessUser", null, CurrentUser);
                                if (oAccessUser != null)
                                {
                                    string password = "";
                                    password = (string)GetControlValue("ebSupPassword");
                                    oAccessUser.UserName = oSupApp.Supervisor.UserName;
                                    oAccessUser.Load();

                                    bool passwordOK = true;
                                    // passwordOK carries whether the password matched. A failing
                                    // result counts as not approved and shows no message.
                                    result += oAccessUser.ComparePassword(password, ref passwordOK);
                                    if (result.IsSuccess)
                                    {
                                        if (passwordOK)
                                        {
                                            if (!oAccessUser.HaveAccRight(@"CDR/Trade License/Supervisor Approval/CDR Billing/Change Billing Account"))
                                            {
                                                string msg = @"This user does not have sufficient privileges to change the associated Billing Account";
                                                LoadLocalString(ref msg, "BillAcctChangeApprovalNoPermission");
                                                OpenMessageBox(msg, CmdShowMessageBox.MessageBoxType.Information);
                                                bApproved = false;
                                            }
                                        }
                                        else
                                        {
                                            string msg = "Invalid Password";
                                            LoadLocalString(ref msg, "BillAcctChangeApprovalInvalidPassword");
                                            SetValidationMessage("ebSupPassword", msg);
                                            bApproved = false;
                                        }
                                    }
                                    else
                                    {
                                        bApproved = false;
                                    }
                                }
                                else
                                {
                                    bApproved = false;
                                }
                            }
                        }
                        else
                        {
                            // The user name did not load a record, and the same message is shown
                            // as for a blank name.
                            string msg = "User name is required";
                            LoadLocalString(ref msg, "BillAcctChangeApprovalUserNameRequired");
                            SetValidationMessage("ebSupUserName", msg);
                            bApproved = false;
                        }
                        
                    }
                    else
                    {
                        string msg = "User name is required";
                        LoadLocalString(ref msg, "BillAcctChangeApprovalUserNameRequired");
                        SetValidationMessage("ebSupUserName", msg);
                        bApproved = false;
                    }
                }
                else
                {
                    bApproved = false;
                }
            }
            else
            {
                bApproved = false;
            }

            return bApproved;
        }

        /// <summary>
        /// Closes the approval modal only when no approval is needed or the supervisor check
        /// passes. It passes the name of the method that shows the final confirmation. When the
        /// check fails, the page stays open with its validation messages.
        /// </summary>
        public void OnPrimaryCheckAndBillingAccountChangeOk()
        {
            bool bSuccess = false;

            if (TransferRequiresApproval())
            {
                bSuccess = HasBillingAccountChangeBeenApproved();
            }
            else
            {
                bSuccess = true;
            }

            if (bSuccess)
            {
                CloseModalView("OpenFinalBillingAccountChangePrompt");
            }
        }

        public void OnPrimaryCheckAndBillingAccountChangeCancel()
        {
            CloseAndCancel();
        }

        /// <summary>
        /// Shows the OK/Cancel confirmation for the account change, worded according to ChangeMode
        /// and ChangeAccountTransferType. The answer goes to OnFinalBillingAccountChangePrompt in
        /// Single mode and to OnFinalBillingAccountChangePromptMultiple otherwise. Each English
        /// literal is overwritten by LoadLocalString with the id on the next line. A transfer type
        /// outside the three cases, such as None, leaves the message empty, and with no ChangeMode
        /// nothing is shown.
        /// </summary>
        public void OpenFinalBillingAccountChangePrompt()
        {
            string sMessage = "";

            string sMode = (string)GetStateValue("ChangeMode");

            if (sMode != null)
            {
                if (sMode.CompareTo("Single") == 0)
                {
                    switch (ChangeAccountTransferType)
                    {
                        case BillingAccountChangeTransferType.TransferForceZeroBalance:
                            sMessage = "You are about to change the account associated with this license. In addition, all fee transactions will be moved from the current account to the new account. This action cannot be undone. Are you sure you want to continue?";
                            sMessage = LoadLocalString("SingleBillAcctChangeWithTransferConfirmPromptMsg");
                            break;
                        case BillingAccountChangeTransferType.NoTransfer:
                            sMessage = "You are about to change the account associated with this license. No fee transactions will be moved from the current account to the new account. Are you sure you want to continue?";
                            sMessage = LoadLocalString("SingleBillAcctChangeConfirmPromptMsg");
                            break;
                        case BillingAccountChangeTransferType.TransferUnpaidBalance:
                            sMessage = "You are about to change the account associated with this license. In addition, unpaid fee balances will be moved from the current account to the new account. This action cannot be undone. Are you sure you want to continue?";
                            sMessage = LoadLocalString("SingleBillAcctChangeMoveUnpdBalConfirmPromptMsg");
                            break;
                    }

                    OpenMessageBox(sMessage, CmdShowMessageBox.MessageBoxType.Information
                        , OnFinalBillingAccountChangePrompt
                        , CmdShowMessageBox.MessageBoxButton.OKCancel);
                }
                else
                {
                    switch (ChangeAccountTransferType)
                    {
                        case BillingAccountChangeTransferType.TransferForceZeroBalance:
                            sMessage = "You are about to change the account associated with the selected licenses. In addition, all fee transactions will be moved from the current account to the new account. This action cannot be undone. Are you sure you want to continue?";
                            sMessage = LoadLocalString("MultipleBillAcctChangeWithTransferConfirmPromptMsg");
                            break;
                        case BillingAccountChangeTransferType.NoTransfer:
                            sMessage = "You are about to change the account associated with the selected licenses. No fee transactions will be moved from the current account to the new account. Are you sure you want to continue?";
                            sMessage = LoadLocalString("MultipleBillAcctChangeConfirmPromptMsg");
                            break;
                        case BillingAccountChangeTransferType.TransferUnpaidBalance:
                            sMessage = "You are about to change the account associated with the selected licenses. In addition, unpaid fee balances will be moved from the current account to the new account. This action cannot be undone. Are you sure you want to continue?";
                            sMessage = LoadLocalString("MultipleBillAcctChangeMoveUnpdBalConfirmPromptMsg");
                            break;
                    }

                    OpenMessageBox(sMessage, CmdShowMessageBox.MessageBoxType.Information
                                        , OnFinalBillingAccountChangePromptMultiple
                                        , CmdShowMessageBox.MessageBoxButton.OKCancel);
                }
            }
        }

        /// <summary>
        /// Handles the answer to the final confirmation, acting only when the first argument is
        /// "Ok". Inside the license transaction ChangePrimaryApplicantAccount, the contact link is
        /// saved and the billing account is transferred. The transaction is committed only when
        /// both steps succeed and is rolled back otherwise. With exactly one argument, success also
        /// clears the stack and closes the modal; UpdateMultipleApplications passes a second
        /// argument to skip that.
        /// </summary>
        public Result OnFinalBillingAccountChangePrompt(params object[] obj)
        {
            Result oResult = Result.Success;

            ITradeLicense oLic = (ITradeLicense)CompList.GetByID(m_APTRADE);
            ILicenseContact oApp = CompList.GetById<ILicenseContact>(m_APPL);
            ISupervisorApproval oSupApp = (ISupervisorApproval)CompList.GetByID(m_SUPOVR);

            if (obj.Length > 0 && obj[0].ToString().Equals("Ok"))
            {
                string sTransactionID = "ChangePrimaryApplicantAccount";
                try
                {
                    if (oResult.IsSuccess && oLic != null && oApp != null)
                    {
                        oResult = oLic.BeginTransaction(sTransactionID);
                        if (oResult.IsSuccess)
                        {
                            oResult = AddOrUpdateContactLinkInformation();

                            if (oResult.IsSuccess)
                            {
                                oResult += oLic.ProcessBillingAccountTransfer(oSupApp, ChangeAccountTransferType);
                            }

                            if (oResult.IsSuccess)
                            {
                                oResult += oLic.CommitTransaction(sTransactionID);
                            }
                            else
                            {
                                oResult += oLic.RollBackTransaction(sTransactionID);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    OpenErrorBox(ex);
                    // A step that throws rolls the transaction back, and the modal stays open.
                    oResult = new Result(-1L, ResultSeverity.Error, ex);
                    oResult += oLic.RollBackTransaction(sTransactionID);
                }

                if ( oResult.IsSuccess && obj.Length == 1 )
                {
                    Stack oStack = GetStateValue<Stack>(m_PAGENAV);
                    if (oStack != null)
                    {
                        oStack.Clear();
                    }
                    oResult = CloseModalView();
                }
            }

            return oResult;
        }

        /// <summary>
        /// Saves the contact's link first, and only when that succeeds updates the application's
        /// account key with UpdateAccountKey. The application comes from CompList under m_APTRADE,
        /// so in multi mode it is the license of the current loop pass.
        /// </summary>
        public Result AddOrUpdateApplicantInfo()
        {
            Result oResult = Result.Success;

            oResult = AddOrUpdateContactLinkInformation();
            if (oResult.IsSuccess)
            {
                ICommonApplication oApl = CompList.GetById<ICommonApplication>(m_APTRADE);
                oResult = UpdateAccountKey(oApl);
            }
           
            return oResult;
        }

        /// <summary>
        /// Handles the answer to the multi-license confirmation. On "Ok", every license in
        /// MultiKeys is updated. On any other answer nothing is written, but the failed-licenses
        /// page still opens when failures are listed; otherwise the view closes with "Save".
        /// </summary>
        public Result OnFinalBillingAccountChangePromptMultiple(params object[] obj)
        {
            Result oResult = Result.Success;

            ITradeLicenseCollection oFailed = CompList.GetById<ITradeLicenseCollection>("FailedApplications");

            if (obj.Length > 0 && obj[0].ToString().Equals("Ok"))
            {
               oResult = UpdateMultipleApplications(oFailed);
            }

            if (oFailed.Count > 0)
            {
                oResult = ShowFailedApplications();
            }
            else
            {
                this.CloseView(true
                        , new object[] { "Save" }
                    );
            }

            return oResult;
        }

        /// <summary>
        /// Empties the failed collection, then loads every license in MultiKeys that the
        /// constraints leave editable into a new collection. When the failed collection holds
        /// entries, it is added to CompList again and the failed-licenses page opens instead of
        /// closing. With no keys, or none left after the constraint check, the view closes with
        /// "Save".
        /// </summary>
        private Result UpdateLicenseeInfoForApplications()
        {
            Result oResult = Result.Success;
            ITradeLicenseCollection oCollection = NewComponent<ITradeLicenseCollection>();
            ITradeLicenseCollection o_Failed = (ITradeLicenseCollection)CompList.GetByID("FailedApplications");
            ILicenseContact oApp = (ILicenseContact)CompList.GetByID(m_APPL);
            ISupervisorApproval oSupApp = (ISupervisorApproval)CompList.GetByID(m_SUPOVR);

            bool bCloseView = true;

            ArrayList oKeys = new ArrayList();
            if (oKeys != null && oCollection != null && o_Failed != null && oApp != null && oSupApp != null)
            {
                o_Failed.Clear();

                oKeys = (ArrayList)GetStateValue("MultiKeys");
                if (oKeys.Count > 0)
                {
                    oResult = RemoveDisplayOnlyApplications(ref oKeys);
                    if (oResult.IsSuccess && oKeys.Count > 0)
                    {
                        ITradeLicense oLic;

                        foreach (int key in oKeys)
                        {
                            oLic = NewComponent<ITradeLicense>();
                            if (oLic != null)
                            {
                                oLic.TradeLicenseKey = key;
                                oLic.LoadByKey();
                                oCollection.Add(oLic);
                            }
                        }

                        if (o_Failed.Count > 0)
                        {
                            CompList.Add(o_Failed, "FailedApplications");
                            bCloseView = false;

                            string title = "Failed Applications";
                            LoadLocalString(ref title, "LicenseChangeApplicantsFailedApplicationsTitle");
                            AddCurrentPage("LicenseChangeApplicantsFailedApplications.aspx");
                            OpenModalWindow(string.Concat(PagePath, "/LicenseChangeApplicantsFailedApplications.aspx"), 650, 616, title);
                        }
                    }
                }
            }

            if (bCloseView)
            {
                this.CloseView(true
                        , new object[] { "Save" }
                    );
            }

            return oResult;
        }

        public void OnCloseMultipleApplications()
        {
            this.CloseView(true);
        }

        public void OnCloseFailedApplications()
        {
            // Closes the failed-licenses modal and passes the name OnCloseMultipleApplications,
            // the handler that closes this view with true.
            CloseModalView("OnCloseMultipleApplications");
        }

        /// <summary>
        /// Only an "Ok" answer closes the modal; any other answer leaves it open, and the result is
        /// always Success.
        /// </summary>
        public Result OnCantDeletePrimaryApplicantMessageOK(params object[] obj)
        {
            Result oResult = Result.Success;

            if (obj.Length > 0 && obj[0].ToString().Equals("Ok"))
            {
                CloseModalView("OnCloseMultipleApplications");
            }

            return oResult;
        }
	}
	#endregion
}
