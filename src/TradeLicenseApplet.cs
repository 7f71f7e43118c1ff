/*
 * Runs the start-license flow for a trade license across several pages and tabs. It builds the
 * working components in CompList: the license, the primary applicant, a working contact and the
 * template setup. It fills tab contents on demand and applies each license type's constraints to
 * the fields. It validates before saving and then shows the after-save page with access-dependent
 * links. Navigation is a stack of page names held in state, and InitialLoad chooses its setup by
 * the page on top of that stack. Tab and save validation share ValidationType and NextTab so that
 * Continue can resume the interrupted action.
 */
using Welririx;
using Welririx.Core;
using Welririx.Core.Attachments;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Core.Menu;
using Welririx.Core.RuleParser;
using Welririx.Core.ReportController;
using Welririx.UI.Web;
using Welririx.UI.Web.DetailPages;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Label = Welririx.UI.Web.Controls.Label;
using Button = Welririx.UI.Web.Controls.Button;
using Welririx.CDR;
using Welririx.Resources;
namespace Welririx.CDR.TradeLicense
{

	/**
	<summary>This class implements the START_TRADE_LICENSE */
	public class TradeLicenseApplet : CDRStartApplicationAppletBase
	{
        /// <summary>
        /// The id of the 'Responsible Account Holder' checkbox.
        /// </summary>
        private const string RespAccountHolderCBCtrlId = "cbRespAccountHolder";

        /// <summary>
        /// The id of the 'Responsible Account Holder' grid label column.
        /// </summary>
        private const string RespAccountHolderGridColumnId = "ColRespAccountHolder";

		#region CONSTANTS
		/// <summary>
		/// CompList IDs under which the working components are stored and fetched. Each method
		/// looks up the license, the template setup, the primary applicant, the temporary applicant
		/// snapshot and the working contact by these exact strings, so a changed value must match
		/// every lookup that uses it.
		/// </summary>
		private const string m_TEMPLATESETUP = "TemplateSetup";
		private const string m_CDRLICENSE = "TradeLicense";
		private const string m_COMPID_PRIMARY = "PrimaryApplicant";
		private const string m_COMPID_TEMPAPPLICANTS = "TempApplicants";
		private const string m_APTRADEAPL = "Applicant";
		private const string m_APTRADEAPL2 = "Applicant";
		private const string m_LicenseContact = "LicenseContact";
        private const string ModelNumberTitle = "Model #";
        private const string OptionTitle = "Option";
        /// <summary>
        /// CommentsTitle is also the control name whose decorated form receives the Required,
        /// Enabled and Visible attributes for the comments field in
        /// ApplyConstraintOnInformationTab.
        /// </summary>
        private const string CommentsTitle = "Comments";
		/// <summary>
		/// State key for the Stack of page names. AddCurrentPage pushes onto it, GetCurrentPage
		/// peeks at it, InitialLoad dispatches on the peeked name, and OnHomeClick replaces it with
		/// null.
		/// </summary>
		private const string m_PAGENAV = "PageNav";
        /// <summary>
        /// State key for the ID of the tab page last selected. The tab-select handlers and
        /// SetInitialTab write it; SetActiveTab and the category check in ValidatePageControls read
        /// it.
        /// </summary>
        private const string m_CurrentTab = "CurrentTabSelect";
		/// <summary>
		/// These two keys let the edit-click and next-from-details handlers add entries to one
		/// shared error list while a consolidated validation is running. The list is an array of
		/// three Hashtables that share an integer index: error kind, message and description.
		/// </summary>
		private const string m_ValidationInProgress = "ValidationInProgress";
		private const string m_ValidationErrorList = "ValidationErrorList";
		private const string m_LicenseTypeChange = "LicenseTypeChange";
		private const string m_FinishTypeChangeTab = "FinishTypeChangeTab";
        private const string ParentCastErrorMsg = "Could not cast to Parent Component";
        private const string DetailCastErrorMsg = "Could not cast to Detail Component";
        private const string AgencyCreateErrorMsg = "Could not create Agency Component";
        private const string DetailCreateErrorMsg = "Could not create Detail Component";
        private const string DetailCollectionCreateErrorMsg = "Could not create Detail Collection";
        /// <summary>
        /// Result codes compared against the result of AddTradeLicense. The first still counts as a
        /// created license, shown with a milestone message. The other two make OnSaveClick show the
        /// number-generation setup message as a configuration error.
        /// </summary>
        private const long InitialStatusErrorCode = 3880996;
        private const long ManualNumberingMissingCode = 2432972;
        private const long GenNumberingMissingCode = 2432971;
		#endregion

		#region PROTECTED PROPERTIES

		/// <summary>
		/// Return if a Detail Tab is clicked
		/// </summary>
		protected bool IsDetailTabClicked
		{
			get
			{
                // An unset state value reads as false, so a newly started applet treats the
                // Details tab as never visited and OnSaveClick runs its start-detail condition
                // check.
                if (GetStateValue("IsDetailTabClicked") == null)
                    return false;
                else return (bool)GetStateValue("IsDetailTabClicked");
			}
			set { SaveStateValue("IsDetailTabClicked", value); }
		}

        /// <summary>
        /// Return the type of the validation.
        /// </summary>
        protected string ValidationType
        {
            // Holds "Tab", "Save" or "TypeChange", or is empty after SetDefaultValues. Continue
            // and ValidatePageControls branch on it, so each handler sets it before validating.
            get { return (string)GetStateValue("ValidateType"); }
            set { SaveStateValue("ValidateType", value); }
        }

        /// <summary>
        /// Return the prefix name of all children within contact tab.
        /// </summary>
        protected string ContactTabDecorator
        {
            // Set once by Rule_swpContacts from the contact container's client ID.
            // ApplyConstraintOnApplicantTab puts it in front of "uccLicenseContact" when it adds
            // or swaps the contact applet, so it is null until the applicants tab has been filled.
            get { return (string)GetStateValue("ContactTabDecorator"); }
            set { SaveStateValue("ContactTabDecorator", value); }
        }

        /// <summary>
        /// Retrieves the unique session key that designates the CDRSource applet that called the
        /// popup applet.
        /// </summary>
        protected string SessionPopupSource
        {
            // Built from the instance ID so that each applet instance keeps its own popup source
            // in the shared session. PopupClosed reads and removes it, and CleanUpStateSettings
            // removes it as well.
            get { return VContext.InstanceId + "_SOURCE"; } 
        }

        /// <summary>
        /// Get the next tab if the current tab should be validated.
        /// </summary>
        protected string NextTab
        {
            // Set by OnValidateTabPage to the tab the user asked for. Continue switches to it
            // after a "Tab" validation has been resolved.
            get { return (string)GetStateValue("NextTab"); }
            set { SaveStateValue("NextTab", value); }
        }

		/// <summary>
		/// Return if the current LicenseApplicant is required
		/// </summary>
		protected bool AdditionalContactsRequired
		{
			get
			{
				// A missing state value counts as false. Only the copying InitView sets this, from
				// a Required ValidateApplicant constraint for the copied license type.
				return 
                    GetStateValue("AdditionalContactsRequired") != null && (bool)GetStateValue("AdditionalContactsRequired");
			}
			set { SaveStateValue("AdditionalContactsRequired", value); }
		}

        
        /// <summary>
        /// Return the license type key of the current application.
        /// </summary>
        protected int APTypeKey
        {
            get 
            {
                // Reads as 1 when unset; the code treats key values of 1 or less as no record in
                // many places. Only the copying InitView assigns it, and it then drives that
                // overload's constraint lookup.
                return GetStateValue("LicenseTypeKey") != null ? (int)GetStateValue("LicenseTypeKey") : 1;
            }
            set { SaveStateValue("LicenseTypeKey", value); }
        }

		/// <summary>
		/// Return if the current LicenseApplicant is display only (not editable)
		/// </summary>
		protected bool AdditionalContactsDisplayOnly
		{
			get
			{
				return 
                    GetStateValue("AdditionalContactsDisplayOnly") != null && (bool)GetStateValue("AdditionalContactsDisplayOnly");
			}
			set { SaveStateValue("AdditionalContactsDisplayOnly", value); }
		}

        /// <summary>
        /// Return the edit box id for license type selection.
        /// </summary>
        protected string APTypeEditBox
        {
            get { return (string)GetStateValue("APTypeEditBox"); }
            set { SaveStateValue("APTypeEditBox", value); }
        }

        /// <summary>
        /// Gets whether validation conditions exist to be validated by validation consolidated validation applet.
        /// </summary>
        protected bool ValidationInProgress
        {
            get
            {
                // A missing value reads as false, so the error-collecting branches in
                // OnTradeLicenseEditClick and OnNextFromTradeWB stay off until a consolidated
                // validation sets this flag.
                if (GetStateValue(m_ValidationInProgress) == null)
                    return false;
                else
                    return (bool)GetStateValue(m_ValidationInProgress);
            }
            set { SaveStateValue(m_ValidationInProgress, value); }
        }


		#endregion

		#region INTIALIZATION

		/**
		<summary>Handles the initial load for this applet.</summary>
		<returns>CDRResult</returns>
		*/
		protected override Result InitialLoad()
		{
			Result res = Result.Success;
			// The page name on top of the navigation stack decides which setup runs. An empty
			// stack yields an empty string, which falls to the default case, so only the base load
			// happens.
			string sPage = GetCurrentPage();

			SetViewTabTitle("Start License");
			
			// Results are accumulated with +=, so a failure from the base load or from any page
			// command stays in the returned result while the later steps still run.
			res += base.InitialLoad();
			switch(sPage)
			{
                #region STARTTRADELICENSE

				case "StartTradeLicense.aspx":
                    // The license was created by SetDefaultValues or filled by the copying
                    // InitView. If either the license or the tab pane is missing, the start page
                    // gets no tab setup and no button changes.
                    ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
                    TabPane tp = (TabPane)FindControl("tpApplInfo");
                    if ((tp != null) && (license != null))
                    {
                        SetInitialTabPage(tp, license);

                        //hide Details tab if no details
                        res += this.Page.AddCommand(new CmdShowTab(this.GetDecoratedName("tpApplInfo"), "Details", HasStartDetails(license)));

                        // Only a chosen license type (key above 1) enables Save here. The
                        // start-instructions button stays disabled unless the type has non-blank
                        // standard operating procedure text.
                        if (license.LicenseType.LicenseTypeKey > 1)
                        {
                            bool bDisabled = true;
                            string sProcedure = license.LicenseType.StandardOperatingProcedure;
                            if (sProcedure != null && sProcedure.Trim() != "")
                                bDisabled = false;
                            //start instructions enabling.
                            res += this.Page.AddCommand(new CmdSetInternalButtonDisabled("btnStartInfo", bDisabled));
                            //save button enabling.
                            res += this.Page.AddCommand(new CmdSetActionButtonAttribute("btnSave", true, "enabled", "true"));
                        }
                    }
                    break;

                #endregion
                #region AFTERSAVE

				case "TradeLicenseAfterSave.aspx":
					res += InitAfterSave();
					break;

                #endregion
                #region TRADESTDOPERATINGPROCEDURES

				case "TradeStdOperatingProcedures.aspx":
					// The procedures popup shows the selected type's procedure text in its inner
					// panel. The page is reached by casting base.Page, so nothing is set when the
					// cast fails.
					ITradeLicense licState = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
					if(licState != null)
					{
						TradeStdOperatingProcedures frmPg = base.Page as TradeStdOperatingProcedures;
						if(frmPg != null)
							frmPg.spbStdOpProc.Inner = licState.LicenseType.StandardOperatingProcedure;
					}
					break;

				#endregion
				default:
					break;
			}
			return res;
		}

		/// <summary>
		/// Finds the first child delegate whose moniker equals sMoniker and returns its PrimaryKey
		/// property. nPrimaryKey stays 0 when no delegate matches or the property is null, and the
		/// returned result is Success on every path.
		/// </summary>
		private Result GetPrimaryKey(string sMoniker, out int nPrimaryKey)
		{
			int nKey = 0;
			Result res = Result.Success;

			if (ChildDelegates.Count > 0)
			{
				foreach (VisualDelegate vd in ChildDelegates)
				{
					if (vd != null)
						if (vd.Moniker.CompareTo(sMoniker) == 0)//moniker 
						{
							object objKey = GetDelegateProperty(vd, "PrimaryKey");
							if (objKey != null)
								nKey = (int)objKey;
							else 
								break;
							break;
						}
				}
			}
			nPrimaryKey = nKey;
			return res;
		}

        /// <summary>
        /// Continues the action that was pending before validation.
        /// </summary>
        /// <returns>CDRResult</returns>
        public Result Continue()
		{
			// Resumes what validation interrupted. "Tab" switches tpApplInfo to NextTab, and
			// "Save" re-runs OnSaveClick through the event dispatcher. Any other value, including
			// "TypeChange" and empty, does nothing.
			Result res = Result.Success;
			//skip tab validation in detail tabs
			switch(ValidationType)
			{
				case "Tab":
                    {
                        res += SetCurrentTab("tpApplInfo", NextTab);
                    }                
					break;
				case "Save":
					{
						res += CallEventProc(VContext, "OnSaveClick", null, null);			        
					}
					break;
				default:
					break;
			}
			return res;
		}
        
