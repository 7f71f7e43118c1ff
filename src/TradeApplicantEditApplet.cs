using System;
using Welririx.Core;
using Welririx.CDR;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls ;
using Welririx.UI.Web.Events ;
namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Applet for adding or editing one licence contact in a modal window. It keeps the contact and
	/// its licence in CompList under m_CONTACT and m_LICENSE, and it asks the user to confirm
	/// primary-applicant and responsible-account-holder changes before saving.
	/// </summary>
	public class TradeApplicantEditApplet : CDRChangeApplicantsAppletBase
	{
		#region Declarations
		private const string m_CONTACT ="LicenseContact";
		private const string m_PRIMARY ="Primary";
		private const string m_EDIT ="Edit";
		private const string m_LASTCONTACTKEY = "LastContactKey";
		private const string m_CAPACITY = "Capacity";
		private const string m_LICENSE = "TradeLicense";

		/// <summary>
		/// CurrentPage starts as "TradeApplicantEdit.aspx". Save changes it to the confirmation
		/// page's URL, so InitialLoad then skips its setup.
		/// </summary>
		private const string m_CURRENTPAGE = "CurrentPage";
        private const string RespAccountHolderCBCtrlId = "cbRespAccountHolder";
		#endregion //Declarations

		#region Properties
		/// <summary>
		/// Returns current page
		/// </summary>
		protected string CurrentPage
		{
			get{return (string)GetStateValue(m_CURRENTPAGE);}
			set{SaveStateValue(m_CURRENTPAGE,value);}
		}

		///<summary>
		///This is for applicant type code description swap
		///</summary>
		protected string CapacityCode
		{
			get{return (string)this.GetStateValue(m_CAPACITY);}
			set{SaveStateValue(m_CAPACITY,value);}
		}

		///<summary>
		///This is for ContactNameSwap
		///</summary>
		protected int LastContactKey
		{
			// This cast throws if state holds no value, so SetDefaultValues must run before any
			// read.
			get{return (int)this.GetStateValue(m_LASTCONTACTKEY);}
			set{SaveStateValue(m_LASTCONTACTKEY,value);}
		}
		#endregion
		#region overrides. PageUrl,CleanUpStateSettings,SetDefaultValues

		/// <summary>
		/// Returns the path to the applicant phsical page
		/// </summary>
		protected override string PageUrl{ get{return base.PagePath +"/TradeApplicantEdit.aspx" ;} }

		/// <summary>Applet editing or adding mode</summary>
		/// <value><c>true</c> if [edit]; otherwise, <c>false</c>.</value>
		protected bool Edit
		{
			get{return (bool)GetStateValue(m_EDIT);}
			set{SaveStateValue(m_EDIT,value);}
		}

		/// <summary>
		/// Cleans up state settings for the applet.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			// Every key cleared here is set in SetDefaultValues. Any state key added later must be
			// cleared here as well.
			ClearStateValue(m_EDIT);
			ClearStateValue(m_LASTCONTACTKEY);
			ClearStateValue(m_CAPACITY);
			ClearStateValue(m_CURRENTPAGE);
			base.CleanUpStateSettings();
		}

		/// <summary>
		/// Applet default values
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Edit =false;
			// Save treats a ContactKey of 1 or less as no contact chosen. The starting value of 1
			// matches that rule.
			LastContactKey = 1;
			CapacityCode="";
			CurrentPage = "TradeApplicantEdit.aspx";
			ApplicationComponentId = m_LICENSE;
			ApplicantComponentId = m_CONTACT;
			return base.SetDefaultValues ();
        }
        #endregion

		#region init views
		///<summary>
		///This is the entry for the applet for Search Component
		///</summary>
		public Result InitView(ILicenseContact applicant,ITradeLicense license,EventDelegate SetValues)
		{
			// The delegate must be stored before the shared InitView runs, because that call opens
			// the modal window.
			SetParentValues = SetValues;//Set values in parent
			ApplicantChangeAction = CDRApplicantChangeAction.AddEditAdd;
			return InitView(applicant,license);
		}

		/// <summary>First entry to edit CDR TradeLicense Applicant Control. Displays the contact
		/// selected in an edit boxes as well as a modifying the the TradeLicense Applicant relationship.</summary>
		/// <param name="License">The TradeLicense the contact is referred from.
		/// Should not be null or new object.</param>
		/// <returns>Result object. Returns ApplicationResults.oldResult if the TradeLicense param was null
		/// or a new object.</returns>
		public Result InitView(ILicenseContact LicenseContact,ITradeLicense oLicense)
		{
			Result result = Result.Success;
			Edit = true; 	// browse mode
            ApplicantChangeAction = CDRApplicantChangeAction.AddEditAdd;
			// A new component is filled with copies, so the user edits a copy and the passed-in
			// contact is not changed until save.
			ILicenseContact con = (ILicenseContact)NewComponent("Welririx.CDR.TradeLicense.LicenseContact");
			con.TradeLicense = oLicense;
			con.Contact.CopyFrom(LicenseContact.Contact);
			con.Capacity.Code = LicenseContact.Capacity.Code;
			con.CopyFrom(LicenseContact);
			// CompList.Add is called on every InitView. Calling InitView twice on one instance
			// would add m_CONTACT and m_LICENSE a second time.
			CompList.Add(m_CONTACT,con);
			CompList.Add(m_LICENSE,oLicense);
            // Initialize the other child applets.
            // The CompList determines if they get initialized in 'edit' or
			// 'create' mode.
			result = InitView();                        

			return result;
		}

		///<summary>
		///Inits the view for the create mode.
		///It will set SetParentValues in the applet. From Search database this is the setValues delegate.
		///</summary>
		public Result InitView(ITradeLicense license,EventDelegate SetValues)
		{
			SetParentValues = SetValues;
			ApplicantChangeAction = CDRApplicantChangeAction.AddEditEdit;
			return InitView(license);
		}

		/// <summary>Applet entry for creating new applicants. this should be the
		/// first method after the constructor is called. Should be used when creating
		/// happens.</summary>
		/// <param name="oLicense">The license the contact is to be attached to on edit
		/// screen open.</param>
		/// <returns>Result object.</returns>
		public Result InitView(ITradeLicense oLicense)
		{
			Result result = Result.Success;
			Edit = false;	// create mode
            ApplicantChangeAction = CDRApplicantChangeAction.AddEditEdit;
			ILicenseContact con = (ILicenseContact)NewComponent("Welririx.CDR.TradeLicense.LicenseContact");
			con.TradeLicense = oLicense;
			// ApplicantKey 0 and the New type mark a contact not yet saved. Edit is false, so
			// ApplicantEditSave adds it rather than updating one.
			con.ContactType = OtherContactType.New;
			con.ApplicantKey = 0;
			CompList.Add(m_CONTACT,con);
			CompList.Add(m_LICENSE,oLicense);

			// Initialize the other child applets.
			// The CompList determines if they get initialized in 'edit'
			// or 'create' mode.
            result = InitView(); 

			return result;
		}

		/// <summary>Called by the client web application after it has paint this
		/// control instance. It returns the JavaScript code to execute by the client
		/// to make this instance visible.
		/// Need to override to display as Modal Windows </summary>
		/// <returns>The JavaScript code to be eval()ed by the client.</returns>
		public override Result InitView()
		{
			// Opens an 800 by 636 modal window for the applet's page.
			return OpenModalWindow(PageUrl,800,636,"License Contact");
		}
		#endregion //Init Views

		#region InitialLoad
		/// <summary>
		/// Load values from database
		/// </summary>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;

			ICommonApplication oLicense=CompList.GetById<ICommonApplication>(m_LICENSE);
			ICommonApplicant oLicenseApplicant = CompList.GetById<ICommonApplicant>(m_CONTACT);

            // The CurrentPage check stops the child applet being added a second time and the check
            // box being set up again when the confirmation page loads.
            if (oLicenseApplicant != null && oLicense != null && CurrentPage == "TradeApplicantEdit.aspx")
            {
                // Show Responsible account holder check box only on initial load of page
                result += SetRespAccountHolderCheckBoxProperties(oLicense.CommonApplicationType, RespAccountHolderCBCtrlId);

				// The responsible-account-holder flag is reset to Unknown on each open, so a
				// confirmation starts from no answer.
				oLicenseApplicant.CommonApplication.CommonApplicationType.RespAccountHolder = CDRRespAccountHolder.Unknown;

				const string controlName = "Welririx.Resources.ContactControlApplet";
				const string contacttype = "LicenseContact.Contact.ContactKey";
                result += AddChildAppletEx(null,controlName, "uccLicenseContactSwap",contacttype,true, false);

				// Removes the NA choice from the applicant-type drop-down.
				result += Page.AddCommand(new CmdRemoveDropDownSelection("ddbApplicantType",OtherContactType.NA.ToString()));
				result += base.InitialLoad();
			}

			return result;
		}
		#endregion

		#region UserDefined Methods
		/// <summary>Confirms creation of a primary contact. Needs to override
		/// what is done in the super class so that the create action is 
		/// performed when no override take place.</summary>
		/// <returns>Result object</returns>
		public Result OnPrimaryCheckNoClick()
		{
			Result result = Result.Success;
			try
			{
				// Declining the primary change cancels the whole edit and closes the window
				// without saving.
				result = base.OnPrimaryCheckNoClick(CompList.GetById<ICommonApplicant>(m_CONTACT));
				if (result.IsSuccess)
				{
					result = CloseAndCancel();
				}
			}
			catch (Exception e)
			{
				result = new Result(-1L, ResultSeverity.Error, e);
			}
			return result;
		} 


		/// <summary>Confirms creation of a primary contact.</summary>
		/// <returns></returns>
		public Result OnPrimaryCheckYesClick()
		{
			Result result = Result.Success;
			try
			{
				ICommonApplication oLicense = CompList.GetById<ICommonApplication>(m_LICENSE);
				ICommonApplicant oLicenseApplicant = CompList.GetById<ICommonApplicant>(m_CONTACT);
				// The save happens after the yes answer. The window closes only if the save
				// succeeds.
				result = base.OnPrimaryCheckYesClick(oLicense, oLicenseApplicant);
                if (result.IsSuccess)
                {
                    result = CloseView(false);
                }
			}
			catch(Exception ex)
			{
				result = new Result(-1L, ResultSeverity.Error, ex);
			}
			return result;
		}

        /// <summary>Confirms creation of a responsible account holder.</summary>
        public Result OnRespAccountCheckYesClick()
        {
            Result result = Result.Success;
            // Unlike the other handlers, this one has no try/catch, so exceptions pass to the
            // caller.
            ICommonApplication oLicense = CompList.GetById<ICommonApplication>(m_LICENSE);
            ICommonApplicant oLicenseApplicant = CompList.GetById<ICommonApplicant>(m_CONTACT);
            result = base.OnRespAccountCheckYesClick(oLicense, oLicenseApplicant, (short)CDRRespAccountHolder.IsRespAccountHolder);

            if (result.IsSuccess)
            {
                // Closes the confirmation window and raises ApplicantEditSave, so the pending save
                // finishes in this applet.
                result = CloseModalView("ApplicantEditSave", true);
            }
            return result;
        }

        /// <summary>Cancel creation of a responsible account holder.</summary>
        public Result OnRespAccountCheckNoClick()
        {
            Result result = Result.Success;
            try
            {
                result = base.OnRespAccountCheckNoClick(CompList.GetById<ICommonApplicant>(m_CONTACT));
                if (result.IsSuccess)
                {
                    result = CloseAndCancel();
                }
            }
            catch (Exception e)
            {
                result = new Result(-1L, ResultSeverity.Error, e);
            }
            return result;
        }

        /// <summary>
        /// Give correct keys to the contacts
        /// </summary>
        private void MakeKey (ILicenseContactCollection applicants)
        {
            // Keys start at 2 and rise by one per contact. For three contacts the keys are 2, 3
            // and 4.
            int nextKey = 1;
            foreach(ILicenseContact aLicenseApplicant in applicants)
            {
                nextKey++;
                aLicenseApplicant.ApplicantKey = nextKey;
            }
        }

        /// <summary>
        /// Save here call ApplicantEditSave
        ///</summary>
        public Result OnTradeLicenseContactEditSave()
        {
            Result result = Result.Success;
            ICommonApplicant comp = CompList.GetById<ICommonApplicant>(m_CONTACT);
            ICommonApplication license = CompList.GetById<ICommonApplication>(m_LICENSE);
            // Cleared on every save, so a URL left from an earlier attempt cannot open a
            // confirmation page again.
            _ChangeApplicantURL = string.Empty;

			// Validate page controls
            if (ValidatePageControls()== false)
                return result;

			// Validate child applets
            result = base.ValidateChildApplets();
			// Any child failure is returned as code 2290971. A later check for that code then
			// stops the save.
			if (result.IsSuccess == false || result.Severity == ResultSeverity.Verification)
			{
				return new Result(2290971L, ResultSeverity.Verification, "ValidateChildApplet failed");
			}

			// Check Invalid Contact Key
			if (result.IsSuccess == false || comp.Contact.ContactKey <= 1 || result.Code == 1274994L)
				return result;

            // A success code of 2290981 means a primary-applicant change and 2290982 means a
            // responsible-account-holder change. Either one needs confirmation before saving.
            result = CDRUtils.ValidateApplicants(license, license.CommonApplicationType, comp, ApplicantChangeAction);
            if (result.IsSuccess == false)
				return result;

			// Check for applicant changes!
			if (result.IsSuccess && result.IsNoDataFound == false)
			{
				// Display configurable message!!!!
				string windowTitle = string.Empty;
				switch(result.Code)
				{
					case 2290981L:
					{
						// Replaces the last path segment with the confirmation page's path. For
						// example, "a/b/X" becomes
						// "a/b/CDRCommonApplet/ChangeApplicantCheck.aspx".
						_ChangeApplicantURL = System.Text.RegularExpressions.Regex.Replace(this.PagePath,
							"([^/]+)$", @"CDRCommonApplet/ChangeApplicantCheck.aspx");
						windowTitle = GetConfirmApplicantChangeWindowTitle(2290981L);
						break;
					}
					case 2290982L:
					{
						_ChangeApplicantURL = System.Text.RegularExpressions.Regex.Replace(this.PagePath,
							"([^/]+)$", @"CDRCommonApplet/RespAccountHolderCheck.aspx");
						windowTitle = GetConfirmApplicantChangeWindowTitle(2290982L);
						break;
					}
				}
				if (_ChangeApplicantURL.Length > 0)
				{
					// Setting this stops InitialLoad from running its setup again while the
					// confirmation page is shown.
					CurrentPage = _ChangeApplicantURL;
					result = OpenModalWindow(_ChangeApplicantURL, 600, 236, windowTitle);
					if (result.IsSuccess)
					{
						// Code 2290971 tells the check below not to save now. The confirmation
						// handlers finish the save later.
						result = new Result(2290971L, ResultSeverity.Verification,
							"Displaying Change Applicant confirmation message box for EditApplicants.");
					}
				}
			}

			// The save is reached only when no confirmation window was opened.
			if (result.IsSuccess && result.Code != 2290971L)
			{
				// Otherwise, save!
				result = ApplicantEditSave();
            }
            return result;
        }

        public Result ApplicantEditSave()
        {
            // Edit chooses between updating the contact and adding a new one.
            return base.ApplicantEditSave(Edit);
        }

        /// <summary>
        /// Handles applicant modal window close. Closes the modal window. 
        /// If event is from sync up continue saving in modal window applet...
        ///</summary>
        public Result OnApplicantModalClose()
        {
            Result result = Result.Success;
            result = CloseModalView();
            return result;
        }

        public Result OnSelectApplicantType()
        {
            Result result = Result.Success;
            bool isLicensed = false;
            ILicenseContact oContact = (ILicenseContact)CompList.GetByID(m_CONTACT);
            // The lookup uses the same control name that InitialLoad gave to AddChildAppletEx, so
            // the two must stay in step.
            VisualDelegate oApp = FindChild("Welririx.Resources.ContactControlApplet");
            if (oApp != null && oContact != null)
            {
                // The contact control is told to treat the contact as licensed only for the
                // Licensed type.
                if (oContact.ContactType == OtherContactType.Licensed)
                    isLicensed = true;
                SetDelegateProperty(oApp, "IsLicensed", isLicensed);
            }
            return result;
        }

        public override Result OnCheckApplicantOk()
        {
            Result result = Result.Success;
            ICommonApplication oLicense = CompList.GetById<ICommonApplication>(m_LICENSE);
            ICommonApplicant oLicenseApplicant = CompList.GetById<ICommonApplicant>(m_CONTACT);
            // The responsible-account-holder flag is saved as confirmed. The window then closes
            // and ApplicantEditSave is raised.
            result = base.OnCheckApplicantOk (oLicense, oLicenseApplicant, (short)CDRRespAccountHolder.IsRespAccountHolder);

            if (result.IsSuccess)
            {
                result = CloseModalView("ApplicantEditSave", true);
            }
            return result;
        }

        public override Result OnCheckApplicantCancel()
        {
            return base.OnCheckApplicantCancel (CompList.GetById<ICommonApplicant>(m_CONTACT));
        }
		#endregion
    }
}
