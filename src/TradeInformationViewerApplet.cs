/*
 * Drives a trade license viewer: a search fills a license collection, one license at a time is
 * loaded into the view component, and next and previous buttons step through the results. After
 * each load, the user's type and status rights choose between the tabbed view and a blank group
 * box titled with the license number. Popups and child applets act on the license and return
 * through callbacks that reload it and refresh labels, grids and links. Shared state lives in the
 * applet state store (index, flags, control prefixes captured at load) and in a per-instance
 * session key that names a popup's target control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using ComponentCollection = Welririx.Core.Business.ComponentCollection;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.CDR;
using Welririx.CDR.TradeLicense;

namespace Welririx.CDR.TradeLicense
{
	public class TradeInformationViewerApplet : Welririx.UI.Web.InfoViewerApplet
	{
		/// <summary>
		/// Ids for CompList entries, user control containers and navigation bar buttons.
		/// SetDefaultValues registers the component ids here and every CompList.GetByID call reads
		/// them back, so any change must match in both places.
		/// </summary>
		private const string m_COMPID_EventLog		= "EventLog";
		/// <summary>
		/// User control container that holds either the full tabbed view or one of the blank views;
		/// SwapView and the InitialLoad access branch replace its content.
		/// </summary>
		private const string m_UCCID_InformationUCC	= "uccInformationSwap";
		/// <summary>
		/// The navigation bar and its previous and next buttons, which DisableNextAndPreviousButton
		/// always disables or enables together.
		/// </summary>
		private const string m_CTRLID_NavBarID		= "NBApplicationInformationViewer";
		private const string m_CTRLID_Previous		= "btnViewPrev";
		private const string m_CTRLID_Next			= "btnViewNext";
		/// <summary>
		/// Two CompList entries share the TradeLicense type: SearchLicense holds the criteria typed
		/// on the search page and ViewTradeLicense holds the license being shown, so clearing or
		/// loading one leaves the other untouched.
		/// </summary>
		private const string m_COMPID_LICENSE_Search 		= "SearchLicense";
		private const string m_COMPID_LICENSE_View			= "ViewTradeLicense";
		/// <summary>
		/// Holds the licenses loaded by OnSearchLicenses; CurrentlyViewedLicenseIndex points into
		/// it.
		/// </summary>
		private const string m_COMPID_LICENSE_SearchColl		= "TradeLicenseCollection";
		private const string m_COMPID_LICENSE_ParentChild	= "ParentChildRelationship";
		/// <summary>
		/// Registered only when the billing server license is present; without it SetAccountNumber
		/// finds nothing under this id and returns Success without loading.
		/// </summary>
		protected const string m_COMPID_ACCOUNT				= "Account";

		/// <summary>
		/// Keys into the applet's state store, used through GetStateValue, SaveStateValue and
		/// ClearStateValue; CleanUpStateSettings clears every one of them when the applet closes.
		/// </summary>
		private const string m_STATE_CurrentAppIndex		= "CurrentAppIndex";
		private const string m_STATE_GBInformationID		= "GBInformationID";
		private const string m_STATE_GBBlankID				= "GBBlankID";
		private const string m_STATE_ViewDisabled			= "ViewDisabled";

		/// <summary>
		/// True while a popup adds a new event log entry or relationship, false while it edits an
		/// existing one; the save handlers branch on it and clear it after a successful save.
		/// </summary>
		private const string m_STATE_IsAddNotUpdate			= "IsAddNotUpdate";
		/// <summary>
		/// Set only by InitView(object), which opens a single license directly; InitialLoad tests
		/// for its presence, not its value, to pick the direct-view path over the search page path.
		/// </summary>
		private const string m_STATE_NoSearch				= "NoSearch";

		// Decorated id names
		private const string m_STATE_DEC_TabPaneUCC			= "TabPaneUCC";
		/// <summary>
		/// Each key stores the client-id prefix of one user control, captured in
		/// InitialLoad(string) from a known label inside it; ids are then built as prefix plus
		/// control name, for example DecoratorTabPane + labelAppStat1.
		/// </summary>
		private const string m_STATE_DEC_StatusLogUCC		= "StatusLogUCC";
		private const string m_STATE_DEC_EventLogUCC		= "EventLogUCC";
		private const string m_STATE_DEC_DetailsUCC			= "DetailsUCC";
		private const string m_STATE_DEC_AttachmentsUCC		= "AttachmentsUCC";
		private const string m_STATE_DEC_EmployeesUCC		= "EmployeesUCC";
		private const string m_STATE_DEC_ContactsUCC		= "ContactsUCC";
		private const string m_STATE_DEC_ConditionsUCC		= "ConditionsUCC";
		private const string m_STATE_DEC_ReviewsUCC			= "ReviewsUCC";
		private const string m_STATE_DEC_ParentsUCC			= "ParentsUCC";
		private const string m_STATE_DEC_PaymentsUCC		= "PaymentsUCC";
		private const string m_STATE_DEC_ChildrenUCC		= "ChildrenUCC";

		/// <summary>
		/// Result codes passed to new Result(...) by this class: GridStateIsNull from
		/// SetAccessOnGridState, and ComponentFromCompListIsNull wherever a CompList lookup or a
		/// license type check fails.
		/// </summary>
		public struct CustomResultCodes
		{
			public static long GridStateIsNull				= 0;
			public static long ComponentFromCompListIsNull	= 1;
		}
		
		/// <summary>
		/// Session key unique to this applet instance: the instance id plus _SOURCE. Popup openers
		/// store the id of the control that should receive the selection under it, and the close
		/// callbacks read and remove it, so two viewer instances in one session do not overwrite
		/// each other's target.
		/// </summary>
		protected string SessionPopupSource
		{
			get 
			{
				return VContext.InstanceId + "_SOURCE";
			}
		}

		/// <summary>
		/// Search page that InitView() sets as the view page; PagePath supplies the folder.
		/// </summary>
		protected override string PageUrl
		{
			get 
			{
				return base.PagePath + "/TradeInformationViewerSearch.aspx";
			}
		}

		/// <summary>
		/// Position of the shown license within the loaded search collection, 0 when nothing has
		/// been saved yet. OnSearchLicenses resets it to 0, and OnViewPrevious and OnViewNext step
		/// it with pre-decrement and pre-increment so the new value is stored before it is used as
		/// an index.
		/// </summary>
		protected int CurrentlyViewedLicenseIndex
		{
			get 
			{
				return ((GetStateValue(m_STATE_CurrentAppIndex) != null)
					? (int) GetStateValue(m_STATE_CurrentAppIndex)
					: 0);
			}
			set 
			{
				SaveStateValue(m_STATE_CurrentAppIndex, value);
			}
		}
		/// <summary>
		/// Falls back to GBInformation when no value has been saved.
		/// </summary>
		protected string GBBlankID
		{
			get {
				return ((GetStateValue(m_STATE_GBBlankID) != null)
					? (string) GetStateValue(m_STATE_GBBlankID)
					: "GBInformation");
			}
			set {
				SaveStateValue(m_STATE_GBBlankID, value);
			}
		}
		/// <summary>
		/// Client id of the GBInformation group box, saved whenever that control is found on the
		/// server (InitialLoad, or SetBlankGBTitle with bFromSwap true). SetBlankGBTitle with
		/// bFromSwap false sends its title command to this id; the default GBInformation applies
		/// before any save.
		/// </summary>
		protected string GBInformationID
		{
			get {
				return ((GetStateValue(m_STATE_GBInformationID) != null)
					? (string) GetStateValue(m_STATE_GBInformationID)
					: "GBInformation");
			}
			set {
				SaveStateValue(m_STATE_GBInformationID, value);
			}
		}
		/// <summary>
		/// Page currently viewed; both InitialLoad overloads match substrings of it to decide which
		/// page-specific setup to run.
		/// </summary>
		protected string CurrentPage
		{
			get
			{
				return VContext.Page.ViewPage;
			}
		}
		/// <summary>
		/// True while the blank group box view is shown because the user lacks view rights for the
		/// current license. Navigation and search read it to choose between swapping views and only
		/// updating the title; a missing state value reads as false.
		/// </summary>
		protected bool ViewDisabled
		{
			get {
				return ((GetStateValue(m_STATE_ViewDisabled) != null)
						&& (bool) GetStateValue(m_STATE_ViewDisabled));
			}
			set {
				SaveStateValue(m_STATE_ViewDisabled, value);
			}
		}

		/// <summary>
		/// Prefix of the tab pane control, used for most tab labels, links and sub-containers. It
		/// is an empty string until InitialLoad captures it, and while it is empty the names are
		/// used undecorated.
		/// </summary>
		protected string DecoratorTabPane
		{
			get 
			{
				return (string) ((GetStateValue(m_STATE_DEC_TabPaneUCC) != null)
					? (string) GetStateValue(m_STATE_DEC_TabPaneUCC)
					: "");
			}
			set 
			{
				SaveStateValue(m_STATE_DEC_TabPaneUCC, value);
			}
		}
		/// <summary>
		/// Prefix for labelAppStatLog1, which SetStatusAreaText fills with the status log count.
		/// </summary>
		protected string DecoratorStatusLog
		{
			get 
			{
				return (string) ((GetStateValue(m_STATE_DEC_StatusLogUCC) != null)
					? (string) GetStateValue(m_STATE_DEC_StatusLogUCC)
					: "");
			}
			set 
			{
				SaveStateValue(m_STATE_DEC_StatusLogUCC, value);
			}
		}
		/// <summary>
		/// Prefix for labelAppEventLog1, which SetStatusAreaText fills with the event log count.
		/// </summary>
		protected string DecoratorEventLog
		{
			get 
			{
				return (string) ((GetStateValue(m_STATE_DEC_EventLogUCC) != null)
					? (string) GetStateValue(m_STATE_DEC_EventLogUCC)
					: "");
			}
			set 
			{
				SaveStateValue(m_STATE_DEC_EventLogUCC, value);
			}
		}
		/// <summary>
		/// Prefix for the details count label and the review-all-details link.
		/// </summary>
		protected string DecoratorDetails
		{
			get 
			{
				return (string) ((GetStateValue(m_STATE_DEC_DetailsUCC) != null)
					? (string) GetStateValue(m_STATE_DEC_DetailsUCC)
					: "");
			}
			set 
			{
				SaveStateValue(m_STATE_DEC_DetailsUCC, value);
			}
		}
		/// <summary>
		/// Prefix for the attachment count label and the view-attachments link.
		/// </summary>
		protected string DecoratorAttachments
		{
			get 
			{
				return (string) ((GetStateValue(m_STATE_DEC_AttachmentsUCC) != null)
					? (string) GetStateValue(m_STATE_DEC_AttachmentsUCC)
					: "");
			}
			set 
			{
				SaveStateValue(m_STATE_DEC_AttachmentsUCC, value);
			}
		}
		/// <summary>
		/// Prefix for the employee count label and the review-all-employees link.
		/// </summary>
		protected string DecoratorEmployees
		{
			get 
			{
				return (string) ((GetStateValue(m_STATE_DEC_EmployeesUCC) != null)
					? (string) GetStateValue(m_STATE_DEC_EmployeesUCC)
					: "");
			}
			set 
			{
				SaveStateValue(m_STATE_DEC_EmployeesUCC, value);
			}
		}
		/// <summary>
		/// Prefix for the additional contacts count label and its review-all link.
		/// </summary>
		protected string DecoratorContacts
		{
			get 
			{
				return (string) ((GetStateValue(m_STATE_DEC_ContactsUCC) != null)
					? (string) GetStateValue(m_STATE_DEC_ContactsUCC)
					: "");
			}
			set 
			{
				SaveStateValue(m_STATE_DEC_ContactsUCC, value);
			}
		}
		/// <summary>
		/// Prefix for the payment count label and the confirm-payment and review-all-payments
		/// links.
		/// </summary>
		protected string DecoratorPayments
		{
			get 
			{
				return (string) ((GetStateValue(m_STATE_DEC_PaymentsUCC) != null)
					? (string) GetStateValue(m_STATE_DEC_PaymentsUCC)
					: "");
			}
			set 
			{
				SaveStateValue(m_STATE_DEC_PaymentsUCC, value);
			}
		}
		/// <summary>
		/// Prefix for the conditions count label and the review-all-conditions link.
		/// </summary>
		protected string DecoratorConditions
		{
			get 
			{
				return (string) ((GetStateValue(m_STATE_DEC_ConditionsUCC) != null)
					? (string) GetStateValue(m_STATE_DEC_ConditionsUCC)
					: "");
			}
			set 
			{
				SaveStateValue(m_STATE_DEC_ConditionsUCC, value);
			}
		}
		/// <summary>
		/// Prefix for the reviews count label and the create-review and review-all-reviews links.
		/// </summary>
		protected string DecoratorReviews
		{
			get 
			{
				return (string) ((GetStateValue(m_STATE_DEC_ReviewsUCC) != null)
					? (string) GetStateValue(m_STATE_DEC_ReviewsUCC)
					: "");
			}
			set 
			{
				SaveStateValue(m_STATE_DEC_ReviewsUCC, value);
			}
		}
		/// <summary>
		/// Prefix for the parents label and the all-parents link.
		/// </summary>
		protected string DecoratorParents
		{
			get 
			{
				return (string) ((GetStateValue(m_STATE_DEC_ParentsUCC) != null)
					? (string) GetStateValue(m_STATE_DEC_ParentsUCC)
					: "");
			}
			set 
			{
				SaveStateValue(m_STATE_DEC_ParentsUCC, value);
			}
		}
		/// <summary>
		/// Prefix for the children label and the all-children link.
		/// </summary>
		protected string DecoratorChildren
		{
			get 
			{
				return (string) ((GetStateValue(m_STATE_DEC_ChildrenUCC) != null)
					? (string) GetStateValue(m_STATE_DEC_ChildrenUCC)
					: "");
			}
			set 
			{
				SaveStateValue(m_STATE_DEC_ChildrenUCC, value);
			}
		}		
		/// <summary>
		/// Registers this applet's business components under the ids above, after the base
		/// defaults. The returned result is the base result; the Add calls do not feed into it.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			//Setup Component References
			CompList.Add("Welririx.CDR.TradeLicense.TradeLicense", m_COMPID_LICENSE_Search);
			CompList.Add("Welririx.CDR.TradeLicense.TradeLicense", m_COMPID_LICENSE_View);
			CompList.Add("Welririx.CDR.TradeLicense.TradeLicenseCollection", m_COMPID_LICENSE_SearchColl);
			CompList.Add("Welririx.CDR.TradeLicense.Log", m_COMPID_EventLog);
			CompList.Add("Welririx.CDR.TradeLicense.ParentChildRelationship", m_COMPID_LICENSE_ParentChild);

			// We are checking to see if the Billing client has been licensed to use Billing's Account business component, Account
			if (CurrentUser.HasPurchasedServerLicense("CDR Billing")) 
				CompList.Add("Welririx.Billing.Account", m_COMPID_ACCOUNT);

			return result;
		}

		/// <summary>
		/// Runs after the base cleanup. It removes every state value this class stores and the
		/// per-instance popup session key, so reopening starts at index 0 with no prefixes, flags
		/// or pending popup target.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			// If we close and don't save, we need to clean a few things up...
			ClearStateValue(m_STATE_CurrentAppIndex);

			ClearStateValue(m_STATE_DEC_PaymentsUCC);
			ClearStateValue(m_STATE_DEC_AttachmentsUCC);
			ClearStateValue(m_STATE_DEC_ContactsUCC);
			ClearStateValue(m_STATE_DEC_DetailsUCC);
			ClearStateValue(m_STATE_DEC_EmployeesUCC);
			ClearStateValue(m_STATE_DEC_EventLogUCC);
			ClearStateValue(m_STATE_DEC_StatusLogUCC);
			ClearStateValue(m_STATE_DEC_ReviewsUCC);
			ClearStateValue(m_STATE_DEC_TabPaneUCC);
			ClearStateValue(m_STATE_DEC_ParentsUCC);
			ClearStateValue(m_STATE_DEC_ChildrenUCC);
			ClearStateValue(m_STATE_DEC_ConditionsUCC);
			
			ClearStateValue(m_STATE_GBBlankID);
			ClearStateValue(m_STATE_GBInformationID);

			ClearStateValue(m_STATE_IsAddNotUpdate);
			ClearStateValue(m_STATE_NoSearch);
			ClearStateValue(m_STATE_ViewDisabled);

			ClearStateValue(m_STATE_IsAddNotUpdate);
			// PrevSource is written by OnLicenseNoPopup to remember an earlier popup target.
			ClearStateValue("PrevSource");
			VContext.Session.Remove(SessionPopupSource);
		}

		/// <summary>
		/// Entry without a key: only points the view at the search page. Searching and loading are
		/// left to OnSearchLicenses.
		/// </summary>
		public override Result InitView()
		{
			Result result = SetViewPage(PageUrl);
			return result;
		}
		/// <summary>
		/// Entry with a license key. It sets NoSearch so InitialLoad takes the direct-view branch,
		/// passes the key and the view component id to base.InitInfoViewer, loads the license by
		/// key and opens the viewer page in an 836 by 836 window. A string key such as "42" is
		/// parsed to 42, and Int32.Parse throws on text that is not a number. With no view
		/// component nothing is loaded or opened, but the flag stays set.
		/// </summary>
		public override Result InitView(object objKey)
		{
			Result result = Result.Success;
			SaveStateValue(m_STATE_NoSearch, true);
			result += base.InitInfoViewer(objKey, TradeInformationViewerApplet.m_COMPID_LICENSE_View);

			ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (license != null) 
			{
				if (objKey is string) 
					objKey = Int32.Parse((string) objKey);
				license.TradeLicenseKey = (int) objKey;
				result += license.LoadByKey();

				// Calling a method that does this part.
				if (CurrentUser.HasPurchasedServerLicense("CDR Billing")) 
					result += SetAccountNumber(license.Application.Account);

				// The window opens only after the license and any billing account have been
				// loaded.
				result +=  OpenWindow(PagePath + "/TradeInformationViewer.aspx", 836, 836); 
			}

			return result;
		}
		/// <summary>
		/// Runs once per user control id. It adds nothing on the relationship editor or SOP pages,
		/// or when the base load fails or the id is empty. Otherwise it captures each tab's
		/// client-id prefix from a known label: for a ClientID of _ctl0_uccA_labelAppStat1, IndexOf
		/// finds labelAppStat1 and _ctl0_uccA_ is stored. A label found at index 0 has no prefix
		/// and leaves the stored value untouched.
		/// </summary>
		protected override Result InitialLoad(string id)
		{
			//new Result() sets to success
			Result result = base.InitialLoad(id);
			// A null current page counts as neither special page, so the prefix capture still
			// runs.
			if ((CurrentPage == null) || (CurrentPage.IndexOf("TradeApplViewerRelationShipEditor") == -1))
            {
				if ((CurrentPage == null) || (CurrentPage.IndexOf("TradeViewerSOP") == -1))
				{
					if (result.IsSuccess && id != null && id.Length > 0)
					{
						int i;
						string s;

						// The manage-account banner is looked for only while the information
						// container itself loads, and it is hidden when billing is not licensed.
						if (id.CompareTo(m_UCCID_InformationUCC) == 0)
						{
							if (!CurrentUser.HasPurchasedServerLicense("CDR Billing")) 
							{
								TextTemplate banner = (TextTemplate) FindControl("ttManageAccountLink");
								if (banner != null) 
									banner.Visible = false;
							}
						}

						// TabPaneUCC
						Label l = (Label) FindControl("labelAppStat1");
						// Each pass handles a single control, so most labels are not found and
						// return null; only the labels inside this control update their prefix.
						if (l != null)
						{
							i = l.ClientID.IndexOf("labelAppStat1");
							if (i > 0)
							{
								s = l.ClientID.Substring(0,i);
								DecoratorTabPane = s;
							}
						}
						// EventLogUCC
						l = (Label) FindControl("labelAppEventLog1");
						if (l != null)
						{
							i = l.ClientID.IndexOf("labelAppEventLog1");
							if (i > 0)
							{
								s = l.ClientID.Substring(0,i);
								DecoratorEventLog = s;
							}
						}
						// StatusLogUCC
						l = (Label) FindControl("labelAppStatLog1");
						if (l != null)
						{
							i = l.ClientID.IndexOf("labelAppStatLog1");
							if (i > 0)
							{
								s = l.ClientID.Substring(0,i);
								DecoratorStatusLog = s;
							}
						}
						// DetailsUCC
						l = (Label) FindControl("labelNumOfDetailsTxt");
						if (l != null)
						{
							i = l.ClientID.IndexOf("labelNumOfDetailsTxt");
							if (i > 0)
							{
								s = l.ClientID.Substring(0,i);
								DecoratorDetails = s;
							}
						}
						// EmployeesUCC
						l = (Label) FindControl("labelNumOfEmployeesTxt");
						if (l != null)
						{
							i = l.ClientID.IndexOf("labelNumOfEmployeesTxt");
							if (i > 0)
							{
								s = l.ClientID.Substring(0,i);
								DecoratorEmployees = s;
							}
						}
						// ContactsUCC
						l = (Label) FindControl("labelAdditionalContacts");
						if (l != null)
						{
							i = l.ClientID.IndexOf("labelAdditionalContacts");
							if (i > 0)
							{
								s = l.ClientID.Substring(0,i);
								DecoratorContacts = s;
							}
						}
						// AttachmentsUCC
						l = (Label) FindControl("labelAttachmentTxt");
						if (l != null)
						{
							i = l.ClientID.IndexOf("labelAttachmentTxt");
							if (i > 0)
							{
								s = l.ClientID.Substring(0,i);
								DecoratorAttachments = s;
							}
						}
						// PaymentsUCC
						l = (Label) FindControl("labelConfirmPaymentLink");
						if (l != null)
						{
							i = l.ClientID.IndexOf("labelConfirmPaymentLink");
							if (i > 0)
							{
								s = l.ClientID.Substring(0,i);
								DecoratorPayments = s;
							}
						}
						// ConditionsUCC
						l = (Label) FindControl("labelNumOfConditionsTxt");
						if (l != null)
						{
							i = l.ClientID.IndexOf("labelNumOfConditionsTxt");
							if (i > 0)
							{
								s = l.ClientID.Substring(0,i);
								DecoratorConditions = s;
							}
						}			
						// ReviewsUCC
						l = (Label) FindControl("labelCreateReviewLink");
						if (l != null)
						{
							i = l.ClientID.IndexOf("labelCreateReviewLink");
							if (i > 0)
							{
								s = l.ClientID.Substring(0,i);
								DecoratorReviews = s;
							}
						}
						// ChildrenUCC
						l = (Label) FindControl("labelChildren");
						if (l != null)
						{
							i = l.ClientID.IndexOf("labelChildren");
							if (i > 0)
							{
								s = l.ClientID.Substring(0,i);
								DecoratorChildren = s;
							}
						}
						//ParentsUCC
						l = (Label) FindControl("labelParents");
						if (l != null)
						{
							i = l.ClientID.IndexOf("labelParents");
							if (i > 0)
							{
								s = l.ClientID.Substring(0,i);
								DecoratorParents = s;
							}
						}
					}//end tab population from success of base.InitialLoad(id)
				}
			}
			return result;
		}

		/// <summary>
		/// Page-level load that branches on the current page name. Relationship editor pages get
		/// nothing, and the SOP page gets the license type's procedure text. The event log update
		/// page gets nothing. Any other page runs the base load and then either disables navigation
		/// for an empty search, or, with NoSearch set, checks the single license's rights and fills
		/// the information container.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			if (CurrentPage.IndexOf("TradeApplViewerRelationShipEditor") == -1)
			{
				// An SOP page without a view component reports ComponentFromCompListIsNull; a page
				// that is not a TradeViewerSOP leaves the text unset.
				if (CurrentPage.IndexOf("TradeViewerSOP") != -1)
				{
					ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
					if (license != null)
					{
						TradeViewerSOP p = Page as TradeViewerSOP;
						if (p != null)
							p.spbStdOpProc.Inner = license.LicenseType.StandardOperatingProcedure;
					}
					else
                        result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License is null in IntialLoad.");
				}
				else
				{
					if (CurrentPage.IndexOf("TradeInformationViewerEventLogGridUpdate") == -1)
					{
						// Without the NoSearch flag this is the search page, where nothing is
						// loaded yet, so previous and next start disabled.
						if (GetStateValue(m_STATE_NoSearch) == null)
						{
							result += base.InitialLoad();
							result += DisableNextAndPreviousButton(true);
						}
						else 
						{
							result += base.InitialLoad();

							// Calculate and Fill Access Rights
							ITradeLicense t = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
							if (t != null)
							{
								// A license type that is empty or a single space is reported with
								// ComponentFromCompListIsNull instead of being checked.
								if ((t.LicenseType.LicenseType.Length > 0) && (t.LicenseType.LicenseType.CompareTo(" ") != 0))
								{
									// HaveAccRight gets one path under the license type and one
									// under the current status code; its answer picks the full
									// view or the blank one.
									bool hasAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" +
										t.LicenseType.LicenseType + "/License/View License/View License",
										"CDR/Trade License/Status Codes/License/View License/View/Status/" +
										t.TradeStatus.Code);
									if (hasAccess)
									{
										result += SwapView(m_UCCID_InformationUCC, PagePath + "/TradeInformationViewerSwap.ascx");
										result += SetSOPButton();
										ViewDisabled = false;
									}
									else
									{
										// The blank group box view is set as the container's
										// remote source and preloaded with the current context,
										// and ViewDisabled records that the full view is not
										// shown.
										UserControlContainer uccInfo = (UserControlContainer)FindControl(m_UCCID_InformationUCC);
										uccInfo.RemoteSource = PagePath + "/TradeInformationViewerBlankGB.ascx";
										uccInfo.PreLoad(VContext);								
										ViewDisabled = true;
									}
									// GBInfoTitle is a format string with the license number as
									// its argument; when the string is missing or empty, the title
									// is set to that null or empty value.
									string sInfoText = null;
									result += LoadLocalString(ref sInfoText, "GBInfoTitle");
									if(sInfoText != null && sInfoText.Length > 0 )
										sInfoText = String.Format(sInfoText, t.LicenseNumber );

									GroupBox gBox = (GroupBox) FindControl("GBInformation");
									if(gBox != null)
									{
										gBox.GroupBoxTitle = sInfoText;
										// The client id is saved so that later navigation can
										// retitle the box by command without finding the control
										// again.
										GBInformationID = gBox.ClientID;
									}
								}
								else
									result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License is null in IntialLoad.");
							}
						}

					}
				}
			}
			return result;
        }
	
		/// <summary>
		/// Callback from the employee popup. It acts only when the first argument is a GridState
		/// and a target is stored in the session; it then removes the session key and writes the
		/// selected key, converted to a string, into the stored control. A null selection leaves
		/// the control unchanged but still removes the key.
		/// </summary>
		public Result EmployeePopupClosed(params object [] info)
		{
			Result result = Result.Success;
			if (info != null && info.Length > 0)
			{
				if (info[0] is GridState && VContext.Session[SessionPopupSource] != null)
				{
					string controlID = VContext.Session[SessionPopupSource].ToString();
					VContext.Session.Remove(SessionPopupSource);

					GridState stateGrid = info[0] as GridState;
					if (stateGrid.SelectedKey != null)
						result = SetControlValue(controlID, Converter.CastToString(stateGrid.SelectedKey));
				}
			}
			return result;
		}

		/// <summary>
		/// Opens the EmployeePopupIDApplet
		/// </summary>
		/// <returns>Success if worked.</returns>
		public Result OnEmployeePopup()
		{
			Result result = Result.Success;

			// Records the control that raised the event as the target for EmployeePopupClosed.
			VContext.Session[SessionPopupSource] = VContext.SourceID;
			result += CallChildApplet("Welririx.Resources.EmployeePopupIDApplet", new EventDelegate(EmployeePopupClosed), false );
				
			return result;
		}


		/// <summary>
		/// Scans the context's control values for the first key that ends with sName, so a
		/// decorated id made of a prefix plus gEmployees resolves to its full key. Returns an empty
		/// string when no key matches; the enumeration order decides between several matches.
		/// </summary>
		private string GetGridName(string sName)
		{
			string gridName = "";
			string tmpName = "";

			System.Collections.IDictionaryEnumerator iDtorEn = VContext.ControlValues.GetEnumerator();
			if (iDtorEn!=null) 
			{
				while (iDtorEn.MoveNext()) 
				{
					tmpName = iDtorEn.Key.ToString();
					if (tmpName.EndsWith( sName )) 
					{
						gridName = tmpName;
						break;
					}				
				}
			}
			return gridName;
		}

		// overwrite base.AddGridRows
		protected override Result AddGridRows(GridState grid) 
		{
			// The base adds rows to the employees grid only after a check. The employee id in the
			// first added row must load, its expire date must be unset or after today, and its
			// hire date must be unset or on or before today. An expire date equal to today fails;
			// a hire date equal to today passes. A failing row gets Invalid Employee on the
			// gcEmpID column and the base is not called. Other grids go straight to the base.
			Result result = Result.Success;

			// put your custom code under this if clause
			if (grid.ID.IndexOf("gEmployees") != -1) 
			{
				string sGridName = GetGridName("gEmployees");
				// Validation target: the full grid key from GetGridName, an exclamation mark and
				// the column id. With no matching key it is just !gcEmpID.
				string tableName = sGridName + "!gcEmpID";	
				string errorMsg = "Invalid Employee";

				try 
				{
					// A fresh LicenseEmployee is created only to load and check the employee
					// record.
					ILicenseEmployee licEmp = (ILicenseEmployee)Welririx.Core.ServerApplication.NewComponent("Welririx.CDR.TradeLicense.LicenseEmployee", null, CurrentUser);

					// With no added rows, or no component, the base is never called and Success is
					// returned.
					if (grid.AddedRows.Count > 0 && licEmp != null) 
					{
						//check to see if the employeeID is valid
						Result licResult = Result.Success;

						// DateTime(1, 1, 1) equals DateTime.MinValue and stands for an unset date
						// in both checks.
						DateTime minDate = new DateTime(1, 1, 1);
						DateTime dtToday = ServerApplication.GetDateToday();
                        // if employee ID is valid
						licEmp.Employee.EmployeeID = grid.AddedRows[0].Cells["gcEmpID"].Value.ToString();
						licResult = licEmp.Employee.Load();
						if(licResult.IsSuccess && (!licResult.IsNoDataFound)) 
						{
							//check if the license type's expiration date is set, also
							if((licEmp.Employee.ExpireDate == minDate) || (licEmp.Employee.ExpireDate > dtToday)) 
							{
								//check if the license type's hire date is set...
								if((licEmp.Employee.HireDate == minDate) || (licEmp.Employee.HireDate <= dtToday)) 
								{
									//Basic stuff is the same
									result = base.AddGridRows(grid);
									//return here so we don't hit the else branch..
									return result; 
								} 
							}     
							//well, if we've snuck through without a problem we wouldn't be
							//setting the validation message..
							this.SetValidationMessage(tableName, errorMsg); 
						}
						else
						{
							// An employee id that loads nothing is invalid too.
							this.SetValidationMessage(tableName, errorMsg);
						}
					}
				}
				catch (Exception e) 
				{
					// Any exception from creating, reading or loading is shown in an error box; no
					// rows are added and the returned result stays Success.
					OpenErrorBox(e);
				}
			} 
			else
				result = base.AddGridRows(grid);

			return result;
		}

		protected override Result UpdateGridRows(GridState grid) 
		{
			// Same checks as AddGridRows, applied to the employees grid before base.UpdateGridRows
			// runs; a failing row gets the Invalid Employee message and is not passed to the base.
			Result result = Result.Success;

			// put your custom code under this if clause
			if (grid.ID.IndexOf("gEmployees") != -1) 
			{
				
				string sGridName = GetGridName("gEmployees");
				string tableName = sGridName + "!gcEmpID";	
				string errorMsg = "Invalid Employee";

				try 
				{
					ILicenseEmployee licEmp = (ILicenseEmployee)Welririx.Core.ServerApplication.NewComponent("Welririx.CDR.TradeLicense.LicenseEmployee", null, CurrentUser);

					if (grid.UpdatedRows.Count > 0 && licEmp != null) 
					{
						//check to see if the employeeID is valid
						Result licResult = Result.Success;

						DateTime minDate = new DateTime(1, 1, 1);
						DateTime dtToday = ServerApplication.GetDateToday();
                        // if employee ID is valid
						licEmp.Employee.EmployeeID = grid.UpdatedRows[0].Cells["gcEmpID"].Value.ToString();
						licResult = licEmp.Employee.Load();
						if(licResult.IsSuccess && (!licResult.IsNoDataFound)) 
						{
							//check if the license type's expiration date is set, also
							if((licEmp.Employee.ExpireDate == minDate) || (licEmp.Employee.ExpireDate > dtToday)) 
							{
								//check if the license type's hire date is set...
								if((licEmp.Employee.HireDate == minDate) || (licEmp.Employee.HireDate <= dtToday)) 
								{
									//Basic stuff is the same
									result = base.UpdateGridRows(grid);
									//return here so we don't hit the else branch..
									return result; 
								} 
							}     
							//well, if we've snuck through without a problem we wouldn't be
							//setting the validation message..
							this.SetValidationMessage(tableName, errorMsg); 
						}
						else
						{
							// An employee id that loads nothing is invalid too.
							this.SetValidationMessage(tableName, errorMsg);
						}	
					}
				}
				catch (Exception e) 
				{
					// As in AddGridRows, the exception is shown and the result stays Success
					// without the base update.
					OpenErrorBox(e);
				}
			} 
			else
				result = base.UpdateGridRows(grid);

			return result;
		}
		 
		/// <summary>
		/// Lets the base move to the next record, then rechecks view rights for the newly loaded
		/// license. Without rights, the license is cleared and either the blank view is swapped in,
		/// or only its title changes if the view is already blank. With rights, a blank view is
		/// swapped back to the full one, while a full view is refreshed in place. Then open grids
		/// lose their grid view where rights are missing, and the title and SOP button are reset.
		/// </summary>
		public override Result InfoNextButtonClicked(object val, bool windowClosed)
		{
			Result result = base.InfoNextButtonClicked(val, windowClosed);

			ITradeLicense t = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (t != null)
			{
				// Rights are checked on the type path ending in View License and on the status
				// path ending in the loaded license's status code.
				bool hasAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + 
					t.LicenseType.LicenseType + "/License/View License/View License",
					"CDR/Trade License/Status Codes/License/View License/View/Status/" +
					t.TradeStatus.Code);
				if(!hasAccess)
				{
					// The title is loaded and formatted before t.Clear() because formatting needs
					// the license number, which Clear removes.
					string sGBInfo = null;
					result += LoadLocalString(ref sGBInfo, "GBInfoTitle");
					if(sGBInfo != null && sGBInfo.Length > 0 )
						sGBInfo = String.Format(sGBInfo, t.LicenseNumber );

					result += t.Clear();
					if(!ViewDisabled)
					{
						result += SwapView(m_UCCID_InformationUCC,PagePath + "/TradeInformationViewerBlankGB.ascx");
						// true because the swap has just rebuilt the group box, so it is found on
						// the server and its client id is saved for later commands.
						result += SetBlankGBTitle(sGBInfo, true);
						ViewDisabled = true;
					}
					else
						result += SetBlankGBTitle(sGBInfo, false);
				}
				else
				{
					if(ViewDisabled)
					{
						result += SwapView(m_UCCID_InformationUCC,PagePath + "/TradeInformationViewerSwap.ascx");
						ViewDisabled = false;
					}
					else
					{
						result += ReloadContactApplets();
						result += SetStatusAreaText();
						result += SetLicenseInfoAreaText();
						result += ReloadAllGrids();
						result += SetActivitiesAndFeesText();
						result += SetOtherCDRText();
					}
					// Runs on both access branches, so grids left open from the previous license
					// fall back to text when the new license may not show them.
					result += SetAccessOnNextPrevious();
					result += SetInformationGroupBoxTitle();
					result += SetSOPButton();
				}//end has access
			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License is null in IntialLoad.");
			return result;
		}

		/// <summary>
		/// Mirror of InfoNextButtonClicked for the base previous step; the access branching and the
		/// refresh steps are the same.
		/// </summary>
		public override Result InfoPreviousButtonClicked(object val, bool windowClosed)
		{
			Result result = base.InfoPreviousButtonClicked(val, windowClosed);

			ITradeLicense t = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (t != null)
			{
				bool hasAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + 
					t.LicenseType.LicenseType + "/License/View License/View License",
					"CDR/Trade License/Status Codes/License/View License/View/Status/" +
					t.TradeStatus.Code);
				if(!hasAccess)
				{
					string sGBInfo = null;
					result += LoadLocalString(ref sGBInfo, "GBInfoTitle");
					if(sGBInfo != null && sGBInfo.Length > 0 )
						sGBInfo = String.Format(sGBInfo, t.LicenseNumber );

					// Cleared only after the title has been formatted, since the title uses the
					// license number.
					result += t.Clear();
					if(!ViewDisabled)
					{
						result += SwapView(m_UCCID_InformationUCC,PagePath + "/TradeInformationViewerBlankGB.ascx");
						result += SetBlankGBTitle(sGBInfo, true);
						ViewDisabled = true;
					}
					else
						result += SetBlankGBTitle(sGBInfo, false);
				}
				else
				{
					if(ViewDisabled)
					{
						result += SwapView(m_UCCID_InformationUCC,PagePath + "/TradeInformationViewerSwap.ascx");
						ViewDisabled = false;
					}
					else
					{
						result += ReloadContactApplets();
						result += SetStatusAreaText();
						result += SetLicenseInfoAreaText();
						result += ReloadAllGrids();
						result += SetActivitiesAndFeesText();
						result += SetOtherCDRText();
					}
					result += SetAccessOnNextPrevious();
					result += SetInformationGroupBoxTitle();
					result += SetSOPButton();
				}//end has access
			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License is null in IntialLoad.");
			return result;
		}
		#region Events for Trade License Event Log Employees

		/// <summary>
		/// The method is called when the Employees grid plus (+) sign is selected.
		/// It opens a page to add a new row.
		/// </summary>
		/// <returns>Success if worked. Failure otherwise.</returns>
		public Result OngEventLogRowAdd()
		{
			// Clears the shared event log component so the popup opens on an empty record, sets
			// the add flag for OnClickSaveEventLog and opens the update page as a 620 by 436 modal
			// window. Without an event log component nothing opens and Success is returned.
			Result result = Result.Success;
			ILog eventlog = (ILog) CompList.GetByID(TradeInformationViewerApplet.m_COMPID_EventLog);
			if (eventlog != null)
			{
				result += eventlog.Clear();
				SaveStateValue(m_STATE_IsAddNotUpdate, true);
				result += this.OpenModalWindow(PagePath + "/TradeInformationViewerEventLogGridUpdate.aspx",
					620, 436, "Event Log");
			}
			return result;
		}


		/// <summary>
		/// Opens the employee in view mode when the user double clicks on its primary key or select edit.
		/// </summary>
		/// <param name="obj">0-employee id</param>
		/// <returns>Success if worked.</returns>
		public Result OngEventLogRowChange(params object [] obj)
		{
			// Loads the chosen log entry into the shared event log component and opens the same
			// modal page in update mode. obj[0] must be a boxed int key, and the window opens only
			// if both the clear and the load succeed.
			Result result = Result.Success;
			ILog eventlog = (ILog) CompList.GetByID(TradeInformationViewerApplet.m_COMPID_EventLog);
			if (eventlog != null)
			{
				result += eventlog.Clear();
				if(result.IsSuccess)
				{
					eventlog.LogKey = (int) obj[0];
					result += eventlog.Load();
				}
				if(result.IsSuccess)
				{
					SaveStateValue(m_STATE_IsAddNotUpdate, false);
					result += this.OpenModalWindow(PagePath + "/TradeInformationViewerEventLogGridUpdate.aspx",
						620, 436, "Event Log");
				}
			}
			return result;
		}

		public Result OnClickSaveEventLog(params object [] obj)		//tested
		{
			// Saves from the modal page after the page controls validate: the stored flag picks
			// AddEventLog or UpdateEventLog, then the license's ProcessNextState runs. Only when
			// both succeed is the flag cleared and the modal closed with UpdateEventLogGrid, the
			// name of the refresh method below. With no flag stored nothing is saved, and a failed
			// validation also returns Success.
			Result result = Result.Success;

			if (base.ValidatePageControls() ) 
			{
				ILog eventlog = (ILog) CompList.GetByID(TradeInformationViewerApplet.m_COMPID_EventLog);
				if (eventlog != null) 
				{
					ITradeLicense tlicense = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
					if (tlicense != null && GetStateValue(m_STATE_IsAddNotUpdate) != null)
					{
						bool bIsAddNotUpdate = (bool) GetStateValue(m_STATE_IsAddNotUpdate);
						if(!bIsAddNotUpdate)
							result +=  UpdateEventLog(eventlog, tlicense);
						else
							result +=  AddEventLog(eventlog, tlicense);
						if(result.IsSuccess)
						{
							result += tlicense.ProcessNextState();
							if (result.IsSuccess) 
							{
								ClearStateValue(m_STATE_IsAddNotUpdate);
								result += CloseModalView("UpdateEventLogGrid");
							}
						}
					}
				}
			}

			return result;

		}
		/// <summary>
		/// Reloads the license, refreshes the event log grid and the status area text.
		/// Returns success if worked. Failure otherwise.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public Result UpdateEventLogGrid(params object [] obj)													//tested
		{
			// Reloads the license so its log count is current, then refreshes the event log grid
			// found by name and rewrites the status text. Each step runs only if the earlier ones
			// succeeded, and a closed grid skips both refresh steps.
			Result result = Result.Success;

			ITradeLicense tlicense = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (tlicense != null) 
			{
				result += tlicense.LoadByKey();
				if (result.IsSuccess) 
				{
					GridState grid = (GridState) GetControlValueContaining("gEventLog");
					if (grid != null) 
					{
						result += grid.Refresh(true);
						if (result.IsSuccess) 
						{
							result += SetStatusAreaText();
						}
					}
				}
			}
			return result;
		}
		#endregion
		#region Methods for TradeInformationViewer

		public Result AddEventLog(ILog eventlog, ITradeLicense app)													//tested
		{
			// The viewed license's key is set on the entry before AddLog, so the entry is stored
			// against that license.
			Result result = Result.Success;

			eventlog.TradeLicense.TradeLicenseKey = app.TradeLicenseKey;
			result += eventlog.AddLog();

			return result;
		}
		public Result UpdateEventLog(ILog eventlog, ITradeLicense app)
		{
			// Saves the entry that OngEventLogRowChange loaded into the shared component.
			Result result = Result.Success;

			result += eventlog.UpdateLog();

			return result;
		}
		public Result ReloadAccessOnAllTabs()
		{
			// Recomputes link access on the status, license, activities and fees, maintenance and
			// related records tabs; each check is built from the license type and status code, so
			// callers run this after a reload that may change them.
			Result result = Result.Success;
			result += SetAccessOnStatusArea();
			result += SetAccessOnApplicationArea();
			result += SetAccessOnActivityFeeArea();
			result += SetAccessOnMaintArea();
			result += SetAccessOnRelatedCDRArea();

			return result;
		}
		#endregion

		#region "Events called by Applets"
		/// <summary>
		/// This event is called by the return of TradeChangeStatusApplet.
		/// When a license status change is saved this event is called.
		/// No validation is needed.  This event refreshes all data.
		/// </summary>
		/// <param name="obj">
		/// Not used.
		/// </param>
		/// <returns> Success if worked, Failure otherwise.
		/// </returns>
		public Result UpdateStatusState(params object [] obj)   //tested no change
		{
			// The license is reloaded first so that the access check below sees the new status
			// code.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			
			// Refresh the license from the database
			if (license != null)
			{
				result += license.LoadByKey();
			}

			// The type and status rights are checked after reload because the status change may
			// have moved the license to a status the user cannot view. In that case the view is
			// blanked and the license cleared.
			if (CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + license.LicenseType.LicenseType + "/License/View License/View License",
				"CDR/Trade License/Status Codes/License/View License/View/Status/" + license.TradeStatus.Code))
			{
				// With rights, the refresh covers the status text, every grid, the fee text and
				// all tab links, then the status log grid is refreshed once more.
				result += SetStatusAreaText();
				result += ReloadAllGrids();
				result += SetActivitiesAndFeesText();
				result += ReloadAccessOnAllTabs();
				GridState grid = (GridState) GetControlValueContaining("gStatusLog");
				if (grid != null) 
					grid.Refresh(true);
			}
			else
			{
				// Without rights after the change, the title is formatted with the number before
				// license.Clear() removes it, the blank view replaces the information container,
				// and ViewDisabled tells later navigation to swap back.
				string sInfoText = "";
				result += LoadLocalString(ref sInfoText, "GBInfoTitle");
				if(sInfoText != null && sInfoText.Length > 0 )
					sInfoText = String.Format(sInfoText, license.LicenseNumber );
				license.Clear();
				result += this.SwapView(m_UCCID_InformationUCC,PagePath + "/TradeInformationViewerBlankGB.ascx");
				result += SetBlankGBTitle(sInfoText, true);
				ViewDisabled = true;
			}
			return result;
		}

		/// <summary>
		/// This event is called by the return of TradeFeePayApplet.
		/// When the Pay Fees form is submitted this event is called.
		/// No validation is needed.  This event refreshes all data.
		/// </summary>
		/// <param name="obj">
		/// Not used.
		/// </param>
		/// <returns> Success if worked, Failure otherwise.
		/// </returns>
		public Result UpdateFees(params object [] obj)   //tested no change
		{
			// The license is reloaded before the texts are written, so the fee totals and last
			// payment reflect what the applet changed; the fee payment grid is refreshed only if
			// it is open.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);

			// Refresh the license from the database
			if (license != null) 
			{
				result += license.LoadByKey();
			}
			result += SetActivitiesAndFeesText();
			result += SetStatusAreaText();

			GridState grid = (GridState) GetControlValueContaining("gFeePayments");
			if (grid != null) 
				grid.Refresh(true);
			
			return result;
		}

		public Result UpdateInformation(params object [] obj)   //tested no change
		{
			// Callback for the information and applicant change applets: reloads the license,
			// rewrites the license tab counts, reloads the read-only contact applets with the
			// licensee's contact key and updates the status text.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (license != null) 
			{
				result += license.LoadByKey();
			}
			result += SetLicenseInfoAreaText();
			result += ReloadContactApplets();
			result += SetStatusAreaText();

			return result;
		}

		public Result UpdateConditions(params object [] obj)   //tested no change
		{
			// Callback from the condition applet: reloads the license, rewrites the activities and
			// status texts, and refreshes the conditions grid when it is open.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (license != null) 
			{
				result += license.LoadByKey();
			}
			result += SetActivitiesAndFeesText();
			result += SetStatusAreaText();

			GridState grid = (GridState) GetControlValueContaining("gConditions");
			if (grid != null) 
				grid.Refresh(true);

			return result;
		}

		public Result UpdateReviews(params object [] obj)   //tested no change
		{
			// Callback from the review applets, with the same refresh pattern applied to the
			// reviews grid.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (license != null) 
			{
				result += license.LoadByKey();
			}
			result += SetActivitiesAndFeesText();
			result += SetStatusAreaText();

			GridState grid = (GridState) GetControlValueContaining("gReviews");
			if (grid != null) 
				grid.Refresh(true);

			return result;
		}
		public Result UpdateParentChildren(params object [] obj)   //tested no change
		{
			// Callback after a relationship modal closes: reloads the license, rewrites the
			// parent, child and fee texts, and refreshes whichever of the parents, children and
			// gPlanConds grids are open.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (license != null) 
			{
				result += license.LoadByKey();
			}
			result += SetOtherCDRText();
			result += SetActivitiesAndFeesText();

			GridState grid = (GridState) GetControlValueContaining("grParents");
			if (grid != null) 
				grid.Refresh(true);
			grid = (GridState) GetControlValueContaining("grChildren");
			if (grid != null) 
				grid.Refresh(true);
			grid = (GridState) GetControlValueContaining("gPlanConds");
			if (grid != null) 
				grid.Refresh(true);

			return result;
		}
		#endregion

		/// <summary>
		/// Searches licenses by license number and the contact search parameters.
		/// </summary>
		/// <returns>Success if worked. Failure otherwise.</returns>
		public Result OnSearchLicenses()		//tested(okay)
		{
			// Builds the search from the criteria component, counts the matches and loads only up
			// to 100 of them. The first result becomes the viewed license and goes through the
			// same access check as navigation. The view license is cleared before anything else,
			// so a refused or empty search leaves no license loaded.
			Result result = Result.Success;

			ITradeLicense searchBy = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_Search);
			ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			ITradeLicenseCollection collection = (ITradeLicenseCollection) CompList.GetByID(m_COMPID_LICENSE_SearchColl);
			license.Clear();
			
			if (collection != null && searchBy != null && license != null)
			{
				DBOperativeCollection schemaOp = new DBOperativeCollection();
				DBOperativeCollection searchOp = new DBOperativeCollection();

				// The schema operative selects TradeLicense data under the search component id;
				// searchOp collects the filters, starting with a Like match on the license number
				// when one is typed.
				schemaOp.Add(new IDOperativeByCommonID("CDR.TradeLicense", TradeInformationViewerApplet.m_COMPID_LICENSE_Search));

				// Add License Number
				if (searchBy.LicenseNumber != null && searchBy.LicenseNumber.Length > 0)
					searchOp.Add(new IDOperativeByCommonID("CDR.TradeLicense", "TradeLicense.LicenseNumber", ComparisonOperator.Like, searchBy.LicenseNumber));

				// When the contact search child is not on the page, only the license number filter
				// can be present, so searchOp.Count is at most one and NeedSearchParams is shown.
				CDBSchema applicantSchema = null;
				VisualDelegate vdel = FindChild("Welririx.Resources.ContactSearchItemApplet");
				VisualApplet va = null;
				if (vdel != null)
				{
					// The contact search child receives both operative collections through
					// GetSearchParams.
					result += CallChildApplet(vdel, "GetSearchParams", schemaOp, searchOp, false);

					SchemaLoader schemaLoader = ServerApplication.GetSchemaLoader(CurrentUser.GetProvider());
					// The applicant schema is built from the licensee and licensee identity paths
					// and passed to collection.Load later.
					result += schemaLoader.GenerateSchemaByCommonID("CDR.TradeLicense", "TradeLicense.Licensee", ref applicantSchema);
					result += schemaLoader.AddToSchemaByCommonID("CDR.TradeLicense", "TradeLicense.Licensee.Identity", ref applicantSchema);

					// A new instance of the contact search applet is created for this page and
					// asked for its parameters again with a null schema collection; its result
					// replaces the accumulated one.
					if (result.IsSuccess)
						result = VisualApplet.GetAppletInstance(out va, new VisualContext(null, Page, null, vdel.AppletID, vdel.Moniker, VContext.Data));

					if (result.IsSuccess)
						result = va.GetSearchParams(null, searchOp, false);
				}

				// Only search if there are criteria other than the contact search's "sort by" entry.
				if (result.IsSuccess && searchOp.Count > 1)
				{
					// We need to make sure the query isn't going to return anything too large.
					int count = 0;
					// The count decides whether to load: 100 or fewer matches are loaded, while
					// 101 or more show TooManySearchResults and load nothing. The count call's
					// result replaces the running result.
					ComponentCollection cc = collection as ComponentCollection;
					result = cc.GetDatabaseCount(true, searchOp, ref count );
					if(count < 101)
					{
						result = collection.Load(schemaOp, searchOp, applicantSchema, CurrentUser.GetProvider());

						if (result.IsSuccess && !result.IsNoDataFound)
						{
							// Every new search starts at the first result; the collection's first
							// primary key is the int license key.
							CurrentlyViewedLicenseIndex = 0;
							license.TradeLicenseKey = (int) collection[0].PrimaryKey;
							result += license.LoadByKey();

							if (CurrentUser.HasPurchasedServerLicense("CDR Billing")) 
								result += SetAccountNumber(license.Application.Account);

							// Navigation is enabled only when more than one license was found.
							if (collection.Count > 1)
								DisableNextAndPreviousButton(false);
							else
								DisableNextAndPreviousButton(true);

							bool hasAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + 
								license.LicenseType.LicenseType + "/License/View License/View License",
								"CDR/Trade License/Status Codes/License/View License/View/Status/" +
								license.TradeStatus.Code);
							if(!hasAccess)
							{
								string sInfoText = null;
								result += LoadLocalString(ref sInfoText, "GBInfoTitle");
								if(sInfoText != null && sInfoText.Length > 0 )
									sInfoText = String.Format(sInfoText, license.LicenseNumber );

								result += license.Clear();
								result += this.SwapView(m_UCCID_InformationUCC,PagePath + "/TradeInformationViewerBlankGB.ascx");
								result += SetBlankGBTitle(sInfoText, true);
								ViewDisabled = true;
							}
							else
							{
								result += this.SwapView(m_UCCID_InformationUCC,PagePath + "/TradeInformationViewerSwap.ascx");
								result += SetInformationGroupBoxTitle();
								result += SetStatusAreaText();
								result += SetSOPButton();
								ViewDisabled = false;
							}
						}
						else
						{
							// No data or a failed load disables navigation and shows the plain
							// blank view, which has no license number title.
							result += DisableNextAndPreviousButton(true);
							result += this.SwapView(m_UCCID_InformationUCC,PagePath + "/TradeInformationViewerBlank.ascx");
						}

						// The search group box title shows the collection's count, which is also
						// used after an empty load.
						result += SetSearchText(collection.Count );
					}
					else
						result += DisplayMessage("TooManySearchResults");

				}
				else
					result += DisplayMessage("NeedSearchParams");
			}
			return result;
		}

		/// <summary>
		/// Scrolls backwards in the search results list and swaps views.
		/// </summary>
		/// <returns>Success if worked. Failure otherwise.</returns>
		public Result OnViewPrevious()		//tested(okay)
		{
			// Steps back one result when the index is above 0; at 0 only FirstRecord is shown. The
			// index is decremented before use, so from index 2 the license at index 1 is loaded
			// and 1 is stored. The access branching after the load matches InfoNextButtonClicked.
			Result result = Result.Success;
			if (CurrentlyViewedLicenseIndex > 0)
			{
				ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
				ITradeLicenseCollection collection = (ITradeLicenseCollection)CompList.GetByID(m_COMPID_LICENSE_SearchColl);
				if (license != null && collection != null)
				{   
					license.TradeLicenseKey = (int) collection[--CurrentlyViewedLicenseIndex].PrimaryKey;
					result = license.LoadByKey();
					bool hasAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + 
						license.LicenseType.LicenseType + "/License/View License/View License",
						"CDR/Trade License/Status Codes/License/View License/View/Status/" +
						license.TradeStatus.Code);
					if(!hasAccess)
					{
						string sInfoText = null;
						result += LoadLocalString(ref sInfoText, "GBInfoTitle");
						if(sInfoText != null && sInfoText.Length > 0 )
							sInfoText = String.Format(sInfoText, license.LicenseNumber );

						result += license.Clear();
						if(!ViewDisabled)
						{
							result += this.SwapView(m_UCCID_InformationUCC,PagePath + "/TradeInformationViewerBlankGB.ascx");
							result += SetBlankGBTitle(sInfoText, true);
							ViewDisabled = true;
						}
						else
							result += SetBlankGBTitle(sInfoText, false);
					}//end !hasAccess
					else
					{
						if(ViewDisabled)
						{
							result += this.SwapView(m_UCCID_InformationUCC,PagePath + "/TradeInformationViewerSwap.ascx");
							ViewDisabled = false;
						}
						else
						{
							// The full view is already shown, so its grids, texts and contact
							// applets are refreshed in place.
							result += ReloadAllGrids();
							result += SetStatusAreaText();
							result += SetLicenseInfoAreaText();
							result += ReloadContactApplets();
							result += SetActivitiesAndFeesText();
							result += SetOtherCDRText();
						}
						result += SetAccessOnNextPrevious();
						result += SetInformationGroupBoxTitle();
						result += SetSOPButton();
					}//End has Access check
				}
			} 
			else
				result += DisplayMessage("FirstRecord");
			
			return result;
		}

		/// <summary>
		/// Scrolls forwards in the search results list and swaps views.
		/// </summary>
		/// <returns>Success if worked. Failure otherwise.</returns>
		public Result OnViewNext()			//tested(okay)
		{
			// Steps forward while the index is below Count - 1: with three results, index 1 moves
			// to 2 and loads that license, while at index 2 LastRecord is shown. With no view or
			// collection component nothing happens.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			ITradeLicenseCollection collection = (ITradeLicenseCollection)CompList.GetByID(m_COMPID_LICENSE_SearchColl);
			if (license != null && collection != null)
			{
				if (CurrentlyViewedLicenseIndex < collection.Count - 1)
				{
					license.TradeLicenseKey = (int) collection[++CurrentlyViewedLicenseIndex].PrimaryKey;
					result = license.LoadByKey();
					bool hasAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + 
						license.LicenseType.LicenseType + "/License/View License/View License",
						"CDR/Trade License/Status Codes/License/View License/View/Status/" +
						license.TradeStatus.Code);
					if(!hasAccess)
					{

						string sInfoText = null;
						result += LoadLocalString(ref sInfoText, "GBInfoTitle");
						if(sInfoText != null && sInfoText.Length > 0 )
							sInfoText = String.Format(sInfoText, license.LicenseNumber );

						result += license.Clear();
						if(!ViewDisabled)
						{
							result += this.SwapView(m_UCCID_InformationUCC,PagePath + "/TradeInformationViewerBlankGB.ascx");
							result += SetBlankGBTitle(sInfoText, true);
							ViewDisabled = true;
						}
						else
							result += SetBlankGBTitle(sInfoText, false);
					}//end !hasAccess
					else
					{
						if(ViewDisabled)
						{
							result += this.SwapView(m_UCCID_InformationUCC,PagePath + "/TradeInformationViewerSwap.ascx");
							ViewDisabled = false;
						}
						else
						{
							result += ReloadAllGrids();
							result += SetStatusAreaText();
							result += SetLicenseInfoAreaText();
							result += ReloadContactApplets();
							result += SetActivitiesAndFeesText();
							result += SetOtherCDRText();
						}
						result += SetAccessOnNextPrevious();
						result += SetInformationGroupBoxTitle();
						result += SetSOPButton();
					}//end has Access check
				}
				else 
					result += DisplayMessage("LastRecord");
			}
			return result;
		}

		/// <summary>
		/// Clears the viewed license, the search criteria and the search results,
		/// and shows the blank view.
		/// </summary>
		/// <returns>Success if worked. Failure otherwise.</returns>
		public Result OnClear()	//no test needed	
		{
			// Clears the viewed license, the criteria and the collection, disables navigation and
			// shows the plain blank view. The index is not reset here; the next successful search
			// sets it to 0.
			Result result = Result.Success;
			ITradeLicense search = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_Search);
			ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			ITradeLicenseCollection collection = (ITradeLicenseCollection) CompList.GetByID(m_COMPID_LICENSE_SearchColl);

			if (license != null)
				result = license.Clear();

			if (search != null)
				result += search.Clear();

			if (collection != null)
				result += collection.Clear();

			result += DisableNextAndPreviousButton(true);
			result += SwapView(m_UCCID_InformationUCC, PagePath + "/TradeInformationViewerBlank.ascx");

			return result;
		}

		public Result OnLicenseNoPopup()
		{
			// Opens the license popup without losing a popup target already in the session: the
			// old value goes into PrevSource, the current control becomes the target, and
			// OnLicenseNoClosed restores the old value.
			Result result = Result.Success;
			object [] parameters = { true };

			SaveStateValue("PrevSource", VContext.Session[SessionPopupSource]);
			VContext.Session[SessionPopupSource] = VContext.SourceID;

			result = CallChildApplet("Welririx.CDR.TradeLicense.TradeLicensesPopupApplet",
				new EventDelegate(this.OnLicenseNoClosed),
				parameters);
			return result;
		}
		/// <summary>
		/// Restores the previous popup source and puts the selected license number into the search box.
		/// </summary>
		/// <param name="obj">0-grid state of the popup</param>
		/// <returns>Success if worked. Failure otherwise.</returns>
		public Result OnLicenseNoClosed(params object [] obj)
		{
			// Drops this popup's target, puts back the one saved in PrevSource when it is not
			// blank, then resets PrevSource to an empty string.
			Result result = Result.Success;
			
			VContext.Session.Remove(SessionPopupSource);
			if (GetStateValue("PrevSource")!=null)
			{
				string source = ((object)GetStateValue("PrevSource")).ToString();
				if(source.Trim().Length > 0)
					VContext.Session[SessionPopupSource] = source;
				SaveStateValue("PrevSource", "");
			}
			
			// The selected key goes straight into EBLicenseNumber rather than into the stored
			// target control, and only a GridState first argument sets it.
			if (obj.Length > 0 && obj[0] is GridState) 
			{
				GridState grid = (GridState) obj[0];
				result += SetControlValue("EBLicenseNumber", grid.SelectedKey);
			}

			return result;
		}
		#region Tab Swap Rules
		public Result Rule_swpStatus(params object [] keys)		//tested
		{
			// Tab swap rule for the status tab: FillTab loads the tab for the source and keys[0],
			// the log sub-containers get their text views, the status log box gets a fixed height
			// of 80 and the status text is written. Each step runs only if the one before
			// succeeded and replaces the result; the link access step always runs and adds to it.
			Result result = this.FillTab(VContext.SourceID, (string)keys[0], PagePath + "/TradeInformationViewerStatus.ascx");
			if (result.IsSuccess)
				result = this.SwapView(DecoratorTabPane + "uccEventLog", PagePath + "/TradeInformationViewerEventLogTxt.ascx");
			if (result.IsSuccess)
				result = this.SwapView(DecoratorTabPane + "uccAppStatusLog", PagePath + "/TradeInformationViewerStatusLogSwapTxt.ascx");
			if (result.IsSuccess)
			{
				this.SetControlAttribute(DecoratorTabPane + "GBLicenseStatusLog", "Height", 80);
				result = this.SetStatusAreaText();
			}		
			result += SetAccessOnStatusArea();
			return result;
		}
		public Result Rule_swpLicenseInfo(params object [] keys)				//tested
		{
			// Fills the license tab and its four sub-containers with text views and writes the
			// count labels; the link access step runs even after a failure.
			Result result = this.FillTab(VContext.SourceID, (string)keys[0], PagePath + "/TradeInformationViewerLicense.ascx");
			if (result.IsSuccess)
				result = this.SwapView(DecoratorTabPane + "uccApplDetails", PagePath + "/TradeInformationViewerDetailsTxt.ascx");
			if (result.IsSuccess)
				result = this.SwapView(DecoratorTabPane + "uccEmployee", PagePath + "/TradeInformationViewerEmployeesTxt.ascx");
			if (result.IsSuccess)
				result = this.SwapView(DecoratorTabPane + "uccAdditionalApplicants", PagePath + "/TradeInformationViewerAddApplicantsTxt.ascx");
			if (result.IsSuccess)
				result = this.SwapView(DecoratorTabPane + "uccAttachment", PagePath + "/TradeInformationViewerAttachmentsTxt.ascx");
			if (result.IsSuccess)
				result += SetLicenseInfoAreaText();

			result += SetAccessOnApplicationArea();
			return result;
		}
		public Result Rule_swpActAndFees(params object [] keys)					//tested
		{
			// Same pattern for the activities and fees tab, with payments, conditions and reviews
			// text views; here each swap result is added to the running result rather than
			// replacing it.
			Result result = this.FillTab(VContext.SourceID, (string)keys[0], PagePath + "/TradeInformationViewerActsFees.ascx");
			if (result.IsSuccess)
				result += this.SwapView(DecoratorTabPane + "uccActFeePaymentSwap", PagePath + "/TradeInformationViewerFeePaymentTxt.ascx");
			if (result.IsSuccess)
				result += this.SwapView(DecoratorTabPane + "uccConditions", PagePath + "/TradeInformationViewerConditionsTxt.ascx");
			if (result.IsSuccess)
				result += this.SwapView(DecoratorTabPane + "uccReviews", PagePath + "/TradeInformationViewerReviewsTxt.ascx");
			if (result.IsSuccess)
				result += SetActivitiesAndFeesText();

			result += SetAccessOnActivityFeeArea();
			return result;
		}
		public Result Rule_swpMaint(params object [] keys)					//tested
		{
			// The maintenance tab has no sub-containers: it is filled, and its links are enabled
			// or disabled from the rights.
			Result result = this.FillTab(VContext.SourceID, (string)keys[0], PagePath + "/TradeInformationViewerMaint.ascx");

			result += SetAccessOnMaintArea();
			return result;
		}

		public Result Rule_swpOtherCDR(params object [] keys)					//tested
		{
			// Fills the related records tab, swaps in the parent and child text views and writes
			// their labels.
			Result result = this.FillTab(VContext.SourceID, (string)keys[0], PagePath + "/TradeInformationViewerOtherCDR.ascx");
			if (result.IsSuccess)
				result += this.SwapView(DecoratorTabPane + "uccParents", PagePath + "/TradeInformationViewerParentsTxt.ascx");
			if (result.IsSuccess)
				result += this.SwapView(DecoratorTabPane + "uccChildren", PagePath + "/TradeInformationViewerChildrenTxt.ascx");
			if (result.IsSuccess)
				result += SetOtherCDRText();

			result += SetAccessOnRelatedCDRArea();
			return result;
		}
		#endregion
		#region Events for Status Tab
		public Result OnChangeLicenseStatusState()
		{
			// Opens the status change applet with UpdateStatusState as the callback. A license key
			// of 1 or less opens nothing and returns Success, while a missing component returns
			// ComponentFromCompListIsNull.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null)
			{
				if (license.TradeLicenseKey > 1) 
				{
					result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeChangeStatusStateApplet", 
						new EventDelegate(this.UpdateStatusState), license.TradeLicenseKey );
				}
			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License came from CompList as null.");

			return result;

		}
		public Result OnPayFees()
		{
			// Opens the pay fees applet with UpdateFees as the callback, under the same key and
			// component rules as the status change.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null)
			{
				if (license.TradeLicenseKey > 1) 
				{
					result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeFeePayApplet", 
						new EventDelegate(this.UpdateFees), license.TradeLicenseKey );
				}
			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License came from CompList as null.");
			
			return result;

		}
		#endregion
		#region Swaps for Event Log ...Status and Fee Tab Lists
		public Result OnReviewAllLog()	//tested
		{
			Result result = Result.Success;
			// Swaps the status log area to its grid view; OnReturnFromAllLog swaps it back and
			// rewrites the status text.
			result = this.SwapView(DecoratorTabPane + "uccAppStatusLog", PagePath + "/TradeInformationViewerStatusLogSwapGrid.ascx");
			return result;
		}
		public Result OnReturnFromAllLog()	//tested
		{
			Result result = Result.Success;
			result = this.SwapView(DecoratorTabPane + "uccAppStatusLog", PagePath + "/TradeInformationViewerStatusLogSwapTxt.ascx");
			if (result.IsSuccess)
				result = this.SetStatusAreaText();
			return result;

		}
		public Result OnReviewAllEventLog()		// tested
		{
			// Shows the event log grid and sets its add, delete and update permissions from the
			// View Log rights for the license type and status. The swap result is kept and the
			// access result added; a missing grid or component only skips the permissions.
			Result result = Result.Success;
			result = this.SwapView(DecoratorTabPane + "uccEventLog", PagePath + "/TradeInformationViewerEventLogGrid.ascx");

			ITradeLicense t = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (t != null)
			{
				string lt = t.LicenseType.LicenseType;
				string tsc = t.TradeStatus.Code;
				GridState gridState = GetGridState("gEventLog");
				if(gridState != null)
				{
					bool canAdd = CurrentUser.HaveAccRight("" +
						"CDR/Trade License/License Types/" + lt + "/License/View License/View Supplementary/View Log/Add" +
						"",
						"" +
						"CDR/Trade License/Status Codes/License/View License/View Supplementary/View Log/Add/Status/" + tsc +
						"");
					bool canDelete = CurrentUser.HaveAccRight("" +
						"CDR/Trade License/License Types/" + lt + "/License/View License/View Supplementary/View Log/Delete" +
						"",
						"" +
						"CDR/Trade License/Status Codes/License/View License/View Supplementary/View Log/Delete/Status/" + tsc +
						"");
					bool canEdit = CurrentUser.HaveAccRight("" +
						"CDR/Trade License/License Types/" + lt + "/License/View License/View Supplementary/View Log/Update" +
						"",
						"" +
						"CDR/Trade License/Status Codes/License/View License/View Supplementary/View Log/Update/Status/" + tsc +
						"");
					result += SetAccessOnGridState(gridState, canAdd, canEdit, canDelete);
				}
			}

			return result;
		}
		public Result OnReturnFromAllEventLog()		// tested
		{
			// Swaps the event log area back to text and, if that worked, rewrites the status text,
			// including the log count.
			Result result = Result.Success;
			result = this.SwapView(DecoratorTabPane + "uccEventLog", PagePath + "/TradeInformationViewerEventLogTxt.ascx");
			if (result.IsSuccess)
				result = this.SetStatusAreaText();
			return result;
		}
		#endregion
		#region Events for Information Tab
		
		public Result OnStatusCheckClosed(params object [] obj)		//tested
		{
			// Callback from the status check applet. It reloads the license, then, only after each
			// earlier step succeeds, rewrites the status text and reruns access on every tab,
			// because every right depends on the status code.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);
			if (license != null)
			{
				result = license.LoadByKey();
			}
			if (result.IsSuccess)
				result = SetStatusAreaText();
			if (result.IsSuccess)
				result = ReloadAccessOnAllTabs();
			return result;
		}

		public Result OnCheckLicenseStatus()					// tested 
		{
			// Opens the status check applet with true and the license key for keys above 1;
			// otherwise it returns a Fatal result.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);
			if (license != null && license.TradeLicenseKey >1 ) 
			{
				result += this.CallChildApplet("Welririx.CDR.TradeLicense.TradeCheckLicenseStatusApplet", 
					new EventDelegate(this.OnStatusCheckClosed), true, license.TradeLicenseKey );
			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, 
					ResultSeverity.Fatal, "Component came back null or null rec from complist in OnChangeLicenseInfo");
			return result;
		}
		public Result OnReviewAllAdditionalContacts()		//tested
		{
			Result result = Result.Success;
			// Swaps the additional contacts area to its grid view; the return handler swaps back
			// and rewrites the count labels.
			result = this.SwapView(DecoratorTabPane + "uccAdditionalApplicants", PagePath + "/TradeInformationViewerAddApplicantsGrid.ascx");
			return result;
		}
		public Result OnReturnFromAllAdditionalContacts()	//tested
		{
			Result result = Result.Success;
			result = this.SwapView(DecoratorTabPane + "uccAdditionalApplicants", PagePath + "/TradeInformationViewerAddApplicantsTxt.ascx");
			if (result.IsSuccess)
				result += SetLicenseInfoAreaText();
			return result;
		}
		public Result OnReviewAllAttachments()	//tested
		{
			Result result = Result.Success;
			result = this.SwapView(DecoratorTabPane + "uccAttachment", PagePath + "/TradeInformationViewerAttachmentsGrid.ascx");
			return result;
		}
		public Result OnReturnAllAttachments()	//tested
		{
			Result result = Result.Success;
			result = this.SwapView(DecoratorTabPane + "uccAttachment", PagePath + "/TradeInformationViewerAttachmentsTxt.ascx");
			if (result.IsSuccess)
				result += SetLicenseInfoAreaText();
			return result;
		}
		public Result OnReviewAllEmployees()		//tested
		{
			// Shows the employees grid, then substitutes the license type into {0} of basePath;
			// SetAccessOnGridStateFromPath derives the Add, Delete and Update rights from it.
			Result result = Result.Success;
			result = this.SwapView(DecoratorTabPane + "uccEmployee", PagePath + "/TradeInformationViewerEmployeesGrid.ascx");
			
			GridState grid = GetGridState("gEmployees");
			if(grid != null)
			{
				string basePath = "CDR/Trade License/License Types/{0}/License/View License/View Supplementary/View Employees/View Employees";
				string StatusCodeBasePath = "CDR/Trade License/Status Codes/License/View License/View Supplementary/View Employees";
				result += SetAccessOnGridStateFromPath(grid, basePath, StatusCodeBasePath);
			}
			
			return result;
		}
		public Result OnReturnFromAllEmployees()	//tested
		{
			Result result = Result.Success;
			result = this.SwapView(DecoratorTabPane + "uccEmployee", PagePath + "/TradeInformationViewerEmployeesTxt.ascx");
			if (result.IsSuccess)
			{
				result += SetLicenseInfoAreaText();
				result += SetStatusAreaText();
			}
			return result;
		}
		public Result OnReviewAllDetails()			//tested
		{
			Result result = Result.Success;
			// Shows the details grid and rewrites the status text; the return handler restores the
			// text view and both label areas.
			result = this.SwapView(DecoratorTabPane + "uccApplDetails", PagePath + "/TradeInformationViewerDetailsGrid.ascx");
			result += SetStatusAreaText();
			return result;
		}
		public Result OnReturnFromAllDetails()	//tested
		{
			Result result = Result.Success;
			result = this.SwapView(DecoratorTabPane + "uccApplDetails", PagePath + "/TradeInformationViewerDetailsTxt.ascx");
			if (result.IsSuccess)
			{
				result += SetLicenseInfoAreaText();
				result += SetStatusAreaText();
			}
			return result;
		}

		public Result OnAddDetail()							//tested
		{
			// Opens the detail popup with the license type key, the status code and true;
			// DetailPopupClosed receives the selected detail type.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null)
				result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeLicenseDetailsPopupApplet", 
					new EventDelegate(DetailPopupClosed),
					license.LicenseType.LicenseTypeKey,
					license.TradeStatus.Code,
					true );

			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull,
					ResultSeverity.Error, "Trade License came from CompList as null.");
			return result;
		}

		public Result OnDeleteDetail(params object[] obj)	//tested
		{
			// Handles details deleted from the grid one key at a time. Each detail is loaded and,
			// unless its access id is 0 or 1, its own access path is turned into a delete right
			// and checked with the status path. Allowed details are deleted. When deletion is
			// refused, or no path is found, the details are reloaded, the grid refreshed and a
			// message naming the detail type is set on the grid. Details with access id 0 or 1 are
			// neither deleted nor reported.
			Result result = Result.Success;
			ILicenseDetail licenseDetail = null;
			GridState grid = ((GridState) GetControlValueContaining("gridLicenseDetails"));
			if(grid != null)
			{
				licenseDetail = (ILicenseDetail) NewComponent("Welririx.CDR.TradeLicense.LicenseDetail");
				if(licenseDetail != null)
				{
					ITradeLicense tlicense = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
					if(tlicense != null)
					{
						foreach (int key in grid.DeletedKeys) 
						{
							licenseDetail.LicenseDetailKey = key;
							result += licenseDetail.LoadByKey();

							if (result.IsSuccess && !result.IsNoDataFound)
							{
								int id = licenseDetail.LicenseDetailType.AccessItem.AccessId;
								if(id != 0 && id != 1)
								{
									string path = "";
									Result iGetPathResult = CurrentUser.GetAccPath(id, ref path);
									if (iGetPathResult.IsSuccess)
									{
										// For example, a path ending in /Update loses that last
										// element and gains /Delete.
										int pos = path.LastIndexOf("/");
										path = path.Remove(pos, path.Length - pos);	// strip off the /Add or /Update at the end
										path += "/Delete";
                                        
										if(CurrentUser.HaveAccRight(path,
											"CDR/Trade License/Status Codes/License Detail/Delete/Status/" + tlicense.TradeStatus.Code))	
										{
											// Only this detail is deleted; each other row is
											// checked in its own turn.
											result += licenseDetail.DeleteLicenseDetail();
											// After each deletion the license's details are
											// reloaded and the grid refreshed, so the rows follow
											// the database.
											tlicense.Details.LoadByKey();
											grid.Refresh(true);
										}
										else
										{
											tlicense.Details.LoadByKey();
											grid.Refresh(true);

											string message = null;
											result += LoadLocalString(ref message, "ApplDetailsNoDeleteAccess", licenseDetail.LicenseDetailType.Description);
											if (result.IsSuccess)
												result += this.SetValidationMessage(grid.ID, message);
										} 
									}//end no accesspath found
									else
									{
										tlicense.Details.LoadByKey();
										grid.Refresh(true);

										string message = null;
										result += LoadLocalString(ref message, "ApplDetailsNoDeleteAccess", licenseDetail.LicenseDetailType.Description);
										if (result.IsSuccess)
											result += this.SetValidationMessage(grid.ID, message);
									}//end no accesspath found else
								}//end id != not secured && != structural
							}//end if result and not result.no data found
						}//end foreach key in delete.keys
					}//end if tlicense != null
					else
						result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, 
							ResultSeverity.Error, "Trade License came from CompList as null.");
				}//end if licenseDetail != null
			}
			return result;
		}

		public Result DetailZoomClosed(params object [] val)	// tested
		{
			// Callback after a detail is viewed: it reloads the license details, advances the
			// process state, and on success refreshes every grid and the status text, whose
			// results are not added.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (license != null) 
			{
				result = license.Details.Load();
				if (result.IsSuccess)
					result += license.ProcessNextState();
				if (result.IsSuccess)
				{
					ReloadAllGrids();
					SetStatusAreaText();
				}
			}
			return result;
		}

		public Result DetailPopupClosed(params object [] val)	//tested
		{
			// Expects the chosen detail type key as text in val[2]. If the license already has a
			// detail of that type, nothing is added: a key of "12" that is already present returns
			// Success unchanged. Otherwise a detail of that type is created for the viewed license
			// and, after a successful add, placed in the in-memory details before the grids and
			// status text refresh.
			Result result = Result.Success;
			if (val.Length > 2 && val[2].ToString().Length > 0)
			{
				int iLicenseDetailTypeKey;
				bool bDoesExist = false;
				iLicenseDetailTypeKey = Int32.Parse(val[2].ToString());
				ITradeLicense license = (ITradeLicense) CompList.GetByID(TradeInformationViewerApplet.m_COMPID_LICENSE_View);
				foreach(ILicenseDetail ld in license.Details)
				{
					if(ld.LicenseDetailType.LicenseDetailTypeKey == iLicenseDetailTypeKey)
					{
						bDoesExist = true;
						break;
					}
				}
				if(!bDoesExist)
				{
					ILicenseDetail licdetail = (ILicenseDetail) NewComponent("Welririx.CDR.TradeLicense.LicenseDetail");
					licdetail.LicenseDetailType.LicenseDetailTypeKey = iLicenseDetailTypeKey;
					licdetail.TradeLicense.TradeLicenseKey = license.TradeLicenseKey;
					result = licdetail.AddLicenseDetail();
					if (result.IsSuccess)
					{
						license.Details.Add( licdetail );
						this.ReloadAllGrids();
						this.SetStatusAreaText();
					}
				}
			}
			return result;
		}

		public Result OnChangeApplicants()				//tested
		{
			// Opens the applicant change applet with the license key and this class's name;
			// UpdateInformation refreshes on return. Keys of 1 or less, or no component, give a
			// Fatal result.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null && license.TradeLicenseKey > 1 ) 
			{
				result += this.CallChildApplet("Welririx.CDR.TradeLicense.TradeChangeApplicantsApplet", 
					new EventDelegate(this.UpdateInformation),
					license.TradeLicenseKey,
					"TradeInformationViewerApplet");
			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, 
					ResultSeverity.Fatal, "Component came back null or null rec from complist in OnChangeLicenseInfo");
			
			return result;
		}

		public Result OnChangeLicenseInfo()					// tested
		{
			// Opens the license information change applet under the same key rule, also returning
			// through UpdateInformation.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null && license.TradeLicenseKey >1 ) 
			{
				result += this.CallChildApplet("Welririx.CDR.TradeLicense.TradeChangeAPInfoApplet", 
					new EventDelegate(this.UpdateInformation), license.TradeLicenseKey );
			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, 
					ResultSeverity.Fatal, "Component came back null or null rec from complist in OnChangeLicenseInfo");
			
			return result;
		}
		#endregion
		#region Events for Activities and Fees Tab (except Retrive Payments)
		public Result OnReviewAllPayments()				//tested
		{
			// Picks the payment grid by license: the billing grid when the billing server license
			// is present, otherwise the fee payment grid. The confirm-payment link inside the
			// payments control is then enabled from the confirm payment rights.
			Result result = Result.Success;
			
			if (!CurrentUser.HasPurchasedServerLicense("CDR Billing")) 
				result = this.SwapView(DecoratorTabPane + "uccActFeePaymentSwap", PagePath + "/TradeInformationViewerFeePaymentGrid.ascx");
			else 
				result = this.SwapView(DecoratorTabPane + "uccActFeePaymentSwap", PagePath + "/TradeInformationViewerFeePaymentGridBilling.ascx");
			
			ITradeLicense t = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (t != null)
			{
				bool hasAccess = CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + t.LicenseType.LicenseType + 
					"/License/View License/Action Menu/Confirm Payment" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Confirm Payment/Status/" 
					+ t.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorPayments + "labelConfirmPaymentLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
			}

			return result;
		}
		public Result OnReturnFromAllPayment()			//tested
		{
			// Swaps back to the payment text view, resets the confirm-payment link from the rights
			// and, if the swap worked, rewrites the fee texts.
			Result result = Result.Success;
			result = this.SwapView(DecoratorTabPane + "uccActFeePaymentSwap", PagePath + "/TradeInformationViewerFeePaymentTxt.ascx");
			
			ITradeLicense t = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (t != null)
			{
				bool hasAccess = CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + t.LicenseType.LicenseType + "/License/View License/Action Menu/Confirm Payment" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Confirm Payment/Status/"
					+ t.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorPayments + "labelConfirmPaymentLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
			}
			if (result.IsSuccess) 
				result = SetActivitiesAndFeesText();
			return result;
		}
		public Result OnCreateFee()						//tested
		{
			// Like the fee actions that follow, opens its applet with the license key and
			// UpdateFees as the callback, and does nothing for keys of 1 or less.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null && license.TradeLicenseKey > 1 ) 
			{
				result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeFeeCreateApplet", 
					new EventDelegate(this.UpdateFees), license.TradeLicenseKey );
			}
			return result;
		}
		public Result OnRefundFee()						//tested
		{
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);
			
			if (license != null && license.TradeLicenseKey > 1 ) 
			{
				result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeFeeRefundApplet", 
					new EventDelegate(this.UpdateFees), license.TradeLicenseKey );
			}
			return result;
		}
		public Result OnTransferOverpayment()			// in Search not Sales
		{
			// Opens the transfer applet only when the application's total overpayment is above
			// zero; otherwise NoOverpaymentBalance is shown and Success returned, since the
			// message result is not kept.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null && license.TradeLicenseKey > 1 ) 
			{
                if(license.Application.TotalOverpayments > 0.0M)
				{
					result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeFeeTransferOverpaymentApplet", 
						new EventDelegate(this.UpdateFees), license.TradeLicenseKey );
				}
				else 
					DisplayMessage("NoOverpaymentBalance");
			}
			return result;
		}
		public Result OnRefundOverpayment()				// in Search not Sales
		{
			// Same overpayment rule as the transfer, for the refund applet.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null && license.TradeLicenseKey > 1 ) 
			{
                if(license.Application.TotalOverpayments > 0.0M)
				{
					result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeFeeRefundOverpaymentApplet", 
						new EventDelegate(this.UpdateFees), license.TradeLicenseKey );
				}
				else 
					DisplayMessage("NoOverpaymentBalance");
			}
			return result;
		}
		public Result OnConfirmPayment()					// in Search not Sales
		{
			// Opens the confirm payment applet; no balance check is made first.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null && license.TradeLicenseKey > 1 ) 
			{
				result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeFeeConfirmApplet", 
					new EventDelegate(this.UpdateFees), license.TradeLicenseKey );
			}

			return result;
		}
		public Result OnReverseLastPayment()				//tested
		{
			// Reversal applies only to the payment with the highest key, and only when that
			// payment is Paid. With keys 5 Paid and 7 Awaiting, the last key is 7 and bReverse is
			// false, so ReversePaidStatusPaymentOnly is shown. A last key of 1 or less, including
			// 0 for no payments, does nothing.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null && license.TradeLicenseKey > 1 ) 
			{
				bool bVoid, bReverse;
				int nLastPayment = GetLastPayment(license, out bReverse, out bVoid);
				if (nLastPayment > 1)
				{
					if (bReverse)
						result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeFeeReverseApplet", 
							new EventDelegate(this.UpdateFees), license.TradeLicenseKey, nLastPayment );
					else
						result = DisplayMessage("ReversePaidStatusPaymentOnly");
				}
			}
			return result;
		}
		public Result OnRefundDeposits()					//tested
		{
			// Opens the deposit refund applet only when total deposits are above zero; otherwise
			// NoDepositBalance is shown.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null && license.TradeLicenseKey > 1 ) 
			{
                if(license.Application.TotalDeposits > 0.0M)
				{
					result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeFeeRefundDepositsApplet", 
						new EventDelegate(this.UpdateFees), license.TradeLicenseKey );
				}
				else 
					DisplayMessage("NoDepositBalance");
			}
			return result;
		}
		public Result OnClearDeposits()							// not in Sales
		{
			// Same deposit rule as the refund, for the clear deposits applet.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null && license.TradeLicenseKey > 1 ) 
			{
                if((license.Application.TotalDeposits > 0.0M))
				{
					result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeFeeClearDepositsApplet", 
						new EventDelegate(this.UpdateFees), license.TradeLicenseKey );
				}
				else 
					DisplayMessage("NoDepositBalance");
			}
			return result;
		}

		public Result OnViewAllDeposits()
		{
			// Opens the deposits viewer with a null callback, so nothing is refreshed when it
			// closes.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null && license.TradeLicenseKey > 1 ) 
			{
                	result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeViewDepositsApplet", 
						null, license.TradeLicenseKey );
			}
			return result;
		}

		public Result OnReversePayment()							// not in Sales
		{
			// Opens the reverse applet with only the license key, unlike OnReverseLastPayment,
			// which also passes a payment key.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null && license.TradeLicenseKey > 1 ) 
			{
				result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeFeeReverseApplet", 
					new EventDelegate(this.UpdateFees), license.TradeLicenseKey );
			}
			return result;
		}
		public Result OnVoidPayment()							// not in Sales
		{
			// Opens the void applet with only the license key, returning through UpdateFees.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null && license.TradeLicenseKey > 1 ) 
			{
				result =  this.CallChildApplet("Welririx.CDR.TradeLicense.TradeFeeVoidApplet", 
					new EventDelegate(this.UpdateFees), license.TradeLicenseKey );
			}
			return result;
		}
		public Result OnVoidLastPayment()							// not in Sales
		{
			// Voids directly, without an applet, when the highest-keyed payment is Awaiting;
			// otherwise VoidAwaitingStatusPaymentOnly is shown. With keys 5 Paid and 7 Awaiting,
			// payment 7 is voided.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null && license.TradeLicenseKey > 1 ) 
			{
				bool bReverse, bVoid;
				int nLastPayment = GetLastPayment(license, out bReverse, out bVoid);
				if (nLastPayment > 1)
				{
					if (bVoid)
					{
						result = VoidLastPayment(license, nLastPayment);
					}
					else
						result = DisplayMessage("VoidAwaitingStatusPaymentOnly");
				}
			}
			return result;
		}

		#endregion

		#region Private Helper Functions for Payment Tab
		/// <summary>
		/// Gets the windowed grid state
		/// </summary>
		/// <param name="gridName">The name of the grid to look for</param>
		/// <returns>GridState for the grid.</returns>
		private GridState GetGridState(string gridName)
		{
			// Prefers the Grid control on the page and its State; when the control is not found,
			// it falls back to the value from GetControlValueContaining, which may be null.
			GridState gridState;
			Grid grid = (Grid) FindControl(gridName);
			if(grid == null)
				gridState = (GridState) GetControlValueContaining(gridName);
			else
				gridState = grid.State;
			return gridState;
		}

		private int GetLastPayment(ITradeLicense license, out bool bReverse, out bool bVoid)		// tested
		{
			// Walks the fee payments and keeps the highest PaymentKey. bVoid is set when that
			// payment is Awaiting and bReverse when it is Paid; both flags are overwritten
			// whenever a higher key appears, so they describe only the last payment. Returns 0
			// with both flags false for no payments or a null license.
			int nLastKey = 0;
			bReverse = false;
			bVoid = false;
			
			if(license != null && license.Application.FeePayments != null)
			{
				foreach(IFeePayment fp in license.Application.FeePayments)
				{
					if (nLastKey < fp.PaymentKey)
					{
						nLastKey = fp.PaymentKey;
						if (fp.PaymentStatus == PaymentStatus.Awaiting)
							bVoid = true;
						else 
							bVoid = false;

						if (fp.PaymentStatus == PaymentStatus.Paid)
							bReverse = true;
						else
							bReverse = false;
					}
				}
			}
			return nLastKey;
		}

		private Result VoidLastPayment(ITradeLicense license, int nLastPaymentKey)		// tested
		{
			// Creates a fee payment component, sets only its key and asks the license to void it;
			// on success UpdateFees reloads and refreshes, and its result is not kept. Keys of 1
			// or less are not voided.
			Result result = Result.Success;
			IFeePayment fp = (IFeePayment) ServerApplication.NewComponent("Welririx.CDR.FeePayment",null, CurrentUser);
			if (license != null && fp != null)
			{
				fp.PaymentKey = nLastPaymentKey;
				if (fp.PaymentKey > 1)
				{
					result = license.VoidPayment(fp);
					if (result.IsSuccess)
						UpdateFees(true);
				}
			}
			return result;
		}
		#endregion
		#region Operations for the Condition Tab
		public Result OnReviewAllConditions()		//tested
		{
			Result result = Result.Success;
			// Shows the conditions grid and sets its add, delete and update rights from the View
			// Conditions paths for the license type and status.
			result = this.SwapView(DecoratorTabPane + "uccConditions", PagePath + "/TradeInformationViewerConditionsGrid.ascx");

			GridState grid = GetGridState("gConditions");
			if(grid != null)
			{
				string basePath = "CDR/Trade License/License Types/{0}/License/View License/View Activities/View Conditions/View Conditions";
				string StatusCodeBasePath = "CDR/Trade License/Status Codes/License/View License/View Activities/View Conditions";
				result += SetAccessOnGridStateFromPath(grid, basePath, StatusCodeBasePath);
			}			
			return result;
		}

		public Result OnReturnFromAllCondition()	// tested
		{
			Result result = Result.Success;
			result = this.SwapView(DecoratorTabPane + "uccConditions", PagePath + "/TradeInformationViewerConditionsTxt.ascx");
			if (result.IsSuccess)
				result += SetActivitiesAndFeesText();
			return result;
		}
		public Result OnConditionAdd() 	// tested
		{
			// Opens the condition applet in Add mode with 1 as the condition key argument, the
			// license key and the mode text; UpdateConditions refreshes on return.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);
			if(license != null)
			{
				result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeConditionApplet", 
					new EventDelegate(this.UpdateConditions),
					new object [] { 1, license.TradeLicenseKey, "Add"} );
			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, 
					ResultSeverity.Error, "Trade License came from CompList as null.");
			return result;
		}

		public Result OnConditionChange(object key) // tested
		{
			// Passes the grid's key unchanged with Update mode; UpdateConditions refreshes on
			// return.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);
			if(license != null)
			{
				result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeConditionApplet", 
					new EventDelegate(this.UpdateConditions),
				new object [] { key, license.TradeLicenseKey, "Update" } );
			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, 
					ResultSeverity.Error, "Trade License came from CompList as null.");
			return result;
		}

		public Result OnConditionDelete() // tested
		{
			// Deletes a condition only when exactly one row was deleted in the conditions grid.
			// The key goes to text and back through the int TypeConverter, so 42 becomes "42" and
			// then 42, and non-numeric text throws. Keys of 1 or less and a missing license are
			// ignored; on success the activities and status texts are rewritten.
			Result result = Result.Success;
			ICondition condition = (ICondition)NewComponent("Welririx.CDR.TradeLicense.Condition");
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			object o = GetControlValueContaining("gConditions");
			if (o is GridState)
			{
				ArrayList deletedKeys = ((GridState) o).DeletedKeys;
				
				if (deletedKeys.Count == 1)
				{
					string strVal = (string) deletedKeys[0].ToString();
					condition.ConditionKey = (int) TypeDescriptor.GetConverter(typeof(int)).ConvertFromString(strVal);						
					if (result.IsSuccess && condition.ConditionKey > 1 && license != null)
					{
						result = license.DeleteCondition(condition); 
						if (result.IsSuccess)
						{
							result += this.SetActivitiesAndFeesText();
							result += this.SetStatusAreaText();
						}
					}
				}
			}
			return result;
		}
		#endregion
		#region Operations for the Review Tab
		public Result OnReviewAllReviews()				//tested
		{
			Result result = Result.Success;
			// Shows the reviews grid and enables its create-review link from the Create Review
			// rights.
			result = this.SwapView(DecoratorTabPane + "uccReviews", PagePath + "/TradeInformationViewerReviewsGrid.ascx");

			ITradeLicense t = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (t != null)
			{
				bool hasAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + 
					t.LicenseType.LicenseType + "/License/View License/Action Menu/Create Review",
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Create Review/Status/" +
					t.TradeStatus.Code);
				this.SetControlAttribute(DecoratorReviews + "labelCreateReviewLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
			}
			return result;
		}
		public Result OnReturnFromAllReview()			//tested
		{
			Result result = Result.Success;
			result = this.SwapView(DecoratorTabPane + "uccReviews", PagePath + "/TradeInformationViewerReviewsTxt.ascx");

			ITradeLicense t = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (t != null)
			{
				bool hasAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + 
					t.LicenseType.LicenseType + "/License/View License/Action Menu/Create Review",
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Create Review/Status/" +
					t.TradeStatus.Code);
				this.SetControlAttribute(DecoratorReviews + "labelCreateReviewLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
			}
			if (result.IsSuccess)
				result += SetActivitiesAndFeesText();
			return result;
		}
		public Result OnCreateReview()							//tested
		{
			// Passes the license number rather than the key to the review creation applet, though
			// the key must still be above 1.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null && license.TradeLicenseKey > 1 ) 
			{
				result = this.CallChildApplet("Welririx.CDR.TradeLicense.CreateTradeReviewApplet", 
					new EventDelegate(this.UpdateReviews), license.LicenseNumber );
			}
			return result;
		}

		public Result OnZoomReview()							//tested
		{
			// Opens the review viewer for the grid's selected key with true; nothing opens when
			// the reviews grid is closed.
			Result result = Result.Success;
			GridState grid = (GridState) GetControlValueContaining("gReviews");
			if (grid != null)
			{
				result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeReviewViewerApplet", 
					new EventDelegate(this.UpdateReviews),
					grid.SelectedKey, true);
			}
			return result;
		}
		#endregion



		public Result OnManageAccount() 
		{
			// Opens the billing account viewer when the application's account key is above 1;
			// otherwise only an exclamation message box appears and Success is returned.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);

			if (license != null)
			{
				if (license.Application.Account > 1 ) 
				{
					result = this.CallChildApplet("Welririx.Billing.AccountInformationViewerApplet", null, license.Application.Account);
				}
				else 
					OpenMessageBox("No Account Available", CmdShowMessageBox.MessageBoxType.Exclamation);
			} 
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Application came from CompList as null.");

			return result;
		}

		public Result OnViewTransaction()
		{
			// OnReturn is an empty callback, so nothing is refreshed when the transaction viewer
			// closes.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);
			// refresh Collection of license records from db before applet bind to it.
			result = license.LoadByKey();
			if (license != null && license.TradeLicenseKey > 1 ) 
			{
				result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeViewTransactionApplet",new EventDelegate(this.OnReturn), license.TradeLicenseKey );
			}
			return result;
		}

		public Result OnReturn(params object[] keys)
		{
			// Callback that returns Success without refreshing anything.
			Result result = Result.Success;
			return result;

		}

		public Result OnWaiveFee()
		{
			// Opens the waive applet for keys above 1, returning through UpdateFees.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);
			if (license != null && license.TradeLicenseKey > 1 ) 
			{
				result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeFeeWaiveApplet", 
					new EventDelegate(this.UpdateFees), license.TradeLicenseKey );
			}
			return result;
		}

		public Result OnAdjustFee()
		{
			// Opens the adjust applet for keys above 1, returning through UpdateFees.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);
			if (license != null && license.TradeLicenseKey > 1 ) 
			{
				result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeAdjustFeeApplet", 
					new EventDelegate(this.UpdateFees), license.TradeLicenseKey );
			}
			return result;
		}

		public Result OnRecalculateFee()
		{
			// Opens the recalculation applet for keys above 1, returning through UpdateFees.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);
			if (license != null && license.TradeLicenseKey > 1 ) 
			{
				result = this.CallChildApplet("Welririx.CDR.TradeLicense.TradeFeeRecalculateApplet", 
					new EventDelegate(this.UpdateFees), license.TradeLicenseKey );
			}
			return result;
		}

		//Call Record Result Popup
		public Result OnRecordRev()
		{
			// Opens the review result search only when the license has at least one review;
			// otherwise TTReview is shown with 0 as its format argument.
			Result result =	Result.Success;
			
			ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (license.Reviews.Count > 0)
			{
				result += CallChildApplet("Welririx.CDR.TradeLicense.TradeReviewRecordResultSearchApplet",
					new EventDelegate(UpdateReviews), license.TradeLicenseKey);
			}
			else
				DisplayMessage("TTReview","0");
			
			return result;
		}

		/// <summary>
		/// Opens applet Welririx.CDR.TradeLicense.TradeLicensesPopupApplet.  Sets a session that
		/// saves the source Id so when the popup comes back it has a value for the return
		/// control.
		/// </summary>
		/// <returns>Success if works. Failure otherwise.</returns>
		public Result TradeLicensesPopup()
		{
			// Passes the single argument true; PopupClosed writes the selection into the control
			// stored here.
			Result result = Result.Success;
			object [] parameters = { true };
			VContext.Session[SessionPopupSource] = VContext.SourceID;
			result = CallChildApplet("Welririx.CDR.TradeLicense.TradeLicensesPopupApplet",
				new EventDelegate(this.PopupClosed),
				parameters);
			return result;
		}
		/// <summary>
		/// Opens applet Welririx.CDR.TradeLicense.TradeLicensesPopupApplet with false that tells the
		/// applet to not include expired licenses.
		/// Sets a session that saves the source Id so when the popup comes back it has a value for the 
		/// return control.
		/// </summary>
		/// <returns>Success if works. Failure otherwise.</returns>
		public Result TradeLicensesPopupWithoutExpired()
		{
			Result result = Result.Success;
			
			object [] parameters = { true, false };
			VContext.Session[SessionPopupSource] = VContext.SourceID;
			result = CallChildApplet("Welririx.CDR.TradeLicense.TradeLicensesPopupApplet",
				new EventDelegate(this.PopupClosed),
				parameters);
			return result;
		}
		/// <summary>
		/// This function is the callback from the TradeLicensesPopup and
		/// TradeLicensesPopupWithoutExpired functions.  Sets the source Id from the return
		/// popup window to the value in the review session.  Calls SetControlValue 
		/// for a return popup.
		/// </summary>
		/// <returns>Success if works. Failure otherwise</returns>
		public Result PopupClosed(params object [] info)
		{
			// The stored target is read and removed only when the first argument is a GridState,
			// and the selected key is converted to a string before it is written. Any other input
			// returns Success without touching the session.
			if (info != null && info.Length > 0)
			{
				if (info[0] is GridState)
				{
					string controlID = (string)VContext.Session[SessionPopupSource];
					VContext.Session.Remove(SessionPopupSource);

					GridState stateGrid = info[0] as GridState;
					if (stateGrid != null)
						return SetControlValue(controlID, Converter.CastToString(stateGrid.SelectedKey));
				}
			}
			return Result.Success;
		}

		#region Events for Parents and Children Tab
		/// <summary>
		/// Swap view to show the grid portion of the Other CDR tab.
		/// This should be only fired off when the up and down arrow
		/// gets clicked on the text section of the other CDR tab.
		/// </summary>
		/// <returns>
		/// Returns success if worked, returns failure otherwise.
		/// </returns>
		public Result OnReviewAllParents()
		{
			//Update the swap view for panel2 
			Result result = Result.Success;
			result = this.SwapView(DecoratorTabPane + "uccParents",PagePath + "/TradeInformationViewerParentsGrid.ascx");

			// Calculate and Fill Access Rights
			GridState grid = GetGridState("grParents");
			if(grid != null)
			{
				// For a license type named X, the base path becomes .../License Types/X/.../View
				// Parents/View Parents; the last View Parents is stripped before /Add, /Delete and
				// /Update are appended.
				string basePath = "CDR/Trade License/License Types/{0}/License/View License/View Related Records/View Parents/View Parents";
				string StatusCodeBasePath = "CDR/Trade License/Status Codes/License/View License/View Related Records/View Parents";
				result += SetAccessOnGridStateFromPath(grid, basePath, StatusCodeBasePath);
			}			
			return result;
		}
		/// <summary>
		/// Swap view to show the text section of the Other CDR tab.
		/// This should only be fired off when the down arrow is
		/// clicked on the bottom part of the parents informational area.
		/// </summary>
		/// <returns>
		/// Returns success if worked, returns failure otherwise.
		/// </returns>
		public Result OnReturnAllParents()
		{
			//Update the swap view for panel2
			Result result = Result.Success;
			// Swaps back to the parent text view and rewrites both relationship labels.
			result = this.SwapView(DecoratorTabPane + "uccParents",PagePath + "/TradeInformationViewerParentsTxt.ascx");
			// Update the other CDR text area.
			if (result.IsSuccess)
				result += SetOtherCDRText();
			return result;
		}
		/// <summary>
		/// Swap view to show the grid portion of the Other CDR tab.
		/// This should be only fired off when the up and down arrow
		/// gets clicked on the text section of the other CDR tab.
		/// </summary>
		/// <returns>
		/// Returns success if worked, returns failure otherwise.
		/// </returns>
		public Result OnReviewAllChildren()
		{
			//Update the swap view for panel2 
			Result result = Result.Success;
			// Shows the children grid, with rights built like the parents grid but under View
			// Children.
			result = this.SwapView(DecoratorTabPane + "uccChildren",PagePath + "/TradeInformationViewerChildrenGrid.ascx");
			// Calculate and Fill Access Rights
			GridState grid = GetGridState("grChildren");
			if(grid != null)
			{
				string basePath = "CDR/Trade License/License Types/{0}/License/View License/View Related Records/View Children/View Children";
				string StatusCodeBasePath = "CDR/Trade License/Status Codes/License/View License/View Related Records/View Children";
				result += SetAccessOnGridStateFromPath(grid, basePath, StatusCodeBasePath);
			}			
			return result;
		}
		/// <summary>
		/// Swap view to show the text section of the Other CDR tab.
		/// This should only be fired off when the down arrow is
		/// clicked on the bottom part of the children informational area.
		/// </summary>
		/// <returns>
		/// Returns success if worked, returns failure otherwise.
		/// </returns>
		public Result OnReturnAllChildren()
		{
			//Update the swap view for panel2
			Result result = Result.Success;
			result = this.SwapView(DecoratorTabPane + "uccChildren",PagePath + "/TradeInformationViewerChildrenTxt.ascx");
			// Update the other CDR text area.
			if (result.IsSuccess)
				result += SetOtherCDRText();
			return result;
		}

		/// <summary>
		/// Validates the relationship by checking for correct expire date and any other attribute needed for relationships
		/// </summary>
		/// <param name="app">
		/// License the relationship is added to
		/// </param>
		/// <param name="addedNumber">
		/// License number for the parent/child
		/// </param>
		/// <returns>"PASSES" if valid, otherwise the validation message</returns>
		public string ValidateNewRelationShip(ITradeLicense app, string addedNumber)
		{
			// Loads the other license by number and returns PASSES or the first failing message.
			// In order, the license must exist, must not be the viewed license, must not be
			// expired, and must not already be a child or parent of the viewed license. Each
			// message comes from the local strings; the English text is used when the string is
			// not found.
			ITradeLicense license = (ITradeLicense) NewComponent("Welririx.CDR.TradeLicense.TradeLicense");
			string retVal = "PASSES";
			license.LicenseNumber = addedNumber;
			Result result = license.Load();
			
			//check that a license exists...
			if (result.IsNoDataFound)
			{
				result = this.LoadLocalString(ref retVal, "NoAppExists");
				if (result.IsNoDataFound)
					retVal = "No license exists with this number.";
					
				return retVal;
			}

			//trying to make a relationship with itself
			if (app.LicenseNumber == addedNumber) 
			{
				result += this.LoadLocalString(ref retVal, "SelfRelation");
				if (result.IsNoDataFound)
					retVal = "Cannot make a license a parent or a child of itself."; 
				return retVal;
			}
  			// Dates are compared without time, so a license expiring today counts as expired; an
  			// expire date equal to the parsed minimum date is treated as unset and never fails.
  			if (result.IsSuccess && !result.IsNoDataFound) 
			{
				DateTime dtToday = DateTime.Now;
				DateTime minDate = DateTime.Parse("01/01/0001");
				if(license.ExpireDateTime.Date != minDate.Date) 
				{
					if(dtToday.Date >= license.ExpireDateTime.Date) 
					{
						result += this.LoadLocalString(ref retVal, "Expired");
						if (result.IsNoDataFound)
							retVal = "Expired license";
						return retVal;
					}
				}	
			}
			// check for existing relationships
			foreach(IParentChildRelationship pc in app.ChildRelationships)
			{
				// Matching is by license number against the viewed license's loaded relationship
				// collections.
				if (pc.ChildLicense.LicenseNumber == addedNumber)
				{
					result += this.LoadLocalString(ref retVal, "AlreadyChild"); 
					if (result.IsNoDataFound)
						retVal = "License is already a child.";
					return retVal;
				}
			}
			foreach(IParentChildRelationship pc in app.ParentRelationships)
			{
				if (pc.ParentLicense.LicenseNumber == addedNumber)
				{
					result += this.LoadLocalString(ref retVal, "AlreadyParent");
					if (result.IsNoDataFound)
						retVal = "License is already a parent."; 
					return retVal;
				}
			}
			return (retVal);
		}
		#endregion

		#region Events supporting the Parent/Childection Popup

		public Result OnParentAdd()
		{
			// Clears the shared relationship component, marks add mode and opens the parent editor
			// as a 575 by 366 modal; OnParentChildSave relies on both.
			Result result = Result.Success;
			IParentChildRelationship pcRelation = (IParentChildRelationship) CompList.GetByID(m_COMPID_LICENSE_ParentChild);
			pcRelation.Clear();
			SaveStateValue(m_STATE_IsAddNotUpdate, true );

			result = OpenModalWindow(PagePath + "/TradeApplViewerRelationShipEditorParent.aspx", 575,366,
				"Parent Relationship");
			return result;
		}

		public Result OnParentUpdate(params object [] obj)
		{
			// Loads the relationship with key obj[0], a boxed int, into the shared component,
			// marks update mode and opens the same editor.
			Result result = Result.Success;
			IParentChildRelationship pcRelation = (IParentChildRelationship) CompList.GetByID(m_COMPID_LICENSE_ParentChild);
			pcRelation.Clear();
			pcRelation.ParentChildRelationshipKey = (int)obj[0];
			pcRelation.Load();
			SaveStateValue(m_STATE_IsAddNotUpdate, false );

			result = OpenModalWindow(PagePath + "/TradeApplViewerRelationShipEditorParent.aspx", 575,366,
				"Parent Relationship");
			return result;
		}

		public Result OnChildAdd()
		{
			// Child counterpart of OnParentAdd, opening the child editor.
			Result result = Result.Success;
			IParentChildRelationship pcRelation = (IParentChildRelationship) CompList.GetByID(m_COMPID_LICENSE_ParentChild);
			pcRelation.Clear();
			SaveStateValue(m_STATE_IsAddNotUpdate, true );

			result = OpenModalWindow(PagePath + "/TradeApplViewerRelationShipEditorChild.aspx", 575,366,
				"Child Relationship");
			return result;
		}
		public Result OnChildUpdate(params object [] obj)
		{
			// Child counterpart of OnParentUpdate, opening the child editor.
			Result result = Result.Success;
			IParentChildRelationship pcRelation = (IParentChildRelationship) CompList.GetByID(m_COMPID_LICENSE_ParentChild);
			pcRelation.Clear();
			pcRelation.ParentChildRelationshipKey = (int)obj[0];
			pcRelation.Load();
			SaveStateValue(m_STATE_IsAddNotUpdate, false );

			result = OpenModalWindow(PagePath + "/TradeApplViewerRelationShipEditorChild.aspx", 575,366,
				"Child Relationship");
			return result;
		}

		public Result OnParentChildSave(params object [] obj)
		{
			// obj[0] is Parent or Child. In update mode the relationship leaves the viewed
			// license's collection during validation and is added back afterwards, so its own
			// number is not reported as already related; it is added back whether or not
			// validation passes. On PASSES the add or update runs, and success clears the flag and
			// closes with the name of UpdateParentChildren. Otherwise the message goes on the
			// decorated ebAppNo control.
			Result result = Result.Success;
			IParentChildRelationship pcRelation = (IParentChildRelationship) CompList.GetByID(m_COMPID_LICENSE_ParentChild);
			ITradeLicense app = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			bool IsAddNotUpdate = (bool) GetStateValue(m_STATE_IsAddNotUpdate);
			string parentOrChild = (string) obj[0];
			string returnString="";

			if (parentOrChild.Equals("Parent"))
			{
				// remove record first then attempt to add to collection..
				// if validation fails.  remove record from collection
				// the user will need to start over.
				if(!IsAddNotUpdate)
					app.ParentRelationships.RemoveByKey(pcRelation.ParentChildRelationshipKey );
				
				returnString=ValidateNewRelationShip(app, pcRelation.ParentLicense.LicenseNumber);
				
				// add back the record if we are updating
				if(!IsAddNotUpdate)
					app.ParentRelationships.Add(pcRelation);
			}
			if (parentOrChild.Equals("Child"))
			{
				// remove record first then attempt to add to collection..
				// if validation fails.  remove record from collection
				// the user will need to start over.
				if(!IsAddNotUpdate)
					app.ChildRelationships.RemoveByKey(pcRelation.ParentChildRelationshipKey );


				returnString=ValidateNewRelationShip(app,  pcRelation.ChildLicense.LicenseNumber);
				
				// add back the record if we are updating
				if(!IsAddNotUpdate)
					app.ChildRelationships.Add(pcRelation);
			}
			
			if (returnString.Equals("PASSES"))
			{
				// return success or failure
				if(IsAddNotUpdate)
					result = AddRelationship(app, pcRelation, parentOrChild);
				else 
					// Update Relationship
					result = UpdateRelationship(app, pcRelation, parentOrChild);
				
				if (result.IsSuccess)
				{
					ClearStateValue(m_STATE_IsAddNotUpdate);
					result = CloseModalView("UpdateParentChildren");
				}
			}
			else
			{
				result += this.SetValidationMessage(this.GetDecoratedName("ebAppNo"), returnString);
			}
			return result;
		}

		public Result AddRelationship(ITradeLicense app, IParentChildRelationship relation, string parentOrchild)
		{
			// For a parent relationship the viewed license is the child, so its key fills
			// ChildLicense and the parent collection is reloaded by that child key; a child
			// relationship works the other way round. After a successful add the flag switches to
			// update mode.
			Result result = Result.Success;
			if (parentOrchild.Equals("Parent"))
			{
				relation.ChildLicense.TradeLicenseKey = app.TradeLicenseKey;
				result = relation.AddParentChildRelationship();
				if(result.IsSuccess)
				{
					SaveStateValue(m_STATE_IsAddNotUpdate, false);
					app.ParentRelationships.Clear();
					app.ParentRelationships.ChildLicense = app.TradeLicenseKey;
					app.ParentRelationships.LoadByID();
				}
			}
			if (parentOrchild.Equals("Child"))
			{
				relation.ParentLicense.TradeLicenseKey = app.TradeLicenseKey;
				result = relation.AddParentChildRelationship();
				if(result.IsSuccess)
				{
					SaveStateValue(m_STATE_IsAddNotUpdate, false);
					app.ChildRelationships.Clear();
					app.ChildRelationships.ParentLicense = app.TradeLicenseKey;
					app.ChildRelationships.LoadByID();
				}
			}
			return result;
		}
		public Result UpdateRelationship(ITradeLicense app, IParentChildRelationship relation,  string parentOrchild)
		{
			// Saves the edited relationship, then reloads the matching collection of the viewed
			// license: parents by child key, children by parent key.
			Result result = Result.Success;
			if (parentOrchild.Equals("Parent"))
			{
				result = relation.UpdateParentChildRelationship();
				if(result.IsSuccess)
				{
					app.ParentRelationships.Clear();
					app.ParentRelationships.ChildLicense = app.TradeLicenseKey;
					app.ParentRelationships.LoadByID();
				}
			}
			if (parentOrchild.Equals("Child"))
			{
				result = relation.UpdateParentChildRelationship();
				if(result.IsSuccess)
				{
					app.ChildRelationships.Clear();
					app.ChildRelationships.ParentLicense = app.TradeLicenseKey;
					app.ChildRelationships.LoadByID();
				}
			}
			return result;
		}
		public Result OnRelationClose()
		{
			// Cancel path: clears the mode flag and closes with the same refresh name as a save.
			Result result = Result.Success;
			ClearStateValue(m_STATE_IsAddNotUpdate);
			result = CloseModalView("UpdateParentChildren");
			return result;
		}
		#endregion

		/// <summary>
		/// This handles the Standard Operating Procedure Delegate and sets the Standard Operating Procedure 
		/// view as the main page.
		/// </summary>
		public Result OpenSOP()
		{
			// Opens the SOP page in a 600 by 436 window; InitialLoad fills its text from the
			// viewed license's type.
			Result result = Result.Success;
			result = OpenWindow(PagePath + "/TradeViewerSOP.aspx", 600, 436);
			return result;
		}
		/// <summary>
		/// SetSOPButton - Button named btnSOP is found and disabled when the sop field is
		/// empty or null and enabled when there is text.
		/// </summary>
		/// <returns>Success or Failure</returns>
		private Result SetSOPButton()
		{
			// A procedure of only whitespace keeps the button disabled; a missing license returns
			// ComponentFromCompListIsNull and sends no command.
			Result result = Result.Success;

			string prefix = GetDecoratedName("ebLicenseType");
			if ((prefix != null) && (prefix.StartsWith("_ctl")))
				prefix = prefix.Substring(0,prefix.IndexOf("_",3) + 1);
			else
				prefix = "";
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);
			if (license != null)
			{
				bool disabled = true;
				string sop = license.LicenseType.StandardOperatingProcedure;
				if ((sop != null) && (sop.Trim() != "")) 
					disabled = false;
				result += Page.AddCommand(new CmdSetInternalButtonDisabled("btnSOP", disabled));
			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License is null in IntialLoad.");
			return result;
		}
		/// <summary>
		/// DisableNextAndPreviousButton - the next and previous buttons are disabled
		/// by passing in a <code>bool</code> to disable them.
		/// </summary>
		/// <param name="Disable">Bool flag</param>
		/// <returns>Success or Failure</returns>
		private Result DisableNextAndPreviousButton(bool Disable)
		{
			// Each command addresses a button by the navigation bar id and the button id; both
			// buttons always receive the same state.
			Result result = Result.Success;
			result += Page.AddCommand(new CmdSetInternalButtonDisabled(m_CTRLID_NavBarID, m_CTRLID_Previous, Disable));
			result += Page.AddCommand(new CmdSetInternalButtonDisabled(m_CTRLID_NavBarID, m_CTRLID_Next, Disable));

			return result;
		}

		/// <summary>
		/// Displays a message box with the specified message id.
		/// </summary>
		/// <param name="sMsgID">
		/// Message id of the string
		/// </param>
		/// <returns>
		/// Returns a Result.Success or Result.Failure
		/// </returns>
		private Result DisplayMessage(string sMsgID)
		{
			// Shows nothing when the string table is absent or the string is missing or empty; the
			// load result is returned in every case.
			Result result = Result.Success;
			string sMessage = null;
			if(ServerApplication.Strings != null)
			{
				result = LoadLocalString(ref sMessage, sMsgID);
			}
			if(result.IsSuccess && sMessage != null && sMessage.Length > 0 )
				OpenMessageBox(sMessage);

			return result;
		}
		/// <summary>
		/// Displays a message box with the specified message id.
		/// </summary>
		/// <param name="sMsgID">
		/// Message id of the string
		/// </param>
		/// <param name="sExtra">
		/// Extra String
		/// </param>
		/// <returns>
		/// Returns a Result.Success or Result.Failure
		/// </returns>
		private Result DisplayMessage(string sMsgID, string sExtra)
		{
			// sExtra fills the first placeholder, as in TTReview with "0"; a null or empty sExtra
			// leaves the text unformatted.
			Result result = Result.Success;
			string sMessage = null;
			if(ServerApplication.Strings != null)
			{
				result = LoadLocalString(ref sMessage, sMsgID);
			}
			if(result.IsSuccess && sMessage != null && sMessage.Length > 0 )
			{
				if(sExtra != null && sExtra.Length > 0)
					sMessage = String.Format(sMessage, sExtra );
				OpenMessageBox(sMessage);
			}
			return result;
		}
		/// <summary>
		/// Refreshes all grids on the current page.
		/// </summary>
		/// <returns></returns>
		private Result ReloadAllGrids()						//tested
		{
			// Refreshes every GridState stored in the context's control values; refresh results
			// are not collected, so the method returns Success.
			Result result = Result.Success;
			foreach (object o in VContext.ControlValues.Values)
			{
				if (o is GridState)
				{
					GridState grid = (GridState) o;
					grid.Refresh(true);
				}
			}
			return result;
		}

		private Result ReloadContactApplets()					//tested
		{
			// Calls LoadPrimaryKey with the licensee's contact key on every child applet of the
			// contact read-only type; other child applets are left alone.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_COMPID_LICENSE_View);
			if (license != null)
			{
				foreach (VisualDelegate d in ChildDelegates)
				{
					if (d.Moniker == "Welririx.Resources.ContactReadOnlyApplet")
					{
						result += CallChildApplet(d, "LoadPrimaryKey", license.Licensee.ContactKey);
					}
				}
			}
			return result;
		}
		private Result SetAccountNumber(int iAccountKey)
		{
			// Loads the account with the given key into the Account component; without that
			// component it returns Success.
			Result result = Result.Success;
			Welririx.Billing.IAccount theAccount = (Welririx.Billing.IAccount) CompList.GetByID(TradeInformationViewerApplet.m_COMPID_ACCOUNT);
			if (theAccount != null)
			{
				theAccount.AccountKey = iAccountKey;
				result = theAccount.LoadByKey();
			}
			return result;
		}
		/// <summary>
		/// Sets the custom info group box with additional information.
		/// It is a way to get around the GBoxes not supporting SetTitle currently.
		/// </summary>
		/// <returns>Result.Success or Result.Failure</returns>
		private Result SetInformationGroupBoxTitle()
		{
			// The decorated name _ctl0_ebLicenseType starts with _ctl; IndexOf("_", 3) finds the
			// underscore at index 5, so the prefix is _ctl0_, and any other form gives no prefix.
			// The title command then targets that prefix plus GBInformation, with GBInfoTitle
			// formatted with the license number.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			string prefix = GetDecoratedName("ebLicenseType");
			if ((prefix != null) && (prefix.StartsWith("_ctl")))
				prefix = prefix.Substring(0,prefix.IndexOf("_",3) + 1);
			else
				prefix = "";
			if (license != null)
			{
				string sInfoText = null;
				result += LoadLocalString(ref sInfoText, "GBInfoTitle");
				if(sInfoText != null && sInfoText.Length > 0 )
					sInfoText = String.Format(sInfoText, license.LicenseNumber );
				
				CmdSetGroupTitle csgt = new CmdSetGroupTitle(prefix + "GBInformation", sInfoText);
				Page.AddCommand(csgt);
			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License is null in SetInformationGroupBoxTitle");

			return result;
		}
		/// <summary>
		/// Sets the info text in the white blank space.
		/// </summary>
		/// <param name="sInfoText">string of text 
		/// information</param>
		/// <param name="bFromSwap">Bool flag that determines if the RemoteSource swap is
		/// comming or going...</param>
		/// <returns>Result.Success or Result.Failure</returns>
		private Result SetBlankGBTitle(string sInfoText, bool bFromSwap)
		{
			// bFromSwap true means the blank view was just swapped in, so the group box exists on
			// the server: its title is set directly and its client id saved. false means the view
			// is unchanged, so a title command is sent to the saved client id instead.
			Result result = Result.Success;
			
			if(!bFromSwap)
			{
				CmdSetGroupTitle cssgt = new CmdSetGroupTitle(GBInformationID, sInfoText);
				Page.AddCommand(cssgt);
			}
			else
			{
				GroupBox gBox = (GroupBox) FindControl("GBInformation");
				if(gBox != null)
				{
					gBox.GroupBoxTitle = sInfoText;
					GBInformationID = gBox.ClientID;
				}
			}
			return result;
		}

		/// <summary>
		/// SetSearchText sets info about the number of records found
		/// in the search process.  It sets up a CmdSetGroupTitle object
		/// and then adds it to the Webpage to execute.
		/// </summary>
		/// <param name="count">count of records returned from search</param>
		/// <returns>Returns success or failure</returns>
		private Result SetSearchText(int count)
		{
			// NumRecsFound is formatted with the count and sent as the GBSearch title; a missing
			// string gives a null title.
			Result result = Result.Success;
			string sInfoText = null;
			result += LoadLocalString(ref sInfoText, "NumRecsFound");
			if(sInfoText != null && sInfoText.Length > 0)
				sInfoText = String.Format(sInfoText, count);

			CmdSetGroupTitle cssgt = new CmdSetGroupTitle("GBSearch", sInfoText);
			result += Page.AddCommand(cssgt);

			return result;
		}

		/// <summary>
		/// This sets the top label area of the status tab.  It grabs
		/// information from the TradeLicense object and displays 
		/// it based on the fields provided.
		/// </summary>
		/// <returns>Returns success or failure</returns>
		private Result SetStatusAreaText()
		{
			// Writes up to five labels: the status code; the issue date when one is set, otherwise
			// the process state code or TTNoState; the total unpaid fees with N formatting (1234.5
			// shows as 1,234.50 in an English culture); and the status log and event log counts. A
			// label whose string is missing or empty keeps its text.
			Result result = Result.Success;
			ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (license != null)
			{
				string sInfoText = null;
				result += LoadLocalString(ref sInfoText, "TTStatus1");
				if(sInfoText != null && sInfoText.Length > 0)
				{
					sInfoText = String.Format(sInfoText, license.TradeStatus.Code );
					SetControlValue(DecoratorTabPane + "labelAppStat1", sInfoText);
				}
				sInfoText = null;
				// NullDefault.DateTimeDefault marks an issue date that was never set.
				if (license.LicenseIssuedDateTime != NullDefault.DateTimeDefault)
				{	
					result += LoadLocalString(ref sInfoText, "TTStatus2");
					sInfoText = String.Format(sInfoText, license.LicenseIssuedDateTime);
				}
				else 
				{
					if (license.ProcessState.Code.Length > 0)
					{
						result += LoadLocalString(ref sInfoText, "TTStatusState");
						sInfoText = String.Format(sInfoText, license.ProcessState.Code);
					}
					else
						result += LoadLocalString(ref sInfoText, "TTNoState");
				}
				if(sInfoText != null && sInfoText.Length > 0 )
					SetControlValue(DecoratorTabPane + "labelAppStat2", sInfoText);


				// For the total unpaid fees in the first tab <Status>.
				sInfoText = null;
				result += LoadLocalString(ref sInfoText, "TTStatus3");
				if(sInfoText != null && sInfoText.Length > 0 )
				{
					sInfoText = String.Format(sInfoText, license.Application.TotalUnpaidFees.ToString("N") );
					SetControlValue(DecoratorTabPane + "labelAppStat3", sInfoText);
				}


				sInfoText = null;
				result += LoadLocalString(ref sInfoText, "TTStatusLogNum");
				if(sInfoText != null && sInfoText.Length > 0 )
				{
					sInfoText = String.Format(sInfoText, license.StatusLog.Count );
					SetControlValue(DecoratorStatusLog + "labelAppStatLog1", sInfoText);
				}


				sInfoText = null;
				result += LoadLocalString(ref sInfoText, "TTEventLogNum");
				if(sInfoText != null && sInfoText.Length > 0 )
				{
					sInfoText = String.Format(sInfoText, license.Log.Count );
					SetControlValue(DecoratorEventLog + "labelAppEventLog1", sInfoText);
				}
			}
			return result;
		}
		/// <summary>
		/// This sets the label area of the AvtivitiesAndFees tab.  It grabs info from
		/// the TradeLicense object then sets the text based on the values.
		/// </summary>
		/// <returns>Returns success or failure.</returns>
		private Result SetActivitiesAndFeesText()
		{
			// The last payment and its status come from the highest PaymentKey: fee payments
			// without the billing server license, billing payments with it. For keys 3 paying 50
			// and 8 paying 20, payment 8 with 20.00 is shown. Conditions and reviews are counted
			// only when their approval or result code is exactly one space.
			Result result = Result.Success;

			ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (license != null)
			{
				string sInfoText = null;
				result += LoadLocalString(ref sInfoText, "TTLastPayment");
				if(sInfoText != null && sInfoText.Length > 0 )
				{
					if (license.Application.FeePayments != null)
					{
						int iLastPaymentNumber = 0;
						decimal dAmount = 0.0M;
						// Without the billing license the fee payments are used,
						// with it the billing payment tables are used.

						if (!CurrentUser.HasPurchasedServerLicense("CDR Billing")) 
						{
							foreach (IFeePayment fps in license.Application.FeePayments)
							{
								if (iLastPaymentNumber < fps.PaymentKey)
								{
									iLastPaymentNumber = fps.PaymentKey;
									dAmount = fps.PaymentAmount;
								} 
							}
						}
						else 
						{
							// billing is licensed to do new payment tables
							foreach (Welririx.Billing.IPayment po in license.Application.Payments)
							{
								if (iLastPaymentNumber < po.PaymentKey)
								{
									iLastPaymentNumber = po.PaymentKey;
									dAmount = po.Amount;
								}
							}
				
						}

						// With no fee payment list, the format string is written unformatted.
						sInfoText = String.Format(sInfoText, iLastPaymentNumber,dAmount.ToString( "N"));
					}
					SetControlValue(DecoratorTabPane + "labelLastPaymentTxt", sInfoText);
				}
				sInfoText = null;
				result += LoadLocalString(ref sInfoText, "TTLastPaymentStatus");
				if(sInfoText != null && sInfoText.Length > 0 )
				{
					int iLastPaymentNumber = 0;
					string sLastPayment = ""; 
					if (license.Application.FeePayments != null)
					{
						if (!CurrentUser.HasPurchasedServerLicense("CDR Billing")) 
						{
							foreach (IFeePayment fps in license.Application.FeePayments)
							{
								if (iLastPaymentNumber < fps.PaymentKey)
								{
									iLastPaymentNumber = fps.PaymentKey;
									sLastPayment = fps.PaymentStatus.ToString();
								} 
							}
						}
						else 
						{
							// billing is licensed to do new payment tables
							foreach (Welririx.Billing.IPayment po in license.Application.Payments)
							{
								if (iLastPaymentNumber < po.PaymentKey)
								{
									iLastPaymentNumber = po.PaymentKey;
									sLastPayment = po.PaymentStatus.ToString();
								}
							}
				
						}
					}
					
					// A last key of 0 means no payment was found, shown as a single space in place
					// of a status.
					if (iLastPaymentNumber == 0)
						sInfoText = String.Format(sInfoText, " ");
					else
						sInfoText = String.Format(sInfoText, sLastPayment);
					SetControlValue(DecoratorTabPane + "labelLastPaymentStatusTxt", sInfoText);
				}
				sInfoText = null;
				result += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sInfoText, this, "TTTotalPaymentNum");
				if(sInfoText != null && sInfoText.Length > 0 )
				{
					if (license.Application.FeePayments != null)
					{
						// The count follows the same license rule as the last payment, and the
						// FeePayments null check gates both branches.
						if (!CurrentUser.HasPurchasedServerLicense("CDR Billing")) 
							sInfoText = String.Format(sInfoText, license.Application.FeePayments.Count );
						else // new swimlane payment tables.
							sInfoText = String.Format(sInfoText, license.Application.Payments.Count );
					}
					SetControlValue(DecoratorPayments + "labelTotalNumOfPaymentsTxt", sInfoText);
				}
				sInfoText = null;
				result += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sInfoText, this, "TTConditions");
				if(sInfoText != null && sInfoText.Length > 0 )
				{
					if (license.Conditions != null)
					{
						int iConditions = 0;
						// A code that is empty, longer, or any character other than a single space
						// is not counted.
						foreach(ICondition c in license.Conditions)
						{
							if (c.ApprovalCode != null && c.ApprovalCode.Code.Length > 0 && c.ApprovalCode.Code.CompareTo(" ") == 0)
							{
								iConditions++;
							}
						}
						sInfoText = String.Format(sInfoText, iConditions);
					}
					SetControlValue(DecoratorConditions + "labelNumOfConditionsTxt", sInfoText);
				}
				sInfoText = null;
				result += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref sInfoText, this, "TTReview");
				if(sInfoText != null && sInfoText.Length > 0 )
				{
					if (license.Reviews != null)
					{
						int iReviews = 0;
						foreach(IReview r in license.Reviews)
						{
							if (r.ReviewResult != null && r.ReviewResult.Code.Length > 0 && r.ReviewResult.Code.CompareTo(" ") == 0)
							{
								iReviews++;
							}
						}
						sInfoText = String.Format(sInfoText, iReviews);
					}
					SetControlValue(DecoratorReviews + "labelNumOfReviewsTxt", sInfoText);
				}
			}
			return result;
		}
		/// <summary>
		/// This sets the label area of the License tab.  It grabs info from
		/// the TradeLicense object then sets the text based on the values.
		/// </summary>
		/// <returns>Returns success or failure.</returns>
		private Result SetLicenseInfoAreaText()
		{
			// Writes the license tab's four counts from the details, application attachments,
			// license employees and license contacts, each into a label under its own prefix; a
			// missing string leaves that label alone.
			Result result = Result.Success;

			ITradeLicense license = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (license != null)
			{
				string sInfoText = null;
				sInfoText = null;
				result += LoadLocalString(ref sInfoText, "TTAppDetailNum");
				if(sInfoText != null && sInfoText.Length > 0 )
				{
					sInfoText = String.Format(sInfoText, license.Details.Count );
					SetControlValue(DecoratorDetails + "labelNumOfDetailsTxt", sInfoText);
				}
				sInfoText = null;
				result += LoadLocalString(ref sInfoText, "TTAttachmentNum");
				if(sInfoText != null && sInfoText.Length > 0 )
				{
					sInfoText = String.Format(sInfoText, license.Application.ApplicationAttachments.Count );
					SetControlValue(DecoratorAttachments + "labelAttachmentTxt", sInfoText);
				}
				sInfoText = null;
				result += LoadLocalString(ref sInfoText, "TTEmployeeNum");
				if(sInfoText != null && sInfoText.Length > 0 )
				{
					sInfoText = String.Format(sInfoText, license.LicenseEmployees.Count );
					SetControlValue(DecoratorEmployees + "labelNumOfEmployeesTxt", sInfoText);
				}
				sInfoText = null;
				result += LoadLocalString(ref sInfoText, "TTAddApplicants");
				if(sInfoText != null && sInfoText.Length > 0 )
				{
					sInfoText = String.Format(sInfoText, license.LicenseContacts.Count );
					SetControlValue(DecoratorContacts + "labelAdditionalContacts", sInfoText);
				}
			}
			return result;
		}
		/// <summary>
		/// This sets the label area of the OtherCDR tab.  It grabs info from
		/// the TradeLicense object then sets the text based on the values.
		/// </summary>
		/// <returns>Returns success or failure.</returns>
		private Result SetOtherCDRText()
		{
			// Uses TTParents with the count as text, such as "3", or TTParentsNone when there are
			// none, and the same pattern for children.
			Result result = Result.Success;

			ITradeLicense app = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if (app != null)
			{
				string sInfoText = null;
				if (app.ParentRelationships.Count > 0)
				{
					result += LoadLocalString(ref sInfoText, "TTParents", app.ParentRelationships.Count.ToString());
				}
				else
				{
					result += LoadLocalString(ref sInfoText, "TTParentsNone");
				}
				if(sInfoText != null && sInfoText.Length > 0 )
				{
					SetControlValue(DecoratorParents + "labelParents", sInfoText);	
				}	

				sInfoText = null;
				if (app.ChildRelationships.Count > 0)
				{
					result += LoadLocalString(ref sInfoText, "TTChildren", app.ChildRelationships.Count.ToString());
				}
				else
				{
					result += LoadLocalString(ref sInfoText, "TTChildrenNone");
				}
				if(sInfoText != null && sInfoText.Length > 0 )
				{
					SetControlValue(DecoratorChildren + "labelChildren", sInfoText);
				}
			}
			return result;
		}



		/// <summary>
		/// <p>
		///		This method calulates the add, edit and delete access rights
		/// for a grid from the given access paths and sets them on the grid state.
		/// </p>
		/// </summary>
		/// <returns>Result.Success or Result.Failure</returns>
		private Result SetAccessOnGridStateFromPath(GridState gridState, string basePath, string StatusCodeBasePath)
		{
			// basePath holds {0} for the license type. Nothing changes unless GetAccessId succeeds
			// with an id above 999. Then the last path element is dropped, and /Add, /Delete and
			// /Update are appended, each paired with the status path plus the same action,
			// /Status/ and the status code. A base ending in View Conditions/View Conditions gives
			// View Conditions/Add.
			Result result = Result.Success;
			ITradeLicense tlicense = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if(tlicense != null)
			{
				basePath = String.Format(basePath, tlicense.LicenseType.LicenseType);

				int iAccID = CurrentUser.GetAccessId(basePath, out result);
				if(result.IsSuccess && iAccID > 999)
				{
					basePath = basePath.Substring(0, basePath.LastIndexOf("/"));	// Strip off the last path element
					bool canAdd = CurrentUser.HaveAccRight(basePath + "/Add",
						StatusCodeBasePath + "/Add/Status/" + tlicense.TradeStatus.Code);
					bool canDelete = CurrentUser.HaveAccRight(basePath + "/Delete",
						StatusCodeBasePath + "/Delete/Status/" + tlicense.TradeStatus.Code);
					bool canEdit = CurrentUser.HaveAccRight(basePath + "/Update",
						StatusCodeBasePath + "/Update/Status/" + tlicense.TradeStatus.Code);

					result += SetAccessOnGridState(gridState, canAdd, canEdit, canDelete);
				}
			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License came from CompList as null.");

			return result;
		}
		private Result SetAccessOnGridState(GridState gridState, bool CanAdd, bool CanEdit, bool CanDelete)
		{
			// Copies the three flags onto the grid state; a null grid state gives GridStateIsNull.
			Result result = Result.Success;
			if(gridState != null)
			{
				gridState.CanAdd = CanAdd;
				gridState.CanDelete = CanDelete;
				gridState.CanEdit = CanEdit;
			}
			else
				result = new Result(this, CustomResultCodes.GridStateIsNull, ResultSeverity.Error, "GridState was null in SetAccessOnGridState()");
			return result;
		}

		/// <summary>
		/// <p>
		///		This method calulates the access rights based on the current page
		/// and status and returns the open grids the user may no longer view to their text views.
		/// </p>
		/// </summary>
		/// <returns>Result.Success or Result.Failure</returns>
		private Result SetAccessOnNextPrevious()
		{
			// After a navigation step, checks each grid still open in the details, attachments,
			// contacts, payments, conditions, reviews, parents and children areas against the new
			// license's view right, and returns it to its text view when the right is missing.
			// Link access on the status, license and activities and fees areas is also recomputed.
			Result result = Result.Success;
			ITradeLicense tlicense = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if(tlicense != null)
			{
				string lt = tlicense.LicenseType.LicenseType;
				result += SetAccessOnStatusArea();
				// A control value whose id contains the grid id is taken as a sign that the grid
				// view is shown.
				if(GetControlValueContaining("gridLicenseDetails") != null)
				{
					bool hasAccess =  CurrentUser.HaveAccRight("" +
						"CDR/Trade License/License Types/" + lt + "/License/View License/View License Details/View License Details" +
						"",
						"" +
						"CDR/Trade License/Status Codes/License/View License/View License Details/View/Status/" +
						tlicense.TradeStatus.Code + "");
					if(!hasAccess)
						result += OnReturnFromAllDetails();
				}
				if(GetControlValueContaining("AttachmentsCtl1") != null)
				{
					bool hasAccess =  CurrentUser.HaveAccRight("" +
						"CDR/Trade License/License Types/" + lt + "/License/View License/View Attachments/View Attachments" +
						"",
						"" +
						"CDR/Trade License/Status Codes/License/View License/View Attachments/View/Status/" +
						tlicense.TradeStatus.Code + "");
					if(!hasAccess)
						result += OnReturnAllAttachments();
				}
				if(GetControlValueContaining("grAddContacts") != null)
				{
					bool hasAccess =  CurrentUser.HaveAccRight("" +
						"CDR/Trade License/License Types/" + lt + "/License/View License/View Additional Contacts/View Additional Contacts" +
						"",
						"" +
						"CDR/Trade License/Status Codes/License/View License/View Additional Contacts/View/Status/" +
						tlicense.TradeStatus.Code + "");
					if(!hasAccess)
						result += OnReturnFromAllAdditionalContacts();
				}
				
				result += SetAccessOnApplicationArea();

				if(GetControlValueContaining("gFeePayments") != null)
				{
					bool hasAccess =  CurrentUser.HaveAccRight("" +
						"CDR/Trade License/License Types/" + lt + "/License/View License/View Fees/View Fees" +
						"",
						"" +
						"CDR/Trade License/Status Codes/License/View License/View Fees/View Fees/View/Status/" +
						tlicense.TradeStatus.Code + "");
					if(!hasAccess)
						result += OnReturnFromAllPayment();
				}
				if(GetControlValueContaining("gConditions") != null)
				{
					bool hasAccess =  CurrentUser.HaveAccRight("" +
						"CDR/Trade License/License Types/" + lt + "/License/View License/View Activities/View Conditions/View Conditions" +
						"",
						"" +
						"CDR/Trade License/Status Codes/License/View License/View Activities/View Conditions/View/Status/" +
						tlicense.TradeStatus.Code + "");
					if(!hasAccess)
						result += OnReturnFromAllCondition();
				}
				if(GetControlValueContaining("gReviews") != null)
				{
					bool hasAccess =  CurrentUser.HaveAccRight("" +
						"CDR/Trade License/License Types/" + lt + "/License/View License/View Activities/View Reviews/View Reviews" +
						"",
						"" +
						"CDR/Trade License/Status Codes/License/View License/View Activities/View Reviews/View/Status/" +
						tlicense.TradeStatus.Code + "");
					if(!hasAccess)
						result += OnReturnFromAllReview();
				}
				
				result += SetAccessOnActivityFeeArea();
				
				if(GetControlValueContaining("grParents") != null)
				{
					bool hasAccess =  CurrentUser.HaveAccRight("" +
						"CDR/Trade License/License Types/" + lt + "/License/View License/View Related Records/View Parents/View Parents" +
						"",
						"" +
						"CDR/Trade License/Status Codes/License/View License/View Related Records/View Parents/View/Status/" +
						tlicense.TradeStatus.Code + "");
					if(!hasAccess)
						result += OnReturnAllParents();
				}
				if(GetControlValueContaining("grChildren") != null)
				{
					bool hasAccess =  CurrentUser.HaveAccRight("" +
						"CDR/Trade License/License Types/" + lt + "/License/View License/View Related Records/View Children/View Children" +
						"",
						"" +
						"CDR/Trade License/Status Codes/License/View License/View Related Records/View Children/View/Status/" +
						tlicense.TradeStatus.Code + "");
					if(!hasAccess)
						result += OnReturnAllChildren();
				}
			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License came from CompList as null.");
			return result;
		}

		/// <summary>
		/// <p>
		///		This method calulates the access rights based on the current page
		/// and status and sets them to the status tab controls.
		/// </p>
		/// </summary>
		/// <returns>Result.Success or Result.Failure</returns>
		private Result SetAccessOnStatusArea()
		{
			// Enables the change-status and pay-fees links on the status tab. Each link's
			// attribute is set through SetControlAttribute from HaveAccRight on the type path and
			// the status path.
			Result result = Result.Success;
			ITradeLicense tlicense = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if(tlicense != null)
			{
				string lt = tlicense.LicenseType.LicenseType;
				bool hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Change License Status State" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Change License Status State/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelAppStatusLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Pay Fee" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Pay Fee/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelAppStatusPayFeesLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License came from CompList as null.");
			return result;
		}
		/// <summary>
		/// <p>
		///		This method calulates the access rights based on the current page
		/// and status and sets them to the license tab controls.
		/// </p>
		/// </summary>
		/// <returns>Result.Success or Result.Failure</returns>
		private Result SetAccessOnApplicationArea()
		{
			// Sets six license tab links, covering change information, attachments, change
			// contacts, details, additional contacts and employees, each under its own control
			// prefix.
			Result result = Result.Success;
			ITradeLicense tlicense = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if(tlicense != null)
			{
				string lt = tlicense.LicenseType.LicenseType;
				bool hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Change License Information" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Change License Information/Status/" +
					tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelChangeInfoLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/View Attachments/View Attachments" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/View Attachments/View/Status/" +
					tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorAttachments + "labelViewAttachmentLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Change Additional Contacts/Change Additional Contacts" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Change Additional Contacts/Status/" +
					tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelChangeApplicantLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);

				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/View License Details/View License Details" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/View License Details/View/Status/" +
					tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorDetails + "labelReviewAllDetailsLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/View Additional Contacts/View Additional Contacts" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/View Additional Contacts/View/Status/" +
					tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorContacts + "labelAdditionalApplicantsAllLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/View Supplementary/View Employees/View Employees" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/View Supplementary/View Employees/View/Status/" +
					tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorEmployees + "labelReviewAllEmployeesLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License came from CompList as null.");
			
			return result;
		}
		/// <summary>
		/// <p>
		///		This method calulates the access rights based on the current page
		/// and status and sets them to the activities and fees tab controls.
		/// </p>
		/// </summary>
		/// <returns>Result.Success or Result.Failure</returns>
		private Result SetAccessOnActivityFeeArea()
		{
			// Sets fifteen activities and fees links; fee actions and deposits use the tab pane
			// prefix, while payment, condition and review links use their own prefixes.
			Result result = Result.Success;
			ITradeLicense tlicense = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if(tlicense != null)
			{
				string lt = tlicense.LicenseType.LicenseType;
				bool hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Pay Fee" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Pay Fee/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelActFeesPayFeesLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/View Fees/Add" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/View Fees/View Fees/Add/Status/"
					+ tlicense.TradeStatus.Code + "");
				// Create fee checks the View Fees/Add type right, with the status path under View
				// Fees/View Fees/Add.
				this.SetControlAttribute(DecoratorTabPane + "labelActFeesCreateFeeLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Refund Fee" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Refund Fee/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelActFeesRefundFeeLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Refund Overpayment" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Refund Overpayment/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelActFeesRefundOverpaymentLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Transfer Overpayment" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Transfer Overpayment/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelActFeesTransferOverpaymentLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Reverse Payment" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Reverse Payment/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelReverseLastPaymentLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Void Payment" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Void Payment/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelVoidLastPaymentLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/View Fees/View Fees" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/View Fees/View Fees/View/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorPayments + "labelReviewAllPaymentsLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Confirm Payment" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Confirm Payment/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorPayments + "labelConfirmPaymentLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/View Activities/View Conditions/View Conditions" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/View Activities/View Conditions/View/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorConditions + "labelReviewAllConditionsLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/View Activities/View Reviews/View Reviews" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/View Activities/View Reviews/View/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorReviews + "labelReviewAllReviewsLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Create Review" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Create Review/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorReviews + "labelCreateReviewLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Refund Deposits" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Refund Deposits/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelActFeesRefundDepositsLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);

				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Clear Deposits" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Clear Deposits/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelActFeesClearDepositsLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);

				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/View Fees/View Fees" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/View Fees/View Fees/View/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelActFeesViewAllDepositsLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License came from CompList as null.");
			
			return result;
		}
		/// <summary>
		/// <p>
		///		This method calulates the access rights based on the current page
		/// and status and sets them to the related records tab controls.
		/// </p>
		/// </summary>
		/// <returns>Result.Success or Result.Failure</returns>
		private Result SetAccessOnRelatedCDRArea()
		{
			// Sets the all-parents and all-children links from the related records view rights.
			Result result = Result.Success;
			ITradeLicense tlicense = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if(tlicense != null)
			{
				string lt = tlicense.LicenseType.LicenseType;
				bool hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/View Related Records/View Parents/View Parents" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/View Related Records/View Parents/View/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorParents + "labelParentsAllLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);

				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/View Related Records/View Children/View Children" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/View Related Records/View Children/View/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorChildren + "labelChildrenAllLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License came from CompList as null.");
			
			return result;
		}
		/// <summary>
		/// <p>
		///		This method calulates the access rights based on the current page
		/// and status and sets them to the maintenance tab controls.
		/// </p>
		/// </summary>
		/// <returns>Result.Success or Result.Failure</returns>
		private Result SetAccessOnMaintArea()
		{
			// Sets eighteen maintenance tab links, from the transaction view through status, fee,
			// payment, overpayment, review and deposit actions, all under the tab pane prefix.
			Result result = Result.Success;
			ITradeLicense tlicense = (ITradeLicense) CompList.GetByID(m_COMPID_LICENSE_View);
			if(tlicense != null)
			{
				string lt = tlicense.LicenseType.LicenseType;
				bool hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/View Fees/View Fee Transactions/View Fee Transactions" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/View Fees/View Fee Transactions/View/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelTransactionLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Change License Status State" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Change License Status State/Status/" 
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelMaintChangeStatusLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Change Job Description/Change Job Description" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Change Job Description/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelMaintChangeApplicationDetailsLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Change Additional Contacts/Change Additional Contacts" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Change Additional Contacts/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelMaintChangeApplicantLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
								
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Pay Fee" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Pay Fee/Status/"
					+ tlicense.TradeStatus.Code +"");
				this.SetControlAttribute(DecoratorTabPane + "labelMaintPayFeeLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/View Fees/Add" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/View Fees/View Fees/Add/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelMaintCreateFeeLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Recalculate Fee" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Recalculate Fee/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelMaintRecalcFeeLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Adjust Fees" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Adjust Fees/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelMaintAdjustFeeLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Waive Fee" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Waive Fee/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelMaintWaiveFeeLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Refund Fee" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Refund Fee/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelMaintRefundFeeLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Confirm Payment" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Confirm Payment/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelMaintConfirmPaymentLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Reverse Payment" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Reverse Payment/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelMaintReversePaymentLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Void Payment" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Void Payment/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelMaintVoidPaymentLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Refund Overpayment" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Refund Overpayment/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelMaintRefundOverpaymentLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);
				 
				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Transfer Overpayment" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Transfer Overpayment/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelMaintTransferOverpaymentLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);

				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Create Review" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Create Review/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelMaintCreateReviewLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);

				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Refund Deposits" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Refund Deposits/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelMaintRefundDepositLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);

				hasAccess =  CurrentUser.HaveAccRight("" +
					"CDR/Trade License/License Types/" + lt + "/License/View License/Action Menu/Clear Deposits" +
					"",
					"" +
					"CDR/Trade License/Status Codes/License/View License/Action Menu/Clear Deposits/Status/"
					+ tlicense.TradeStatus.Code + "");
				this.SetControlAttribute(DecoratorTabPane + "labelClearRefundDepositLink" , "InfoViewerEnabled" , "InfoViewerEnable" , hasAccess);

			}
			else
				result = new Result(this, CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License came from CompList as null.");
			
			return result;
		}

	}
}
