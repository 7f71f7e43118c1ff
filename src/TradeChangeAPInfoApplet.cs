/*
 * Drives a multi-page web workflow for changing the primary applicant of a trade license and, when
 * the billing server license is held, moving the license's billing account. SetDefaultValues seeds
 * the component list and an empty page-navigation stack kept in view state. InitView then loads
 * the license and its current primary contact and opens the info page. InitialLoad reads the top
 * of that stack to decide how to set up each page. Saving runs category, page and child-applet
 * validation. It then either writes the contact links and updates the license at once, or opens a
 * confirmation page and stops with a RUN_PROMPTED_USER code so that a later dialog handler can
 * finish. The billing-account path runs through supervisor approval, a final Yes/No prompt and one
 * named transaction that covers the applicant update, the license update and the billing transfer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Text.RegularExpressions;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Service;
using Welririx.Org;
using Welririx.Resources;
using Welririx.CDR;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Data;
using Welririx.UI.Web.Events;

using UIControl = Welririx.UI.Web.Controls;


namespace Welririx.CDR.TradeLicense
{
    public class TradeChangeAPInfoApplet : CDRChangeApplicantsAppletBase
    {
        /// <summary>
        /// Key for the trade license that acts as the application (ICommonApplication);
        /// SetDefaultValues also makes it the ApplicationComponentId, so base-class code and
        /// CloseAndCancel find the same component.
        /// </summary>
        const string m_APTRADE = "TradeLicenseUnBound";
        /// <summary>
        /// Key for a second TradeLicense instance. InitView loads it with the same key as
        /// m_APTRADE, and it is the component whose Update() is called on every save path.
        /// </summary>
        const string m_LICENSE = "TradeLicense";
        /// <summary>
        /// Key for the primary license contact. InitView adds it only when a primary applicant is
        /// found and loads, and it is also set as ApplicantComponentId.
        /// </summary>
        const string m_LicenseContact = "LicenseContact";
        /// <summary>
        /// Key for the supervisor approval component. It is read when the approval credentials are
        /// checked and is passed to ProcessBillingAccountTransfer.
        /// </summary>
        const string m_SUPOVR = "SupervisorApproval";
        /// <summary>
        /// View-state key for the Stack of page URLs that AddCurrentPage, GetCurrentPage and
        /// GetPreviousPage share.
        /// </summary>
        const string m_PAGENAV = "PageNav";
        /// <summary>
        /// Result code matched in CheckBeforeAddOrUpdate against the code returned by
        /// CDRUtils.ValidateApplicants; on this code the account change options window opens.
        /// </summary>
        const long APPLICANT_CHANGE_ACCOUNT_OPTIONS = 2290988;


        /// <summary>
        /// Session key for the control that opened a popup, built per view instance so that each
        /// open view keeps its own entry; an InstanceId of "abc" gives "abc_SOURCE".
        /// </summary>
        protected string SessionPopupSource
        {
            get { return this.VContext.InstanceId + "_SOURCE"; }
        }



        /// <summary>
        /// Hands the contact stored under m_LicenseContact to the base overload, which handles the
        /// cancel button of the applicant check dialog.
        /// </summary>
        public override Result OnCheckApplicantCancel()
        {
            BusinessLogic.ICommonApplicant applicantLogic =
                CompList.GetById<BusinessLogic.ICommonApplicant>(m_LicenseContact);

            return this.OnCheckApplicantCancel(applicantLogic);
        }

        /// <summary>
        /// The OK button of the applicant check dialog is handled entirely by the base handler.
        /// </summary>
        public override Result OnCheckApplicantOk()
        {
            return this.CheckApplicantOkHandler();
        }

        /// <summary>
        /// The Yes button of the primary check page is handled entirely by the base handler.
        /// </summary>
        public Result OnPrimaryCheckYesClick()
        {
            return this.PrimaryCheckYesClickHandler();
        }

        /// <summary>
        /// The No button of the primary check page abandons the change through the CloseAndCancel
        /// override, which reloads the application before the base close runs.
        /// </summary>
        public Result OnPrimaryCheckNoClick()
        {
            Result result = Result.Success;

            try
            {
                result = this.CloseAndCancel();
            }
            catch (Exception e)
            {
                // An exception becomes a Warning result with code -1 and is returned to the caller
                // instead of thrown.
                result = new Result(-1, ResultSeverity.Warning, e);
            }

            return result;
        }

        public override Result ChangeAccount()
        {
            Result result = Result.Success;

            // The English literal is passed by reference to LoadLocalString with a resource key,
            // which may replace it before it is used as the window title.
            string sTitle = "Account Change Options";
            this.LoadLocalString(ref sTitle, "LicenseBillAcctChngOptionPageTitle");

            // Push the 'current page' subject and push the 'new current page' into the stack.
            this.AddCurrentPage("LicenseBillAcctChngOptionPage.aspx");

            // Opens a 450 by 425 modal. The result goes back unchanged; CheckBeforeAddOrUpdate
            // turns a success here into a prompt code that halts the save.
            result = this.OpenModalWindow(this.PagePath + @"/LicenseBillAcctChngOptionPage.aspx", 450, 425, sTitle);

            return result;
        }

        /// <summary>
        /// Before the base check runs, this may reorder the contact links. The reorder happens when
        /// the edited applicant is marked primary but not account holder, the current primary is
        /// the account holder, and the applicant's key is above 1. The stored contact for the
        /// applicant's key is then copied, the copy's IsLicensee flag is cleared, the link with
        /// that key is removed, and the applicant and then the copy are added back.
        /// </summary>
        protected override Result CheckOtherPrimaryAccountHolders(
            BusinessLogic.ICommonApplication application,
            BusinessLogic.ICommonApplicant applicant)
        {
            Result result = Result.Success;

            BusinessLogic.ICommonApplicant otherApplicant = null;
            // Returns the application's current primary applicant through the out parameter; the
            // reorder is skipped when none is returned.
            result = application.GetPrimaryApplicant(out otherApplicant);

            if (result.IsSuccess && otherApplicant != null)
            {
                if (applicant.IsPrimary &&    //about to be primary
                    !applicant.IsRespAccountHolder && //about to loose Acct Holder
                    otherApplicant.IsRespAccountHolder && //was Acct Holder
                    (int)((IComponent)applicant).PrimaryKey > 1) //this is not a new applicant (that would throw an exception later on in the operation)
                {
                    //Grab Acct Holder's Description to reapply later
                    using (BusinessLogic.ILicenseContact otherContact =
                        NewComponent<BusinessLogic.ILicenseContact>())
                    {
                        // The lookup key comes from the applicant being edited, not from
                        // otherApplicant.
                        otherContact.ApplicantKey = (int)((IComponent)applicant).PrimaryKey;

                        // A NoDataFound result means no stored row exists for that key, and the
                        // links are left as they are.
                        result = ((IComponent)otherContact).LoadByKey();

                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            //Create a copy with all the data
                            BusinessLogic.ILicenseContact tempContact =
                                NewComponent<BusinessLogic.ILicenseContact>();

                            // The copy is made inside the using block because otherContact is
                            // disposed at its end, while tempContact lives on inside ContactLinks.
                            result = ((IComponent)tempContact).CopyFrom((IComponent)otherContact);

                            //Unmark type since it's gonna be deleted
                            tempContact.IsLicensee = false;

                            //Remove the Acct Holder being transformed
                            if (result.IsSuccess)
                            {
                                // The outcome of RemoveByKey is not assigned to result, so only
                                // the copy's success gates the two adds that follow.
                                application.ContactLinks.RemoveByKey(otherContact.ApplicantKey);
                            }

                            //Add the new Acct Holder to be
                            if (result.IsSuccess)
                            {
                                // The applicant is added before the copy, and each add runs only
                                // if every earlier step succeeded.
                                result = application.ContactLinks.Add(applicant);
                            }

                            //Add back the contact that's no longer the Acct Holder
                            if (result.IsSuccess)
                            {
                                result = application.ContactLinks.Add(tempContact);
                            }
                        }
                    }
                }
            }

            // The base check always runs and its result replaces any result from the reorder
            // above, so a failed reorder step is not reported from here.
            result = base.CheckOtherPrimaryAccountHolders(application, applicant);

            return result;
        }

        /// <summary>
        /// Along with the base state, this drops the navigation stack, so any later AddCurrentPage
        /// call does nothing until SetDefaultValues saves a new stack.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();

            this.ClearStateValue(m_PAGENAV);
        }

        /// <summary>
        /// Sets up the components for a new view. The component ids are set before
        /// base.SetDefaultValues runs, the list is cleared, and two separate TradeLicense instances
        /// are added under m_APTRADE and m_LICENSE. Exceptions are shown in an error box and the
        /// result from the base call is returned.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;

            try
            {
                this.ApplicationComponentId = m_APTRADE;
                this.ApplicantComponentId = m_LicenseContact;

                //NAVIGATION

                Stack nav = new Stack();
                if (nav != null)
                {
                    // A fresh empty stack is saved each time defaults are set, so page history
                    // restarts with every new view.
                    this.SaveStateValue(m_PAGENAV, nav);
                }

                //END OF NAVIGATION

                result = base.SetDefaultValues();

                if (this.CompList != null)
                {
                    // Clearing removes whatever the base call or an earlier view put in the list
                    // before the trade license components are added.
                    this.CompList.Clear();
                }

                // Both entries are created from the same type name for the current user; m_APTRADE
                // serves as the application and m_LICENSE as the record that is updated.
                this.CompList.Add(
                    this.NewComponent("Welririx.CDR.TradeLicense.TradeLicense", this.Context.CurrentUser),
                    m_APTRADE);

                this.CompList.Add(
                    this.NewComponent("Welririx.CDR.TradeLicense.TradeLicense", this.Context.CurrentUser),
                    m_LICENSE);

                //prepare the Approvals if any is required
                if (this.CompList.GetByID(m_SUPOVR) == null)
                {
                    // The approval component is created through the server application factory by
                    // type name and is added only when the factory returns an object.
                    BusinessLogic.ISupervisorApproval apr = (BusinessLogic.ISupervisorApproval)
                        ServerApplication.NewComponent("Welririx.CDR.TradeLicense.SupervisorApproval", null, this.CurrentUser);

                    if (apr != null)
                        CompList.Add(apr, m_SUPOVR);
                }
            }
            catch (Exception e)
            {
                this.OpenErrorBox(e);
            }

            return result;
        }

        /// <summary>
        /// Runs the base load and then sets up page-specific controls, based on which page is on
        /// top of the navigation stack. After InitView pushes "TradeChangeAPInfo.aspx", the contact
        /// control, the checkbox and the constraints are set up. After
        /// OpenChangeBillAccountApproval pushes "TradePrimaryChkBillAcctChng.aspx", the approval
        /// fields may be hidden. An empty stack or any other page gets no extra setup.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;

            // Page setup runs only when the base load succeeds.
            result += base.InitialLoad();

            if (result.IsSuccess)
            {
                string sCurrentPage = this.GetCurrentPage();

                // Read once here; it is used only by the TradeChangeAPInfo branch below.
                BusinessLogic.ITradeLicense trade =
                    this.CompList.GetById<BusinessLogic.ITradeLicense>(m_APTRADE);

                // CompareTo returns 0 only when the strings match, so a URL that carries a path
                // prefix would not match either branch.
                if (sCurrentPage.CompareTo("TradeChangeAPInfo.aspx") == 0)
                {
                    string sMoniker = "";
                    string sBind = "";
                    sMoniker = "Welririx.Resources.ContactControlApplet";
                    sBind = "LicenseContact.Contact.ContactKey";

                    // Places the contact control applet in the container "UccLicenseContact",
                    // bound to LicenseContact.Contact.ContactKey. CallContactOnClose later finds
                    // this child by the same moniker and bind pair, so the two strings must stay
                    // in step.
                    result = this.ChangeContainerChild(
                        "UccLicenseContact", null, sMoniker, sBind, false, new object[] { true, false });

                    // The responsible-account-holder checkbox is configured from the application
                    // type only when the trade component exists; its result is added to the
                    // overall result.
                    if (trade != null)
                        result += this.SetRespAccountHolderCheckBoxProperties(
                            ((BusinessLogic.ICommonApplication)trade).CommonApplicationType, "cbRespAccountHolder");

                    // Applies the process-state constraints to the priority, category and
                    // work-description controls of this page.
                    result += this.InitialLoadCheckConstraints();
                }
                else if (sCurrentPage.CompareTo("TradePrimaryChkBillAcctChng.aspx") == 0)
                {
                    // When the transfer needs no supervisor approval, the approval group is
                    // hidden, and its user name and password boxes are hidden and disabled.
                    if (!this.TransferRequiresApproval())
                    {
                        UIControl.GroupBox gbSup = (UIControl.GroupBox)this.FindControl("gbSupApproval");

                        if (gbSup != null)
                        {
                            //Hide the Approval Group Box
                            gbSup.Visible = false;

                            //Fix the master username vars
                            EditBox ebUN = (EditBox)this.FindControl("ebsupusername");
                            if (ebUN != null)
                            {
                                ebUN.Visible = false;
                                // Clearing Required stops page validation from demanding a user
                                // name that the user can no longer see.
                                ebUN.Required = false;
                                ebUN.Enabled = false;
                            }

                            //Fix the master password vars
                            EditBox ebPW = (EditBox)this.FindControl("ebSupPassword");
                            if (ebPW != null)
                            {
                                ebPW.Visible = false;
                                ebPW.Enabled = false;
                            }
                        }

                        //Move Comments Up
                        UIControl.GroupBox gbComm = (UIControl.GroupBox)this.FindControl("gbComments");
                        if (gbComm != null)
                        {
                            // The comments group takes over the screen position of the hidden
                            // approval group.
                            gbComm.Style["Top"] = gbSup.Style["Top"];
                            gbComm.Style["Left"] = gbSup.Style["Left"];
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// oKey is the trade license key. The unboxing cast throws for anything but a boxed int,
        /// and the exception lands in the catch. Both license components load with that key, and a
        /// failure of either becomes an exception that is shown in an error box.
        /// </summary>
        public override Result InitView(object oKey)
        {
            Result result = Result.Success;

            try
            {
                int licenseKey = (int)oKey;

                BusinessLogic.ICommonApplication app =
                    this.CompList.GetById<BusinessLogic.ICommonApplication>(m_APTRADE);

                BusinessLogic.ITradeLicense license =
                    this.CompList.GetById<BusinessLogic.ITradeLicense>(m_LICENSE);

                ((IComponent)app).PrimaryKey = oKey;
                license.TradeLicenseKey = (int)oKey;

                // += combines both load results, so a failure of either one reaches the else
                // branch.
                result = ((IComponent)app).LoadByKey();

                result += ((IComponent)license).LoadByKey();

                if (result.IsSuccess)
                {
                    //Load Current Primary Contact
                    BusinessLogic.ICommonApplicant primaryCommonApplicant = null;

                    // This lookup only decides whether a contact component is added; the window
                    // opens whether or not a primary is found.
                    result = app.GetPrimaryApplicant(out primaryCommonApplicant);

                    if (result.IsSuccess && !result.IsNoDataFound)
                    {
                        BusinessLogic.ILicenseContact licenseContact =
                            this.NewComponent<BusinessLogic.ILicenseContact>();

                        if (licenseContact != null)
                        {
                            // A fresh contact component is keyed by the primary applicant's
                            // primary key and loaded from storage.
                            licenseContact.ApplicantKey = (int)((IComponent)primaryCommonApplicant).PrimaryKey;

                            result = ((IComponent)licenseContact).LoadByKey();
                        }

                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            // Added only when the contact row loads. Later code that reads
                            // m_LicenseContact depends on this entry.
                            this.CompList.Add(licenseContact, m_LicenseContact);
                        }
                    }

                    //TradeChangeAPInfoApplet
                    result = this.OpenWindow(this.PagePath + @"/TradeChangeAPInfo.aspx", 800, 636);
                    // Pushing this page makes GetCurrentPage return "TradeChangeAPInfo.aspx",
                    // which InitialLoad matches in its first branch.
                    this.AddCurrentPage("TradeChangeAPInfo.aspx");
                }
                else
                {
                    throw new Exception(result.Description);
                }
            }
            catch (Exception e)
            {
                this.OpenErrorBox(e);
            }

            return result;
        }

        //-------------------------------------------------------
        //Start: helper methods to use navigation operators: AddCurrentPage,GetPreviousPage
        //-------------------------------------------------------

        private void AddCurrentPage(string sCurrentPageUrl)
        {
            // Nothing is pushed when no stack is in state, for example after CleanUpStateSettings.
            Stack nav = (Stack)this.GetStateValue(m_PAGENAV);
            if (nav != null)
            {
                nav.Push(sCurrentPageUrl);
            }
        }

        /// <summary>
        /// Pops the current page and returns the one under it; with a stack of A then B (B on top),
        /// B is removed and A returned. Peek after the Pop needs at least two entries, and an empty
        /// or missing stack gives an empty string.
        /// </summary>
        private string GetPreviousPage()
        {
            string sResult = "";
            Stack nav = (Stack)this.GetStateValue(m_PAGENAV);
            if (nav != null && nav.Count > 0)
            {
                //remove the current page
                nav.Pop();
                sResult = (string)nav.Peek();
            }

            return sResult;
        }

        /// <summary>
        /// Returns the top page without removing it, or an empty string when the stack is missing
        /// or empty, so none of InitialLoad's page branches match.
        /// </summary>
        private string GetCurrentPage()
        {
            string sResult = "";
            Stack nav = (Stack)this.GetStateValue(m_PAGENAV);
            if (nav != null && nav.Count > 0)
            {
                sResult = (string)nav.Peek();
            }

            return sResult;
        }

        //-------------------------------------------------------
        //End: helper methods to use navigation operators: AddCurrentPage,GetPreviousPage
        //-------------------------------------------------------

        public Result OnLicenseCategoryPopup()
        {
            Result result = Result.Success;
            BusinessLogic.ITradeLicense applicationLogic = (BusinessLogic.ITradeLicense)
                this.CompList.GetByID(m_APTRADE);

            if (applicationLogic != null)
            {
                this.VContext.Session[SessionPopupSource] = this.VContext.SourceID;
                result = CallChildApplet("Welririx.CDR.TradeLicense.TradeFilterCodePopupApplet",
                    new EventDelegate(OnFilterCodePopupClosed),
                    CDRFilterCodeGroupType.TradeLicense,
                    (applicationLogic.LicenseType as BusinessLogic.ILicenseTypeBase).LicenseType,
                    (applicationLogic.LicenseCategory as IComponentCode).Code);
            }

            return result;
        }

        /// <summary>
        /// When the popup returns at least one value, the first one is written into the control
        /// saved under SessionPopupSource, and focus moves back to it.
        /// </summary>
        public Result OnFilterCodePopupClosed(params Object[] info)
        {
            Result result = Result.Success;

            if (info != null && info.Length > 0)
            {
                string source = (string)this.VContext.Session[SessionPopupSource];
                // The session entry is removed as soon as it is read, so a later popup cannot
                // write into a stale control. A close with no values leaves the entry in place.
                this.VContext.Session.Remove(SessionPopupSource);

                this.SetControlValue(source, info[0].ToString());
                result = this.Page.AddCommand(new CmdSetFocus(source));
            }

            return result;
        }

        /// <summary>
        /// Finds the child applet with the same moniker and bind that InitialLoad used and runs its
        /// OnValidate. When that returns success with Information severity, the child's PrimaryKey
        /// is copied into LicenseContact.Contact.ContactKey. Only the first matching child is
        /// handled, and with no match the result stays Success.
        /// </summary>
        private Result CallContactOnClose()
        {
            string moniker = "";
            string bind = "";
            Result result = Result.Success;

            //get the (filtered) moniker and the binding
            BusinessLogic.ITradeLicense licenseLogic = (BusinessLogic.ITradeLicense)
                this.CompList.GetByID(m_APTRADE);

            moniker = "Welririx.Resources.ContactControlApplet";
            bind = "LicenseContact.Contact.ContactKey";

            if (licenseLogic != null && this.ChildDelegates.Count > 0)
            {
                // call the child applet to close
                foreach (VisualDelegate CApp in this.ChildDelegates)
                {
                    if (CApp != null && CApp.Moniker.CompareTo(moniker) == 0
                        && CApp.Bind.CompareTo(bind) == 0)       //equal moniker and bind
                    {
                        // The save path later requires the Information severity returned here, so
                        // this child's validation decides whether the save goes on.
                        result = this.CallChildApplet(CApp,
                            "OnValidate");

                        if (result.IsSuccess && result.Severity == ResultSeverity.Information)
                        {

                            if (CApp.Bind != null && CApp.Bind.Length > 0)
                            {
                                this.SetComponentProperty(CApp.Bind,
                                    this.GetDelegateProperty(CApp, "PrimaryKey"));
                            }
                        }
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Cancelling clears every component before closing, so nothing in memory can be saved
        /// afterwards.
        /// </summary>
        public void OnTradeChangeAPInfoCancel()
        {
            // discard changes
            this.CompList.Clear();

            // on Cancel - close view
            this.CloseView();
        }

        /// <summary>
        /// Validates the child applets and flags the contact with NoDataRequired. When the chosen
        /// contact differs from the license's current licensee and is the account holder, its
        /// ApplicantKey is set to 1; elsewhere in this class a key of 1 or less fails the "&gt; 1"
        /// tests for an existing record. The validation result is returned even when either
        /// component is missing.
        /// </summary>
        public Result CopyLicensee()
        {
            Result result = Result.Success;
            BusinessLogic.ITradeLicense app = this.CompList.GetById<BusinessLogic.ITradeLicense>(m_APTRADE);
            BusinessLogic.ILicenseContact primaryAppContact =
                this.CompList.GetById<BusinessLogic.ILicenseContact>(m_LicenseContact);

            result = ValidateChildApplets();

            if (app != null && primaryAppContact != null && result.IsSuccess)
            {
                ((IComponent)primaryAppContact).BatchFlags |= ComponentBatchFlags.NoDataRequired;

                if (app.Licensee.ContactKey != primaryAppContact.Contact.ContactKey
                    && primaryAppContact.IsRespAccountHolder)
                {
                    primaryAppContact.ApplicantKey = 1;
                }
            }

            return result;
        }

        // on (one of the rendered linkbutton) Save - close view
        public Result OnTradeChangeAPInfoSave()
        {
            Result result = Result.Success;
            // Key and number for the closing message are read from m_APTRADE, while m_LICENSE is
            // the component updated; both were loaded with the same key in InitView.
            BusinessLogic.ITradeLicense app = (BusinessLogic.ITradeLicense)this.CompList.GetByID(m_APTRADE);
            BusinessLogic.ITradeLicense license =
                this.CompList.GetById<BusinessLogic.ITradeLicense>(m_LICENSE);

            if (app != null && license != null)
            {
                bool bValidateLicenseCategory = true;

                // A blank or whitespace-only category skips the filter code check; any other code
                // must be valid for the license type.
                if (license.LicenseCategory.Code.Trim() != "")
                {
                    if (!CDRUtils.ValidateFilterCode(CDRProductFamily.TradeLicense, CDRFilterCodeGroupType.TradeLicense,
                        license.LicenseType.LicenseType, license.LicenseCategory.Code, this.CurrentUser))
                    {
                        string invalidCategory = "Invalid License Category";
                        // The message goes onto the decorated ebCategory control, and the flag
                        // below stops the save even when the other page controls pass.
                        result += this.SetValidationMessage(this.GetDecoratedName("ebCategory"), invalidCategory);
                        bValidateLicenseCategory = false;
                    }
                }

                if (this.ValidatePageControls())
                {
                    if (bValidateLicenseCategory)
                    {
                        // CopyLicensee replaces the category-check result, so only its own
                        // validation gates the contact step.
                        result = this.CopyLicensee();

                        if (result.IsSuccess)
                        {
                            result = this.CallContactOnClose();
                        }

                        // The save continues only when CallContactOnClose reported Information
                        // severity, which happens only when the contact child validated and its
                        // key was copied.
                        if (result.IsSuccess &&
                            result.Severity == ResultSeverity.Information)
                        {
                            // Only users with this billing server license go through the
                            // applicant-change checks and the dialogs that can follow them.
                            if (this.CurrentUser.HasPurchasedServerLicense("CDR Billing"))
                            {
                                result = this.CheckBeforeAddOrUpdate();

                                // RUN_PROMPTED_USER means a dialog is open or validation failed,
                                // and nothing is written until the user answers.
                                if (result.IsSuccess && result.Code != Errors.RUN_PROMPTED_USER)
                                {
                                    result = this.AddOrUpdateApplicantInfo();

                                    if (result.IsSuccess)
                                    {
                                        // Contact links are written before the license update, and
                                        // the view closes only when both succeed.
                                        result = (license as IComponent).Update();
                                        int licenseKey = app.TradeLicenseKey;
                                        string licenseNumber = app.LicenseNumber;

                                        if (result.IsSuccess)
                                        {
                                            //Close and tell the parent to reload it's data
                                            CloseView(licenseKey, null, true, true, licenseKey,
                                                "Successfully changed the License Information for License #",
                                                licenseNumber,
                                                "", "Welririx.CDR.TradeLicense.TradeLicenseViewerApplet", licenseKey);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Without the billing license there are no prompts: the child
                                // applets are validated again and the data is saved at once.
                                result = this.ValidateChildApplets();

                                if (result.IsSuccess)
                                {
                                    result = this.AddOrUpdateApplicantInfo();

                                    if (result.IsSuccess)
                                    {
                                        result = (license as IComponent).Update();
                                        int licenseKey = app.TradeLicenseKey;
                                        string licenseNumber = app.LicenseNumber;

                                        if (result.IsSuccess)
                                        {
                                            //Close and tell the parent to reload it's data
                                            CloseView(licenseKey, null, true, true, licenseKey,
                                                "Successfully changed the License Information for License #",
                                                licenseNumber,
                                                "", "Welririx.CDR.TradeLicense.TradeLicenseViewerApplet", licenseKey);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Opens the trade licenses popup with one argument, true, after storing the calling
        /// control's id in session for PopupClosed.
        /// </summary>
        public Result TradeLicensesPopup()
        {
            Result result = Result.Success;

            object[] obj = new object[1] { true };
            this.VContext.Session[SessionPopupSource] = this.VContext.SourceID;

            result = CallChildApplet("Welririx.CDR.TradeLicense.TradeLicensesPopupApplet",
                new EventDelegate(PopupClosed), obj);

            return result;
        }

        public Result PopupClosed(params object[] info)
        {
            // Only a GridState first argument is handled; any other close returns Success and
            // leaves the session entry in place.
            if (info != null && info.Length > 0 && info[0] is GridState)
            {
                // The stored source id is read and its session entry removed before the grid is
                // inspected.
                string source = (string)this.VContext.Session[SessionPopupSource];
                this.VContext.Session.Remove(SessionPopupSource);

                GridState state = info[0] as GridState;

                if (state != null)
                {
                    if (state.SelectedRows.Count > 0)
                    {
                        foreach (GridState.GridRow gridRow in state.SelectedRows)
                        {
                            foreach (GridState.GridCell gridCell in gridRow.Cells)
                            {
                                if (gridCell.Column.ID != null)
                                {
                                    if (gridCell.Column.Bind.CompareTo("TradeLicense.TradeLicenseKey") == 0)
                                    {
                                        int key = int.Parse(gridCell.Value.ToString());

                                        if (key > 1)
                                        {
                                            BusinessLogic.ITradeLicense app = (BusinessLogic.ITradeLicense)
                                                this.CompList.GetByID(m_APTRADE);

                                            if (app != null)
                                            {
                                                // do nothing ...
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // The control is filled from the grid's SelectedKey turned into a string,
                    // which happens even when no rows are selected.
                    return this.SetControlValue(source, Converter.CastToString(state.SelectedKey));
                }
            }

            return Result.Success;
        }

        /// <summary>
        /// Applies priority, category and work-description constraints for the license's current
        /// process state, but only when that state's key is above 1. Each setting maps onto one
        /// control: Mandatory makes it required, Hide hides it, Change enables it and Display
        /// disables it. NoAction and other values change nothing, and the returned result is that
        /// of the last lookup.
        /// </summary>
        private Result InitialLoadCheckConstraints()
        {
            Result result = Result.Success;

            BusinessLogic.ITradeLicense license =
                (BusinessLogic.ITradeLicense)this.CompList.GetByID(m_APTRADE);

            //basic checks
            if (license != null &&
                (license.ProcessState as BusinessLogic.ILicenseProcessStateBase).ProcessStateKey > 1)
            {
                // One constraint component is reused for all three lookups, so it is cleared
                // before each new query.
                BusinessLogic.IConstraint constraintLogic = (BusinessLogic.IConstraint)
                    ServerApplication.NewComponent("Welririx.CDR.TradeLicense.Constraint", null, this.CurrentUser);

                if (constraintLogic != null)
                {
                    DBOperativeCollection operatives = new DBOperativeCollection();

                    // The first filter picks the control type; the second ties the constraint to
                    // the milestone for the license's process state.
                    operatives.Add(new IDOperativeByCommonID("CDR.TradeLicense",
                        "Constraint.ConstraintControlType", ComparisonOperator.Equal,
                        (int)CDRConstraintControlEnum.Priority));

                    //now add the tradelicenseprocessstate key...
                    operatives.Add(
                        new IDOperativeByCommonID("CDR.TradeLicense",
                        "Constraint.Milestone.ProcessStateKey", ComparisonOperator.Equal,
                        (license.ProcessState as BusinessLogic.ILicenseProcessStateBase).ProcessStateKey));

                    result = ((IComponent)constraintLogic).Load(operatives);

                    // A missing constraint row leaves PriorityEditBox exactly as the page defined
                    // it.
                    if (result.IsSuccess && !result.IsNoDataFound)
                    {
                        if (constraintLogic.Setting != CDRConstraintsEnum.NoAction)
                        {
                            EditBox ebitem = (EditBox)this.FindControl("PriorityEditBox");
                            if (ebitem != null)
                            {
                                switch (constraintLogic.Setting)
                                {
                                    // If the Priority constraint for the current state were Hide,
                                    // the Hide case would run and PriorityEditBox would be hidden;
                                    // the other control types follow the same pattern.
                                    case CDRConstraintsEnum.Mandatory:
                                        {
                                            ebitem.Required = true;
                                            break;
                                        }
                                    case CDRConstraintsEnum.Hide:
                                        {
                                            ebitem.Visible = false;
                                            break;
                                        }
                                    case CDRConstraintsEnum.Change:
                                        {
                                            ebitem.Enabled = true;
                                            break;
                                        }
                                    case CDRConstraintsEnum.Display:
                                        {
                                            ebitem.Enabled = false;
                                            break;
                                        }
                                }
                            }
                        }
                    }

                    // A new operatives collection and Clear() keep the priority filters and values
                    // from carrying over into the category query.
                    operatives = new DBOperativeCollection();
                    constraintLogic.Clear();

                    operatives.Add(new IDOperativeByCommonID("CDR.TradeLicense",
                        "Constraint.ConstraintControlType", ComparisonOperator.Equal,
                        (int)CDRConstraintControlEnum.LicenseCategory));

                    //now add the tradelicenseprocessstate key...
                    operatives.Add(
                        new IDOperativeByCommonID("CDR.TradeLicense",
                        "Constraint.Milestone.ProcessStateKey", ComparisonOperator.Equal,
                        (license.ProcessState as BusinessLogic.ILicenseProcessStateBase).ProcessStateKey));

                    // This result replaces the priority lookup's result; only the final lookup's
                    // outcome is returned.
                    result = ((IComponent)constraintLogic).Load(operatives);

                    if (result.IsSuccess && !result.IsNoDataFound)
                    {
                        if (constraintLogic.Setting != CDRConstraintsEnum.NoAction)
                        {
                            // The category constraint acts on ebCategory, the same box that
                            // OnTradeChangeAPInfoSave validates against the filter codes.
                            EditBox ebitem = (EditBox)this.FindControl("ebCategory");
                            if (ebitem != null)
                            {
                                switch (constraintLogic.Setting)
                                {
                                    case CDRConstraintsEnum.Mandatory:
                                        {
                                            ebitem.Required = true;
                                            break;
                                        }
                                    case CDRConstraintsEnum.Hide:
                                        {
                                            ebitem.Visible = false;
                                            break;
                                        }
                                    case CDRConstraintsEnum.Change:
                                        {
                                            ebitem.Enabled = true;
                                            break;
                                        }
                                    case CDRConstraintsEnum.Display:
                                        {
                                            ebitem.Enabled = false;
                                            break;
                                        }
                                }
                            }
                        }
                    }


                    // Reset again so that the work-description query carries only its own two
                    // filters.
                    operatives = new DBOperativeCollection();
                    constraintLogic.Clear();

                    operatives.Add(new IDOperativeByCommonID("CDR.TradeLicense",
                        "Constraint.ConstraintControlType", ComparisonOperator.Equal,
                        (int)CDRConstraintControlEnum.WorkDescription));

                    //now add the tradelicenseprocessstate key...
                    operatives.Add(
                        new IDOperativeByCommonID("CDR.TradeLicense",
                        "Constraint.Milestone.ProcessStateKey", ComparisonOperator.Equal,
                        (license.ProcessState as BusinessLogic.ILicenseProcessStateBase).ProcessStateKey));

                    result = ((IComponent)constraintLogic).Load(operatives);

                    if (result.IsSuccess && !result.IsNoDataFound)
                    {
                        if (constraintLogic.Setting != CDRConstraintsEnum.NoAction)
                        {
                            // The work-description constraint acts on an HTMLComments control, not
                            // an EditBox, but the mapping of settings is the same.
                            UIControl.HTMLComments ebitem = (UIControl.HTMLComments)this.FindControl("HTMLDescOfWork");
                            if (ebitem != null)
                            {
                                switch (constraintLogic.Setting)
                                {
                                    case CDRConstraintsEnum.Mandatory:
                                        {
                                            ebitem.Required = true;
                                            break;
                                        }
                                    case CDRConstraintsEnum.Hide:
                                        {
                                            ebitem.Visible = false;
                                            break;
                                        }
                                    case CDRConstraintsEnum.Change:
                                        {
                                            ebitem.Enabled = true;
                                            break;
                                        }
                                    case CDRConstraintsEnum.Display:
                                        {
                                            ebitem.Enabled = false;
                                            break;
                                        }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Saves without the checks in OnTradeChangeAPInfoSave: contact links first, then the
        /// m_LICENSE update. The view closes with the key and number from m_LICENSE only when both
        /// succeed.
        /// </summary>
        public Result OnCloseAndReload()
        {
            Result result = Result.Success;

            result = this.AddOrUpdateApplicantInfo();
            BusinessLogic.ITradeLicense license = this.CompList.GetById<BusinessLogic.ITradeLicense>(m_LICENSE);

            if ((result.IsSuccess) && (license != null))
            {
                result = (license as IComponent).Update();

                if (result.IsSuccess)
                {
                    //Close and tell the parent to reload it's data
                    CloseView(license.TradeLicenseKey, null, true, true,
                        license.TradeLicenseKey,
                        "Successfully changed the License Information for License #",
                        license.LicenseNumber,
                        "", "Welririx.CDR.TradeLicense.TradeLicenseViewerApplet", license.TradeLicenseKey);
                }
            }

            return result;
        }

        /// <summary>
        /// Public entry to the base contact-link save, used by every save path in this class.
        /// </summary>
        public Result AddOrUpdateApplicantInfo()
        {
            return base.AddOrUpdateContactLinkInformation();
        }

        /// <summary>
        /// The Yes button of the responsible-account check is handled entirely by the base handler.
        /// </summary>
        public Result OnRespAccountCheckYesClick()
        {
            return this.RespAccountCheckYesClickHandler();
        }

        /// <summary>
        /// The No button passes the stored contact to the base No handler, and closes the view only
        /// when that handler succeeds. Exceptions become a Warning result with code -1.
        /// </summary>
        public Result OnRespAccountCheckNoClick()
        {
            Result result = Result.Success;

            try
            {
                BusinessLogic.ICommonApplicant licenseContact =
                    (BusinessLogic.ICommonApplicant)this.CompList.GetByID(m_LicenseContact);

                result = this.OnRespAccountCheckNoClick(licenseContact);

                if (result.IsSuccess)
                {
                    result = this.CloseAndCancel();
                }
            }
            catch (Exception e)
            {
                result = new Result(-1, ResultSeverity.Warning, e);
            }

            return result;
        }

        /// <summary>
        /// Reloads the application from storage so that in-memory edits are dropped before the base
        /// close. Both results are combined, so a failed reload still lets the base close run.
        /// </summary>
        protected override Result CloseAndCancel()
        {
            Result result = Result.Success;

            BusinessLogic.ICommonApplication app =
                this.CompList.GetById<BusinessLogic.ICommonApplication>(this.ApplicationComponentId);

            if (app != null)
            {
                result = (app as IComponent).LoadByKey();
            }

            result += base.CloseAndCancel();

            return result;
        }

        /// <summary>
        /// Decides whether saving needs a confirmation page first. The change action is Current for
        /// a contact key above 1 and New otherwise: key 57 gives Current, key 1 gives New.
        /// ValidateApplicants returns a code that picks the page to open. Whenever a page opens, a
        /// RUN_PROMPTED_USER warning is returned, so the save stops until the user answers.
        /// </summary>
        protected override Result CheckBeforeAddOrUpdate()
        {
            Result result = Result.Success;

            BusinessLogic.ICommonApplicant licenseContact =
                this.CompList.GetById<BusinessLogic.ICommonApplicant>(m_LicenseContact);

            BusinessLogic.ICommonApplication app = this.CompList.GetById<BusinessLogic.ICommonApplication>(m_APTRADE);

            // Reset on every call so that a URL from an earlier check is not opened again.
            _ChangeApplicantURL = "";

            this.ApplicantChangeAction = (int)((IComponent)licenseContact).PrimaryKey > 1
                ? CDRApplicantChangeAction.Current : CDRApplicantChangeAction.New;

            if (this.ValidatePageControls())
            {
                result = this.ValidateChildApplets();

                // A child validation failure or warning is turned into the prompt code, which
                // callers treat as "stop here".
                if (!result.IsSuccess || result.Severity == ResultSeverity.Warning)
                {
                    return new Result(Errors.RUN_PROMPTED_USER, ResultSeverity.Warning, "ValidateChildApplet failed");
                }

                if (result.IsSuccess)
                {
                    result = CDRUtils.ValidateApplicants(app,
                        app.CommonApplicationType, licenseContact,
                        this.ApplicantChangeAction);

                    if (result.IsSuccess)
                    {
                        string title = string.Empty;

                        switch (result.Code)
                        {
                            // The regex replaces the last path segment of PagePath:
                            // "/app/TradeLicense" becomes
                            // "/app/CDRCommonApplet/RespAccountHolderCheck.aspx".
                            case APPLICANT_REQUIRE_NEW_ACCOUNT:
                                _ChangeApplicantURL = _ChangeApplicantURL =
                                    Regex.Replace(this.PagePath,
                                    @"([^/]+)$", @"CDRCommonApplet/RespAccountHolderCheck.aspx");
                                title = GetConfirmApplicantChangeWindowTitle(
                                    APPLICANT_REQUIRE_NEW_ACCOUNT);
                                break;
                            case APPLICANT_SINGLE_CHANGE_BILL_ACCT:
                                _ChangeApplicantURL = Regex.Replace(this.PagePath,
                                    @"([^/]+)$", @"CDRCommonApplet/ChangeApplicantCheck.aspx");

                                title = GetConfirmApplicantChangeWindowTitle(
                                    APPLICANT_SINGLE_CHANGE_BILL_ACCT);
                                break;
                            case APPLICANT_PRIMARY_CHANGE_BILL_ACCT:
                                // The primary-check page opens only with the billing license and
                                // when the contact is the account holder; otherwise the save goes
                                // on with a Success result.
                                if (this.HasCDRBillingLicense && licenseContact.IsRespAccountHolder)
                                {
                                    _ChangeApplicantURL = this.PagePath + @"/TradePrimaryCheck.aspx";

                                    title = GetConfirmApplicantChangeWindowTitle(
                                        APPLICANT_PRIMARY_CHANGE_BILL_ACCT);
                                }
                                else
                                    result = Result.Success;
                                break;
                            // The options window is modal, and a success is turned into the prompt
                            // code so that the save waits for the user's choice.
                            case APPLICANT_CHANGE_ACCOUNT_OPTIONS:
                                if (this.HasCDRBillingLicense)
                                {
                                    result = this.ChangeAccount();

                                    if (result.IsSuccess)
                                    {
                                        result = new Result(Errors.RUN_PROMPTED_USER,
                                            ResultSeverity.Warning, "Prompt User");
                                    }
                                }
                                break;
                            // Codes without a case allow the save to continue at once.
                            default:
                                result = Result.Success;
                                break;
                        }

                        if (_ChangeApplicantURL.Length > 0)
                        {
                            // The confirmation page is pushed onto the navigation stack and shown
                            // as a 600 by 236 modal.
                            this.AddCurrentPage(_ChangeApplicantURL);
                            result = this.OpenModalWindow(_ChangeApplicantURL, 600, 236, title);

                            if (result.IsSuccess)
                            {
                                result = new Result(Errors.RUN_PROMPTED_USER,
                                    ResultSeverity.Warning, "ValidateChildApplet failed");
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Opens the 650 by 616 account-change approval page and pushes its name, which
        /// InitialLoad's second branch matches to hide the approval fields when no approval is
        /// needed.
        /// </summary>
        public void OpenChangeBillAccountApproval()
        {
            string title = "Change Associated Account"; ;
            this.LoadLocalString(ref title, "TradePrimaryChkBillAcctChngTitle");

            //With these values only the panel with the password needs to be shown
            this.OpenModalWindow(this.PagePath + @"/TradePrimaryChkBillAcctChng.aspx", 650, 616, title);

            this.AddCurrentPage("TradePrimaryChkBillAcctChng.aspx");
        }

        /// <summary>
        /// Returns true only when every check passes: the page validates, the approval component
        /// exists, a user name is given, the supervisor record loads and is marked as a supervisor,
        /// the password matches, and the user holds the change-billing-account right. A failed
        /// check sets a validation message or shows a message box where one is named.
        /// </summary>
        private bool HasBillingAccountChangeBeenApproved()
        {
            bool status = true;
            Result result = Result.Success;

            BusinessLogic.ISupervisorApproval spr =
                (BusinessLogic.ISupervisorApproval)this.CompList.GetByID(m_SUPOVR);

            if (this.ValidatePageControls())
            {
                if (spr != null)
                {
                    // An empty user name or one made of a single space counts as missing and goes
                    // to the "User name is required" branch.
                    if (spr.Supervisor.UserName.Length > 0 &&
                        spr.Supervisor.UserName.CompareTo(" ") != 0)
                    {
                        // When the supervisor record cannot be loaded or no row is found, the same
                        // "User name is required" message is shown.
                        result = ((IComponent)spr.Supervisor).Load();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            if (spr.Supervisor.Employee.IsSupervisor == false)
                            {
                                string error = "This user name does not belong to a supervisor";
                                this.LoadLocalString(ref error, "BillAcctChangeApprovalInvalidSupervisor");
                                this.SetValidationMessage("ebSupUserName", error);
                                status = false;
                            }
                            else
                            {
                                // A separate access-user component is used so that the password
                                // and the access right are checked against the account behind the
                                // entered user name.
                                IAccessUser accUser = (IAccessUser)ServerApplication.NewComponent(
                                    "Welririx.Core.AccessControl.AccessUser",
                                    null, this.CurrentUser);

                                if (accUser != null)
                                {
                                    //User entered a password
                                    string ebPassword = "";
                                    ebPassword = (string)this.GetControlValue("ebSupPassword");

                                    accUser.UserName = spr.Supervisor.UserName;
                                    ((IComponent)accUser).Load();
                                    bool isPasswordValid = true;
                                    // isPasswordValid starts as true and is set by
                                    // ComparePassword; a failed comparison call sets status to
                                    // false whatever the flag holds.
                                    result += accUser.ComparePassword(ebPassword, ref isPasswordValid);

                                    if (result.IsSuccess)
                                    {
                                        if (isPasswordValid)
                                        {
                                            //Check for access rights
                                            if (!accUser.HaveAccRight("CDR/Trade License/Supervisor Approval/CDR Billing/Change Billing Account"))
                                            {
                                                string error = "This user does not have sufficient privileges to change the associated Billing Account";
                                                this.LoadLocalString(ref error, "BillAcctChangeApprovalNoPermission");
                                                this.OpenMessageBox(error, CmdShowMessageBox.MessageBoxType.Information);
                                                status = false;
                                            }
                                        }
                                        else
                                        {
                                            //Inform user it's an invalid password
                                            string error = "Invalid Password";
                                            this.LoadLocalString(ref error, "BillAcctChangeApprovalInvalidPassword");
                                            this.SetValidationMessage("ebSupPassword", error);
                                            status = false;
                                        }
                                    }
                                    else
                                    {
                                        status = false;
                                    }
                                }
                                else
                                {
                                    status = false;
                                }
                            }
                        }
                        else
                        {
                            string error = "User name is required";
                            this.LoadLocalString(ref error, "BillAcctChangeApprovalUserNameRequired");
                            this.SetValidationMessage("ebSupUserName", error);
                            status = false;
                        }
                    }
                    else
                    {
                        string error = "User name is required";
                        this.LoadLocalString(ref error, "BillAcctChangeApprovalUserNameRequired");
                        this.SetValidationMessage("ebSupUserName", error);
                        status = false;
                    }
                }
                else
                {
                    status = false;
                }
            }
            else
            {
                status = false;
            }

            return status;
        }

        /// <summary>
        /// Runs the approval check only when the transfer needs one. On success the modal closes
        /// and passes the name "OpenFinalBillingAccountChangePrompt"; on failure it stays open with
        /// its validation messages.
        /// </summary>
        public void OnPrimaryCheckAndBillingAccountChangeOk()
        {
            bool OKToChange = false;

            if (this.TransferRequiresApproval())
            {
                OKToChange = this.HasBillingAccountChangeBeenApproved();
            }
            else
            {
                OKToChange = true;
            }

            //Determine if the Billing Account can be changed
            if (OKToChange)
            {
                this.CloseModalView("OpenFinalBillingAccountChangePrompt");
            }
        }

        /// <summary>
        /// Cancelling the approval page uses the reload-and-close path of the CloseAndCancel
        /// override.
        /// </summary>
        public void OnPrimaryCheckAndBillingAccountChangeCancel()
        {
            this.CloseAndCancel();
        }

        /// <summary>
        /// Chooses the confirmation text for the current transfer type and shows a Yes/No box whose
        /// answer goes to OnFinalBillingAccountChangePrompt.
        /// </summary>
        public void OpenFinalBillingAccountChangePrompt()
        {
            string prompt = "";

            switch (this.ChangeAccountTransferType)
            {
                case BillingAccountChangeTransferType.TransferBillingAccountWithFees:
                    prompt = "You are about to change the account associated with this license. In addition, all fee transactions will be moved from the current account to the new account. This action cannot be undone. Are you sure you want to continue?";
                    // The value from LoadLocalString replaces the English literal, so the resource
                    // string is the one shown.
                    prompt = this.LoadLocalString("SingleBillAcctChangeWithTransferConfirmPromptMsg");
                    break;
                case BillingAccountChangeTransferType.TransferBillingAccountWithoutFees:
                    prompt = "You are about to change the account associated with this license. No fee transactions will be moved from the current account to the new account. Are you sure you want to continue?";
                    prompt = this.LoadLocalString("SingleBillAcctChangeConfirmPromptMsg");
                    break;
                case BillingAccountChangeTransferType.TransferBillingAccountWithUnpaidFees:
                    prompt = "You are about to change the account associated with this license. In addition, unpaid fee balances will be moved from the current account to the new account. This action cannot be undone. Are you sure you want to continue?";
                    prompt = this.LoadLocalString("SingleBillAcctChangeMoveUnpdBalConfirmPromptMsg");
                    break;
            }

            this.OpenMessageBox(prompt,
                CmdShowMessageBox.MessageBoxType.Question, new EventDelegate(OnFinalBillingAccountChangePrompt),
                CmdShowMessageBox.MessageBoxButton.YesNo);
        }

        /// <summary>
        /// Commits the change only when the first argument's text is "Ok". Otherwise the
        /// application is reloaded from storage, which drops the pending edits.
        /// </summary>
        public Result OnFinalBillingAccountChangePrompt(params object[] obj)
        {
            Result result = Result.Success;

            BusinessLogic.ITradeLicense app = (BusinessLogic.ITradeLicense)
                this.CompList.GetByID(m_APTRADE);

            BusinessLogic.ITradeLicense license =
                this.CompList.GetById<BusinessLogic.ITradeLicense>(m_LICENSE);

            BusinessLogic.ISupervisorApproval spr =
                (BusinessLogic.ISupervisorApproval)this.CompList.GetByID(m_SUPOVR);

            if (obj.Length > 0 && obj[0].ToString().Equals("Ok"))
            {
                // The same transaction name is used for begin, commit and rollback, so all three
                // calls act on one transaction.
                const string BEGIN_TRANSACTION = "ChangePrimaryApplicantAccount";
                try
                {
                    if (result.IsSuccess && app != null)
                    {
                        result = (app as IComponent).BeginTransaction(BEGIN_TRANSACTION);

                        if (result.IsSuccess)
                        {
                            // Contact links, the license update and the billing transfer run in
                            // that order; each runs only when everything before it succeeded.
                            result = this.AddOrUpdateApplicantInfo();

                            if (result.IsSuccess)
                            {
                                result += (license as IComponent).Update();
                            }

                            if (result.IsSuccess)
                            {
                                // The transfer gets the supervisor approval component and the
                                // transfer type chosen earlier in the workflow.
                                result += app.ProcessBillingAccountTransfer(spr, this.ChangeAccountTransferType);
                            }

                            if (result.IsSuccess)
                            {
                                // Commits only when every step succeeded; any failure rolls back,
                                // so the links, the license and the transfer are kept or undone
                                // together.
                                result += (app as IComponent).CommitTransaction(BEGIN_TRANSACTION);
                            }
                            else
                            {
                                result += (app as IComponent).RollBackTransaction(BEGIN_TRANSACTION);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    this.OpenErrorBox(e);
                    // A step that throws rolls the transaction back, and the view stays open.
                    result = new Result(-1, ResultSeverity.Error, e);
                    result += (app as IComponent).RollBackTransaction(BEGIN_TRANSACTION);
                }
                // The view closes only after a commit; after a rollback it stays open.
                if (result.IsSuccess)
                {
                    //Close and tell the parent to reload it's data
                    CloseView(app.TradeLicenseKey, null, true, true, app.TradeLicenseKey,
                        "Successfully changed the License Information for License #",
                        app.LicenseNumber,
                        "", "Welririx.CDR.TradeLicense.TradeLicenseViewerApplet", app.TradeLicenseKey);
                }
            }
            else
            {
                BusinessLogic.ICommonApplication commonApp =
                    this.CompList.GetById<BusinessLogic.ICommonApplication>(this.ApplicationComponentId);

                if (commonApp != null)
                {
                    result = ((IComponent)commonApp).LoadByKey();
                }
            }

            return result;
        }

        public void OnPopupLicenseType()
        {
            // Opens the license type popup with true and this context path, which are passed to
            // the popup unchanged.
            string oContext = "/License/Start License/Start License";
            this.CallChildApplet("Welririx.CDR.TradeLicense.TradeLicenseTypePopupApplet",
                new EventDelegate(LicenseTypePopupClosed), true, oContext);
        }

        /// <summary>
        /// Reads each selected row: a LicenseTypeKey cell above 1 sets the license type key on
        /// m_APTRADE, and a LicenseType cell fills the source control with the type name. With
        /// several rows selected, the last row's values remain.
        /// </summary>
        public Result LicenseTypePopupClosed(params object[] val)
        {
            if (val != null && val.Length > 0 && val[0] is GridState)
            {
                GridState state = val[0] as GridState;
                if (state != null && state.SelectedRows.Count > 0)
                {
                    foreach (GridState.GridRow gridRow in state.SelectedRows)
                    {
                        foreach (GridState.GridCell gridCell in gridRow.Cells)
                        {
                            if (gridCell.Column.ID != null)
                            {
                                if (gridCell.Column.Bind.CompareTo("LicenseType.LicenseTypeKey") == 0)
                                {
                                    // int.Parse throws a FormatException if the cell does not hold
                                    // an integer.
                                    int key = int.Parse(gridCell.Value.ToString());
                                    //if a valid record was selected update the license type key
                                    if (key > 1)
                                    {
                                        BusinessLogic.ITradeLicense license =
                                   (BusinessLogic.ITradeLicense)this.CompList.GetByID(m_APTRADE);

                                        if (license != null)
                                        {
                                            license.LicenseType.LicenseTypeKey = key;
                                        }

                                    }
                                }
                                else if (gridCell.Column.Bind.CompareTo("LicenseType.LicenseType") == 0)
                                {
                                    //set the license type value in the edit box  

                                    this.SetControlValue(this.VContext.SourceID, gridCell.Value.ToString());
                                }

                            }

                        }
                    }
                }
            }

            return Result.Success;
        }
    }

}