        /// <summary>
        /// Call OnClose method in currentcontact applet.
        /// </summary>
        /// <returns>The result of operation.</returns>
        private Result CallContactOnClose()
        {
            // Finds the contact applet bound to the working LicenseContact's contact key and asks
            // it to validate. Only on a clean success is its PrimaryKey copied into the bound
            // property. It returns Success when the component or a matching delegate is missing.
            string moniker = "";
            string bind = "";
            Result res = Result.Success;
            ILicenseContact comp = (ILicenseContact)CompList.GetByID(m_LicenseContact);
            if (comp != null)
            {
                moniker = "Welririx.Resources.ContactControlApplet";
                bind = "LicenseContact.Contact.ContactKey";
                if (ChildDelegates.Count > 0)
                {
                    foreach (VisualDelegate vd in ChildDelegates)
                    {
                        if (vd != null)
                            if (vd.Moniker.CompareTo(moniker) == 0 && vd.Bind.CompareTo(bind) == 0) //moniker
                            {
                                res = CallChildApplet(vd, "OnValidate");
                                // Requiring Success severity as well as IsSuccess stops a result
                                // that passed with warnings from writing the contact key.
                                if (res.IsSuccess && res.Severity == ResultSeverity.Success)
                                {
                                    if (vd.Bind != null && vd.Bind.Length > 0)
                                    {
                                        this.SetComponentProperty(vd.Bind, GetDelegateProperty(vd, "PrimaryKey"));
                                    }
                                }
                                break;
                            }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// InitAfterSave
        /// </summary>
        /// <returns></returns>
		private Result InitAfterSave()
		{
			// Prepares the after-save page. It shows the new license number and decides, from
			// access rights, which links and buttons stay active: view-license rights for the
			// number, footer labels and Check Status, and pay-fee rights for the header labels.
			Result res = Result.Success;
            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
            if (license != null)
            {
                Label lblNumber = null;
                TextTemplate ttTitle = (TextTemplate)this.FindControl("ttTitle");
                TextTemplate ttHeader = (TextTemplate)this.FindControl("Texttemplate3");
                TextTemplate ttFooter = (TextTemplate)this.FindControl("Texttemplate4");
                Button btnCheckStatus = (Button)this.FindControl("btCheckStatus");
                Result resAccessLic;
                Result resStatusLic;
                Result resAccessFee;
                Result resStatusFee;
                // Four access paths are resolved, each from license type and from status code:
                // view rights and pay-fee rights. Each out Result tells whether the path itself
                // was found, separately from whether the user holds the right.
                int nAccessLicenseContact = CurrentUser.GetAccessId("CDR/Trade License/License Types/" + license.LicenseType.LicenseType + "/License/View License/View License", out resAccessLic);
                int nAccessStatusLicContact = CurrentUser.GetAccessId("CDR/Trade License/Status Codes/License/View License/View/Status/" + license.TradeStatus.Code, out resStatusLic);
                int nAccessLicenseFee = CurrentUser.GetAccessId("CDR/Trade License/License Types/" + license.LicenseType.LicenseType + "/License/Start License/Pay Fees", out resAccessFee);
                int nAccessStatusLicFee = CurrentUser.GetAccessId("CDR/Trade License/Status Codes/License/Start License/Pay Fees/Status/" + license.TradeStatus.Code, out resStatusFee);

                //verify access path rights is not successful don't allow user to see link
                bool bLicContact = CurrentUser.HasAccess(nAccessLicenseContact);
                // A path that could not be resolved counts as no access, whatever HasAccess
                // returned for the id it produced.
                if (!resAccessLic.IsSuccess)
                    bLicContact = false;
                bool bStatusLicContact = CurrentUser.HasAccess(nAccessStatusLicContact);
                if (!resStatusLic.IsSuccess)
                    bStatusLicContact = false;
                // The license link is usable only when both the type right and the status right
                // are granted. For example, type granted but status denied leaves bAccess false,
                // which styles the number as plain text and disables Check Status.
                bool bAccess = false;
                if (bLicContact)
                {
                    if (bStatusLicContact)
                        bAccess = true;
                }

                if (ttTitle != null)
                {
                    // The license number is taken to be the title template's second label,
                    // Labels[1].
                    lblNumber = ttTitle.Labels[1];
                }
                if (lblNumber != null)
                {
                    lblNumber.Text = license.LicenseNumber;
                    lblNumber.ZoomAccessId = setZoomAccessID(nAccessLicenseContact, nAccessStatusLicContact);
                    // A missing access path removes the info viewer and the link style and warns
                    // the user. A path that exists but is not granted only removes the link style
                    // and leaves the info viewer in place.
                    if (!resAccessLic.IsSuccess || !resStatusLic.IsSuccess)
                    {
                        base.OpenMessageBox("Unable to find access path on View License.");
                        lblNumber.InfoViewer = null;
                        lblNumber.CssClass = "LabelEmphasized"; // remove hyperlink, stay same as AP and CRM
                    }
                    else if (!bAccess)
                    {
                        lblNumber.CssClass = "LabelEmphasized"; // remove hyperlink, stay same as other AP and CRM
                    }
                }
                else
                {
                    base.OpenMessageBox("Unable to find label control.");
                }
                //need to check all labels in footer
                if (ttFooter != null)
                {
                    // Footer labels get the same zoom access as the number. Their viewer is
                    // removed only when a view path is missing, and no message is shown here.
                    foreach (Label label in ttFooter.Labels)
                    {
                        label.ZoomAccessId = setZoomAccessID(nAccessLicenseContact, nAccessStatusLicContact);
                        if (!resAccessLic.IsSuccess || !resStatusLic.IsSuccess)
                        {
                            label.InfoViewer = null;
                        }
                    }
                }
                //disabled the button if no access right.
                if (btnCheckStatus != null && !bAccess)
                {
                    btnCheckStatus.Enabled = false;
                }

                if (ttHeader != null)
                {
                    foreach (Label lblSFH in ttHeader.Labels)
                    {
                        // Header labels link to fee payment and use the pay-fee access ids. When a
                        // fee path is missing, a message box opens once for each header label.
                        lblSFH.ZoomAccessId = setZoomAccessID(nAccessLicenseFee, nAccessStatusLicFee);
                        if (!resAccessFee.IsSuccess || !resStatusFee.IsSuccess)
                        {
                            base.OpenMessageBox("Unable to find access path on Pay Fees.");
                            lblSFH.InfoViewer = null;
                        }
                    }
                }
                else
                {
                    base.OpenMessageBox("Unable to find label control.");
                }
            }
            else
            {
                base.OpenMessageBox("Unable to load TradeLicense component.");
            }
			return res;
		}

        /// <summary>
        /// Returns the access id to be used for zooming, based on the rights on both access ids.
        /// </summary>
        /// <param name="accessID1">The first access id.</param>
        /// <param name="accessID2">The second access id.</param>
        /// <returns>The access id to zoom with.</returns>
        private int setZoomAccessID(int accessID1, int accessID2)
        {
            int nZoomAccessId;
            bool bAccess1 = CurrentUser.HasAccess(accessID1);
            // An id of 0 counts as no access whatever HasAccess returns. When both ids are
            // granted, or neither is, the first id is returned.
            if (accessID1 == 0)
                bAccess1 = false;
            bool bAccess2 = CurrentUser.HasAccess(accessID2);
            if (accessID2 == 0)
                bAccess2 = false;
            if (bAccess1 && bAccess2 || !bAccess1 && !bAccess2)
                nZoomAccessId = accessID1;
            else if (bAccess1)
                nZoomAccessId = accessID2;
            else
                nZoomAccessId = accessID1;
            return nZoomAccessId;
        }

		/// <summary>
		/// Fills the tabs that are not the template's start tab through their Rule_ handlers,
		/// applies their constraints, and then makes the start tab current. Without a TemplateSetup
		/// component nothing is filled, and the sites page ID is looked for as the start tab.
		/// </summary>
		private Result SetInitialTabPage(TabPane tp, ITradeLicense oLicense)
		{
			Result	result		= Result.Success;
			TabPage tabpageCurr = null;
			string sStartTab = "tpgApplSites";
			ITemplateSetup oTS = (ITemplateSetup)CompList.GetByID(m_TEMPLATESETUP);
			if(oTS != null)
			{
				// Single-element argument arrays handed to the Rule_ handlers as their keys,
				// naming the tab page being filled.
				object[] o = new object[] { "tpgApplJobDescription"};
				object[] c = new object[] { "tpgApplApplicants"};
				switch(oTS.StartTab)
				{
					// A Sites start tab opens the applicants page and fills the information tab in
					// advance. The JobDescription case does the reverse and fills the applicants
					// tab.
					case CDRStartTab.Sites:
						sStartTab = "tpgApplApplicants";
						result += CallEventProc(VContext,"Rule_swpLicenseInformation", null, o);
                        ApplyConstraintOnInformationTab();
						break;

                    case CDRStartTab.JobDescription:
                        sStartTab = "tpgApplJobDescription";
						result += CallEventProc(VContext,"Rule_swpContacts", null, c);
                        ApplyConstraintOnApplicantTab();
                        break;

                    // A Details start tab opens Details only when the type has start details, and
                    // applicants otherwise. Both other tabs are filled in advance: contacts first,
                    // then information.
                    case CDRStartTab.Details:
                        if (HasStartDetails(oLicense))
                            sStartTab = "tpgApplDetails";
                        else
                            sStartTab = "tpgApplApplicants";
						result += CallEventProc(VContext,"Rule_swpContacts", null, c);
                        ApplyConstraintOnApplicantTab();
						result += CallEventProc(VContext,"Rule_swpLicenseInformation", null, o);	//details should be processed before calling this							
                        ApplyConstraintOnInformationTab();
                        break;
                    default:
						sStartTab = "tpgApplApplicants";
						result += CallEventProc(VContext,"Rule_swpLicenseInformation", null, o);
                        ApplyConstraintOnInformationTab();
                        break;
				}
			}
			// When no page carries the computed ID, the tab pane keeps its current page.
			foreach (TabPage tabpage in tp.Pages) 
			{
				if (tabpage.ID == sStartTab)
				{
					tabpageCurr = tabpage;
					break;
				}
			}
			if(tabpageCurr != null)
			{
				tp.Current = tabpageCurr;
			}
			return result;
		}

		#endregion

		/// <summary>
		/// InitView
		/// </summary>
		/// <returns>The result of operation.</returns>
		public override Result InitView()
		{
			// Starts a blank application. It marks that the agency data should load, resets the
			// per-tab loaded flags, shows the start page and pushes its name so GetCurrentPage
			// returns it.
			Result res = Result.Success;
			SaveStateValue("LoadAgency", true);
			TabPageState tabPageState = new TabPageState();
			SaveStateValue("TabPageState", tabPageState);

			res = base.SetViewPage(this.PagePath + "/StartTradeLicense.aspx");
			AddCurrentPage("StartTradeLicense.aspx");
			return res;
		}

		#region LEGENT

		/// <summary>
		/// Starts a new application prefilled from copyApp. It reads the applicant constraint for
		/// the copied type, copies the license into the working component, renumbers contacts,
		/// re-registers the primary applicant, copies attachment references and replaces the
		/// details with copiedDetails.
		/// </summary>
		public Result InitView(ITradeLicense copyApp, ILicenseDetailCollection copiedDetails)
		{
			Result res = Result.Success;
			SaveStateValue("LoadAgency", false);
			TabPageState tabPageState = new TabPageState();
			SaveStateValue("TabPageState", tabPageState); 
			APTypeKey = copyApp.LicenseType.LicenseTypeKey;

            // To set the initial constraint on the applicant.
            IConstraint cons = (IConstraint)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.Constraint", null, CurrentUser);
            if (cons != null)
            {
                DBOperativeCollection col = new DBOperativeCollection();
                col.Add(new IDOperativeByCommonID("CDR.TradeLicense", "Constraint.ConstraintControlType", DBOp.Equals, CDRConstraintControlEnum.ValidateApplicant));
                col.Add(new IDOperativeByCommonID("CDR.TradeLicense", "Constraint.LicenseTypeKey.LicenseTypeKey", DBOp.Equals, APTypeKey));
				res = cons.Load(col);
				if (res.IsSuccess && !res.IsNoDataFound)
				{
					switch (cons.Setting)
					{
						case CDRConstraintsEnum.Required:
							AdditionalContactsRequired = true;
							break;
						case CDRConstraintsEnum.Disabled:
							AdditionalContactsDisplayOnly = true;
							break;
					}
				}
            }

			ITradeLicense dup = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
			if (dup != null)
			{
				dup.CopyFrom(copyApp);
				// Clearing the number and setting the key to 1 makes the copy look unsaved, so the
				// checks that need a key above 1 (status, viewer, fees) stay inactive until it is
				// saved.
				dup.LicenseNumber = "";
				dup.TradeLicenseKey = 1;
				
				// Copied contacts get ApplicantKey 1, 2, 3, and so on, in source order. A contact
				// whose component cannot be created is skipped and does not use up a key.
				int key = 1;

				foreach(ILicenseContact contact in copyApp.LicenseContacts)
				{
					ILicenseContact newContact = (ILicenseContact)NewComponent("Welririx.CDR.TradeLicense.LicenseContact");
					if(newContact != null)
					{
						newContact.CopyFrom(contact);
						newContact.ApplicantKey = key;
						dup.LicenseContacts.Add(newContact);
						key += 1;
					}
				}

				// The primary applicant is read from the copied contacts and replaces the default
				// primary that SetDefaultValues placed in CompList.
				ICommonApplicant oCopyPrimary = null;
				res += dup.GetPrimaryApplicant(ref oCopyPrimary);
				if (oCopyPrimary != null)
				{
					CompList.RemoveByID(m_COMPID_PRIMARY);
					CompList.Add(oCopyPrimary, m_COMPID_PRIMARY);
				}

				// Only the attachment ID and key are carried over, so the new application refers
				// to the same stored attachments instead of duplicating their content.
				foreach(IApplicationAttachment attachment in copyApp.Application.ApplicationAttachments)
				{
					IApplicationAttachment newAttachment = (IApplicationAttachment)NewComponent("Welririx.CDR.ApplicationAttachment");
					if(newAttachment != null)
					{
						newAttachment.Attachment.AttachmentID = attachment.Attachment.AttachmentID;
						newAttachment.Attachment.AttachmentKey = attachment.Attachment.AttachmentKey;
						dup.Application.ApplicationAttachments.Add(newAttachment);	
					}
				}
				// Details brought over by CopyFrom are discarded. Only copiedDetails, prepared by
				// the caller, end up on the copy, and a null collection leaves the copy with no
				// details.
				dup.Details.Clear();
				
				if(copiedDetails != null)
				{
                    // copy additional information records
                    foreach (ILicenseDetail copiedDetail in copiedDetails)
                        dup.Details.Add(copiedDetail);
				}
			}
			ITemplateSetup template = (ITemplateSetup)ServerApplication.NewComponent("Welririx.CDR.TemplateSetup", null, CurrentUser);

			res = base.SetViewPage(this.PagePath + "/StartTradeLicense.aspx");
			AddCurrentPage("StartTradeLicense.aspx");

            this.SaveStateValue("CurrentLicType", dup.LicenseType.LicenseType);
			return res;
		}

		#endregion

        /// <summary>
        /// Set default values.
        /// </summary>
        /// <returns></returns>
		protected override Result SetDefaultValues()
		{
			// Resets the applet to a blank application. It clears state flags and CompList, then
			// recreates the license with key 1, a primary contact flagged as licensee and site
			// contact, a working LicenseContact, and the trade-license template setup.
			Result res = Result.Success;
            res += base.SetDefaultValues();
            ValidationType = "";
			this.MainComponent = m_CDRLICENSE;
			this.ApplicantsGrid = "gTradeApplicantGrid";
			this.PrimaryApplicantId = m_COMPID_PRIMARY;

			TabPageState tabPageState = new TabPageState();
			SaveStateValue("TabPageState", tabPageState);
            this.SaveStateValue("LastAPType", string.Empty);
			this.SaveStateValue("CurrentLicType", "");
			Stack stNavStack = new Stack();
			if (stNavStack != null)
				SaveStateValue(m_PAGENAV, stNavStack);

			// CompList is cleared before the lookup, so the license is rebuilt rather than reused
			// from an earlier run.
			CompList.Clear();

            if(CompList.GetByID(m_CDRLICENSE) == null)
			{
                ITradeLicense license = (ITradeLicense)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.TradeLicense", null, CurrentUser);
				if(license != null)
				{
					license.ProcessCollectionsRecursively = true;
					license.Application.ProcessCollectionsRecursively = true;
				    license.AutoLoad = false;
                    license.LicenseContacts.AutoPage = false;
					license.TradeLicenseKey = 1;
                    CompList.Add(license, m_CDRLICENSE);
				}
			}

			// The primary contact is created with the same type and licensee flag that
			// ClearPrimaryApplicant restores after clearing.
			ILicenseContact primaryContact = NewComponent<ILicenseContact>();
			if(primaryContact != null)
			{
				primaryContact.IsLicensee = true;
				primaryContact.ContactType = OtherContactType.SiteContact;
				CompList.Add(primaryContact, m_COMPID_PRIMARY);
			}

			ILicenseContact contact = (ILicenseContact)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.LicenseContact", null, CurrentUser);
			if(contact != null)
			{
				CompList.Add(contact, m_LicenseContact);
			}

			ITemplateSetup template = (ITemplateSetup)ServerApplication.NewComponent("Welririx.CDR.TemplateSetup", null, CurrentUser);
			if(template != null)
			{
                // The template setup for the trade-license family supplies StartTab, which
                // SetInitialTabPage and SetInitialTab read back from CompList.
                template.PrimaryKey = CDRProductFamily.TradeLicense;
				template.LoadByKey();
				CompList.Add(template, m_TEMPLATESETUP);
			}
			return res;
		}

        /// <summary>
        /// RetrieveStateSettings
        /// </summary>
        /// <returns></returns>
		protected override Result RetrieveStateSettings()
		{
			Result res = Result.Success;
			res = base.RetrieveStateSettings();
			return res;
		}

        /// <summary>
        /// SaveStateSettings
        /// </summary>
        /// <param name="final"></param>
		protected override void SaveStateSettings(bool final)
		{
			base.SaveStateSettings(final);
		}

        /// <summary>
        /// CleanUpStateSettings
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            // Clears the state keys this applet writes, plus the popup-source session entry, so
            // that a later start does not inherit tab flags, validation mode, navigation or type
            // history. A new state key needs a matching entry here.
            base.CleanUpStateSettings();
            ClearStateValue("IsDetailTabClicked");
            ClearStateValue("ContactTabDecorator");
            ClearStateValue("NextTab");
            ClearStateValue("ValidateType");
            ClearStateValue("TabPageState");
            ClearStateValue("LastAPType");
            this.VContext.Session.Remove(SessionPopupSource);
            ClearStateValue(m_PAGENAV);
			ClearStateValue("CurrentSwap");
			ClearStateValue("CurrentAction");
			ClearStateValue("DetailCollection");
			ClearStateValue("CurrentLicType");
			ClearStateValue("LoadAgency");
			ClearStateValue("LicenseTypeKey");
            ClearStateValue("AdditionalContactsRequired");
			ClearStateValue("AdditionalContactsDisplayOnly");
			ClearStateValue(m_CurrentTab);
			ClearStateValue(m_ValidationInProgress);
			ClearStateValue(m_ValidationErrorList);
			
			ClearStateValue(m_LicenseTypeChange);
			ClearStateValue(m_FinishTypeChangeTab);
            ClearStateValue("APTypeEditBox");
		}

		#region INVOKABLE
		/// <summary>
		/// Push the current page url useing stack.
		/// </summary>
		/// <param name="sCurrentPageUrl"></param>
		private void AddCurrentPage(string sCurrentPageUrl)
		{
            // Does nothing when the stack is missing, for example after OnHomeClick has replaced
            // it with null.
            Stack stNavStack = (Stack)GetStateValue(m_PAGENAV);
			if (stNavStack != null)
				stNavStack.Push(sCurrentPageUrl);
		}

		private string GetPreviousPage()
		{
			// Discards the current page and returns the new top, which stays on the stack. An
			// empty or missing stack gives an empty string.
			string sPreviousPage = "";
            Stack stNavStack = (Stack)GetStateValue(m_PAGENAV);
			if (stNavStack != null && stNavStack.Count > 0)
			{
				stNavStack.Pop();
				sPreviousPage = (string)stNavStack.Peek();
			}
			return sPreviousPage;
		}

		private string GetCurrentPage()
		{
			// Returns the top page name without removing it, or an empty string when the stack is
			// missing or empty.
			string sCurrentPage = "";
            Stack stNavStack = (Stack)GetStateValue(m_PAGENAV);
			if (stNavStack != null && stNavStack.Count > 0)
			{
				sCurrentPage = (string)stNavStack.Peek();
			}
			
			return sCurrentPage;
		}

		/// <summary>
		/// Deep-copies the license details into a new collection saved in state under
		/// DetailCollection. Each detail is copied first. Then, for details whose type names an
		/// extension class, each enhanced child component is recreated by moniker and attached to
		/// the copy at the same position. A creation or cast failure yields a Fatal result.
		/// </summary>
		private Result CopyDetails(ILicenseDetailCollection details)
		{
			Result res = Result.Success;
			AgencyPageExtensionColl extensions = null;
			ArrayList classNames = new ArrayList();

			ILicenseDetailCollection copiedDetails = (ILicenseDetailCollection)this.NewComponent("Welririx.CDR.TradeLicense.LicenseDetailCollection");
			if(copiedDetails != null)
			{
				if(res.IsSuccess)
				{
					foreach(ILicenseDetail detail in details)
					{
						ILicenseDetail copiedDetail = (ILicenseDetail)this.NewComponent("Welririx.CDR.TradeLicense.LicenseDetail");
						if(copiedDetail != null)
						{
							res = copiedDetail.CopyFrom(detail);
							if (!res.IsSuccess)
								break;
							res = copiedDetails.Add(copiedDetail);
							if (!res.IsSuccess)
								break;
							// Only details whose type names a class contribute to the
							// page-extension lookup, matching the later loop that skips details
							// without one.
							if (detail.LicenseDetailType.ClassName.Length > 0)
								classNames.Add(detail.LicenseDetailType.ClassName);
						}
						else
						{
							res = new Result(
								(int)DetailErrors.DetailCreateError, 
								ResultSeverity.Fatal,
								DetailCreateErrorMsg);
						}
					}
				}
			}	
			else
			{
				res = new Result(
					(int)DetailErrors.DetailCollectionCreateError, 
					ResultSeverity.Fatal,
					DetailCollectionCreateErrorMsg);
			}

			if (res.IsSuccess)
			{
				res = ServerApplication.GetPageExtensionCollection(
					classNames, 
					out extensions);
				if (extensions != null && res.IsSuccess)
				{
					// idx follows the position in details, so the copy at the same index receives
					// the children. This relies on copiedDetails keeping the same order as
					// details.
					int idx = 0;
					foreach (ILicenseDetail licdetail in details )
					{
						if (licdetail.LicenseDetailType.ClassName.Length > 0)
						{
							Welririx.Core.Business.Component parentDetail = details[idx] as Welririx.Core.Business.Component;
							if (parentDetail != null)
							{
								foreach (DictionaryEntry entry in parentDetail.Children)
								{
									if (entry.Value is IEnhancedComponent)
									{
										IEnhancedComponent enhancedComponent = (IEnhancedComponent)entry.Value;

										IEnhancedComponent newComponent = base.NewComponent(enhancedComponent.MonikerName) as IEnhancedComponent;
										if (newComponent != null)
										{
											// Parent and child property names are set before
											// CopyFrom so the new component keeps the same link to
											// its owning detail.
											newComponent.ParentProperty = enhancedComponent.ParentProperty;
											newComponent.ChildProperty = enhancedComponent.ChildProperty;
											res = newComponent.CopyFrom(enhancedComponent);
											if (res.IsSuccess)
											{
												Welririx.Core.Business.Component parentCopyDetail = copiedDetails[idx] as Welririx.Core.Business.Component;

												if (parentCopyDetail != null)
												{
													parentCopyDetail.Children.Add(newComponent);
												}
												else 
												{
													res = new Result(
														(int)DetailErrors.DetailCastError,
														ResultSeverity.Fatal,
														DetailCastErrorMsg);
												}
											}
										}
										else 
										{
											res = new Result(
												(int)DetailErrors.AgencyCreateError,
												ResultSeverity.Fatal,
												AgencyCreateErrorMsg);
										}
									}
								}
							}
							else
							{
								res = new Result(
									(int)DetailErrors.ParentCastError,
									ResultSeverity.Fatal,
									ParentCastErrorMsg);
							}
						}
						++idx;	
					}
				}
			}
			// The copy is stored only when every step succeeded, so a failed copy leaves an
			// earlier DetailCollection in place.
			if (res.IsSuccess)
				SaveStateValue("DetailCollection", copiedDetails);
			return res;
		}
		
		/// <summary>
		/// Saves the working license directly. It copies its details into state, warns if the type
		/// has no "Active" status link, calls AddTradeLicense, and then shows the after-save page.
		/// </summary>
		public Result AddAnLicense()
		{
			Result res = Result.Success;
			ITradeLicense app = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
			if (app != null)
			{
				res = this.CopyDetails(app.Details);
                IStatusCodeLinkCollection statusCol = (IStatusCodeLinkCollection)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.StatusCodeLinkCollection", null, CurrentUser);
                if (statusCol != null)
                {
                    DBOperativeCollection operCol = new DBOperativeCollection();
                    operCol.Add(new IDOperativeByCommonID("CDR.TradeLicense", "StatusCodeLink.TradeStatusCode", DBOp.Equals, "Active"));
                    operCol.Add(new IDOperativeByCommonID("CDR.TradeLicense", "StatusCodeLink.LicenseTypeKey", DBOp.Equals, app.LicenseType.LicenseTypeKey));
                    res = statusCol.Load(operCol);
                    // A missing Active status only produces a warning and the save still runs. The
                    // save runs only when the status link collection could be created.
                    if (res.IsSuccess && res.IsNoDataFound)
                    {
                        OpenMessageBox("Default status \"Active\" is not available in " + app.LicenseType.LicenseType + " type.");
                    }
				    res = app.AddTradeLicense(); // save
				    // An initial-status failure still counts as created. The after-save page is
				    // shown and the failure description is appended to the milestone message.
				    if (res.IsSuccess || (!res.IsSuccess && res.Code == InitialStatusErrorCode))
				    {
					    string page = "/TradeLicenseAfterSave.aspx";
					    SetViewPage(PagePath + page, false);
					    AddCurrentPage("TradeLicenseAfterSave.aspx");
					    if (!res.IsSuccess && res.Code == InitialStatusErrorCode)
					    {
						    OpenMessageBox("License Create - Initial Milestone Failed: " + res.Description);
					    }
				    }
                }       
			}
			return res;
		}

		#endregion

		#region ONCLICK
		private void ClearAllComponents()
		{
			ITradeLicense app = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
			if (app != null)
				app.Clear();
			ClearPrimaryApplicant();//apcontact
		}

        /// <summary>
        /// Clears the primary applicant and, on success, restores the site-contact type and
        /// licensee flag that SetDefaultValues gives a new primary contact. It returns Success when
        /// no primary is registered.
        /// </summary>
        public Result ClearPrimaryApplicant()
		{
			Result res = Result.Success;
            ILicenseContact licContactLic = CompList.GetById<ILicenseContact>(m_COMPID_PRIMARY);
            if (licContactLic != null)
			{
                res = licContactLic.Clear();
                if (res.IsSuccess)
                {
                    licContactLic.ContactType = OtherContactType.SiteContact;
                    licContactLic.IsLicensee = true;
                }
			}
			return res;
		}

        /// <summary>
        /// Validate page controls on the original page.
        /// </summary>
        /// <returns>Result of operation.</returns>
        protected bool ValidatePageControls()
        {
            // Combines the base control validation with license-type checks. The type must load,
            // must not be expired as of today, and the user must hold Start License rights for it.
            // A non-blank category must then be valid for the type, except during tab switches and
            // type changes. Save is enabled or disabled as a side effect.
            bool res = base.ValidatePageControls();
            Result result = Result.Success;
            bool bOK = true;
            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
            if (license != null)
            {
                ILicenseType licType = (ILicenseType)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.LicenseType", null, CurrentUser);
                if (licType != null)
                {
                    licType.LicenseType = license.LicenseType.LicenseType;
                    // A failed load of the type raises an exception carrying the result
                    // description instead of returning false. OnClearClick and
                    // LicenseTypePopupClosed catch it and show or wrap it.
                    result += licType.LoadByID();
                    if (result.IsSuccess)
                    {
                        if (!result.IsNoDataFound)
                        {
                            DateTime dtExpire = licType.ExpireDate;
                            DateTime dtNow = DateTime.Now;
                            // An empty expire date means the type never expires. Otherwise the
                            // expiry day itself already counts as expired, because the check uses
                            // greater-or-equal on dates.
                            if (!Component.IsEmptyValue(dtExpire.Date) && dtNow.Date >= dtExpire.Date)
                            {
                                string strError = "Expired License Type";
                                SetValidationMessage(GetDecoratedName("APTypeEditBox"), strError);
                                bOK = false;
                            }
                            else
                            {
                                // With rights, the license's own type is reloaded by ID so later
                                // steps see its detail types and settings. Without them, the
                                // localized NoAccessLicType message goes to the type edit box.
                                if (CurrentUser.HasAccess(new string[] { "CDR", "Trade License", "License Types", license.LicenseType.LicenseType, "License", "Start License", "Start License" }))
                                    result += license.LicenseType.LoadByID();
                                else
                                {
                                    string strError = "";
                                    result += LoadLocalString(ref strError, "NoAccessLicType");
                                    if(result.IsSuccess)
                                        result += SetValidationMessage(GetDecoratedName("APTypeEditBox"), strError);
                                    bOK = false;
                                }
                            }
                        }
                        // Save is enabled only for a loaded type with a key above 1 and no error
                        // so far. Any failed check in this method disables it.
                        if (licType.IsLoaded && licType.LicenseTypeKey > 1 && bOK != false)
                        {
                            result += this.Page.AddCommand(new CmdSetActionButtonAttribute("btnSave", true, "enabled", "true"));
                        }
                        else
                        {
                            result += this.Page.AddCommand(new CmdSetActionButtonAttribute("btnSave", true, "enabled", "false"));
                        }
                    }
                    else
                        throw new Exception(result.Description);
                }
                // Because && binds tighter than ||, the category check runs for Save and empty
                // validation, and for tab validation only when the current tab is the information
                // tab. It never runs during a type change.
                if (ValidationType != "Tab" && ValidationType != "TypeChange" || (((string)GetStateValue(m_CurrentTab)) == "tpgApplJobDescription" && ValidationType != "TypeChange"))
                {
                    if (license.LicenseCategory.Code.Trim() != "")
                    {
                        if (!CDRUtils.ValidateFilterCode(CDRProductFamily.TradeLicense, CDRFilterCodeGroupType.LicenseCategory, license.LicenseType.LicenseType, license.LicenseCategory.Code, CurrentUser))
                        {
                            string strError = "Invalid License Category";
                            SetValidationMessage(GetDecoratedName("ebLicenseCategory"), strError);
                            bOK = false;
                        }
                    }
                }
            }
            
            // The base result can only veto. If base validation passed, bOK decides; otherwise the
            // method returns false even when the license checks passed.
            if(res)
                return bOK;
            return false;
        }

        /// <summary>
        /// OnClearClick
        /// </summary>
        /// <returns></returns>
		public Result OnClearClick()
		{
			// Resets the screen to a blank application. It clears the license, agency children,
			// licensee key, stored detail copy, contacts and tab flags, hides Details, reloads the
			// contact applet with key 0, refreshes the grid and reruns the type-change logic. Save
			// ends disabled.
			Result result = Result.Success;
			try
			{
				IsDetailTabClicked = false;
				ITradeLicense oTradeLicense = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
				ILicenseDetailCollection oDetails = (ILicenseDetailCollection)GetStateValue("DetailCollection");

				result = oTradeLicense.Clear();
                this.SetControlValue(this.GetDecoratedName("APTypeEditBox"), "");
				oTradeLicense.TradeLicenseKey = 1;
				result += oTradeLicense.ClearAgencyChildren(); //com fields
				oTradeLicense.Licensee.ContactKey = 1; //key(licensee)
				if (oDetails != null)
					result += oDetails.Clear();
				result += oTradeLicense.LicenseContacts.Clear(); //contact in summary page
				TabPageState tabPageState = (TabPageState)GetStateValue("TabPageState");
				tabPageState.ResetTabPages();
				result += this.Page.AddCommand(new CmdShowTab(this.GetDecoratedName("tpApplInfo"), "Details", false));
				result += SetActiveTab(oTradeLicense); //details
                VisualDelegate vdContact = FindChild("Welririx.Resources.ContactControlApplet");
                if (vdContact != null)
                    result += CallChildApplet(vdContact, "LoadContact", 0);
				GridState contactGrid = (GridState)GetControlValContaining("gTradeApplicantGrid");
				if(contactGrid != null)
					contactGrid.Refresh(true);
				// LicenseTypeChange compares the type with LastAPType, so the cleared type
				// triggers a rebuild only when a different type had been applied before.
				LicenseTypeChange(oTradeLicense);
                result += this.Page.AddCommand(new CmdSetActionButtonAttribute("btnSave", true, "enabled", "false"));
			}
			catch(Exception e)
			{
				OpenErrorBox(e);
				// Errors are shown in a box and the handler reports success, so the caller does
				// not act on the failure a second time.
				result = Result.Success;
			}
			return result;
		}

		public void OnAPStatusClose()
		{
			//swapping needs to happen in Clickevent handler
			OnHomeClick();
		}

		public void OnHomeClick()
		{
            if (CompList != null)
                CompList.Clear();
			// Dropping the navigation stack makes AddCurrentPage do nothing and GetCurrentPage
			// return an empty string until a new stack is saved.
			this.SaveStateValue(m_PAGENAV, null);
			ReturnToHomePage();
		}

		/// <summary>
		/// Runs the save in a fixed order and stops at the first blocking step. The steps are page
		/// controls, start-detail conditions (only if Details was never opened), agency
		/// CustomValidate, child applets, primary applicant, then tab constraints. After that it
		/// adds start details if they are still unloaded and saves.
		/// </summary>
		public Result OnSaveClick()
		{
			Result res = Result.Success;
            bool isContinue = true;
            // Setting "Save" before validating lets Continue replay this handler once validation
            // prompts have been answered.
            ValidationType = "Save";
            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
            
            // A failed page validation returns the still-successful result; the field messages
            // already set tell the user what to fix.
            if (!ValidatePageControls())
                return res;

            if (!IsDetailTabClicked)
            {
                #region validate license details
                bool hasError = false;
                // check if start license details exist and effective
                foreach (ILicenseDetailType type in license.LicenseType.LicenseDetailTypes)
                {
                    // A detail type counts for start when it is shown at start and its add-on
                    // state is the initial one or blank, the same rule HasStartDetails uses.
                    if (type.IsShownInStartLicense && (type.AddOnProcessState.IsInitialProcessState || type.AddOnProcessState.Code.Trim() == "")) // is Added at start click
                    {
                        // process condition formula and pass condition check
                        if (type.IsEffective && type.AddOnConditionFormula.HandlerKey > 1)
                        {
                            bool ruleMet = false;
                            object retVal = null;
                            // The condition handler receives the license and must return a bool. A
                            // failure, null or non-bool counts as not met. One met condition is
                            // enough to stop the save and ask for a review of details, because the
                            // Details tab was never opened.
                            res = ServerApplication.InvokeSpecificEvent(type.AddOnConditionFormula.HandlerKey, this.CurrentUser.UserInfo,
                                ref retVal, new object[] { license });
                            if (res.IsSuccess && retVal != null && retVal.GetType() == typeof(bool))
                                ruleMet = (bool)retVal;
                            if (ruleMet)
                            {
                                hasError = true;
                                break;
                            }
                        }
                    }
                }
                if (hasError)
                {
                    res = OpenMessageBox("Review details before saving");
                    return res;
                }
                #endregion
                
            }
            
            #region subroutine validation
            {
                // subroutine validation
                object oResult = null;
                // moved to before the license creation, TradeLicense.Add() routine calls Validate where the CustomValidate was supposed to live.
                res = ServerApplication.InvokeAllAgencyEvents("Welririx.CDR.TradeLicense.TradeLicense", "CustomValidate", base.CurrentUser,
                    ref oResult, new object[] { license });
                // Every agency CustomValidate handler runs against the license. Any failure, or a
                // success with a non-success severity, is returned before the later checks.
                if (!res.IsSuccess || res.Severity != ResultSeverity.Success)
                    return res;
            }
            #endregion

            #region Constraint Validation
            res = base.ValidateChildApplets(); // validate fields controlled by applets
            if (!res.IsSuccess || res.Severity == ResultSeverity.Warning) // there are warning throw in validation process.
                 return res;    // not ready to save data to the database.
            
            // set primary contact
            res = SetPrimaryApplicant();
            if(!res.IsSuccess)
                return res;
            // The three Hashtables hold, for each index, the error kind, the message and the
            // description. Both constraint checks start their indexes at the current count, so
            // their entries do not collide.
            Hashtable[] addressErrors = new Hashtable[3] { new Hashtable(), new Hashtable(), new Hashtable() };
            
            if (!CheckConstraintOnApplicantTab(addressErrors, license, ref res))
                isContinue = false;
            
            if (!CheckConstraintLicenseDecsriptionTab(addressErrors, license, ref res))
                isContinue = false;

            // Constraint errors open the errors applet with the collected list and stop the save.
            if (!isContinue && res.IsSuccess)
            {
                res = CallChildApplet("Welririx.CDR.TradeLicense.StartTradeErrorsApplet", null, new object[] { "address", addressErrors });
                return res;
            }
            #endregion
            TabPageState t_State = (TabPageState)GetStateValue("TabPageState");
            // Details that were never loaded are created now and their tab filled, so the saved
            // license includes start details the user did not visit.
            if (t_State != null && !t_State.DetailsIsLoaded && HasStartDetails(license))
            {
                res = license.AddStartLicenseDetails();
                object[] param = new object[] { "tpgApplDetails" };
                res += CallEventProc(VContext, "Rule_swpDetails", null, param);
            }
            if (res.IsSuccess)
            {
                license.Application.ApplicationKey = 0;
                res = license.AddTradeLicense(); // save
                if (res.IsSuccess)
                {
                    string page = "/TradeLicenseAfterSave.aspx";
                    AddCurrentPage("TradeLicenseAfterSave.aspx");
                    this.SetViewPage(PagePath + page, false);
                }
                // The initial-milestone failure only shows a message here. The after-save
                // navigation above happens only on full success.
                if (!res.IsSuccess && res.Code == InitialStatusErrorCode)
                {
                    OpenMessageBox("License Create - Initial Milestone Failed: " + res.Description);
                }
                else if (!res.IsSuccess)
                {
                    // Missing number setup, for manual or generated numbering, replaces the result
                    // with the configuration message box.
                    if (res.Code == ManualNumberingMissingCode || res.Code == GenNumberingMissingCode)
                    {
                        res = OpenMessageBox(
                            ServerApplication.Strings.LoadLocalString("AcctGenNumberSetup", this),
                            CmdShowMessageBox.MessageBoxType.ErrorConfigurationError
                            );
                        return res;
                    }
                }
            }
            return res;
		}
        
        /// <summary>
        /// Validates the contact tab and collects its errors into the validation error list.
        /// </summary>
        /// <returns></returns>
		public Result OnTradeLicenseEditClick()
		{
			// Collects contact-tab problems into the shared validation list during a consolidated
			// run. It records control errors, agency CustomValidate failures, and a primary
			// applicant without a chosen contact.
			Result res = Result.Success;
            Hashtable[] addressErrors = (Hashtable[])GetStateValue(m_ValidationErrorList);
            int idx = 0;
            //call all child applets to validate controls child applet is controlling
            
            res = base.ValidateChildApplets();
            if (!res.IsSuccess)
                return res;

            if (addressErrors != null)
                idx = addressErrors[0].Count;
            if (!ValidatePageControls() && ValidationInProgress)
            {
                addressErrors[0].Add(idx, eValidationErrors.ValueError);
                addressErrors[1].Add(idx, "Contact Tab");
                addressErrors[2].Add(idx++, "");
            }

            ICommonApplication app = CompList.GetById<ICommonApplication>(m_CDRLICENSE);
            object oResult = null;
            // moved to before the license creation, TradeLicense.Add() routine calls Validate where the CustomValidate was supposed to live.
            res = ServerApplication.InvokeAllAgencyEvents("Welririx.CDR.TradeLicense.TradeLicense", "CustomValidate", base.CurrentUser,
                ref oResult, new object[] { app });
            if (!res.IsSuccess && ValidationInProgress)
            {
                addressErrors[0].Add(idx, eValidationErrors.AgencyError);
                addressErrors[1].Add(idx, "Contact");
                addressErrors[2].Add(idx++, res.Description);
            }
            
            ICommonApplicant oPrimary = null;
            res = app.GetPrimaryApplicant(ref oPrimary);
            // A ContactKey of 1 or less means no contact has been chosen, so the licensee
            // requirement is recorded.
            if (res.IsSuccess && oPrimary != null && oPrimary.Contact.ContactKey <= 1)
            {
                string sMessage = "";
                Result resLocal = LoadLocalString(ref sMessage, "ReqdLicensee");
                // The built-in text is used only when the localized string is missing.
                if (resLocal.IsNoDataFound)
                    sMessage = "Licensee is required";

                addressErrors[0].Add(idx, eValidationErrors.PrimaryContactError);
                addressErrors[1].Add(idx, sMessage);
                addressErrors[2].Add(idx, "");
            }
            return res;
		}

        /// <summary>
        /// Checks whether or not the Responsible Account Holder has changed.
        /// </summary>
        /// <param name="hasRespAccountHolderChanged">
        /// Indicates whether or not the Responsible Account Holder has been changed.
        /// </param>
        /// <returns>
        /// The result of the operation.
        /// </returns>
        protected override Result HasResponsibleAccountHolderChanged(ref bool hasRespAccountHolderChanged)
        {
            // Compares the primary applicant in CompList with the contact flagged as responsible
            // account holder. When there is no primary applicant, or no holder is found, the flag
            // stays false.
            Result res = Result.Success;
            hasRespAccountHolderChanged = false;
            ILicenseContact currRespAccountHolder;
            ICommonApplicant primaryApplicant = CompList.GetById<ICommonApplicant>(m_COMPID_PRIMARY);
            ITradeLicense tradeLicense = CompList.GetById<ITradeLicense>(m_CDRLICENSE);

            if(primaryApplicant != null)
            {
                res += tradeLicense.LicenseContacts.GetRespAccountHolder(out currRespAccountHolder);
            
                if (res.IsSuccess  && ! res.IsNoDataFound)
                    hasRespAccountHolderChanged = ! primaryApplicant.CompareApplicant(currRespAccountHolder as ICommonApplicant);
            }

            return res;
        }
        #endregion

        #region OTHERS

        public void OnAddressEditCancel()
		{
			OnHomeClick();
		}

        public void OnAddrEditDetailNext()
		{
			// Shows the license form page and pushes its name for GetCurrentPage.
			string page = "/TradeLicenseForm.aspx";

			SetViewPage(PagePath + page);
			AddCurrentPage("TradeLicenseForm.aspx");
		}
		
		public void OnSiteEditClick()
		{
			ITemplateSetup template = (ITemplateSetup)ServerApplication.NewComponent("Welririx.CDR.TemplateSetup", null, CurrentUser);
			// Navigation to the contact edit page happens only when the template component can be
			// created.
			if(template != null)
			{
				template.PrimaryKey = CDRProductFamily.TradeLicense;
				template.LoadByKey();
				//swapping needs to happen in Clickevent handler
				SetViewPage(this.PagePath + "/TradeContactEditDetail.aspx");
				AddCurrentPage("TradeContactEditDetail.aspx");
			}
		}

        /// <summary>
        /// OnStartInstructions
        /// </summary>
        /// <returns></returns>
		public Result OpenStartInstructions()
		{
			Result res = Result.Success;
			try
			{
				// Opens the procedures page in a 600 by 436 window. Its name is pushed only on
				// success, so InitialLoad fills the procedure text for that page.
				res = this.OpenWindow(this.PagePath + "/TradeStdOperatingProcedures.aspx", 600, 436);
				if(res.IsSuccess)
				{
					AddCurrentPage("TradeStdOperatingProcedures.aspx");
				}
			}
			catch(Exception e)
			{
				this.OpenErrorBox(e);
			}
			return res;
		}


		private bool HasStartDetails(ITradeLicense oLicense)
		{
			bool bHasStart = false;
			// True when the chosen type has at least one detail type that is shown at start, added
			// in the initial or blank state, and effective. Condition formulas are not evaluated
			// here, and an empty type name returns false without checking.
			if (oLicense.LicenseType.LicenseType.Length > 0)
			{
				// if no details return false
				foreach (ILicenseDetailType type in oLicense.LicenseType.LicenseDetailTypes)
				{
					if (type.IsShownInStartLicense && // set to show in start, which makes you a member of start
						(type.AddOnProcessState.IsInitialProcessState || type.AddOnProcessState.Code.Trim() == "")) // is Added at start click
					{
						if(type.IsEffective) // really not added in the start license, this is an effective date thing
						{
							bHasStart = true;
							break;
						}
					}
				}
			}
			return bHasStart;
		}

		/// <summary>
		/// Acts only while Details is the current tab. If the type has no start details, or no type
		/// is chosen, it moves to the template's start tab.
		/// </summary>
		private Result SetActiveTab(ITradeLicense oLicense)
		{
			Result res = Result.Success;
			string sCurrentTab = (string)GetStateValue(m_CurrentTab);

			switch (sCurrentTab)
			{
				case "tpgApplDetails":
				{
					if (oLicense.LicenseType.LicenseType.Length > 0)
					{
						if(!HasStartDetails(oLicense))
						{
							SetInitialTab(oLicense);
						}
					}
					else
					{
						SetInitialTab(oLicense);
					}
					break;
				}
			}

			return res;
		}

		/// <summary>
		/// Selects the template's start tab and records it as current. A Details start tab without
		/// start details changes nothing here, and any unlisted start tab, Sites included, goes to
		/// applicants.
		/// </summary>
		private void SetInitialTab(ITradeLicense oLicense)
		{
			ITemplateSetup oTS = (ITemplateSetup)CompList.GetByID(m_TEMPLATESETUP);
			switch(oTS.StartTab)
			{
				case CDRStartTab.Applicants:
                    SetCurrentTab(GetDecoratedName("tpApplInfo"), "tpgApplApplicants");
                    SaveStateValue(m_CurrentTab, "tpgApplApplicants");
					break;

                case CDRStartTab.JobDescription:
                    SetCurrentTab(GetDecoratedName("tpApplInfo"), "tpgApplJobDescription");
                    SaveStateValue(m_CurrentTab, "tpgApplJobDescription");
                    break;

                case CDRStartTab.Details:
                    if (HasStartDetails(oLicense))
                    {
                        SetCurrentTab(GetDecoratedName("tpApplInfo"), "tpgApplDetails");
                        SaveStateValue(m_CurrentTab, "tpgApplDetails");
                    }
                    break;
                
                default:
                    SetCurrentTab(GetDecoratedName("tpApplInfo"), "tpgApplApplicants");
                    SaveStateValue(m_CurrentTab, "tpgApplApplicants");
                    break;
            }
        }

		private Result LicenseTypeChange(ITradeLicense oLicense)
		{
			Result res = Result.Success;
			string sLast = base.GetStateValue<string>("LastAPType");

			// An unchanged type returns at once. This keeps repeated change events for the same
			// type from clearing details and rebuilding the tabs.
			if (sLast == oLicense.LicenseType.LicenseType)
			{				
				return res;
			}

			this.SaveStateValue("LastAPType", oLicense.LicenseType.LicenseType);

			string svALTtemp = this.GetDecoratedName("APTypeEditBox");

			// A null decorated name is only logged. Nothing type-dependent is rebuilt, but the
			// primary applicant is still re-linked below.
			if(svALTtemp == null)
			{
				ServerApplication.LogEntry(ResultSeverity.Information, "APTypeEditBox does not exist in ControlValues collection");
			}
			else
			{
                this.SetControlValue(this.GetDecoratedName("APTypeEditBox"), oLicense.LicenseType.LicenseType);

				bool bHasDetails = false;
				bool bProcEnabled = false;

				// work around for 2088.  the details applet is not set up well, waiting for team foundation fixes.
				res += base.ValidateChildApplets();
				// end of work around

				res += oLicense.Details.Clear();
				//add start license
				res += oLicense.AddStartLicenseDetails();

				// The start-details and instructions flags are computed only for a chosen type
				// (key above 1). Otherwise Details is hidden and the instructions button is
				// disabled.
				if (oLicense.LicenseType.LicenseTypeKey > 1)
				{
					bHasDetails = HasStartDetails(oLicense);
					string sProcedure = oLicense.LicenseType.StandardOperatingProcedure;
					if (sProcedure != null && sProcedure.Trim() != "")
						bProcEnabled = true;
				}
				//start instructions
				res += this.Page.AddCommand(new CmdSetInternalButtonDisabled("btnStartInfo", !bProcEnabled));
			
				//jobdesc holiday autocalc update
				//	subject might be null in here...
				object[] param = new object[] { "tpgApplJobDescription" };
				res = CallEventProc(VContext, "Rule_swpLicenseInformation", null, param);
				// With start details, the details are regenerated and the Details tab refilled;
				// Rule_swpDetails then reconciles them through ReloadAgencyDetailRecords.
				if (bHasDetails)
				{
					res = oLicense.AddStartLicenseDetails();
					param[0] = "tpgApplDetails";
					res += CallEventProc(VContext, "Rule_swpDetails", null, param);
				}
				res += this.Page.AddCommand(new CmdShowTab(this.GetDecoratedName("tpApplInfo"), "Details", bHasDetails));
				//if tab with deailt is the current tab need to go to first tab
				SetActiveTab(oLicense);

				// reset it
				TabPageState tabPageState = (TabPageState)GetStateValue("TabPageState");
				// Resetting the loaded flags makes each tab's select handler apply its constraints
				// again on the next visit.
				if (tabPageState != null)
					tabPageState.ResetTabPages();

                ApplyConstraintOnInformationTab();
				//refresh applicants list since number might be different
				ApplyConstraintOnApplicantTab(true);
			}

            // The primary applicant is re-linked from the contact applet only when the rebuild
            // succeeded.
            if (res.IsSuccess)
                res = SetPrimaryApplicant();

			return res;
		}

		public Result OnLicenseTypeChange(object[] inValues)
		{
			#region IGNORE

			Result res = Result.Success;
            ValidationType = "TypeChange";
			if(!this.ValidatePageControls())
			{
				// A failed validation narrows the messages to the type edit box shown at field
				// level, and the type change is not applied.
				res = this.SetSingleControlValidationMessage(this.GetDecoratedName("APTypeEditBox"));
				return res;
			}

			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
			if(license != null)
				res = LicenseTypeChange(license);
			#endregion

			return res;
		}

	
		/// <summary>
		/// set the validation message for only a singel control.
		/// </summary>
		/// <param name="controlID"></param>
		/// <returns></returns>
		private Result SetSingleControlValidationMessage(string controlID)
		{
			Result res = Result.Success;

			// Marks the validation message as field-level only when it is the only message and it
			// belongs to controlID. With several messages, or one for another control, nothing
			// changes.
			IEnumerable<CmdSetValidationMsg> val = this.Page.Commands.Items.Cast<Command>().OfType<CmdSetValidationMsg>();
			if(val.Count() == 1)
			{
				CmdSetValidationMsg cmdSetValMsg = val.ToList()[0];
				if(cmdSetValMsg.ControlId == controlID)
					cmdSetValMsg.FieldLevel = true;
			}

			return res;
		}
		#endregion

		#region APPLICANT

		public Result OnTradeContactEditSave(params object[] args)
		{
			Result res = Result.Success;

			// Callback from the applicant edit applet. It rebuilds ContactLinks from the temporary
			// snapshot, re-registers the resulting primary and loads it into the contact applet,
			// or resets the account holder when there is none. The snapshot is then removed, and
			// the grid reloads in every case.
			ICommonApplication licApplication = CompList.GetById<ICommonApplication>(m_CDRLICENSE);
            ILicenseContactCollection applicantsCollection = 
                CompList.GetById<ILicenseContactCollection>(m_COMPID_TEMPAPPLICANTS);
            if (licApplication != null && applicantsCollection != null)
			{
                ICommonApplicant licApplicant = null;
				res = licApplication.ContactLinks.Clear();

                foreach (ILicenseContact currentApplicant in applicantsCollection)
                {
                    // Each applicant is pointed back to this license before it is linked, so links
                    // stay tied to the working license.
                    currentApplicant.TradeLicense = licApplication as ITradeLicense;
                    licApplication.ContactLinks.Add(currentApplicant);
                }
                
                if (res.IsSuccess)
					res = licApplication.GetPrimaryApplicant(ref licApplicant);
                
				if (res.IsSuccess && licApplicant != null)
				{
                    CompList.RemoveByID(m_COMPID_PRIMARY);
					CompList.Add(licApplicant, m_COMPID_PRIMARY);
					VisualDelegate vdContact = FindChild("Welririx.Resources.ContactControlApplet");
					if (vdContact != null)
                        res = CallChildApplet(vdContact, "LoadContact", licApplicant.Contact.ContactKey);
				}
				else
				{
                    res = ResetAccountHolder(licApplication, m_COMPID_PRIMARY);
				}
                CompList.RemoveByID(m_COMPID_TEMPAPPLICANTS);
            }
			//set the PrimaryProperty Applicant
            res += LoadApplicantsGrid();
			return res;
		}

		public Result SaveApplicantValues(params object[] args)
		{
			Result res = Result.Success;

			// Stores a copy of the current contacts under TempApplicants. OnTradeContactEditSave
			// later treats that copy as the complete applicant list.
			ITradeLicense licApplication = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
			if (licApplication != null)
			{
                ILicenseContactCollection col = this.NewComponent<ILicenseContactCollection>();
                if (col != null)
                {
                    col.CopyFrom(licApplication.LicenseContacts);
                    CompList.Add(col, m_COMPID_TEMPAPPLICANTS);
                }
			}
			return res;
		}

        /// <summary>
        /// Set primary applicant and put it to com list.
        /// </summary>
        /// <returns></returns>
		private Result SetPrimaryApplicant()
		{
			Result res = Result.Success;

			// Copies the contact applet's PrimaryKey into the primary applicant, then replaces the
			// old primary link on the application with this component. Nothing happens unless the
			// primary, the license and the contact applet all exist.
			ICommonApplicant comPrimaryApplicant = (ICommonApplicant)CompList.GetById<ICommonApplicant>(m_COMPID_PRIMARY);
			ICommonApplication comApplication = (ICommonApplication)CompList.GetById<ICommonApplication>(m_CDRLICENSE);
			VisualDelegate vd = this.FindChild("Welririx.Resources.ContactControlApplet");
			if (comPrimaryApplicant != null && comApplication != null && vd != null)
			{
				object oPrimaryKey = null;
				oPrimaryKey = GetDelegateProperty(vd, "PrimaryKey");
				if (oPrimaryKey != null)
					comPrimaryApplicant.Contact.ContactKey = (int)oPrimaryKey;
				ICommonApplicant oOldPrimary = null;
				res = comApplication.GetPrimaryApplicant(ref oOldPrimary);
				// Removing the old primary before adding keeps a single primary entry in
				// ContactLinks.
				if (res.IsSuccess && oOldPrimary != null)
					res = comApplication.ContactLinks.Remove(oOldPrimary);
				res += comApplication.ContactLinks.Add(comPrimaryApplicant);
			}
			return res;
		}

        /// <summary>
        /// Opens the applicant edit applet to add a new applicant.
        /// </summary>
        /// <returns></returns>
        public Result OnApplicantRowAdd()
        {
            Result res = Result.Success;
            try
            {
                res = base.ValidateChildApplets();

                // A warning from the child applets returns here so the user sees it. After success
                // the primary is synced before the edit applet opens with its save and snapshot
                // callbacks.
                if (res.Severity == ResultSeverity.Warning)
                    return res;

                if (res.IsSuccess)
                    res = SetPrimaryApplicant();

                ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
                res = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeApplicantEditApplet",
                    new EventDelegate(OnTradeContactEditSave), license, new EventDelegate(SaveApplicantValues));
            }
            catch (Exception ex)
            {
                res = new Result(1, ResultSeverity.Error, ex);
            }
            return res;
        }

        protected void SetApplicantInfo(ILicenseContact anContact)
        {
            // Copies the chosen contact into the working LicenseContact, reloads its contact
            // record by key, and keeps its ApplicantKey so the edited copy can be matched back
            // later.
            ILicenseContact workCont = (ILicenseContact)CompList.GetByID(m_LicenseContact);
            workCont.CopyFrom(anContact, true, false);
            workCont.Contact.ContactKey = anContact.Contact.ContactKey;
            workCont.Contact.LoadByKey();
            workCont.ApplicantKey = anContact.ApplicantKey;
        }

		private void GetSelectedGridItem(int nSelectedKey)
		{
			// Keys of 1 or less are ignored; otherwise the first contact with that ApplicantKey
			// fills the working contact.
			if(nSelectedKey > 1)
			{
                ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);

                foreach (ILicenseContact objLic in license.LicenseContacts)
                {
                    if (objLic.ApplicantKey == nSelectedKey)
                    {
                        SetApplicantInfo(objLic);
                        break;
                    }
                }
			}
		}

        public Result OnLicApplicantEditSave(params object[] args)
        {
            Result res = Result.Success;
            try
            {
                if (args.Length > 0)
                {
                    // args[0] true means the edit was confirmed, and the working contact is added
                    // to the license. The grid reloads whenever any argument is passed.
                    if ((bool)args[0])
                    {
                        ILicenseContact workCont = (ILicenseContact)CompList.GetByID(m_LicenseContact);
                        ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
                        if (workCont != null && license != null)
                        {
                            res = license.LicenseContacts.Add(workCont);
                        }
                    }
                    res += LoadApplicantsGrid();
                }
            }
            catch (Exception ex)
            {
                res = new Result(1, ResultSeverity.Error, ex);
            }
            return res;
		}

        /// <summary>
        /// set up PrimaryProperty applicant
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public Result OnApplicantRowChange(object key)
        {
            Result res = Result.Success;
            try
            {
                // As with adding, a child-applet warning stops here. The row's contact is found by
                // key, and the edit applet opens with it, the license and both callbacks.
                res = base.ValidateChildApplets();

                if (res.Severity == ResultSeverity.Warning)
                    return res;

                ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
                if (license != null)
                {
                    #region APPLICANT
                    ILicenseContact objLic = null;
                    res = license.LicenseContacts.FindByKey(key, ref objLic);
                    if (res.IsSuccess) //PrimaryProperty Owner
                        res = SetPrimaryApplicant();
                    if (objLic != null)
                    {
                        res = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeApplicantEditApplet",
                            new EventDelegate(OnTradeContactEditSave), objLic, license, new EventDelegate(SaveApplicantValues));
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                OpenErrorBox(ex);
            }
            return res;
        }

        /// <summary>
        /// Replaces the contact with the same applicant key in the license contacts.
        /// </summary>
        /// <param name="objLic"></param>
        /// <returns></returns>
        private Result UpdateContactFromCollection(ILicenseContact objLic)
        {
            Result res = Result.Success;
            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
            if (license != null)
            {
                // contact is null if new and not null if edited
                foreach (ILicenseContact il in license.LicenseContacts)
                {
                    // The first contact with the same ApplicantKey is removed and objLic is
                    // appended, so an edited contact moves to the end. A new key simply appends.
                    if (objLic.ApplicantKey == il.ApplicantKey)
                    {
                        license.LicenseContacts.Remove(il);
                        break;
                    }
                }
                license.LicenseContacts.Add(objLic);
            }

            return res;
        }
        

		private Result SetPrimaryKey(string sMoniker, string sBind, object oPrimary)
		{
			Result result = Result.Success;

			// Writes oPrimary into the PrimaryKey of the first delegate that matches both moniker
			// and bind, and returns Success.
			foreach (VisualDelegate vd in this.ChildDelegates)
			{
				if (vd != null)
					if (vd.Moniker.CompareTo(sMoniker) == 0 && vd.Bind.CompareTo(sBind) == 0)//for contactapplet
					{
						base.SetDelegateProperty(vd, "PrimaryKey", oPrimary);
						break;
					}
			}
			return result;
		}

        public Result OnApplicantRowDelete()
        {
            ITradeLicense license = CompList.GetById<ITradeLicense>(m_CDRLICENSE);
            return DeleteApplicant(license.LicenseContacts, "gTradeApplicantGrid");
        }

        // Called when the childs apps (ex. Contact Applet) have been updated
        public Result OnOtherContactsReload(params object[] keys)
        {
            Result res = Result.Success;

            // keys[0] must be a bool. Only true refreshes the applicant grid.
            bool bReload = (bool)(keys[0]);

            if (bReload)
            {
                GridState gsContactGrid = (GridState)GetControlValueContaining("gTradeApplicantGrid");
                if (gsContactGrid != null)
                {
                    gsContactGrid.Refresh(true);
                }
            }
            return res;
        }

		private void MakeKey()
		{
			// Renumbers contacts starting at 2: the first gets 2, the second 3, and so on, so no
			// contact keeps a key of 1 or less.
			int key = 1;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
			if (license != null)
			{
				foreach (ILicenseContact contact in license.LicenseContacts)
				{
					key += 1;
					contact.ApplicantKey = key;
				}
			}
		}
        
        /// <summary>
        /// Load applicants grid.
        /// </summary>
        private Result LoadApplicantsGrid()
        {
            // Loads the application type before deciding whether the responsible-account-holder
            // column is shown in the applicant grid.
            Result res = Result.Success;
            ICommonApplication app = CompList.GetById<ICommonApplication>(m_CDRLICENSE);
            res += app.CommonApplicationType.Load();
            res += ShowHideRespAccountHolderGridColumn("gTradeApplicantGrid", app.CommonApplicationType, string.Empty, RespAccountHolderGridColumnId);
            return res;
        }

		#endregion

		#region GRID

        #region DETAILS

        public Result OnNextFromTradeWB()
        {
            Result res = Result.Success;
            // During a consolidated run, control errors and agency CustomValidate failures on
            // Details are added to the shared list, continuing from its current count.
            if (!this.ValidatePageControls() && ValidationInProgress)
            {
                Hashtable[] addressErrors = (Hashtable[])GetStateValue(m_ValidationErrorList);
                int idx = addressErrors[0].Count;
                addressErrors[0].Add(idx, eValidationErrors.ValueError);
                addressErrors[1].Add(idx, "Details Tab");
                addressErrors[2].Add(idx, "");
            }

            ITradeLicense oParentComponent = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
            if (oParentComponent != null)
            {
                object oResult = null;
                //Run subroutine validation
                res = ServerApplication.InvokeAllAgencyEvents("Welririx.CDR.TradeLicense.TradeLicense", "CustomValidate", base.CurrentUser, 
                    ref oResult, new object[] { oParentComponent });
                if (!res.IsSuccess && ValidationInProgress)
                {
                    Hashtable[] addressErrors = (Hashtable[])GetStateValue(m_ValidationErrorList);
                    int idx = addressErrors[0].Count;
                    addressErrors[0].Add(idx, eValidationErrors.AgencyError);
                    addressErrors[1].Add(idx, "Details");
                    addressErrors[2].Add(idx++, res.Description);
                }
            }
            return res;
        }

        /// <summary>
        /// Add the extension afffected by additional info classname.
        /// </summary>
        /// <returns></returns>
		public Result AddAgencyDetailRecords()
		{
            // Builds the Details tab's agency views. It takes the license details in display order
            // whose type is shown at start and names a class, fetches one page extension per
            // class, sets each extension's parent detail by position, and swaps them into
            // uccDetailSwap.
            Result res = Result.Success;

			//Get the condition name and the class name that we're going to use to populate add-on panel
			AgencyPageExtensionColl agencyDetailPages = null;            
			ArrayList detailPageClassNames = new ArrayList();

            ArrayList from = new ArrayList();

            ITradeLicense tradeLicense = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
            if (tradeLicense != null)
            {
                bool hasAgencyDetails = false;
                from = new ArrayList();

                ILicenseDetailCollection sorted;
                res = tradeLicense.Details.GetSortedListByDisplayOrder(out sorted);
                if (res.IsSuccess && sorted != null)
                {
                    foreach (ILicenseDetail detail in sorted)
                    {
                        if (detail.LicenseDetailType.IsShownInStartLicense && detail.LicenseDetailType.ClassName.Length > 0)
                        {
                            detailPageClassNames.Add(detail.LicenseDetailType.ClassName);
                            from.Add(detail);
                            hasAgencyDetails = true;
                        }
                    }
                    if (hasAgencyDetails == true)
                    {
                        res = ServerApplication.GetPageExtensionCollection(
                            detailPageClassNames,
                            out agencyDetailPages);
                        if (agencyDetailPages != null)
                        {
                            int idx = 0;
                            foreach(AgencyPageExtension extension in agencyDetailPages)
                            {
                                // Pairing by index assumes the returned extensions come back in
                                // the same order and number as the class names passed in.
                                extension.ParentComponent = (IComponent) from[idx++];
                            }

                            CmdSwapAgencyView csav;
                            res += ServerControlUtils.SwapPageExtension(
                                agencyDetailPages,
                                this.VContext,
                                this.GetDecoratedName("uccDetailSwap"),
                                out csav);
                        }
                    }
                }
            }
            else
            {
                res = new Result(
                    this, 
                    1, 
                    ResultSeverity.Error, 
                    "License application missing from component list");
            }
			return res;
		}


        /// <summary>
        /// ReloadAgencyDetailRecords
        /// </summary>
        /// <returns></returns>
		public Result ReloadAgencyDetailRecords(bool bFirstLoadedFromRuleSwp)
		{
			// Reconciles the license details with the type's start detail types. It adds a detail
			// for each applicable type not yet present and removes details whose type no longer
			// applies. Keys are renumbered unless this call comes from Rule_swpDetails. When
			// anything changed, or on first load, the agency views are rebuilt.
			Result res = Result.Success;

			ITradeLicense tradeLicense = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
			if (tradeLicense != null)
			{
                
                #region Extension Swapping
                AgencyPageExtensionColl agencyDetailPages = null;
                ArrayList detailPageClassNames = new ArrayList();
                ArrayList from = new ArrayList();
                bool hasAgencyDetails = false;
                ILicenseDetailTypeCollection newDetailTypes = (ILicenseDetailTypeCollection)this.NewComponent("Welririx.CDR.TradeLicense.LicenseDetailTypeCollection");
                object retVal = null;

                foreach (ILicenseDetailType detailType in tradeLicense.LicenseType.LicenseDetailTypes)
                {
                    if (detailType.IsShownInStartLicense && (detailType.AddOnProcessState.IsInitialProcessState || detailType.AddOnProcessState.Code.Trim() == "") // In initial license state.
                        && detailType.IsEffective) // Effectively controlled
                    {
                        // process condition formula and pass condition check
                        if (detailType.AddOnConditionFormula.HandlerKey > 1) // there exists a condition formula
                        {
                            // A handler result that failed, is null or is not a bool leaves
                            // ruleMet false, so the detail type is excluded.
                            bool ruleMet = false; // if no condition, add all, otherwise, only add if met
                            res = ServerApplication.InvokeSpecificEvent(detailType.AddOnConditionFormula.HandlerKey, this.CurrentUser.UserInfo,
                                ref retVal, new object[] { tradeLicense });
                            if (res.IsSuccess && retVal != null && retVal.GetType() == typeof(bool))
                                ruleMet = (bool)retVal;
                            if (ruleMet)
                            {
                                // If the condition is met, add
                                newDetailTypes.Add(detailType);
                            }
                        }
                        else
                        {
                            // no condition, add it
                            newDetailTypes.Add(detailType);
                        }
                    }
                }

                if (res.IsSuccess)
                {
                    bool isChanged = false;
                    foreach (ILicenseDetailType type in newDetailTypes)
                    {
                        // isFound stays true when no detail has this type yet. For example, with
                        // types A and B applicable and only an A detail present, a B detail is
                        // added.
                        bool isFound = true;
                        foreach (ILicenseDetail detail in tradeLicense.Details)
                        {
                            if (detail.LicenseDetailType.LicenseDetailTypeKey == type.LicenseDetailTypeKey)// found
                            {
                                isFound = false;
                                break;
                            }
                        }
                        if (isFound) // not found
                        {
                            ILicenseDetail newDett = (ILicenseDetail)NewComponent("Welririx.CDR.TradeLicense.LicenseDetail");
                            if (newDett != null)
                            {
                                newDett.TradeLicense = tradeLicense;
                                newDett.LicenseDetailType.LicenseDetailTypeKey = type.LicenseDetailTypeKey;
                                if (res.IsSuccess)
                                    res = tradeLicense.Details.Add(newDett);
                                if (res.HasFailed)
                                    break;
                                isChanged = true;
                            }
                        }
                    }

                    // Outside the first load, detail keys are renumbered 2, 3, and so on, in
                    // collection order, so the removal below can target details by key.
                    if (!bFirstLoadedFromRuleSwp)
                    {
                        int key = 1;
                        foreach (ILicenseDetail detail in tradeLicense.Details)
                        {
                            key += 1;
                            detail.LicenseDetailKey = key;
                        }
                    }

                    // Keys are collected first and removed afterwards, so the Details collection
                    // is not modified while it is being enumerated.
                    ArrayList deleteList = new ArrayList(); // stage for deleting
                    foreach (ILicenseDetail itemGoal in tradeLicense.Details)
                    {
                        bool bFind = true;
                        foreach (ILicenseDetailType itemPool in newDetailTypes)
                        {
                            if (itemGoal.LicenseDetailType.LicenseDetailTypeKey == itemPool.LicenseDetailTypeKey)//find
                            {
                                bFind = false;
                                break;
                            }
                        }
                        if (bFind) // more than pool
                        {
                            isChanged = true;
                            deleteList.Add(itemGoal.LicenseDetailKey);
                        }
                    }
                    foreach (object key in deleteList)
                    {
                        // Only integer keys are removed; other key types are skipped.
                        if (key is Int32)
                        {
                            int nKey = Converter.CastToInt(key);
                            tradeLicense.Details.RemoveByKey(nKey);
                        }
                    }
                    //build structure from state
                    if (isChanged || bFirstLoadedFromRuleSwp)
                    {
                        // On first load Rule_swpDetails has just filled the tab; otherwise the
                        // Details tab content is refilled before the views are swapped in.
                        if (!bFirstLoadedFromRuleSwp)
                        {
                            res = base.FillTab(this.GetDecoratedName("tpApplInfo"), "tpgApplDetails", this.PagePath + "/StartLicDetailsTab.ascx");
                        }
                        from = new ArrayList();

                        ILicenseDetailCollection sorted;
                        res = tradeLicense.Details.GetSortedListByDisplayOrder(out sorted);
                        if (res.IsSuccess && sorted != null)
                        {
                            foreach (ILicenseDetail detail in sorted)
                            {
                                if (detail.LicenseDetailType.IsShownInStartLicense && detail.LicenseDetailType.ClassName.Length > 0)
                                {
                                    detailPageClassNames.Add(detail.LicenseDetailType.ClassName);
                                    from.Add(detail);
                                    hasAgencyDetails = true;
                                }
                            }
                            if (hasAgencyDetails == true)
                            {
                                res = ServerApplication.GetPageExtensionCollection(
                                    detailPageClassNames,
                                    out agencyDetailPages);
                                if (agencyDetailPages != null && res.IsSuccess)
                                {
                                    int idx = 0;
                                    foreach (AgencyPageExtension extension in agencyDetailPages)
                                    {
                                        extension.ParentComponent = (IComponent) from[idx++];
                                    }

                                    CmdSwapAgencyView csav;
                                    res += ServerControlUtils.SwapPageExtension(
                                        agencyDetailPages,
                                        this.VContext,
                                        this.GetDecoratedName("uccDetailSwap"),
                                        out csav);
                                }
                            }
                        }
                    }
                }
                #endregion
			}
            else
            {
                res = new Result(
                    this, 
                    4, 
                    ResultSeverity.Error, 
                    "Trade License application missing from component list");
            }
			return res;		
		}


		#endregion

		#region POPUPS

		/// <summary>
		/// handles pop-up launch requests for license type category
		/// </summary>
		/// <returns></returns>
		public Result OnLicenseCategoryPopup()
		{
			Result res = Result.Success;
			ITradeLicense oTL = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
			
			if (oTL != null)
			{
				// Opens the category filter popup for the current type, preselecting the current
				// code. The close callback writes the chosen code into the category box.
				res = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeFilterCodePopupApplet",
					new EventDelegate(this.OnLicCatPopupClosed), 
					CDRFilterCodeGroupType.LicenseCategory, 
					oTL.LicenseType.LicenseType, 
					oTL.LicenseCategory.Code);
			}

			return res;
		}

		public Result OnLicCatPopupClosed(params object[] val)
		{
			Result res = Result.Success;
			// Only the first value is used, as the category code text.
			if (val != null && val.Length >= 1)
				res = this.SetControlValue(this.GetDecoratedName("ebLicenseCategory"), val[0].ToString());
			return res;
		}

        /// <summary>
        /// Opens the license type search popup.
        /// </summary>
        public void APTypePopupSearch()
        {
            ITradeLicense oTL = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
            string security = "/License/Start License/Start License";
            // Records which control opened the popup before the type search popup opens with the
            // Start License rights suffix and the current type.
            this.VContext.Session[this.SessionPopupSource] = this.VContext.SourceID;
            this.CallChildApplet("Welririx.CDR.TradeLicense.TradeLicenseTypePopupApplet", new EventDelegate(this.LicenseTypePopupClosed), true,
              security, oTL.LicenseType.LicenseType);
        }

		public Result LicenseTypePopupClosed(params object[] val)
		{
			// The first argument is the type grid. The name in its first selected row is written
			// to the license and validated before the change is applied. With no arguments, the
			// edit box text is copied back to the license without validation.
			Result result = Result.Success;
			#region IGNORE
            ValidationType = "TypeChange";
			
			try
			{
				ITradeLicense oTL = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
				if (oTL != null && val != null)
				{
					if (val.Length > 0)
					{
						GridState gsLicTypeGrid = (GridState)(val[0]);
						if (gsLicTypeGrid != null && gsLicTypeGrid.SelectedRows.Count > 0)
						{
                            oTL.LicenseType.LicenseType = (string)gsLicTypeGrid.SelectedRows[0].Cells["LicenseType.LicenseType"].Value;

                            if (!this.ValidatePageControls())
                            {
                                result = this.SetSingleControlValidationMessage(this.GetDecoratedName("APTypeEditBox"));
                                return result;
                            }

							this.LicenseTypeChange(oTL);
						}
					}
					else
					{
                        oTL.LicenseType.LicenseType = (string)(this.GetControlValue(this.GetDecoratedName("APTypeEditBox")));
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception, including the one ValidatePageControls raises on a failed type
				// load, becomes an error result with code -1.
				result = new Result(-1, ResultSeverity.Error, ex);
			}
			#endregion
			return result;
		}

		/// <summary>
		/// handles pop-up launch requests for license types
		/// </summary>
		/// <returns></returns>
		public Result TradeLicensesPopup()
		{
			Result res = Result.Success;
			object[] args = new object[1];
			args[0] = true;
			// The opener's source ID is stored so PopupClosed knows which control receives the
			// selected key.
			VContext.Session[SessionPopupSource] = VContext.SourceID;
			res = CallChildApplet("Welririx.CDR.TradeLicense.TradeLicensesPopupApplet", new EventDelegate(PopupClosed), args);
			return res;
		}

		/// <summary>
		/// handles call from ContactSearch applet when a specific license is selected
		/// </summary>
		/// <param name="info"></param>
		/// <returns></returns>
		public Result PopupClosed(params object[] info)
		{
			if (info != null && info.Length > 0 && info[0] is GridState)
			{
				string sGridCL = (string)VContext.Session[SessionPopupSource];
				VContext.Session.Remove(SessionPopupSource);
				GridState gs = info[0] as GridState;
				if (gs != null)
				{
					if (gs.SelectedRows.Count > 0)
					{
                        foreach (GridState.GridRow row in gs.SelectedRows)
                        {
                            foreach (GridState.GridCell cell in row.Cells)
                            {
                                if (cell.Column.ID != null && cell.Column.Bind.CompareTo("TradeLicense.TradeLicenseKey") == 0)
                                {
                                    int intkey = int.Parse(cell.Value.ToString());
                                    if (intkey <= 1)
                                        break;
                                    ITradeLicense tradeLicense = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
                                    if (tradeLicense == null)
                                        break;
                                    break;
                                }
                            }
                        }
					}
					// The selected key goes into the control recorded by the opener, and that
					// session entry has already been removed.
					return SetControlValue(sGridCL, Converter.CastToString(gs.SelectedKey));
				}
			}
			return Result.Success;
		}

		/// <summary>
		/// handles pop-up launch requests for license status
		/// </summary>
		/// <returns></returns>
		public Result OnCheckLicenseStatus()
		{
			Result res = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
			// Status, viewer and fee actions need a saved license, meaning a key above 1.
			if (license != null && license.TradeLicenseKey > 1)
			{
				res = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeCheckLicenseStatusApplet", null, true, license.TradeLicenseKey);
			}
			return res;
		}

        // Called from TradeWB page button to create another app
		public Result NewApp()
		{
			Result res = Result.Success;
			// Delete session, then put again to workaround the problem..
			this.OnHomeClick();
			res = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeLicenseApplet");
			return res;
		}

		public Result OnLicenseInfoViewer()
		{
			Result res = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
			if (license != null && license.TradeLicenseKey > 1)
			{
				res = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeLicenseViewerApplet", null, license.TradeLicenseKey);
			}
			return res;
		}

        public Result PayFee()
        {
            Result res = Result.Success;
            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
            if (license != null && license.TradeLicenseKey > 1)
            {
                res = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeFeePayApplet", null, license.TradeLicenseKey);
            }
            return res;
        }

		public Result NewAppSameInfo()
		{
			/*	Duplicate the applicant info and see HANDLER */
			Result res = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
			// Reloads the saved license and copies its start details into a new collection. A new
			// instance of this applet is then opened with the license and those details, matching
			// the parameters of the copying InitView overload.
			if (license != null && license.TradeLicenseKey > 1)
			{
				res = license.LoadByKey();
                if (res.IsSuccess && !res.IsNoDataFound)
                {
                    ILicenseDetailCollection startDetails = (ILicenseDetailCollection)NewComponent("Welririx.CDR.TradeLicense.LicenseDetailCollection");

                    CopyEnhancedCompDetails copyDetails = new CopyEnhancedCompDetails(this);
                    res = copyDetails.CopyStartDetails<ILicenseDetailTypeCollection>(startDetails, license.Details, true);

                    res = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeLicenseApplet", null, license, startDetails);
                }
			}
			return res;
		}
		#endregion

        #region NEW OR UPDATED
        /// <summary>
        /// Codes used by CopyDetails for its Fatal results, one for each creation or cast failure.
        /// </summary>
        private struct DetailErrors
        {
            public const int ParentCastError = 1;
            public const int DetailCastError = 2;
            public const int AgencyCreateError = 3;
            public const int DetailCreateError = 4;
            public const int DetailCollectionCreateError = 5;
        }
        #endregion
        #endregion

        #region constraint

        /// <summary>
        /// Error kinds stored in the first Hashtable of the validation list, numbered from 1.
        /// </summary>
        public enum eValidationErrors
        {
            LicenseTypeError = 1,
            PrimaryContactError,
            ContactError,
            ConstraintError,
            ValueError,
            AgencyError,
            LicenseError
        };

        /// <summary>
        /// Adds an error entry to the validation error list.
        /// </summary>
        /// <param name="ValidationErrorList"></param>
        /// <param name="ndx"></param>
        /// <param name="error"></param>
        /// <param name="msg"></param>
        /// <param name="desc"></param>
        private void AddToValidationList(Hashtable[] ValidationErrorList, int ndx, eValidationErrors error, string msg, string desc)
        {
            // Hashtable.Add throws on a duplicate key, so callers pass an index not yet used,
            // normally the current count.
            ValidationErrorList[0].Add(ndx, error);
            ValidationErrorList[1].Add(ndx, msg);
            ValidationErrorList[2].Add(ndx, desc);
        }

        private bool CheckConstraintLicenseDecsriptionTab(Hashtable[] ValidationErrorList, ITradeLicense oLicense, ref Result res)
        {
            // For category, priority and comments, a Required constraint with an empty value adds
            // a ConstraintError and makes the method return false. Without a list, errors are not
            // recorded and the method still returns true.
            bool isContinue = true;
            CDRConstraintsEnum setting = CDRConstraintsEnum.None;
            int idx;

            if (ValidationErrorList != null)
                idx = ValidationErrorList[0].Count;
            else idx = 0;

            // License Category
            res = res + this.GetConstraintSetting(CDRConstraintControlEnum.ValidateLicenseType, out setting);
            if (res.IsSuccess)
            {
                if (setting == CDRConstraintsEnum.Required)
                {
                    if (oLicense.LicenseCategory.Code.Length <= 0)
                    {
                        string msg = "License Category is required";
                        if (ValidationErrorList != null)
                        {
                            AddToValidationList(ValidationErrorList, idx++, eValidationErrors.ConstraintError, msg, "");
                            isContinue = false;
                        }
                    }
                }
            }

            // Priority
            res = res + this.GetConstraintSetting(CDRConstraintControlEnum.ValidatePriority, out setting);
            if (res.IsSuccess)
            {
                if (setting == CDRConstraintsEnum.Required)
                {
                    if (oLicense.Priority.Code.Length <= 0)
                    {
                        string msg = "Priority is required";
                        if (ValidationErrorList != null)
                        {
                            AddToValidationList(ValidationErrorList, idx++, eValidationErrors.ConstraintError, msg, "");
                            isContinue = false;
                        }
                    }
                }
            }

            // License Description
            res = res + this.GetConstraintSetting(CDRConstraintControlEnum.EnterComments, out setting);
            if (res.IsSuccess)
            {
                if (setting == CDRConstraintsEnum.Required)
                {
                    if (oLicense.Comments.Length <= 0)
                    {
                        string msg = "Comments are required";
                        if (ValidationErrorList != null)
                        {
                            AddToValidationList(ValidationErrorList, idx++, eValidationErrors.ConstraintError, msg, "");
                            isContinue = false;
                        }
                    }
                }
            }

            return isContinue;
        }
 
        private bool CheckConstraintOnApplicantTab(Hashtable[] ValidationErrorList, ITradeLicense oLicense, ref Result res)
        {
            bool isContinue = true;
            CDRConstraintsEnum setting = CDRConstraintsEnum.None;
            int idx;

            if (ValidationErrorList != null)
                idx = ValidationErrorList[0].Count;
            else idx = 0;

            // With the billing server license, a license that has no contact flagged as
            // responsible account holder fails this check.
            if (CurrentUser.HasPurchasedServerLicense("CDR Billing")) 
            {
                ILicenseContact respAccountHolder = oLicense.LicenseContacts.Cast<ILicenseContact>().FirstOrDefault(x => x.IsRespAccountHolder);

                if (respAccountHolder == null)
                {
                    string msg = LoadLocalString("AccountHolderRequired", GetType().BaseType);
                    AddToValidationList(ValidationErrorList, idx++, eValidationErrors.ConstraintError, msg, "");
                    isContinue = false;
                }
            }

            // Applicant
            res = res + this.GetConstraintSetting(CDRConstraintControlEnum.ValidateApplicant, out setting);
            if (res.IsSuccess)
            {
                // A Required applicant constraint with no additional contacts also fails. idx is
                // not advanced because this is the last entry written here.
                if ((setting == CDRConstraintsEnum.Required) && (oLicense.LicenseContacts.Count <= 0))
                {
                    string sError = "";
					Result resLocal = LoadLocalString(ref sError, "ReqdApplicant");
					if (resLocal.IsNoDataFound)
						sError = "Additional contact is required";
					AddToValidationList(ValidationErrorList, idx, eValidationErrors.ConstraintError, sError, "");
					isContinue = false;
                }
            }

            return isContinue;
        }

		#region CONSTRAINTS
		private Result GetConstraintSetting(CDRConstraintControlEnum ctl, out CDRConstraintsEnum setting)
		{
			Result res = Result.Success;

			setting = CDRConstraintsEnum.None;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
			IConstraint cons = (IConstraint)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.Constraint", null, CurrentUser);
			// Loads the constraint row for this control type and the license's type. None is
			// returned when no type is chosen (key 1 or less), no row exists, or a component is
			// unavailable.
			if (cons != null && license != null && license.LicenseType.LicenseTypeKey > 1)
			{
				DBOperativeCollection col = new DBOperativeCollection();
				col.Add(new IDOperativeByCommonID("CDR.TradeLicense", "Constraint.ConstraintControlType", DBOp.Equals, ctl));
				col.Add(new IDOperativeByCommonID("CDR.TradeLicense", "Constraint.LicenseTypeKey.LicenseTypeKey", DBOp.Equals, license.LicenseType.LicenseTypeKey));
				res = cons.Load(col);
				if (res.IsSuccess && !res.IsNoDataFound)
				    setting = cons.Setting;
			}

			return res;
		}

		private Result SetEditBoxConstraint(string ctlId, CDRConstraintsEnum setting)
		{
			Result res = Result.Success;

			// Required makes the control shown, enabled and required; Disabled makes it shown,
			// disabled and cleared; Hide makes it hidden and cleared. Other settings, None
			// included, leave the control as it is.
			switch (setting)
			{
				case CDRConstraintsEnum.Required:
					base.SetControlAttribute(ctlId, "Required", true);
					base.EnableControl(ctlId, true);
					base.SetControlAttribute(ctlId, "Visible", true);
					break;

				case CDRConstraintsEnum.Disabled:
					base.SetControlAttribute(ctlId, "Required", false);
					base.EnableControl(ctlId, false);
					base.SetControlAttribute(ctlId, "Visible", true);
					base.SetControlValue(ctlId, "");
					break;

				case CDRConstraintsEnum.Hide:
					base.SetControlAttribute(ctlId, "Visible", false);
					base.SetControlValue(ctlId, "");
					break;
			}

			return res;
		}

		#endregion

		#region OBTAIN_DATA

		private Result ApplyConstraintOnInformationTab()
		{
			Result res = Result.Success;
			//LicenseCategory
			CDRConstraintsEnum setting = CDRConstraintsEnum.None;

			res = this.GetConstraintSetting(CDRConstraintControlEnum.ValidateLicenseType, out setting);
			res += this.SetEditBoxConstraint(this.GetDecoratedName("ebLicenseCategory"), setting);

			//Priority
			res += this.GetConstraintSetting(CDRConstraintControlEnum.ValidatePriority, out setting);
			res += this.SetEditBoxConstraint(this.GetDecoratedName("PriorityEditBox"), setting);

			//LicenseDescription
			res += this.GetConstraintSetting(CDRConstraintControlEnum.EnterComments, out setting);
			ITradeLicense license;

			// Comments are handled separately. Hide hides the whole group box and blanks the
			// license comments directly, and None resets the field to enabled, optional and
			// visible.
			switch (setting)
			{
				case CDRConstraintsEnum.Required:
					base.SetControlAttribute(base.GetDecoratedName(CommentsTitle), "Required", true);
					base.SetControlAttribute(base.GetDecoratedName(CommentsTitle), "Enabled", true);
					base.SetControlAttribute(base.GetDecoratedName(CommentsTitle), "Visible", true);
					break;

				case CDRConstraintsEnum.Disabled:
					base.SetControlAttribute(base.GetDecoratedName(CommentsTitle), "Required", false);
					base.SetControlAttribute(base.GetDecoratedName(CommentsTitle), "Enabled", false);
					base.SetControlAttribute(base.GetDecoratedName(CommentsTitle), "Visible", true);
					base.SetControlValue(base.GetDecoratedName(CommentsTitle), "");
					break;

				case CDRConstraintsEnum.Hide:
					base.SetControlAttribute(base.GetDecoratedName("gbComments"), "Visible", false);
					license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
					license.Comments = "";
					break;

				default:
					base.SetControlAttribute(base.GetDecoratedName(CommentsTitle), "Required", false);
					base.SetControlAttribute(base.GetDecoratedName(CommentsTitle), "Enabled", true);
					base.SetControlAttribute(base.GetDecoratedName(CommentsTitle), "Visible", true);
					break;
			}

			return res;
		}

		private Result ApplyConstraintOnApplicantTab(bool hasTypeChanged = false)
		{
			// Adds or configures the primary applicant's contact applet according to the
			// ValidateApplicant constraint. It then sets up the responsible-account-holder
			// checkbox, forces the contact applet non-licensed and required, and reloads the grid.
			Result res = Result.Success;

			string sMoniker = "Welririx.Resources.ContactControlApplet";
			string sBind = "PrimaryApplicant.Contact.ContactKey";

			CDRConstraintsEnum setting = CDRConstraintsEnum.None;

			res = GetConstraintSetting(CDRConstraintControlEnum.ValidateApplicant, out setting);

			if (res.IsSuccess)
			{
				VisualDelegate vdContact = FindChild("Welririx.Resources.ContactControlApplet");

                if (vdContact == null)
                {
                    switch (setting)
                    {
                        case CDRConstraintsEnum.Required:
                            // The contact applet is added inside the decorated container and bound
                            // to the primary applicant's contact key, so SetPrimaryApplicant can
                            // read its PrimaryKey later.
                            res = base.AddChildAppletEx(null, sMoniker, ContactTabDecorator + "uccLicenseContact", sBind, true, false);
                            break;

                        case CDRConstraintsEnum.Hide:
                            res += SwapView(ContactTabDecorator + "uccLicenseContact", PagePath + "/LicApplicationBlank.ascx");
                            break;

                        default:
                            res = base.AddChildAppletEx(null, sMoniker, ContactTabDecorator + "uccLicenseContact", sBind, true, false);
                            break;
                    }
                }
                else
                {
                    switch (setting)
                    {
                        case CDRConstraintsEnum.Required:
                            res += CallChildApplet(vdContact, "SetRequired", true);
                            break;
                        case CDRConstraintsEnum.Hide:
                            // Hide clears the loaded contact before swapping in the blank view, so
                            // no contact key lingers behind the hidden control.
                            res = CallChildApplet(vdContact, "LoadContact", 0);
                            res += SwapView(ContactTabDecorator + "uccLicenseContact", PagePath + "/LicApplicationBlank.ascx");
                            break;
                        default:
							res += CallChildApplet(vdContact, "SetRequired", CurrentUser.HasPurchasedServerLicense("CDR Billing"));
							break;
                    }
                }
            }

            #region Applicant
            ICommonApplication licApplication = CompList.GetById<ICommonApplication>(m_CDRLICENSE);
            ICommonApplicant oApplicant = (ICommonApplicant)CompList.GetById<ICommonApplicant>(m_LicenseContact);
            if (licApplication != null && oApplicant != null) 
            { 
                // The working contact is linked to the application before the checkbox properties
                // are set, so those settings see the application type.
                oApplicant.CommonApplication = licApplication;
                res += base.SetRespAccountHolderCheckBoxProperties(licApplication.CommonApplicationType, oApplicant, 
                    RespAccountHolderCBCtrlId, hasTypeChanged);
            }
            else
                res += new Result(
                    this, 
                    ResultCodesApplet.NULLComponent, 
                    ResultSeverity.Error, 
                    "TradeLicense and/or LicenseContact component is null in ApplyConstraintOnApplicantTab()");
            #endregion

            VisualDelegate vdCont = FindChild("Welririx.Resources.ContactControlApplet");
            if (vdCont != null)
            {
                // This runs after the constraint switch, so the contact applet ends up required
                // and non-licensed whenever it exists.
                res += SetDelegateProperty(vdCont, "IsLicensed", false);
                res += CallChildApplet(vdCont, "SetRequired", true);
            }
            
            res += LoadApplicantsGrid();

            return res;
        }

		private void RemoveApplicantChildApplets()
		{
            // Removes the contact control applet child when one exists.
            VisualDelegate vdCont = FindChild("Welririx.Resources.ContactControlApplet");
            if (vdCont != null)
                RemoveChild(vdCont.AppletID);
		}

		#endregion

		#region RULE

		public Result Rule_swpContacts(params object[] keys)
		{
			Result res = Result.Success;
			res += this.FillTab("tpApplInfo", "tpgApplApplicants", this.PagePath + "/StartLicContactsTab.ascx");
			// The decorator is derived only once. For example, a client ID of
			// "ab_uccLicenseContact" gives "ab_".
			if(ContactTabDecorator == null)
			{
				UserControlContainer ucc = (UserControlContainer)FindControl("uccLicenseContact");
				if (ucc != null)
				{
					ContactTabDecorator = ((Control)ucc).ClientID.Substring(0, ((Control)ucc).ClientID.IndexOf("uccLicenseContact"));
				}
			}

			return res;
		}

		public Result Rule_swpLicenseInformation(params object[] keys)
		{
			Result res = Result.Success;
			res += this.FillTab("tpApplInfo", "tpgApplJobDescription", this.PagePath + "/StartLicLicInfoTab.ascx");
			return res;
		}

		public Result Rule_swpDetails(params object[] keys)
		{
			Result res = Result.Success;
			// keys[0] names the tab page to fill. Details are then reconciled as a first load,
			// which rebuilds the agency views without refilling the tab again.
			res = this.FillTab("tpApplInfo", (string)keys[0], this.PagePath + "/StartLicDetailsTab.ascx");
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
			if (license != null)
				res = ReloadAgencyDetailRecords(true);

			return res;
		}
		#endregion

		#region TABEVN

		public Result OnSelectApplicantsTab()
		{
			Result res = Result.Success;
			this.SaveStateValue(m_CurrentTab, "tpgApplApplicants");
			TabPageState tabPageState = (TabPageState)GetStateValue("TabPageState");
			if (tabPageState != null)
			{
				// Constraints apply only on the first selection after TabPageState is reset.
				// Without a TabPageState they apply on every selection.
				if (tabPageState.ContactIsLoaded)
				{
					return res;
				}
				else
					tabPageState.ContactIsLoaded = true;
			}

			res += ApplyConstraintOnApplicantTab();

			return res;
		}

        public Result OnSelectLicenseInformationTab()
        {
            Result res = Result.Success;
            this.SaveStateValue(m_CurrentTab, "tpgApplJobDescription");
            TabPageState tabPageState = (TabPageState)GetStateValue("TabPageState");
			if (tabPageState != null)
			{
				if (tabPageState.InfoIsLoaded)
				{
					return res;
				}
				else
					tabPageState.InfoIsLoaded = true;
			}

            res += ApplyConstraintOnInformationTab();
            return res;
        }

		public Result OnSelectWorkbenchTab()
		{
			// Marks Details as visited, so OnSaveClick skips its start-detail condition check, and
			// reconciles the details on every visit.
			IsDetailTabClicked = true;
			Result res = Result.Success;
            this.SaveStateValue(m_CurrentTab, "tpgApplDetails");
            res += ReloadAgencyDetailRecords(false);
			TabPageState tabPageState = (TabPageState)GetStateValue("TabPageState");
			if (tabPageState != null)
			{
				if (tabPageState.DetailsIsLoaded)
				{
					return res;
				}
				else
					tabPageState.DetailsIsLoaded = true;
			}
			return res;
		}

		public Result OnValidateTabPage(params object[] ids)
		{
			Result result = Result.Success;
			if(ids.Length > 0)
			{
                // Records the tab request so Continue can complete it after a validation prompt.
                ValidationType = "Tab";
                NextTab = (string)ids[0];
                result = this.ValidateChildApplets();
                // A child-applet failure or warning stops the switch. The tab changes only when
                // the page controls also pass.
                if ((result.IsSuccess == false) || (result.Severity == ResultSeverity.Warning))
                    return result;
                if(this.ValidatePageControls())
				    result += this.SetCurrentTab("tpApplInfo", (string)ids[0]);
			}
			return result;
		}
		#endregion

        #region NEW VALIDATION
        /// <summary>
        /// GetLicTypeValidationFlags
        /// </summary>
        /// <param name="sLicType"></param>
        /// <param name="bIsValid"></param>
        /// <param name="bIsExpired"></param>
        /// <param name="bIsEmpty"></param>
        /// <param name="sMessage"></param>
        /// <returns></returns>
		private Result GetLicTypeValidationFlags(string sLicType, ref bool bIsValid, ref bool bIsExpired, ref bool bIsEmpty, ref string sMessage)
		{
			// Produces the message for a type name. A valid, unexpired type without rights gets
			// NoAccess; a valid but expired type gets Expired; an invalid one gets Invalid. An
			// empty type counts as valid and produces no message. Rights are checked on sLicType
			// while validity comes from the license component.
			Result res = Result.Success;
			Result resLocal = Result.Success;
			bool bLicTypeRights = false;
			bIsValid = false;
			bIsExpired = false;
			bIsEmpty = false;
			sMessage = "";
			if (sLicType != null && sLicType.Length > 0 && sLicType != " ")
				bLicTypeRights = base.CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + sLicType + "/License/Start License/Start License");
			this.ValidateLicenseType(false, ref bIsValid, ref bIsExpired, ref bIsEmpty);
			if (!bIsEmpty && !bIsExpired && bIsValid == true && !bLicTypeRights)
			{
				resLocal = base.LoadLocalString(ref sMessage, "NoAccessLicType");
				if (resLocal.IsNoDataFound)
					sMessage = "User does not have access rights to this license type";
			}
			else if (!bIsEmpty && bIsExpired == true && bIsValid == true)
			{
				resLocal = base.LoadLocalString(ref sMessage, "ExpiredLicType");
				if (resLocal.IsNoDataFound)
					sMessage = "License type has expired";
			}
			else if (!bIsValid)
			{
				resLocal = base.LoadLocalString(ref sMessage, "InvalidLicType");
				if (resLocal.IsNoDataFound)
					sMessage = "Invalid license type";
			}
			return res;
		}
		#endregion

		private Result ValidateLicenseType(bool bUpdateTypeKey, ref bool bIsValid, ref bool bIsExpired, ref bool bIsEmpty)
		{
			// An empty or single-space type is both valid and empty. Otherwise it is valid only
			// when it loads with data and a key above 1; expiry today or earlier sets bIsExpired,
			// and bUpdateTypeKey copies the loaded key onto the license.
			Result res = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
			bIsExpired = false;
			bIsValid = false;
			bIsEmpty = true;
			if(license != null)
			{
				if(license.LicenseType.LicenseType.Length == 0 || license.LicenseType.LicenseType == " ")
				{
					bIsValid = true;
				}
				else
				{
					bIsEmpty = false;
					ILicenseType licType = (ILicenseType)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.LicenseType", null, CurrentUser);
					if(licType != null)
					{
						licType.LicenseType = license.LicenseType.LicenseType;
						res = licType.LoadByID();
						if(!res.HasFailed && res.IsSuccess && res.Code != Result.NoDataFound.Code && licType.LicenseTypeKey > 1)
						{
							DateTime dtExpire = licType.ExpireDate;
							DateTime dtNow = DateTime.Now;
							if (!Component.IsEmptyValue(dtExpire.Date) && dtNow.Date >= dtExpire.Date)
							{
								bIsExpired = true;
							}
                            if (bUpdateTypeKey)
                                license.LicenseType.LicenseTypeKey = licType.LicenseTypeKey;
							bIsValid = true;
						}
					}
				}
			}
			return res;
		}

        /// <summary>
        /// Returns whether the license type of the current license has start details.
        /// </summary>
        /// <returns></returns>
        private bool HasStartDetails()
        {
            // Applies the same start-detail rule as the overload that takes a license, reading the
            // license from CompList. It returns false when the license is missing.
            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_CDRLICENSE);
            bool bHasStart = false;
            if (license != null)
            {
                foreach (ILicenseDetailType type in license.LicenseType.LicenseDetailTypes)
                {
                    if (type.IsShownInStartLicense &&
                        (type.AddOnProcessState.IsInitialProcessState || type.AddOnProcessState.Code.Trim() == ""))
                    {
                        if (type.IsEffective)
                        {
                            bHasStart = true;
                            break;
                        }
                    }
                }
            }
            return bHasStart;
        }
        #endregion
	}
}
