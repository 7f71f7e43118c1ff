/*
 * Drives the trade license viewer and its search page. It registers the viewed license, the
 * relationship being edited, a search-criteria license, the result collection and the event log in
 * CompList, loads one license by key, and swaps header and tab user controls according to the
 * user's view rights. Tab rule handlers fill a tab and then call the matching SetAccessOn...Area
 * method, which sets grid and link rights from the license type and status code. Child applets and
 * modal pages edit related data, and their close callbacks reload the license and refresh grids.
 * Applet state values carry flags, prefixes and positions between requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Linq;
using Welririx.Core;
using Welririx.Core.OpenInterfaces;
using Welririx.Core.Business;
using Welririx.Core.AccessControl;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.SessionObjects;
using Welririx.UI.Web.Types;
using Welririx.UI.Web.Persistence;
using Welririx.UI.Web.Serializers;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Resources.Localization;
using Welririx.UI.Web.Security;
using Welririx.Billing;
using Welririx.Resources;
using Welririx.CDR;
using Welririx.CDR.OpenInterfaces;


namespace Welririx.CDR.TradeLicense 
{
	/// <summary>
	/// Overrides the base viewer's load, access, header and grid-row hooks. The license stored in
	/// CompList under m_APPL is the record that the handlers read and reload.
	/// </summary>
	public class TradeLicenseViewerApplet : Welririx.CDR.ApplicationViewerBaseApplet
	{
        /// <summary>
        /// Lives in applet state so the related applications control can read it after
        /// SetupRelatedApplicationsGrid has built it. The getter casts the stored value with no
        /// default.
        /// </summary>
        public RelatedApplications RelatedGridSettings
        {
            get
            {
                return (RelatedApplications)GetStateValue("RelatedGridSettings");
            }
            set
            {
                SaveStateValue("RelatedGridSettings", value);
            }
        }

        /// <summary>
        /// Builds the related-applications settings for six product families in a fixed order, one
        /// per product license string checked below. For each family, the add, delete and edit
        /// flags need the matching product license and an access right. Each right is checked with
        /// a path that embeds the license type and a path that ends in the license's status code.
        /// Without the product license, all three flags are false. The finished settings replace
        /// RelatedGridSettings.
        /// </summary>
        private void SetupRelatedApplicationsGrid()
        {
            string type = "";

            // The license under m_APPL supplies both the type name used inside the type paths and
            // the status code appended to the status paths.
            ITradeLicense tlComponent = (ITradeLicense)CompList.GetByID(m_APPL);
            if (tlComponent != null)
            {
                type = tlComponent.LicenseType.LicenseType;
            }
            if (type != null)
            {   
                // Starts at -1 and is incremented before each family block, so the six blocks fill
                // slots 0 to 5 of the six-element Families array. Adding a family means growing
                // that array as well.
                int nIdx = -1;
                RelatedApplications ra = new RelatedApplications();
                // The title gains " and Cases" only when the code enforcement product is licensed,
                // giving "Other Applications and Cases".
                ra.GridTitle = "Other Applications";
                if (CurrentUser.HasLicense("CDR Code Enforcement"))
                {
                    ra.GridTitle += " and Cases";
                }
                // The grid-wide add, update and delete switches are set on here, apart from the
                // per-family flags below.
                ra.bGridCanAdd = true;
                ra.bGridCanUpdate = true;
                ra.bGridCanDelete = true;
                ra.Families = new FamilyStruct[6]; 

                // Slot 0 is the building family, gated on the building permits product license.
                nIdx++;
                ra.Families[nIdx].Family = (int)CDRProductFamily.CDR_BP;
                if (CurrentUser.HasLicense("CDR Building Permits"))
                {
                    
                    // Worked example: type "Liquor" and status "ACT" give ".../License
                    // Types/Liquor/License/.../View Building Applications/Add" and ".../View
                    // Building Applications/Add/Status/ACT". The same pair of paths, with Delete
                    // and Update in place of Add, sets the other two flags.
                    ra.Families[nIdx].bCanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Building Applications/Add",
                                                                       "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Building Applications/Add/Status/" + tlComponent.TradeStatus.Code);
                    ra.Families[nIdx].bCanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Building Applications/Delete",
                                                                          "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Building Applications/Delete/Status/" + tlComponent.TradeStatus.Code);
                    ra.Families[nIdx].bCanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Building Applications/Update",
                                                                        "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Building Applications/Update/Status/" + tlComponent.TradeStatus.Code);
                }
                else
                {
                    // Without the product license, the family keeps its slot and family number but
                    // every action flag is off.
                    ra.Families[nIdx].bCanAdd = false;
                    ra.Families[nIdx].bCanDelete = false;
                    ra.Families[nIdx].bCanEdit = false;
                }

                // Slot 1 is the code enforcement family. It uses the same license string that
                // extended the grid title.
                nIdx++;
                ra.Families[nIdx].Family = (int)CDRProductFamily.CDR_CE;
                if (CurrentUser.HasLicense("CDR Code Enforcement"))
                {
                    ra.Families[nIdx].bCanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Cases/Add",
                                                                       "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Cases/Add/Status/" + tlComponent.TradeStatus.Code);
                    ra.Families[nIdx].bCanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Cases/Delete",
                                                                          "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Cases/Delete/Status/" + tlComponent.TradeStatus.Code);
                    ra.Families[nIdx].bCanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Cases/Update",
                                                                        "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Cases/Update/Status/" + tlComponent.TradeStatus.Code);
                }
                else
                {
                    ra.Families[nIdx].bCanAdd = false;
                    ra.Families[nIdx].bCanDelete = false;
                    ra.Families[nIdx].bCanEdit = false;
                }

                // Slot 2 is the licensing family; its paths use the View Licenses branch.
                nIdx++;
                ra.Families[nIdx].Family = (int)CDRProductFamily.CDR_LIC;
                if (CurrentUser.HasLicense("CDR Licensing"))
                {
                    ra.Families[nIdx].bCanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Licenses/Add",
                                                                       "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Licenses/Add/Status/" + tlComponent.TradeStatus.Code);
                    ra.Families[nIdx].bCanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Licenses/Delete",
                                                                          "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Licenses/Delete/Status/" + tlComponent.TradeStatus.Code);
                    ra.Families[nIdx].bCanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Licenses/Update",
                                                                        "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Licenses/Update/Status/" + tlComponent.TradeStatus.Code);
                }
                else
                {
                    ra.Families[nIdx].bCanAdd = false;
                    ra.Families[nIdx].bCanDelete = false;
                    ra.Families[nIdx].bCanEdit = false;
                }

                // Slot 3 is the planning family; its paths use the View Planning Applications
                // branch.
                nIdx++;
                ra.Families[nIdx].Family = (int)CDRProductFamily.CDR_PLAN;
                if (CurrentUser.HasLicense("CDR Planning"))
                {
                    ra.Families[nIdx].bCanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Planning Applications/Add",
                                                                       "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Planning Applications/Add/Status/" + tlComponent.TradeStatus.Code);
                    ra.Families[nIdx].bCanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Planning Applications/Delete",
                                                                          "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Planning Applications/Delete/Status/" + tlComponent.TradeStatus.Code);
                    ra.Families[nIdx].bCanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Planning Applications/Update",
                                                                        "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Planning Applications/Update/Status/" + tlComponent.TradeStatus.Code);
                }
                else
                {
                    ra.Families[nIdx].bCanAdd = false;
                    ra.Families[nIdx].bCanDelete = false;
                    ra.Families[nIdx].bCanEdit = false;
                }

                // Slot 4 is the project family; its paths use the View Projects branch.
                nIdx++;
                ra.Families[nIdx].Family = (int)CDRProductFamily.CDR_PROJ;
                if (CurrentUser.HasLicense("CDR Project"))
                {
                    ra.Families[nIdx].bCanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Projects/Add",
                                                                       "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Projects/Add/Status/" + tlComponent.TradeStatus.Code);
                    ra.Families[nIdx].bCanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Projects/Delete",
                                                                          "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Projects/Delete/Status/" + tlComponent.TradeStatus.Code);
                    ra.Families[nIdx].bCanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Projects/Update",
                                                                        "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Projects/Update/Status/" + tlComponent.TradeStatus.Code);
                }
                else
                {
                    ra.Families[nIdx].bCanAdd = false;
                    ra.Families[nIdx].bCanDelete = false;
                    ra.Families[nIdx].bCanEdit = false;
                }

                // Slot 5 is the use family, the last of the six array slots.
                nIdx++;
                ra.Families[nIdx].Family = (int)CDRProductFamily.CDR_USE;
                if (CurrentUser.HasLicense("CDR Use"))
                {
                    ra.Families[nIdx].bCanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Use Applications/Add",
                                                                       "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Use Applications/Add/Status/" + tlComponent.TradeStatus.Code);
                    ra.Families[nIdx].bCanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Use Applications/Delete",
                                                                          "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Use Applications/Delete/Status/" + tlComponent.TradeStatus.Code);
                    ra.Families[nIdx].bCanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + type + "/License/View License/View Related Records/View Linked Applications/View Use Applications/Update",
                                                                        "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View Use Applications/Update/Status/" + tlComponent.TradeStatus.Code);
                }
                else
                {
                    ra.Families[nIdx].bCanAdd = false;
                    ra.Families[nIdx].bCanDelete = false;
                    ra.Families[nIdx].bCanEdit = false;
                }
                // Writing through the property stores the finished settings in applet state and
                // replaces any earlier build.
                RelatedGridSettings = ra;
            }
        }

		/// <summary>
		/// Title of the first tab. It is the tab selected whenever UseDefaultTab is set, and the
		/// CurrentTab value saved by the job description rule.
		/// </summary>
		private const string m_defaultTabID = "License Description";
		/// <summary>
		/// CompList ID through which the handlers fetch the license being viewed.
		/// </summary>
		private const string m_APPL = "TradeLicense";
		private const string m_TMPL = "TemplateSetup";
		/// <summary>
		/// CompList ID of the event log component shared by the Logs tab add, change and save
		/// handlers.
		/// </summary>
		private const string m_COMPID_EventLog = "EventLog";
		/// <summary>
		/// State key for whether a modal editor is adding (true) or updating (false). It holds the
		/// same string as m_IsAddNotUpdate, so the event log and relationship editors share one
		/// state slot.
		/// </summary>
		private const string m_STATE_IsAddNotUpdate = "IsAddNotUpdate";
		/// <summary>
		/// Action flags for GetGridCellData: 1 reads the grid's added rows, and any other value
		/// reads its updated rows.
		/// </summary>
		private const int m_nActionAdd = 1;
		private const int m_nActionUpd = 2;
		/// <summary>
		/// CompList ID of the parent/child relationship component filled by the relationship add
		/// and update handlers.
		/// </summary>
		private const string m_Relationship = "ParentChildRelationship";
		private const string m_IsAddNotUpdate = "IsAddNotUpdate";
        /// <summary>
        /// ID fragment of the container that the search page swaps between the license view and the
        /// blank views.
        /// </summary>
        private const string m_UCCID_InformationUCC = "uccInformationSwap";
        /// <summary>
        /// State key for the position of the viewed license in the search result collection.
        /// </summary>
        private const string m_STATE_CurrentAppIndex = "CurrentAppIndex";
        /// <summary>
        /// State key for the client ID of the information group box, recorded when its title is set
        /// directly.
        /// </summary>
        private const string m_STATE_GBInformationID = "GBInformationID";

        public const string m_COMPID_Application            = "Application";
        public const string m_COMPID_BondApplication        = "BondApplication";

        private const string m_LINKDELETETYPE_Parent       = "ParentLink";
        private const string m_LINKDELETETYPE_Child        = "ChildLink";

        /// <summary>
        /// State key for whether the search page currently shows the no-access placeholder instead
        /// of the license view.
        /// </summary>
        private const string m_STATE_ViewDisabled           = "ViewDisabled";

        /// <summary>
        /// Navigation bar and button IDs that DisableNextAndPreviousButton enables or disables
        /// together.
        /// </summary>
        private const string m_CTRLID_NavBarID              = "NBApplicationInformationViewer";
        private const string m_CTRLID_Previous              = "btnViewPrev";
        private const string m_CTRLID_Next                  = "btnViewNext";

        /// <summary>
        /// CompList IDs for the search result collection and for a second TradeLicense that only
        /// holds search criteria. Keeping them apart means typed criteria never alter the viewed
        /// license.
        /// </summary>
        private const string m_COMPID_LICapp_SearchColl     = "TradeLicenseCollection";
        private const string m_COMPID_LICapp_Search         = "SearchLicense";


        /// <summary>
        /// Column ID handed to ShowHideRespAccountHolderGridColumn when the billing license is
        /// present.
        /// </summary>
        private const string RespAcctHolderGridColumnId = "gcRespAccountHolder";
        private const string PrimaryApplicantGridColumnId = "gcPrimaryApplicant";


		/// <summary>
		/// Viewer page URL. SetDefaultValues sets it only when the template setup loads, and
		/// InitView opens it.
		/// </summary>
		string m_PageURL = "";
		/// <summary>
		/// Property tab control path, set under the same condition as m_PageURL and exposed through
		/// PropertyTabURL.
		/// </summary>
		string m_PropertyTabURL = "";
        /// <summary>
        /// State key that records a condition type key copied from the popup into the conditions
        /// grid editor row. SetDefaultValues resets it to false.
        /// </summary>
        String m_KeyFromPopup = "KeyFromPopup";
        private const string ParentLinkDeleteConfirmMessageID = "ParentLicLinkDeleteConfirmDialogTitle";
        private const string ChildLinkDeleteConfirmMessageID = "ChildLicLinkDeleteConfirmDialogTitle";

		public TradeLicenseViewerApplet()
		{
		}
        /// <summary>
        /// Client ID prefix of the tab pane, taken from the tpApplInfo pane when the tab pages
        /// load. It is prepended to "tpApplInfo" whenever a tab is filled, shown or selected.
        /// </summary>
        public string TabDecorator
        {
            get
            {
                return (string)GetStateValue("TabDecorator");
            }
            set
            {
                SaveStateValue("TabDecorator", value);
            }
        }
        
        /// <summary>
        /// Used to keep track if the user has view access so that we don't need to expensively calculate this on every initial load
        /// </summary>
        public bool HasViewAccess
        {
            // Casts the stored value straight to bool with no fallback, unlike ViewDisabled.
            // InitialLoad, DisplayInfo or a navigation handler must therefore save it before the
            // first read.
            get
            {
                return (bool)GetStateValue("HasViewAccess");
            }
            set
            {
                SaveStateValue("HasViewAccess", value);
            }
        }

        /// <summary>
        /// Used to decide if we need to swap out infomration viewers when clicking next/previous
        /// </summary>
        public bool WasLastShown
        {
            // Also read without a default. It is set alongside HasViewAccess on the load and
            // display paths and is cleared in CleanUpStateSettings.
            get
            {
                return (bool)GetStateValue("WasLastShown");
            }
            set
            {
                SaveStateValue("WasLastShown", value);
            }
        }

		/// <summary>
		/// The page that InitView() opens: the search page, not the single-license viewer page.
		/// </summary>
		override protected string PageUrl { get { return PagePath + "/TradeInformationViewerSearch.aspx"; } }

        /// <summary>
        /// Internally maintains state of which license from the search results grid. 
        /// </summary>
        protected int CurrentlyViewedLicenseIndex
        {
            // Reads 0 until a search stores a position. OnViewNext and OnViewPrevious step it with
            // ++ and -- as they index the result collection.
            get
            {
                if (GetStateValue(m_STATE_CurrentAppIndex) != null)
                    return (int)GetStateValue(m_STATE_CurrentAppIndex);
                else
                    return 0;
            }
            set
            {
                SaveStateValue(m_STATE_CurrentAppIndex, value);
            }
        }

        /// <summary>
        /// Reads and writes the same state key as CurrentlyViewedLicenseIndex, so the two
        /// properties always hold the same value.
        /// </summary>
        protected int CurrentlyViewedApplicationIndex
        {
            get
            {
                if (GetStateValue(m_STATE_CurrentAppIndex) != null)
                    return (int)GetStateValue(m_STATE_CurrentAppIndex);
                else
                    return 0;
            }
            set
            {
                SaveStateValue(m_STATE_CurrentAppIndex, value);
            }
        }

        /// <summary>
        /// Falls back to the plain "GBInformation" ID when no client ID has been recorded.
        /// SetBlankGBTitle then targets that ID with its title command.
        /// </summary>
        protected string GBInformationID
        {
            get
            {
                if (GetStateValue(m_STATE_GBInformationID) != null)
                    return (string)GetStateValue(m_STATE_GBInformationID);
                else
                    return "GBInformation";
            }
            set
            {
                SaveStateValue(m_STATE_GBInformationID, value);
            }
        }

        protected string PropertyTabURL
        {
            get
            {
                return m_PropertyTabURL;
            }
        }

        /// <summary>
        /// Session key unique to this applet instance. It holds the ID of the control that opened a
        /// popup, so the close callback can write the picked value back into that control.
        /// </summary>
        protected string SessionPopupSource
        {
            get
            {
                return this.VContext.InstanceId + "_SOURCE";
            }
        }

        /// <summary>
        /// Returns an empty string rather than null when unset. SetAccessFromLicenseType stores the
        /// type code here.
        /// </summary>
        protected string CurrentLicenseType
        {
            get
            {
                if (GetStateValue("CurrentLicenseType") == null)
                {
                    return "";
                }
                else
                {
                    return (string)GetStateValue("CurrentLicenseType");
                }
            }
            set
            {
                this.SaveStateValue("CurrentLicenseType", value);
            }
        }

        /// <summary>
        /// Prefix taken from the decorated "uccHeader" name when the information swap control
        /// loads. SetViewerTitle and the next/previous swaps prepend it to reach controls inside
        /// the swapped view.
        /// </summary>
        protected string uccHeaderDecoratedID
        {
            get
            {
                if (GetStateValue("uccHeaderDecoratedID") != null)
                {
                    return (string)GetStateValue("uccHeaderDecoratedID");
                }
                else
                {
                    return "";
                }
            }
            set
            {
                this.SaveStateValue("uccHeaderDecoratedID", value);
            }
        }
        /// <summary>
        /// True while the no-access placeholder fills the swap area. Next and previous read it to
        /// decide between swapping the full view back in and only changing the title.
        /// </summary>
        protected bool ViewDisabled
        {
            get
            {
                if (GetStateValue(m_STATE_ViewDisabled) != null)
                    return (bool)GetStateValue(m_STATE_ViewDisabled);
                else
                    return false;
            }
            set
            {
                SaveStateValue(m_STATE_ViewDisabled, value);
            }
        }

        /// <summary>
        /// Turns a text template into plain black text by clearing its first label's InfoViewer
        /// handler and CSS class. A missing control is ignored, and success is returned either way.
        /// </summary>
        private Result DisableHyperLink(string ctlName)
        {
            Result rslt = Result.Success;
            TextTemplate ctrl = (TextTemplate)FindControl(ctlName);
            if (ctrl != null)
            {
                ctrl.ForeColor = System.Drawing.Color.Black;
                ctrl.Labels[0].InfoViewer = "";
                ctrl.Labels[0].CssClass = "";
            }
            return rslt;
        }

		/// <summary>
		/// Opens the search page named by PageUrl.
		/// </summary>
		public override Result InitView()
		{
			Result result = Result.Success;
            result = SetViewPage(this.PageUrl);

			return result;
		}
		
		/// <summary>
		/// Computes view access first, because the nav bar buttons and the header/tab swaps below
		/// both read HasViewAccess. It then branches on which page is loading: the viewer page, the
		/// SOP page or one of the two relationship editor pages.
		/// </summary>
		protected override Result InitialLoad()
		{
            Result result = Result.Success;
            ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
            if (tl != null)
            {
                // View access needs the license-type view path and the status-code view path of
                // the loaded license. A license missing from CompList means no access.
                HasViewAccess = this.CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + tl.LicenseType.LicenseType + "/License/View License/View License",
                                                          "CDR/Trade License/Status Codes/License/View License/View/Status/" + tl.TradeStatus.Code);
                WasLastShown = HasViewAccess;
            }
            else
            {
                HasViewAccess = false;
                WasLastShown = false;
            }

            SetNavBarButtonAccess().Assert();
            RegisterSearchGB();
            // On the viewer page, the base load runs first. The title is then set through the
            // undecorated group box lookup before the header and tab controls are swapped.
            if (Page.ViewPage.IndexOf("TradeLicenseViewer.aspx") != -1)
            {
                result += base.InitialLoad();
                result += SetViewerTitle(true);
                if (HasViewAccess)
                {
                    // With access, the real header and tab pages are swapped in. Without it, the
                    // "No" header and a blank tab area take their place.
                    result += SwapView("uccHeader", PagePath + "/TradeLicenseViewerHeader.ascx");
                    result += SwapView("uccTabPages", PagePath + "/TradeLicenseViewerTabPages.ascx");

                    // The status label's client ID up to "labelAppStat1" is the header's naming
                    // prefix: a client ID of P_labelAppStat1 makes DecoratorTabPane "P_". An index
                    // of 0 means there is no prefix, and the decorator is left unchanged.
                    Label labelAppStat1 = (Label)FindControl(GetDecoratedName("labelAppStat1"));
                    if (labelAppStat1 != null)
                    {
                        int nIndex = labelAppStat1.ClientID.IndexOf("labelAppStat1");
                        if (nIndex > 0)
                        {
                            string prefix = labelAppStat1.ClientID.Substring(0, nIndex);
                            this.DecoratorTabPane = prefix;
                        }
                    }

                    result += SetHeaderAreaText();
                }
                else
                {
                    result += SwapView("uccHeader", PagePath + "/TradeLicenseViewerHeaderNo.ascx");
                    result += SwapView("uccTabPages", PagePath + "/TradeLicenseViewerBlank.ascx");
                }
            }
            else if (Page.ViewPage.IndexOf("TradeViewerSOP") != -1)
            {
                if (tl != null)
                {
                    // On the SOP page, the license type's standard operating procedure text is
                    // copied into the page's procedure control. A missing license gives an error
                    // result instead.
                    TradeViewerSOP tvSOP = Page as TradeViewerSOP;
                    if (tvSOP != null)
                    {
                        tvSOP.spbStdOpProc.Inner = tl.LicenseType.StandardOperatingProcedure;
                    }
                }
                else
                {
                    result = new Result(this, (long)CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License is null in InitialLoad.");
                }
            }
            else if (Page.ViewPage.IndexOf("TradeApplViewerRelationShipEditorParent.aspx") != -1 ||
                     Page.ViewPage.IndexOf("TradeApplViewerRelationShipEditorChild.aspx") != -1)
            {
                // The flag must already be saved: true by OnParentAdd/OnChildAdd, false by
                // OnParentUpdate/OnChildUpdate. When updating, the license number box is disabled
                // so the linked number cannot change.
                bool addOrUpdate = (bool)GetStateValue(m_IsAddNotUpdate);

                if (addOrUpdate == false)
                {
                    result += EnableControl(GetDecoratedName("ebAppNo"), false);
                }
            }

            return result;
		}

        /// <summary>
        /// Runs for each user control the base loads. It ignores the header control, builds tabs
        /// for "uccTabPages", and for the information swap control repeats the access, title and
        /// header work of the viewer page using decorated names.
        /// </summary>
        protected override Result InitialLoad(string id)
        {
            Result result = Result.Success;
            result += base.InitialLoad(id);

            if (result.IsSuccess)
            {
                if (id != null && id.IndexOf("uccHeader") == -1)
                {
                    if (id.IndexOf("uccTabPages") != -1)
                    {
                        if (HasViewAccess)
                        {
                            // The tab pane's client ID before "tpApplInfo" becomes TabDecorator,
                            // and the base TabIds are cleared so rules registered under an old
                            // prefix are not replayed. Without a prefix, the decorator is set to
                            // empty but TabIds stay.
                            TabPane TabInfo = (TabPane)FindControl(GetDecoratedName("tpApplInfo"));
                            if (TabInfo != null)
                            {
                                int nIndex = TabInfo.ClientID.IndexOf("tpApplInfo");
                                if (nIndex > 0)
                                {
                                    string prefix = TabInfo.ClientID.Substring(0, nIndex);
                                    base.TabIds.Clear();
                                    this.TabDecorator = prefix;
                                }
                                else
                                {
                                    this.TabDecorator = "";
                                }
                                // Builds the tab pages and their visibility from the license type
                                // and status.
                                SetAccessFromLicenseType(TabInfo);
                            }
                        }
                    }
                    else if (id.IndexOf(m_UCCID_InformationUCC) != -1)
                    {
                        // For the information swap control, view access is recomputed for the
                        // license now in CompList, because a search or next/previous may have
                        // replaced it.
                        ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
                        if (tl != null)
                        {
                            HasViewAccess = this.CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + tl.LicenseType.LicenseType + "/License/View License/View License",
                                                                          "CDR/Trade License/Status Codes/License/View License/View/Status/" + tl.TradeStatus.Code);
                            WasLastShown = HasViewAccess;
                            result = this.SetAccessActionButtonItems();
                        }
                        else
                        {
                            HasViewAccess = false;
                            WasLastShown = false;
                        }

                        SetNavBarButtonAccess().Assert();
                        result += SetViewerTitle(true);
                        if (HasViewAccess)
                        {
                            // The nested header and tab containers are found through decorated
                            // names because they sit inside the swap container.
                            result += SwapView(GetDecoratedName("uccHeader"), PagePath + "/TradeLicenseViewerHeader.ascx");
                            result += SwapView(GetDecoratedName("uccTabPages"), PagePath + "/TradeLicenseViewerTabPages.ascx");
                            // Keeps the text before "uccHeader" in its decorated name: for
                            // X_uccHeader the prefix is "X_". SetViewerTitle and the next/previous
                            // swaps use that prefix later.
                            uccHeaderDecoratedID = GetDecoratedName("uccHeader").Substring(0, GetDecoratedName("uccHeader").IndexOf("uccHeader"));
                            Label labelAppStat1 = (Label)FindControl(GetDecoratedName("labelAppStat1"));
                            if (labelAppStat1 != null)
                            {
                                int nIndex = labelAppStat1.ClientID.IndexOf("labelAppStat1");
                                if (nIndex > 0)
                                {
                                    string prefix = labelAppStat1.ClientID.Substring(0, nIndex);
                                    this.DecoratorTabPane = prefix;
                                }
                            }

                            result += SetHeaderAreaText();
                        }
                    }
                }
            }

            return result;
        }

		/// <summary>
		/// Init the single view
		/// </summary>
        public Result InitView(Object objKey, bool bInitInfoViewer)
        {
            Result result = Result.Success;
            // Keys may arrive wrapped in an array or as text. After unwrapping, a string such as
            // "42" is parsed to 42, so the cast to int below succeeds; non-numeric text throws
            // FormatException from Int32.Parse.
            objKey = UnwrapArray(objKey);
            if (objKey is string)
            {
                objKey = Int32.Parse(objKey as string);
            }
            // The info viewer is initialised only when asked; InitView(object) always asks.
            if (bInitInfoViewer)
            {
                base.InitInfoViewer(objKey, m_APPL);
            }
            int nKey = (int)objKey;
            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            // Relies on SetDefaultValues having registered the license under m_APPL. The key is
            // set before LoadByKey reads it.
            license.TradeLicenseKey = nKey;
            result = license.LoadByKey();
            if (result.IsSuccess)
            {
                // Records whether the billing product is purchased, but only after a successful
                // load.
                this.UseCDRBilling = this.CurrentUser.HasPurchasedServerLicense("CDR Billing");
            }
            // m_PageURL is set only if the template setup loaded in SetDefaultValues. Otherwise it
            // stays empty and no current page is saved.
            result = this.OpenWindow(m_PageURL, 820, 736);
            // The saved CurrentPage is the URL from its first "/" onward: for
            // A/TradeLicenseViewer.aspx it is "/TradeLicenseViewer.aspx". Note that the OpenWindow
            // result has replaced the load result by this point.
            if (m_PageURL.Length > 0)
            {
                this.SaveStateValue("CurrentPage", m_PageURL.Substring(m_PageURL.IndexOf("/")));
            }
            return result;
        }

        /// <summary>
        /// Always initialises the info viewer as well.
        /// </summary>
        public override Result InitView(Object objKey)
        {
            return InitView(objKey, true);
        }

		/// <summary>
		/// Resets CompList and TabIds, then registers the components that the handlers look up by
		/// ID. These are the viewed license, the relationship editor record, a separate criteria
		/// license, the result collection, an optional billing account and the event log.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result rslt = base.SetDefaultValues();
			if (rslt.IsSuccess)
			{
				this.PageValidationMode = PageValidationMode.None;

                this.SaveStateValue("CurrentTab", "Licese Description");
                this.SaveStateValue(m_KeyFromPopup, false);

				// Clearing first drops components left from an earlier use of the applet.
				if (CompList != null) { CompList.Clear(); }
				// A fresh tab registry, so rules recorded by AddTabId for a previous license are
				// not replayed by SetAccessOnNextPrevious.
				TabIds = new HybridDictionary();

				CompList.Add("Welririx.CDR.TradeLicense.TradeLicense", m_APPL);
				CompList.Add("Welririx.CDR.TradeLicense.ParentChildRelationship", m_Relationship);
                // Same class as m_APPL under a second ID, so search criteria typed into it stay
                // separate from the license on display.
                CompList.Add("Welririx.CDR.TradeLicense.TradeLicense", m_COMPID_LICapp_Search);
                CompList.Add("Welririx.CDR.TradeLicense.TradeLicenseCollection", m_COMPID_LICapp_SearchColl);

				// See if we need to use the application specific page
				ITemplateSetup ts = (ITemplateSetup)this.NewComponent("Welririx.CDR.TemplateSetup", this.Context.CurrentUser);
				if (ts != null)
				{
                    // Loads the template setup for the trade license product family. Only a
                    // successful load sets the viewer page and property tab URLs, and the load
                    // result becomes this method's result.
                    ts.PrimaryKey = CDRProductFamily.CDR_TLIC;
					rslt = ts.LoadByKey();
					if (rslt.IsSuccess)
					{
						m_PageURL = PagePath + "/TradeLicenseViewer.aspx";
						m_PropertyTabURL = PagePath + "/TradeApplViewerTabProperty.ascx";
					}    
				}

                // The Account component is added only with the billing product. Without it,
                // SetHeaderAreaText finds no account and skips the billing account label.
                if (CurrentUser.HasPurchasedServerLicense("CDR Billing"))
                    CompList.Add("Welririx.Billing.Account", "Account");

                // The event log is added last, after any template setup failure has already been
                // folded into the result.
                CompList.Add("Welririx.CDR.TradeLicense.Log", m_COMPID_EventLog);
			}
			return rslt;
		}
		
		/// <summary>
		/// Cleans up state settings
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			// Runs the base cleanup first, then removes the state keys written by this class's
			// properties and handlers, including the editor mode flag, the search position and the
			// popup source backup.
			base.CleanUpStateSettings ();
			this.ClearStateValue(m_KeyFromPopup);
			this.ClearStateValue("CurrentLicenseType");
            this.ClearStateValue("InOriginalInitialLoad");
			this.ClearStateValue(m_IsAddNotUpdate);
            this.ClearStateValue("WasLastShown");
            this.ClearStateValue("uccHeaderDecoratedID");
            this.ClearStateValue(m_STATE_CurrentAppIndex);
            this.ClearStateValue(m_STATE_GBInformationID);
            this.ClearStateValue(m_STATE_ViewDisabled);
            this.ClearStateValue("RelatedGridSettings");
            this.ClearStateValue("CurrentPage");
            this.ClearStateValue("PrevSource");
		}

		/// <summary>
		/// Method to perform on a swap for the Status tab
		/// </summary>
		public Result Rule_swpJobDescription( params object[] keys )
		{
			Result rslt = Result.Success;
            ITradeLicense license  = (ITradeLicense)CompList.GetByID(m_APPL);
      
            // Marks the job description tab as current, so DisplayInfo re-titles the parent and
            // child grids after a reload. The other tab rules clear this flag.
            this.SaveStateValue("BoolOnParentTab", true);
            this.SaveStateValue("CurrentTab", m_defaultTabID);

			// keys[0] is the client ID of the tab page to fill. It is also recorded by AddTabId
			// with this rule's name, so SetAccessOnNextPrevious can replay the rule after
			// next/previous.
			rslt = base.FillTab( TabDecorator + "tpApplInfo", (string)keys[0], PagePath + "/TradeApplViewerTabJobDesc.ascx" );
            AddTabId(m_defaultTabID, (string)keys[0], "Rule_swpJobDescription");
            // Access and constraint settings run after the fill because they look up controls
            // inside the filled tab.
            rslt += SetAccessOnJobDescriptionArea();
            // Queues client script that sets the parent and child grid titles from the license
            // type description.
            SetParentChildGridTitles();
			return rslt;
		}

		/// <summary>
		/// Method to perform on a swap for the Conditions tab
		/// </summary>
        public Result Rule_swpConditions(params object[] keys)
        {
            Result rslt = Result.Success;
            // Same pattern as the other tab rules: clear the parent-tab flag, save CurrentTab,
            // register the tab for replay, fill it with the conditions control, then set the grid
            // rights.
            this.ClearStateValue("BoolOnParentTab");
            this.SaveStateValue("CurrentTab", "Conditions");
            AddTabId("Conditions", (string)keys[0], "Rule_swpConditions");
            rslt = base.FillTab(TabDecorator + "tpApplInfo", (string)keys[0], PagePath + "/TradeApplViewerTabConditions.ascx");

            rslt += SetAccessOnConditionsArea();

            return rslt;
        }
		/// <summary>
		/// Method to perform on a swap for the Employees tab
		/// </summary>
        public Result Rule_swpEmployees(params object[] keys)
        {
            Result rslt = Result.Success;
            this.ClearStateValue("BoolOnParentTab");
            this.SaveStateValue("CurrentTab", "Employees");
            // Registration comes before the fill, so the tab is recorded for replay even if the
            // fill fails.
            AddTabId("Employees", (string)keys[0], "Rule_swpEmployees");
            rslt = base.FillTab(TabDecorator + "tpApplInfo", (string)keys[0], PagePath + "/TradeApplViewerTabEmployees.ascx");

            rslt += SetAccessOnEmployeesArea();

            return rslt;
        }
		/// <summary>
		/// Method to perform on a swap for the Applicants tab
		/// </summary>
		public Result Rule_swpApplicants(params object[] keys)
		{
			Result rslt = Result.Success;
            this.ClearStateValue("BoolOnParentTab"); 
            this.SaveStateValue("CurrentTab", "Applicants");
			rslt = base.FillTab( TabDecorator + "tpApplInfo", (string)keys[0], PagePath + "/TradeApplViewerTabContacts.ascx" );
            AddTabId("Applicants", (string)keys[0], "Rule_swpApplicants");
            // Access is applied only after a successful fill, unlike the conditions and employees
            // rules.
            if (rslt.IsSuccess)
            {
                rslt += SetAccessOnApplicantsArea();
            }
			return rslt;
		}

		/// <summary>
		/// Method to perform on a swap for the Status log
		/// </summary>
		public Result Rule_swpStatus(params object[] keys) 
		{
			Result rslt = Result.Success;

			// Fills the control that raised the event (VContext.SourceID) rather than the tab
			// pane. It records no tab ID, so SetAccessOnNextPrevious never replays this rule.
			rslt = base.FillTab( this.VContext.SourceID, (string)keys[0], PagePath + "/TradeApplViewerTabStatus.ascx" );

			return rslt;
		}

		/// <summary>
		/// Method to perform on a swap for the Miscellaneous tab
		/// </summary>
		public Result Rule_swpSupplementary(params object[] keys)
		{
			Result rslt = Result.Success;

			// Like the status rule, this fills the source control directly, with no access step
			// and no tab registration.
			rslt = base.FillTab( this.VContext.SourceID, (string)keys[0], PagePath + "/TradeApplViewerTabMisc.ascx" );
			
			return rslt;
		}
		
		/// <summary>
		/// Method to perform on a swap for the License Details tab
		/// </summary>
		public Result Rule_swpLicenseDetails(params object[] keys)
		{
			Result rslt = Result.Success;
            this.ClearStateValue("BoolOnParentTab");
			rslt = base.FillTab( TabDecorator + "tpApplInfo", (string)keys[0], PagePath + "/TradeLicenseViewerDetails.ascx" );
            this.SaveStateValue("CurrentTab", "License Details");

            AddTabId("License Details", (string)keys[0], "Rule_swpLicenseDetails");
			// Sets the add and delete rights and the visibility of the license details grid for
			// the current type and status.
			rslt += SetAccessOnLicenseDetailsArea();
			return rslt;
		}
		
		
        /// <summary>
        /// Method to perform on a swap for the Attachnments tab
        /// </summary>
        public Result Rule_swpAttachments(params object[] keys)
        {
            Result rslt = Result.Success;
            this.ClearStateValue("BoolOnParentTab");
            this.SaveStateValue("CurrentTab", "Attachments");
            AddTabId("Attachments", (string)keys[0], "Rule_swpAttachments");
            rslt = base.FillTab(TabDecorator + "tpApplInfo", (string)keys[0], PagePath + "/TradeApplViewerTabAttachments.ascx");            
            // The access result replaces the fill result instead of being added to it.
            if (rslt.IsSuccess)
            {
                rslt = this.SetAccessOnAttachmentArea();
            }
            return rslt;
        }
       
        /// <summary>
        /// Method to perform on a swap for the Logs tab
        /// </summary>
        public Result Rule_swpLogs(params object[] keys)
        {
            Result rslt = Result.Success;
            // Clears the parent-tab flag before switching, so later reloads do not re-title grids
            // that belong to the description tab.
            this.ClearStateValue("BoolOnParentTab");
            this.SaveStateValue("CurrentTab", "Logs");
            rslt = base.FillTab(TabDecorator + "tpApplInfo", (string)keys[0], PagePath + "/TradeApplViewerLogs.ascx");
            AddTabId("Logs", (string)keys[0], "Rule_swpLogs");
            rslt += SetAccessOnLogsArea();

            return rslt;
        }

        /// <summary>
        /// Method to perform on a swap for the Related Records tab
        /// </summary>
        public Result Rule_swpRelatedRecords(params object[] keys)
        {
            Result rslt = Result.Success;
            this.ClearStateValue("BoolOnParentTab");
            this.SaveStateValue("CurrentTab", "Related Records");
            rslt = base.FillTab(TabDecorator + "tpApplInfo", (string)keys[0], PagePath + "/TradeApplViewerTabRelatedRecords.ascx");
            // Rebuilds RelatedGridSettings after the fill, so the related applications control
            // gets fresh per-family rights for this license.
            SetupRelatedApplicationsGrid();
            AddTabId("Related Records", (string)keys[0], "Rule_swpRelatedRecords");
            rslt += SetAccessOnRelatedRecordsArea();

            return rslt;
        }
		
        /// <summary>
        /// Method to perform on a swap for the Reviews tab
        /// </summary>
        public Result Rule_swpReviews(params object[] keys)
        {
            Result rslt = Result.Success;
            this.ClearStateValue("BoolOnParentTab");
            this.SaveStateValue("CurrentTab", "Reviews");
            // Fills the reviews control and then wires the Record Results link and grid rights
            // through SetAccessOnReviewsArea.
            rslt = base.FillTab(TabDecorator + "tpApplInfo", (string)keys[0], PagePath + "/TradeApplViewerTabReviews.ascx");
            AddTabId("Reviews", (string)keys[0], "Rule_swpReviews");
            rslt += SetAccessOnReviewsArea();

            return rslt;
        }

        /// <summary>
        /// Method to perform on a swap for the Inspections tab
        /// </summary>
        public Result Rule_swpInspections(params object[] keys)
        {
            Result rslt = Result.Success;
            this.ClearStateValue("BoolOnParentTab");
            this.SaveStateValue("CurrentTab", "Inspections");
            // Fills the inspections control. SetAccessOnInspectionsArea then sets both the
            // inspections grid and the periodic schedules grid.
            rslt = base.FillTab(TabDecorator + "tpApplInfo", (string)keys[0], PagePath + "/TradeApplViewerTabInspections.ascx");
            AddTabId("Inspections", (string)keys[0], "Rule_swpInspections");
            rslt += SetAccessOnInspectionsArea();

            return rslt;
        }

        /// <summary>
        /// Opens the trade license details popup applet
        /// </summary>
        public Result OnAddDetail()
        {
            Result rslt     = Result.Success;

            ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
            if (tl != null)
            {
                // The popup receives the license type key, the status code and true.
                // DetailPopupClosed handles what it returns.
                rslt = CallChildApplet("Welririx.CDR.TradeLicense.TradeLicenseDetailsPopupApplet",
                                       new EventDelegate(DetailPopupClosed),
                                       tl.LicenseType.LicenseTypeKey,
                                       tl.TradeStatus.Code,
                                       true);

            }
            else
            {
                // A missing license becomes an error result carrying
                // CustomResultCodes.ComponentFromCompListIsNull.
                rslt = new Result(this, (long)CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License came from CompList as null.");
            }
            return rslt;
        }

        /// <summary>
        /// Deletes the selected detail from the selected grid
        /// </summary>
        public Result OnDeleteDetail(params object[] obj)
        {
            Result rslt = Result.Success;

            // Finds the details grid by partial control name and checks each key queued for
            // deletion. A missing grid or detail component ends with plain success.
            GridState gs = (GridState)GetControlValueContaining("gridLicenseDetails");
            if (gs != null)
            {
                ILicenseDetail ld = (ILicenseDetail)this.NewComponent("Welririx.CDR.TradeLicense.LicenseDetail");
                if (ld != null)
                {
                    ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
                    if (tl != null)
                    {
                        foreach (int ldKey in gs.DeletedKeys)
                        {
                            ld.LicenseDetailKey = ldKey;
                            // The load result accumulates into rslt, so once one load fails, each
                            // later key also fails the success test and is skipped.
                            rslt += ld.LoadByKey();
                            if (rslt.IsSuccess && !rslt.IsNoDataFound)
                            {
                                // Detail types whose access item ID is 0 or 1 are skipped here
                                // with no message.
                                int nAccessID = ld.LicenseDetailType.AccessItem.AccessId;
                                if (nAccessID != 0 && nAccessID != 1)
                                {
                                    IList<string> modifiedAccessPath;
                                    Result res = CurrentUser.GetAccessPath(nAccessID, out modifiedAccessPath);
                                    if (res.IsSuccess)
                                    {
                                        // Replaces the last element of the detail type's access
                                        // path with "Delete": a path ending in .../View becomes
                                        // .../Delete. The user needs that right and the License
                                        // Detail delete right for the license's status code.
                                        int index = modifiedAccessPath.Count - 1;
                                        modifiedAccessPath.RemoveAt(index);
                                        modifiedAccessPath.Add("Delete");

                                        if (CurrentUser.HasAccess(modifiedAccessPath) &&
                                            CurrentUser.HasAccess("CDR", "Trade License", "Status Codes", "License Detail", "Delete", "Status", tl.TradeStatus.Code))
                                        {
                                            // Passing the check hands the whole grid state to
                                            // DeleteGridRows, which repeats the per-key checks and
                                            // deletes the details that pass.
                                            rslt += this.DeleteGridRows(gs);
                                        }
                                        else
                                        {
                                            // When refused, the details are reloaded and the grid
                                            // refreshed so the row reappears. A localised message
                                            // naming the detail type is then shown on the grid.
                                            tl.Details.LoadByKey();
                                            gs.Refresh(true);
                                            string sMsg = null;
                                            rslt += LoadLocalString(ref sMsg, "ApplDetailsNoDeleteAccess", new string[] { ld.LicenseDetailType.Description });
                                            if (rslt.IsSuccess)
                                            {
                                                rslt += SetValidationMessage(gs.ID, sMsg);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // An access path that cannot be resolved is handled the
                                        // same as a missing right.
                                        tl.Details.LoadByKey();
                                        gs.Refresh(true);
                                        string sMsg = null;
                                        rslt += LoadLocalString(ref sMsg, "ApplDetailsNoDeleteAccess", new string[] { ld.LicenseDetailType.Description });
                                        if (rslt.IsSuccess)
                                        {
                                            rslt += SetValidationMessage(gs.ID, sMsg);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        rslt = new Result(this, (long)CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License came from CompList as null.");
                    }
                }
            }
            
            return rslt;
        }

		/// <summary>
		/// Reload the grid upon return
		/// </summary>
        public Result DetailZoomClosed(params object[] val)
		{
			Result rslt = Result.Success;
			ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
			if (tl != null)
			{
                // Reloads the details and advances the license's process state. Only when both
                // succeed are the grids refreshed.
                rslt = tl.Details.Load();
                if (rslt.IsSuccess)
                {
                    rslt += tl.ProcessNextState();
                }
                if (rslt.IsSuccess)
                {
                    ReloadAllGrids();
                }
            }
			return rslt; 
        }

        public Result DetailPopupClosed(params object[] val)
        {
            Result rslt = Result.Success;
            // val[2] carries the chosen detail type key as text. An array of three or fewer
            // values, or an empty value, means nothing was chosen.
            if (val.Length > 2 && val[2].ToString().Length > 0)
            {
                int nKey;
                bool hasDetail = false;
                nKey = int.Parse(val[2].ToString());
                ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
                // A type already present among the license's details is not added again. For
                // example, key 7 with an existing type-7 detail does nothing.
                foreach (ILicenseDetail ld in tl.Details)
                {
                    if (ld.LicenseDetailType.LicenseDetailTypeKey == nKey)
                    {
                        hasDetail = true;
                        break;
                    }
                }
                if (!hasDetail)
                {
                    // Otherwise a new detail is linked to this license by key and saved. It is
                    // then appended to the in-memory list, so ReloadAllGrids shows it without
                    // reloading the license.
                    ILicenseDetail licenseDetailObj = (ILicenseDetail)this.NewComponent("Welririx.CDR.TradeLicense.LicenseDetail");
                    licenseDetailObj.LicenseDetailType.LicenseDetailTypeKey = nKey;
                    licenseDetailObj.TradeLicense.TradeLicenseKey = tl.TradeLicenseKey;

                    rslt = licenseDetailObj.AddLicenseDetail();
                    if (rslt.IsSuccess)
                    {
                        tl.Details.Add(licenseDetailObj);
                        ReloadAllGrids();
                    }
                }
            }
            return rslt; 
        }

        public Result OnFeeAddRow()
        {
            Result result = Result.Success;

            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            // Only licenses with a key above 1 get the fee creation applet; otherwise success is
            // returned with nothing done.
            if (license != null && license.TradeLicenseKey > 1)
            {
                result = CallChildApplet("Welririx.CDR.TradeLicense.TradeFeeCreateApplet",
                                         new EventDelegate(OnFeeCreateReturn),
                                         license.TradeLicenseKey);
            }

            return result;
        }

        public Result OnFeeCreateReturn(params object[] keys)
        {
            Result result = Result.Success;
            string result_str = "";

            // No return values means nothing to do. A first value of "Close" means the applet
            // closed without creating a fee.
            if (keys == null || keys.Length == 0)
            {
                return result;
            }
            else
            {
                result_str = keys[0].ToString();
            }

            if (result_str.CompareTo("Close") == 0)
            {
                return result;
            }

            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            // The reload is gated on the linked application's key rather than on the license key.
            if (license != null && license.Application.ApplicationKey > 1)
            {
                ReloadLicense();
            }
            return result;
        }

        /// <summary>
        /// Opens the change-information applet for licenses keyed above 1. OnLicenseReload reloads
        /// the license and view when the applet returns.
        /// </summary>
        public void OnChangeAPInfo()
        {
            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            if (license != null && license.TradeLicenseKey > 1)
            {
                CallChildApplet("Welririx.CDR.TradeLicense.TradeChangeAPInfoApplet", new EventDelegate(OnLicenseReload), license.TradeLicenseKey);
            }
        }

        /// <summary>
        /// Opens the change-applicants applet with the license key and a caller tag, again
        /// returning through OnLicenseReload.
        /// </summary>
        public void OnChangeApplicants()
        {
            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            if (license != null && license.TradeLicenseKey > 1)
            {
                CallChildApplet("Welririx.CDR.TradeLicense.TradeChangeApplicantsApplet", new EventDelegate(OnLicenseReload), license.TradeLicenseKey, "TRADEAPPLICATIONVIEWER");
            }
        }

        /// <summary>
        /// Opens the status/state change applet; OnLicenseReload picks up the changed status and
        /// process state on return.
        /// </summary>
        public void OnChangeStatusState()
        {
            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            if (license != null && license.TradeLicenseKey > 1)
            {
                CallChildApplet("Welririx.CDR.TradeLicense.TradeChangeStatusStateApplet", new EventDelegate(OnLicenseReload), license.TradeLicenseKey);
            }
        }

        public Result OnCheckStatus()
        {
            Result result = Result.Success;

            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            if (license != null && license.TradeLicenseKey > 1)
            {
                // The boolean comes before the license key in this applet's arguments, unlike the
                // other change applets.
                result = CallChildApplet("Welririx.CDR.TradeLicense.TradeCheckLicenseStatusApplet", new EventDelegate(OnLicenseReload), true, license.TradeLicenseKey);
            }
            return result;
        }

        /// <summary>
        /// reloads any time the application is changed - refresh the grids
        /// </summary>
        public Result OnLicenseReload(params object[] keys)
        {
            Result result = Result.Success;
            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            // When a child applet returns an int key, that key becomes the license key and the
            // process state is advanced before reloading. Any other return value goes straight to
            // the reload.
            if (keys != null && keys.Length > 0 && license != null && keys[0] != null && keys[0] is Int32)
            {
                license.TradeLicenseKey = (int)keys[0];
                result = license.ProcessNextState();
            }
            if (result.IsSuccess && license != null)
            {
                // Clear wipes the key, so the key is saved and restored before LoadByKey fetches
                // fresh data.
                int nKey = license.TradeLicenseKey;
                result = license.Clear();
                if (result.IsSuccess)
                {
                    license.TradeLicenseKey = nKey;
                    result += license.LoadByKey();
                }
            }
            if (result.IsSuccess)
            {
                // DisplayInfo then recomputes view access and swaps the header and tabs to match
                // the reloaded license.
                result = DisplayInfo();
            }
            return result;
        }

        /// <summary>
        /// Accepts a string, which is parsed, or a boxed int. Any other boxed type hits the same
        /// int cast and throws InvalidCastException; a null key throws at GetType.
        /// </summary>
        private static int ParseKey(object key)
        {
            int result;
            if (key.GetType() == typeof(string))
            {
                result = int.Parse((string)key);
            }
            else if (key.GetType() == typeof(int))
            {
                result = (int)key;
            }
            else
            {
                result = (int)key;
            }

            return result;
        }


        /// <summary>
        /// Invoked by "Log" grid "Add" button
        /// Opens up sub page to add event logs
        /// </summary>
        public Result OngEventLogRowAdd()
		{
			Result result = Result.Success;
          
            ILog eventLogObj = (ILog)CompList.GetByID(m_COMPID_EventLog);
            if (eventLogObj != null)
            {
                // The shared log component is cleared so the update page opens empty. The add flag
                // tells OnClickSaveEventLog to insert rather than update.
                result += eventLogObj.Clear();
                this.SaveStateValue(m_STATE_IsAddNotUpdate, true);
                result += OpenModalWindow(this.PagePath + "/TradeViewerEventLogGridUpdate.aspx", 620, 436, "Event Log");
            }
			return result;
		}

		/// <summary>
		/// Invoked by "Log" grid
		/// Opens up sub page to view/update event logs  
		/// </summary>
		public Result OngEventLogRowChange(params object[] obj)
		{
			Result result = Result.Success;
														   
			ILog eventLogObj = (ILog)CompList.GetByID(m_COMPID_EventLog);
			//Clear it out before retrieving anything
			if (eventLogObj != null)
			{
				result += eventLogObj.Clear();
				if (result.IsSuccess)
				{
					// obj[0] is the selected log key, cast directly to int. The log is loaded
					// through its read-only interface before the page opens in update mode.
					eventLogObj.LogKey = (int)obj[0];
					result += ((Welririx.Core.Business.IReadOnlyComponent)eventLogObj).Load();
				}
				if (result.IsSuccess)
				{
					this.SaveStateValue(m_STATE_IsAddNotUpdate, false);
					result += OpenModalWindow(this.PagePath + "/TradeViewerEventLogGridUpdate.aspx", 620, 436, "Event Log");
				}
			}
			return result;
		}

        //Event handler for Save button for event grid.
        public Result OnClickSaveEventLog(params object[] obj)
        {
            Result result = Result.Success;

            // Nothing is saved when page validation fails, so the modal page stays open with its
            // messages.
            if (ValidatePageControls())
            {
                ILog eventLogObj = (ILog)CompList.GetByID(m_COMPID_EventLog);
                if (eventLogObj != null)
                {
                    ITradeLicense app = (ITradeLicense)CompList.GetByID(m_APPL);
                    // Needs the add/update flag saved by one of the grid handlers; without it, the
                    // save is skipped.
                    if (app != null && this.GetStateValue(m_STATE_IsAddNotUpdate) != null)
                    {
                        bool addOrUpdate = (bool)GetStateValue(m_STATE_IsAddNotUpdate);

                        if (addOrUpdate == false)
                        {
                            result += UpdateEventLog(eventLogObj, app);
                        }
                        else
                        {
                            result += AddEventLog(eventLogObj, app);
                        }
                        if (result.IsSuccess)
                        {
                            // After the log is written, the license advances its process state.
                            // Only then is the flag cleared and the modal closed, naming
                            // UpdateEventLogGrid for the return.
                            result += app.ProcessNextState();
                            if (result.IsSuccess)
                            {
                                this.ClearStateValue(m_STATE_IsAddNotUpdate);
                                result += CloseModalView("UpdateEventLogGrid");
                            }
                        }
                    }
                }
            }
            return result;
        }

        //Returned from update screen to update Event grid.
        public Result UpdateEventLogGrid(params object[] obj)
        {
            Result result = Result.Success;

            ITradeLicense app = (ITradeLicense)CompList.GetByID(m_APPL);
            if (app != null)
            {
                // Reloads the license, refreshes the event log grid, then runs ReloadLicense for
                // header text, all grids and child applets. Each step runs only if the one before
                // it succeeded.
                result += app.LoadByKey();
                if (result.IsSuccess)
                {
                    GridState gs = (GridState)GetControlValueContaining("gEventLog");
                    if (gs != null)
                    {
                        result += gs.Refresh(true);
                        if (result.IsSuccess)
                        {
                            result += ReloadLicense();
                        }
                    }
                }
            }
            return result;
        }

        //Create a new event log for this license.
        public Result AddEventLog(ILog eventlog, ITradeLicense app)
        {
            Result result = Result.Success;

            // Links the log to this license by key before inserting it.
            eventlog.TradeLicense.TradeLicenseKey = app.TradeLicenseKey;
            result += eventlog.AddLog();

            return result;

        }

        // Update event log.
        public Result UpdateEventLog(ILog eventlog, ITradeLicense app)
        {
            Result result = Result.Success;

            result += eventlog.UpdateLog();

            return result;

        }

        #region Conditions methods
        /// <summary>
        /// Invoked by "Condition Types" button in Conditions tab.
        /// open up sub page of Condition types to view/update condition types. 
        /// </summary>
        public Result TradeConditionTypePopup()
        {
            Result result = Result.Success;
            object[] paramList = new object[2];
            paramList[0] = true;
            ITradeLicense License = (ITradeLicense)CompList.GetByID(m_APPL);
            if (License != null)
            {
                // Loads the license on demand so the type key can be sent. The popup gets true
                // plus the type key, or null in the key slot when the license is missing.
                if (!License.IsLoaded) License.LoadByKey();
                paramList[1] = License.LicenseType.LicenseTypeKey;
            }

            // Records which control opened the popup, so ConditionPopupClosed can write the picked
            // code back into it.
            VContext.Session[this.SessionPopupSource] = this.VContext.SourceID;
            result = CallChildApplet("Welririx.CDR.TradeLicense.TradeConditionTypePopupApplet", new EventDelegate(ConditionPopupClosed), paramList);

            return result;
        }

        public Result ConditionPopupClosed(params object[] info)
        {
            // The grid is found before the reply is checked. Each selected popup row is scanned: a
            // ConditionType.ConditionTypeKey cell above 1 is written into column index 10 of the
            // "_EDITOR_RECORD_" row, and a ConditionType.Code cell is written into the control
            // that opened the popup.
            GridState editorRecord = FindGridState("gConditions");
            if (info != null && info.Length > 0 && info[0] is GridState && VContext.Session[this.SessionPopupSource] != null)
            {
                string source = (string)VContext.Session[this.SessionPopupSource];
                // The session entry is removed once read, so a later popup cannot pick up a stale
                // source.
                VContext.Session.Remove(this.SessionPopupSource);
                GridState gs = (GridState)info[0];
                if (gs != null && gs.SelectedRows.Count > 0)
                {
                    foreach (GridState.GridRow row in gs.SelectedRows)
                    {
                        foreach (GridState.GridCell gc in row.Cells)
                        {
                            if (gc.Column.ID != null)
                            {
                                if (gc.Column.Bind.CompareTo("ConditionType.ConditionTypeKey") == 0)
                                {
                                    int nKey = int.Parse(gc.Value.ToString());
                                    if (nKey > 1 && editorRecord != null)
                                    {
                                        editorRecord.SetCellValue("_EDITOR_RECORD_",
                                            editorRecord.Columns[10],
                                            nKey);
                                        // Marks that the editor row's key came from the popup.
                                        this.SaveStateValue(this.m_KeyFromPopup, true);
                                    }
                                }
                                else if (gc.Column.Bind.CompareTo("ConditionType.Code") == 0)
                                {
                                    SetControlValue(source, gc.Value.ToString());
                                }
                            }
                        }
                    }
                }
            }
            // Always reports success, even when nothing was selected or the reply was not a grid
            // state.
            return Result.Success;
        }




        /// <summary>
        /// Method to open up subpage to create a new condition. 
        /// </summary>
        public Result OnConditionAdd()
        {
            Result result = Result.Success;

            ITradeLicense app = (ITradeLicense)CompList.GetByID(m_APPL);
            if (app != null)
            {
                // Opens the condition applet in add mode with 1 in the key position.
                // OnLicenseReload refreshes the license and view on return.
                result = CallChildApplet("Welririx.CDR.TradeLicense.TradeConditionApplet", new EventDelegate(OnLicenseReload), 1, app.TradeLicenseKey, "Add");
            }
            else
            {
                result = new Result(this, (long)CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License came from CompList as null.");
            }
            return result;

        }

        public Result OnConditionChange(object key)
        {
            Result result = Result.Success;

            ITradeLicense app = (ITradeLicense)CompList.GetByID(m_APPL);
            if (app != null)
            {
                // Update mode passes the chosen condition key and the license key.
                result = CallChildApplet("Welririx.CDR.TradeLicense.TradeConditionApplet", new EventDelegate(OnLicenseReload), key, app.TradeLicenseKey, "Update");
            }
            else
            {
                result = new Result(this, (long)CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License came from CompList as null.");
            }
            return result;

        }


        /// <summary>
        /// Invoked by "Conditions" grid "Delete" button
        /// activated to delete condition.
        /// </summary>
        public Result OnConditionDelete()
        {
            Result result = Result.Success;
            ICondition condObj = (ICondition)this.NewComponent("Welririx.CDR.TradeLicense.Condition");
            ITradeLicense app = (ITradeLicense)CompList.GetByID(m_APPL);

            object obj = GetControlValueContaining("gConditions");
            if (obj is GridState)
            {
                //we can delete conditions that have been approved, because all we do is actually change it to closed status.
                ArrayList keys = ((GridState)obj).DeletedKeys;
                // Only a single queued deletion is handled. With zero or several keys, nothing is
                // deleted and success is returned.
                if (keys.Count == 1)
                {
                    string skey = keys[0].ToString();
                    // Converts the key's text to an int through the Int32 type converter. Keys of
                    // 1 or less, or a missing license, are ignored.
                    condObj.ConditionKey = (int)((System.ComponentModel.Int32Converter)System.ComponentModel.TypeDescriptor.GetConverter(typeof(int))).ConvertFromString(skey);
                    if (result.IsSuccess && condObj.ConditionKey > 1 && app != null)
                    {
                        result = app.DeleteCondition(condObj);
                        if (result.IsSuccess)
                        {
                            // A successful delete reloads the license and the whole view.
                            result += OnLicenseReload();
                        }
                    }
                }
            }

            return result;

        }
        				
		
        /// <summary>
        /// Invoked by "Approve" button in Conditions tab. 
        /// Open up sub page to approve selected conditions
        /// </summary>
        public Result OnMultiCondApprv()
        {
            Result result = Result.Success;
            ArrayList alKeys = new ArrayList();

            GridState gs = (GridState)GetControlValueContaining("gConditions");
            if (gs != null)
            {
                // Collects the primary-column key of each selected row, skipping empty keys; a
                // non-numeric key throws from int.Parse.
                foreach (GridState.GridRow row in gs.SelectedRows)
                {
                    string skey = (row.Cells[gs.PrimaryColumn].Value).ToString();
                    if (skey.Length > 0)
                    {
                        int ikey = int.Parse(skey);
                        alKeys.Add(ikey);
                    }
                }
            }
            ITradeLicense app = (ITradeLicense)CompList.GetByID(m_APPL);
            // Two or more keys open the multi-approval applet, exactly one opens the single
            // condition editor in update mode, and none shows a message. For keys {12, 15}, the
            // multi applet receives both keys and the license key.
            if (alKeys.Count > 1)
            {
                if (app != null && alKeys.Count > 0)
                {
                    result = CallChildApplet("Welririx.CDR.TradeLicense.TradeConditionMultiApprovalApplet", new EventDelegate(OnLicenseReload), alKeys, app.TradeLicenseKey);
                }
            }
            else if (alKeys.Count == 1)
            {
                result = OnConditionChange(alKeys[0]);
            }
            else
            {
                this.OpenMessageBox("At least one condition must be selected.");
            }


            return result;
        }
        #endregion

        public Result OnCreateReview()
        {
            Result result = Result.Success;

            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            if (license != null && license.TradeLicenseKey > 1)
            {
                // Review and inspection creation applets are keyed by license number, not license
                // key. Licenses keyed 1 or less get nothing.
                result = CallChildApplet("Welririx.CDR.TradeLicense.CreateTradeReviewApplet",
                                         new EventDelegate(OnLicenseReload),
                                         license.LicenseNumber);
            }
            return result;

        }

        public Result OnCreateInspection()
        {
            Result result = Result.Success;

            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            if (license != null && license.TradeLicenseKey > 1)
            {
                CallChildApplet("Welririx.CDR.TradeLicense.CreateTradeInspectionApplet",
                                 new EventDelegate(OnLicenseReload),
                                 license.LicenseNumber);
            }
            return result;
        }

        public Result OnZoomReview()
        {
            Result result = Result.Success;
            GridState gs = (GridState)GetControlValueContaining("gReviews");
            if (gs != null)
            {
                // Opens the review viewer for the selected review key with false as its second
                // argument. Nothing happens when the reviews grid is not found.
                result = CallChildApplet( "Welririx.CDR.TradeLicense.TradeReviewViewerApplet", 
                                          new EventDelegate(OnLicenseReload), 
                                          gs.SelectedKey, false);
            }
            return result;

        }


		public string ValidateNewRelationShip(ITradeLicense app, string addedNumber, IParentChildRelationship Relation)
		{
			// Returns the marker "PASSES" when the number can be linked. Otherwise it returns a
			// localised message, or an English fallback when the string is missing, which
			// OnParentChildSave shows under the license number box.
			ITradeLicense testLic = (ITradeLicense) this.NewComponent("Welririx.CDR.TradeLicense.TradeLicense");
			string returnValue  = "PASSES";

			//Check to make the license entered exists
			testLic.LicenseNumber  = addedNumber;
			// Loads the candidate by license number into a fresh component, leaving the viewed
			// license untouched.
			Result result = testLic.Load();
			if(result.IsNoDataFound)
			{
                // The load's no-data result stays, so the checks below are skipped; the string's
                // own result decides the fallback.
                if (LoadLocalString(ref returnValue, "NoAppExists").IsNoDataFound)
                {
                    returnValue = "No license exists with this number";
                }
			}
            
			//Check to make sure we are not linking the license to itself
			if(result.IsSuccess && !result.IsNoDataFound && app.LicenseNumber.ToUpper() == addedNumber.ToUpper())
			{
                // When a message string loads, result stays successful and later checks still run,
                // so the last failing check's message is returned. A missing string sets no-data,
                // which stops the remaining checks.
                result += LoadLocalString(ref returnValue, "SelfRelation");
                if (result.IsNoDataFound)
                {
                    returnValue = "Cannot make a license a parent or a child of itself.";
                }
			}

			// Make sure that the record is not expired before allowing connecting
            if (result.IsSuccess && !result.IsNoDataFound)
            {
                DateTime now = DateTime.Now;
                // An expiry equal to the default date (year 1) means no expiry is set. Otherwise
                // the license counts as expired from its expiry date on, so one expiring today is
                // refused.
                DateTime defaultdt = new DateTime(1, 1, 1);
                DateTime dt = testLic.ExpireDateTime;
                if (dt.Date != defaultdt)
                {
                    if (now.Date >= testLic.ExpireDateTime.Date)
                    {
                        result += LoadLocalString(ref returnValue, "Expired");
                        if (result.IsNoDataFound)
                        {
                            returnValue = "Expired license";
                        }
                    }
                }
            }
		

			//Make sure it isn't already set as a child for this application.
			if(result.IsSuccess && !result.IsNoDataFound)
			{
				foreach(IParentChildRelationship tmpRelation in app.ChildRelationships)
				{
                    // A match on the relationship being edited is excluded by key, so an existing
                    // link never conflicts with itself.
                    if (tmpRelation.ChildLicense.LicenseNumber.ToUpper() == addedNumber.ToUpper() && Relation.ParentChildRelationshipKey != tmpRelation.ParentChildRelationshipKey)
                    {
                        result += LoadLocalString(ref returnValue, "AlreadyChild");
                        if (result.IsNoDataFound)
                        {
                            returnValue = "License is already a child.";
                        }
                    }
				}
			}
			//Make sure the license isn't already set as a parent for this application
			if(result.IsSuccess && !result.IsNoDataFound)
			{
				foreach(IParentChildRelationship tmpRelation in app.ParentRelationships)
				{
                    if (tmpRelation.ParentLicense.LicenseNumber.ToUpper() == addedNumber.ToUpper() && Relation.ParentChildRelationshipKey != tmpRelation.ParentChildRelationshipKey)
                    {
                        result += LoadLocalString(ref returnValue, "AlreadyParent");
                        if (result.IsNoDataFound)
                        {
                            returnValue = "License is already a parent.";
                        }
                    }
				}
			}

			return returnValue;
		}
        /// <summary>
        /// Invoked by "Add" button in Parent Tab
        /// Open up Parent Relationship editor page 
        /// </summary>
        public Result OnParentAdd()
        {
            Result result = Result.Success;

            //Clean out the relationship in the complist
            IParentChildRelationship Relation = (IParentChildRelationship)CompList.GetByID(m_Relationship);
            // Clears the shared relationship component so the editor page starts blank, and marks
            // add mode for InitialLoad and OnParentChildSave.
            Relation.Clear();

            this.SaveStateValue(m_IsAddNotUpdate, true);
            result = OpenModalWindow(PagePath + "/TradeApplViewerRelationShipEditorParent.aspx", 575, 366, "Parent Relationship");

            return result;

        }
        /// <summary>
        /// Invoked by "Update" button in Parent Tab
        /// Open up Parent Relationship editor page 
        /// </summary>
        public Result OnParentUpdate(params Object[] obj)
        {
            Result result = Result.Success;

            IParentChildRelationship Relation = (IParentChildRelationship)CompList.GetByID(m_Relationship);
            Relation.Clear();
            // obj[0] is the relationship key. The relationship is loaded into the shared component
            // before the editor opens in update mode, where InitialLoad disables the license
            // number box.
            Relation.ParentChildRelationshipKey = (int)obj[0];
            Relation.Load();

            this.SaveStateValue(m_IsAddNotUpdate, false);
            result = OpenModalWindow(PagePath + "/TradeApplViewerRelationShipEditorParent.aspx", 575, 366, "Parent Relationship");

            return result;
        }
        
        /// <summary>
        /// Invoked by "Add" button in Child Tab
        /// Open up Child relationship editor page
        /// </summary>
        public Result OnChildAdd()
        {
            Result result = Result.Success;

            // Clear out the Relationship in the complist
            IParentChildRelationship Relation = (IParentChildRelationship) CompList.GetByID(m_Relationship);
            // Same as OnParentAdd but opens the child editor page; the mode flag is shared by both
            // editors.
            Relation.Clear();

            this.SaveStateValue(m_IsAddNotUpdate, true);
            result = OpenModalWindow(PagePath + "/TradeApplViewerRelationShipEditorChild.aspx", 575, 366, "Child Relationship" );

            return result;
        }
        
        /// <summary>
        /// Invoked by "Update" button in Child Tab
        /// Open up Child relationship editor page 
        /// </summary>
        public Result OnChildUpdate(params Object[] obj)
        {
            Result result = Result.Success;

            //fetch into the complist the Relationship
            IParentChildRelationship Relation = (IParentChildRelationship) CompList.GetByID(m_Relationship);
            Relation.Clear();
            // Loads the chosen relationship into the shared component before the child editor
            // opens in update mode.
            Relation.ParentChildRelationshipKey = (int)obj[0];
            Relation.Load();

            this.SaveStateValue(m_IsAddNotUpdate, false);
            result = OpenModalWindow(PagePath + "/TradeApplViewerRelationShipEditorChild.aspx", 575, 366, "Child Relationship");

            return result;
        }
                
        /// <summary>
        /// Returned from Child/Parent Tab editor
        /// Refresh Parent and Child Tab
        /// </summary>
        public Result UpdateParentChildren(params Object[] obj)
        {
            Result result = Result.Success;

            // Reloads the license and then refreshes the parent and child grids; a missing grid is
            // skipped.
            ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
            if (tl != null)
            {
                result += tl.LoadByKey();
            }
            // Refresh the Parent grid
            GridState parentgrid = (GridState)GetControlValueContaining("grParents");
            if (parentgrid != null)
            {
                parentgrid.Refresh(true);
            }
            // Refresh the child grid
            parentgrid = (GridState)GetControlValueContaining("grChildren");
            if (parentgrid != null)
            {
                parentgrid.Refresh(true);
            }
            return result;
        }
        
        /// <summary>
        /// Invoked by "OK" button in Editor for Parent and Child tab.
        /// </summary>
        public Result OnParentChildSave(params object[] obj)
        {
            Result result = Result.Success;

            IParentChildRelationship Relation = (IParentChildRelationship)CompList.GetByID(m_Relationship);
            ITradeLicense app = (ITradeLicense)CompList.GetByID(m_APPL);
            // The mode flag must have been saved by an add or update handler. obj[0] is "Parent"
            // or "Child" and picks which side of the relation holds the entered number.
            bool addOrUpdate = (bool)GetStateValue(m_IsAddNotUpdate);
            string parentOrChild = (string)obj[0];
            string validate = "";

            if (addOrUpdate)
            {
                if (parentOrChild.Equals("Parent"))
                {
                    validate = ValidateNewRelationShip(app, Relation.ParentLicense.LicenseNumber, Relation);
                }
                if (parentOrChild.Equals("Child"))
                {
                    validate = ValidateNewRelationShip(app, Relation.ChildLicense.LicenseNumber, Relation);
                }
            }
            else
            {
                // Updates skip validation entirely.
                validate = "PASSES";
            }

            if (validate.Equals("PASSES"))
            {
                if (addOrUpdate)
                {
                    result = AddRelationship(app, Relation, parentOrChild);
                }
                else
                {
                    result = UpdateRelationship(app, Relation, parentOrChild);
                }
                if (result.IsSuccess)
                {
                    // The modal is closed only after a successful write, naming
                    // RefreshParentChildGrids for the return.
                    result = CloseModalView("RefreshParentChildGrids");
                }
            }
            else
            {
                // On failure the editor stays open and the message appears on the decorated
                // ebAppNo control.
                result += SetValidationMessage(GetDecoratedName("ebAppNo"), validate);

            }
            return result;
        }
        //Create a new ParentChid relationship by this application.
        public Result AddRelationship(ITradeLicense app, IParentChildRelationship relation, string parentOrchild)
        {
            Result result = Result.Success;

            // Adding a parent makes this license the child of the new link, and adding a child
            // makes it the parent. After a successful insert, the mode flag flips to update and
            // the matching collection is reloaded, filtered by this license key.
            if (parentOrchild.Equals("Parent"))
            {
                relation.ChildLicense.TradeLicenseKey = app.TradeLicenseKey;
                result = relation.AddParentChildRelationship();
                if (result.IsSuccess)
                {
                    this.SaveStateValue(m_IsAddNotUpdate, false);
                    app.ParentRelationships.Clear();
                    app.ParentRelationships.ChildLicense = app.TradeLicenseKey;
                    app.ParentRelationships.LoadByID();
                }
            }
            if (parentOrchild.Equals("Child"))
            {
                relation.ParentLicense.TradeLicenseKey = app.TradeLicenseKey;
                result = relation.AddParentChildRelationship();
                if (result.IsSuccess)
                {
                    this.SaveStateValue(m_IsAddNotUpdate, false);
                    app.ChildRelationships.Clear();
                    app.ChildRelationships.ParentLicense = app.TradeLicenseKey;
                    app.ChildRelationships.LoadByID();
                }
            }
            return result;

        }
		
		// Update Parent - Child relationship
        public Result UpdateRelationship(ITradeLicense app, IParentChildRelationship relation, string parentOrchild)
        {
            Result result = Result.Success;

            if (parentOrchild.Equals("Parent"))
            {
                // Saves the edited relation, then reloads the parent or child collection the same
                // way AddRelationship does.
                result = relation.UpdateParentChildRelationship();
                if (result.IsSuccess)
                {
                    app.ParentRelationships.Clear();
                    app.ParentRelationships.ChildLicense = app.TradeLicenseKey;
                    app.ParentRelationships.LoadByID();
                }

            }
            if (parentOrchild.Equals("Child"))
            {
                result = relation.UpdateParentChildRelationship();
                if (result.IsSuccess)
                {
                    app.ChildRelationships.Clear();
                    app.ChildRelationships.ParentLicense = app.TradeLicenseKey;
                    app.ChildRelationships.LoadByID();
                }

            }
            return result;

        }

        /// <summary>
        /// Invoked by "Record Results" button on Inspections tab
        /// </summary>
        public Result OnRecordInspectionResults()
        {
            Result result = Result.Success;

            int[] inspKeys = GetMultipleInspectionKeys();
            if (inspKeys != null)
            {
                // One selected inspection opens the single-result applet with its key, several
                // open the group applet with the whole key array, and none shows a message.
                if (inspKeys.Length == 1)
                {
                    CallChildApplet("Welririx.CDR.TradeLicense.TradeInspectionRecordResultApplet", new EventDelegate(OnUpdateInspectionGrid), inspKeys[0]);
                }
                else
                {
                    CallChildApplet("Welririx.CDR.TradeLicense.TradeInspectionRecordResultGroupApplet", new EventDelegate(OnUpdateInspectionGrid), inspKeys);
                }
            }
            else
            {
                OpenMessageBox(LoadLocalString("NoRowsSelectedInGrid"));
            }
            return result;
        }

        public Result OnUpdateInspectionGrid(params object[] vals)
        {
            Result result = Result.Success;
            // vals[0] must be a bool set to true for anything to happen. Selections are cleared,
            // inspections reloaded and the grid refreshed, then OnApplicationReload reloads the
            // license.
            if (vals.Length > 0 && (bool)vals[0] == true && result.IsSuccess)
            {
                GridState gs = (GridState)GetControlValContaining(GetDecoratedName("gInspections"));
                if (gs != null)
                {
                    result = gs.ClearSelections();
                    ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
                    tl.Inspections.Load();
                    result = gs.Refresh(true);
                    
                }
                if (result.IsSuccess)
                {
                    result += OnApplicationReload();
                }
            }

            return result;
        }

        private int[] GetMultipleInspectionKeys()
        {
            int[] inspKeys = null;
            int inspKeyCnt = 0;

            string name = GetDecoratedName("gInspections");
            if (name != null)
            {
                GridState gs = this.GetControlValue(name) as GridState;
                // Returns null when nothing is selected. Otherwise there is one slot per selected
                // row, filled from that row's first cell bound to InspectionKey; a row without
                // such a cell leaves its slot at 0.
                if (gs != null && gs.SelectedRows.Count > 0)
                {
                    inspKeys = new int[gs.SelectedRows.Count];
                    foreach (GridState.GridRow row in gs.SelectedRows)
                    {
                        foreach (GridState.GridCell gc in row.Cells)
                        {
                            if (gc.Column.ID != null)
                            {
                                if (gc.Column.Bind.CompareTo("InspectionKey") == 0)
                                {
                                    inspKeys[inspKeyCnt] = int.Parse(gc.Value.ToString());
                                    inspKeyCnt++;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return inspKeys;
        }

        /// <summary>
        /// Invoked by "Record Results" button on Reviews tab
        /// </summary>
        public Result OnRecordReviewResults()
        {
            Result result = Result.Success;

            int[] reviewKeys = GetMultipleReviewKeys();
            if (reviewKeys != null)
            {
                // One review goes to the single-result applet and several go to the group applet,
                // both returning through OnUpdateReviewGrid.
                if (reviewKeys.Length == 1)
                {
                    CallChildApplet("Welririx.CDR.TradeLicense.TradeReviewRecordResultApplet", new EventDelegate(OnUpdateReviewGrid), reviewKeys[0]);
                }
                else
                {
                    CallChildApplet("Welririx.CDR.TradeLicense.TradeReviewRecordResultGroupApplet", new EventDelegate(OnUpdateReviewGrid), reviewKeys);
                }
            }
            else
            {
                OpenMessageBox(LoadLocalString("NoRowsSelectedInGrid"));
            }
            return result;
        }

        public Result OnUpdateReviewGrid(params object[] vals)
        {
            Result result = Result.Success;
            // Runs only on a true first value: clears selections, reloads reviews, refreshes the
            // grid and reloads the license.
            if (vals.Length > 0 && (bool)vals[0] == true && result.IsSuccess)
            {
                GridState gs = (GridState)GetControlValContaining(GetDecoratedName("gReviews"));
                if (gs != null)
                {
                    result = gs.ClearSelections();
                    ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
                    tl.Reviews.Load();
                    result = gs.Refresh(true);
                }
                if (result.IsSuccess)
                {
                    result += OnApplicationReload();
                }
            }

            return result;
        }

        private int[] GetMultipleReviewKeys()
        {
            int[] reviewKeys = null;
            int reviewKeyCnt = 0;

            string name = GetDecoratedName("gReviews");
            if (name != null)
            {
                GridState gs = this.GetControlValue(name) as GridState;
                // Same shape as GetMultipleInspectionKeys, keyed on cells bound to ReviewKey.
                if (gs != null && gs.SelectedRows.Count > 0)
                {
                    reviewKeys = new int[gs.SelectedRows.Count];
                    foreach (GridState.GridRow row in gs.SelectedRows)
                    {
                        foreach (GridState.GridCell gc in row.Cells)
                        {
                            if (gc.Column.ID != null)
                            {
                                if (gc.Column.Bind.CompareTo("ReviewKey") == 0)
                                {
                                    reviewKeys[reviewKeyCnt] = int.Parse(gc.Value.ToString());
                                    reviewKeyCnt++;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return reviewKeys;
        }

        /// <summary>
        /// Closes the relationship editor without saving
        /// </summary>
        public Result OnRelationClose()
        {
            Result result = Result.Success;

            //clear out the relationship edit record for next time    
            this.ClearStateValue(m_IsAddNotUpdate);
            // Clears the mode flag so the next editor session gets a fresh one, then closes the
            // modal the same way a save does.
            result = this.CloseModalView("RefreshParentChildGrids");
            return result;
        }
        
        /// <summary>
        /// refresh the parent/child grids on the tab when a relation is changed. 
        /// </summary>
        public Result RefreshParentChildGrids()
        {
            Result result = Result.Success;

            //Refresh the grids on the applications tab
            GridState childgrid = (GridState)GetControlValueContaining("grChildren");
            GridState parentgrid = (GridState)GetControlValueContaining("grParents");
            // Both grids are refreshed only when both are found. The license then advances its
            // process state, and the header labels are rewritten.
            if (childgrid != null && parentgrid != null)
            {
                childgrid.Refresh(true);
                parentgrid.Refresh(true);
            }
            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            if (license != null)
            {
                result = license.ProcessNextState();
                if (result.IsSuccess)
                {
                    result += SetHeaderAreaText();
                }
            }

            return result;
        }

        /// <summary>
        /// Set the parent and child tables titles.
        /// </summary>
        public Result SetParentChildGridTitles()
        {
            Result result = Result.Success;

            //Set the application type header text
            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            if (license != null)
            {
                // The type description goes into a script string between double quotes, so the
                // lines are encoded for script.
                string parentGridLine = System.Web.HttpUtility.JavaScriptStringEncode("This " + license.LicenseType.Description + " license has the following licenses as parents:");
                string childGridLine = System.Web.HttpUtility.JavaScriptStringEncode("This " + license.LicenseType.Description + " license has the following licenses as children:");

                // Script is queued only when both decorated grid IDs resolve.
                string idParent = GetDecoratedName("grParents");
                string idChild = GetDecoratedName("grChildren");

                if (idChild != null && idParent != null)
                {
                    // register the script chunks to find the grids and save into local variables
                    string findParentGridScript = ControlUtils.GetFindControlScript("parentGrid", idParent);
                    string findChildGridScript = ControlUtils.GetFindControlScript("childGrid", idChild);

                    // the script to set the titles
                    string script_parent = "parentGrid.setTitle(\"" + parentGridLine + "\");";
                    string script_child = "childGrid.setTitle(\"" + childGridLine + "\");";
                    
                    // add the scripts to the page
                    Page.AddCommand(new CmdRenderScript(findParentGridScript + script_parent));
                    Page.AddCommand(new CmdRenderScript(findChildGridScript + script_child));
                }
            }

            return result;
        }

        public Result LicApplicationsPopup()
        {
            Result result = Result.Success;
            object[] paramList = new object[1];
            paramList[0] = true;
            // Remembers the requesting control in session; PopupClosed writes the selected license
            // key into it.
            VContext.Session[this.SessionPopupSource] = this.VContext.SourceID;
            result = CallChildApplet("Welririx.CDR.TradeLicense.TradeLicensesPopupApplet", new EventDelegate(PopupClosed), paramList);

            return result;
        }

        public Result TradeLicensesPopupWithoutExpired()
        {
            Result result = Result.Success;
            object[] paramList = new object[2];
            paramList[0] = true;
            // The second parameter, false, is the only difference from LicApplicationsPopup.
            paramList[1] = false;
            VContext.Session[this.SessionPopupSource] = this.VContext.SourceID;
            result = CallChildApplet("Welririx.CDR.TradeLicense.TradeLicensesPopupApplet", new EventDelegate(PopupClosed), paramList);

            return result;
        }

        public Result PopupClosed(params object[] info)
        {
            // Only a GridState reply is used. The session entry is removed after reading, and the
            // selected key, converted to text, is written into the source control.
            if (info != null && info.Length > 0 && info[0] is GridState)
            {
                string source = (string)VContext.Session[this.SessionPopupSource];
                VContext.Session.Remove(this.SessionPopupSource);
                GridState gs = info[0] as GridState;
                if (gs != null) return SetControlValue(source, Converter.CastToString(gs.SelectedKey));
            }
            return Result.Success;
        }

        //This method will disable the "Reports" button on the navigation bar
        private Result SetReportButton()
        {
            // Disabled exactly when the user lacks view access.
            return Page.AddCommand(new CmdSetInternalButtonDisabled("btReports", !HasViewAccess));
        }

        //This method will disable the "Check Status" button on the navigation bar
        private Result SetCheckStatusButton()
        {
            // Like the Reports button, follows HasViewAccess alone.
            return Page.AddCommand(new CmdSetInternalButtonDisabled("btnCheckStatus", !HasViewAccess));
        }

        //This method will disable the "SOP" button on the navigation bar
        private Result SetSOPButton()
        {
            Result result = Result.Success;

            // Without view access, the SOP button is disabled without looking at the license.
            if (!HasViewAccess)
            {
                return Page.AddCommand(new CmdSetInternalButtonDisabled("btnInformation", true));
            }
            //check to see if the SOP exists or not -- if it doesn't, then disable the 'SOP' button
            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            if (license != null)
            {
                bool disabled = true;
                string SOPStandardOperatingProcedure = license.LicenseType.StandardOperatingProcedure;
                // Enabled only when the type's procedure text has non-whitespace content; null,
                // empty or blank text keeps it disabled.
                if (SOPStandardOperatingProcedure != null &&
                    SOPStandardOperatingProcedure.Trim() != "")
                {
                    disabled = false;
                }
                result += Page.AddCommand(new CmdSetInternalButtonDisabled("btnInformation", disabled));
            }
            else
            {
                result = new Result(this, (long)CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "Trade License is null in InitialLoad.");
            }
            return result;
        }

        /// <summary>
        /// opens the standard operating procedures viewer.
        /// </summary>
        public Result OpenSOP()
        {
            Result result = Result.Success;

            // Opens the SOP page, whose InitialLoad copies the procedure text in.
            result = base.OpenWindow(PagePath + "/TradeViewerSOP.aspx", 600, 436);

            return result;
        }

        private string GetGridCellData(string sBind, string sGridName, int nActionFlag)
        {
            string retVal = "";
            string name = "";

            // Returns "" unless the grid has exactly one added row (flag 1) or one updated row
            // (any other flag). In that case it returns the text of that row's first cell bound to
            // sBind.
            if (sGridName != null && sGridName.Length > 0)
            {
                if (sGridName != null)
                {
                    name = GetGridName(sGridName);
                    if (name.Length > 0)
                    {
                        GridState gs = this.GetControlValue(name) as GridState;
                        if (gs != null)
                        {
                            GridState.GridRowCollection grc = null;
                            if (nActionFlag == 1)
                            {
                                grc = gs.AddedRows;
                            }
                            else
                            {
                                grc = gs.UpdatedRows;
                            }
                            if (grc.Count == 1)
                            {
                                foreach (GridState.GridCell gc in grc[0].Cells)
                                {
                                    if (gc.Column.ID != null)
                                    {
                                        if (gc.Column.Bind.CompareTo(sBind) == 0)
                                        {
                                            retVal = gc.Value.ToString();
                                            break;
                                        }
                                    }
                                }


                            }
                        }
                    }

                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns the first control-value key ending with sName in enumeration order, or "" when
        /// none matches. For example, "gApplicants" matches P_gApplicants. With several matches,
        /// the pick follows the dictionary's order.
        /// </summary>
        private string GetGridName(string sName)
        {
            string retVal = "";
            string name = "";

            IDictionaryEnumerator ide = VContext.ControlValues.GetEnumerator();
            if (ide != null)
            {
                while (ide.MoveNext())
                {
                    name = ide.Key.ToString();
                    if (name.EndsWith(sName) == true)
                    {
                        retVal = name;
                        break;
                    }
                }
            }

            return retVal;
        }

        private Result SetBoundDataUpdateForGrids()
        {
            // Refreshes each named grid found in the control values, plus the fee grids. Missing
            // grids are skipped, and the result is always success.
            Result rslt = Result.Success;

            // Applicant grid
            string name = GetGridName("gApplicants");
            GridState gs = (GridState)GetControlValue(name);

            // Inspection grid
            name = GetGridName("gInspections");
            GridState gsI = (GridState)GetControlValue(name);
            if (gsI != null)
            {
                gsI.Refresh(true);
            }

            // Review Grid 
            name = GetGridName("gReviews");
            GridState gsR = (GridState)GetControlValue(name);
            if (gsR != null) 
            {
                gsR.Refresh(true);
            }

            // Conditions grid
            name = GetGridName("gConditions");
            GridState gsC = (GridState)GetControlValue(name);
            if (gsC != null)
            {
                gsC.Refresh(true);
            }

            //Do the address grid.
            name = GetGridName("gAddressesGrid");
            GridState gsA = (GridState)GetControlValue(name);
            if (gsA != null)
            {
                gsA.Refresh(true);
            }
            //Do the parcel grid.
            name = GetGridName("gParcelsGrid");
            GridState gsP = (GridState)GetControlValue(name);
            if (gsP != null)
            {
                gsP.Refresh(true);
            }

            // Status grid
            name = GetGridName("gStatus");
            GridState gsS = (GridState)GetControlValue(name);
            if (gsS != null)
            {
                gsS.Refresh(true);
            }
            //Refreshes the fee grids
            RefreshFeeGrids();
            name = GetGridName("gContractorLicenses");
            GridState gsCL = (GridState)GetControlValue(name);
            if (gsCL != null)
            {
                gsCL.Refresh(true);
            }
            name = GetGridName("gRequiredLicenses");
            GridState gsRL = (GridState)GetControlValue(name);
            if (gsRL != null)
            {
                gsRL.Refresh(true);
            }
            return rslt;
        }

        /// <summary>
        /// Reload the Applicaiton from Component/Controls
        /// </summary>
        private Result ReloadLicense()
        {
            Result rslt = Result.Success;

            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            if (license != null)
            {
                // Set the view title for the license
                rslt += SetHeaderAreaText();
                // Have the info grids updated
                rslt += SetBoundDataUpdateForGrids();
                // Reload the license and all grids
                rslt += license.LoadByKey();
                // Header text and grids are refreshed before LoadByKey. After a successful reload,
                // all grids are refreshed again and the child applets notified, and that last
                // result replaces the accumulated one.
                if (rslt.IsSuccess)
                {
                    rslt += this.ReloadAllGrids();
                }
                if (rslt.IsSuccess)
                {
                    rslt = this.ToChildApplets();
                }
            }
            return rslt;
        }

        /// <summary>
        /// Used to reload all the grids on the viewer page used on the OK methods
        /// </summary>
        private Result ReloadAllGrids()
        {
            Result rslt = Result.Success;

            // Refreshes every GridState held in the control values, whichever tab owns it; always
            // succeeds.
            foreach (object o in VContext.ControlValues.Values)
            {
                if (o is GridState)
                {
                    GridState gs = (GridState)o;
                    gs.Refresh(true);
                }
            }

            return rslt;
        }

        private GridState FindGridState(string sGridID)
        {
            // Matches a key equal to the ID or containing "_" plus the ID, and accepts only values
            // whose runtime type is exactly GridState. Returns the first such match, or null.
            string s = "_" + sGridID;
            IDictionaryEnumerator ide = VContext.ControlValues.GetEnumerator();
            while (ide.MoveNext())
            {
                if (ide.Key.ToString() == sGridID ||
                    ide.Key.ToString().IndexOf(s) != -1)
                {
                    if (ide.Value.GetType().FullName == "Welririx.UI.Web.Controls.GridState")
                    {
                        return (GridState)ide.Value;
                    }
                }
            }
            return null;
        }

        private Result DisplayInfo()
        {
            Result rslt = Result.Success;
            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            if (license != null)
            {
                // Recomputes view access for the license now loaded, since a reload may have
                // changed its type or status.
                HasViewAccess = this.CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + license.LicenseType.LicenseType + "/License/View License/View License",
                                                                          "CDR/Trade License/Status Codes/License/View License/View/Status/" + license.TradeStatus.Code);
                // Passing false makes SetViewerTitle send a title command to the prefixed group
                // box instead of setting the title directly.
                rslt += SetViewerTitle(false);

                SetNavBarButtonAccess().Assert();

                if (HasViewAccess)
                {
                    // The parent-tab flag may be missing, so its presence is checked before the
                    // cast.
                    if (GetStateValue("BoolOnParentTab") != null && (bool)GetStateValue("BoolOnParentTab") == true)
                    {
                        rslt += SetParentChildGridTitles();
                    }
                    rslt += SwapView("uccHeader", PagePath + "/TradeLicenseViewerHeader.ascx");
                    rslt += SwapView("uccTabPages", PagePath + "/TradeLicenseViewerTabPages.ascx");
                    if (rslt.IsSuccess)
                    {
                        rslt += SetHeaderAreaText();
                    }
                    WasLastShown = true;
                }
                else
                {
                    rslt += SwapView("uccHeader", PagePath + "/TradeLicenseViewerHeaderNo.ascx");
                    rslt += SwapView("uccTabPages", PagePath + "/TradeLicenseViewerBlank.ascx");
                    WasLastShown = false;
                }
            }
            return rslt;
        }

        public override Result InfoNextButtonClicked(object val, bool windowClosed)
        {
            // The base navigation result is replaced by DisplayInfo's result.
            Result rslt = base.InfoNextButtonClicked(val, windowClosed);
            rslt = DisplayInfo();
            return rslt;
        }

        public override Result InfoPreviousButtonClicked(object val, bool windowClosed)
        {
            Result rslt = base.InfoPreviousButtonClicked(val, windowClosed);
            rslt = DisplayInfo();
            return rslt;
        }

        /// <summary>
        /// Deletes the passed in grid rows. 
        /// Note -- use this to ensure access is used to delete grid rows. 
        /// </summary>
        override protected Result DeleteGridRows(GridState gs)
        {
            Result result = Result.Success;

            //since the grid collection doesn't handle license details properly. they are values in an array. 
            if (gs.ID.IndexOf("gridLicenseDetails") != -1)
            {
                foreach (int ldKey in gs.DeletedKeys)
                {
                    // Each key gets a fresh component, loaded before its access item is read; keys
                    // whose load fails are passed over.
                    ILicenseDetail ld = (ILicenseDetail)this.NewComponent("Welririx.CDR.TradeLicense.LicenseDetail");  
                    ld.LicenseDetailKey = ldKey;
                    result = ld.LoadByKey();
                    if (result.IsSuccess)
                    {
                        int nAccessID = ld.LicenseDetailType.AccessItem.AccessId;
                        // Access items 0 and 1 are refused here with a validation message, whereas
                        // OnDeleteDetail passes over them silently.
                        if (nAccessID != 0 && nAccessID != 1)
                        {
                            IList<string> modifiedAccessPath;
                            Result res = CurrentUser.GetAccessPath(nAccessID, out modifiedAccessPath);
                            if (res.IsSuccess)
                            {
                                int index = modifiedAccessPath.Count - 1;
                                modifiedAccessPath.RemoveAt(index);
                                modifiedAccessPath.Add("Delete");
                                if (CurrentUser.HasAccess(modifiedAccessPath) &&
                                    CurrentUser.HasAccess("CDR", "Trade License", "Status Codes", "License Detail", "Delete", "Status", ld.TradeLicense.TradeStatus.Code))
                                {
                                    // Only this detail is deleted; each other queued row is
                                    // checked in its own turn.
                                    result += ld.DeleteLicenseDetail();
                                }
                                else
                                {
                                    base.SetValidationMessage(gs.ID, "User does not have access to delete " + ld.LicenseDetailType.Description + " license details.");
                                }
                            }
                            else
                            {
                                // An access path that cannot be resolved shows a message box
                                // instead of a grid message.
                                base.OpenMessageBox("There was an error getting the access path from the access id.");
                            }
                        }
                        else
                        {
                            base.SetValidationMessage(gs.ID, "User does not have access to delete " + ld.LicenseDetailType.Description + " license details.");
                        }
                    }
                }
                // The details are reloaded and the grid is always refreshed, so rows that were
                // refused reappear on the client.
                ((ITradeLicense)CompList.GetByID(m_APPL)).Details.LoadByKey();
                gs.Refresh(true);
            }
            else
            {
                // Every other grid uses the base deletion.
                result = base.DeleteGridRows(gs);
            }

            return result;
        }

        private Welririx.Core.Result SetViewerTitle(bool bFromInitialLoad)
        {
            Result rslt = Result.Success;
            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            if (license != null)
            {
                string sTitle = null;
                // GBInfoTitle is a format string that receives the license number as {0}. A
                // missing or empty string leaves the title null or empty.
                rslt += LoadLocalString(ref sTitle, "GBInfoTitle");

                if (sTitle != null && sTitle.Length > 0)
                {
                    sTitle = String.Format(sTitle, license.LicenseNumber);
                }

                if (bFromInitialLoad)
                {
                    // See if we are on the initial page as there is no prefix so we need to find the control
                    Welririx.UI.Web.Controls.GroupBox gb = (Welririx.UI.Web.Controls.GroupBox)FindControl("GBInformation");
                    if (gb != null)
                    {
                        gb.GroupBoxTitle = sTitle;
                        // Remembers the group box's client ID for SetBlankGBTitle's command path.
                        GBInformationID = gb.ClientID;
                    }

                }
                else
                {
                    //Otherwise we need to prefix the control
                    rslt += Page.AddCommand(new CmdSetGroupTitle(uccHeaderDecoratedID + "GBInformation", sTitle));
                }
            }
            return rslt;
        }

        /// <summary>
        /// located within this class to avoid the overhead of checking this every time the info viewer is loaded.
        /// </summary>
        private Result SetAccessOnAttachmentArea()
        {
            Result result = Result.Success;
            string licType = "";
            string licStat = "";
            ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
            if (tl != null)
            {
                licType = tl.LicenseType.LicenseType;
                licStat = tl.TradeStatus.Code;
            }
            // Both type and status must be non-blank. When the license is missing, both are empty
            // and the control keeps its current settings.
            if (!String.IsNullOrEmpty(licType.Trim())
                && !String.IsNullOrEmpty(licStat.Trim()))
            {
                AttachmentsCtl ctrl = (AttachmentsCtl)FindControl(GetDecoratedName("AttachmentsCtl1"));
                if (ctrl != null)
                {
                    bool bView = CurrentUser.HasAccess("CDR", "Trade License", "License Types", licType, "License", "View License", "View Attachments", "View Attachments")
                              && CurrentUser.HasAccess("CDR", "Trade License", "Status Codes", "License", "View License", "View Attachments", "View", "Status", licStat);
                    bool bDelete = CurrentUser.HasAccess("CDR", "Trade License", "License Types", licType, "License", "View License", "View Attachments", "Delete")
                                && CurrentUser.HasAccess("CDR", "Trade License", "Status Codes", "License", "View License", "View Attachments", "Delete", "Status", licStat);
                    bool bAdd = CurrentUser.HasAccess("CDR", "Trade License", "License Types", licType, "License", "View License", "View Attachments", "Add")
                             && CurrentUser.HasAccess("CDR", "Trade License", "Status Codes", "License", "View License", "View Attachments", "Add", "Status", licStat);
                    // Each right maps to access ID 0 when granted and -1 when not. Each right
                    // needs both its type path and its status path to pass HasAccess.
                    ctrl.ViewAccessId = (bView ? 0 : -1);
                    ctrl.DeleteAccessId = (bDelete ? 0 : -1);
                    ctrl.AddAccessId = (bAdd ? 0 : -1);
                }
            }

            return result;
        }

        private Result SetAccessOnNextPrevious()
        {
            Result result = Result.Success;

            // Saves the selected fees subtab before the tabs are refilled.
            string name = GetDecoratedName("tpApplicationFees");
            if (name != null)
            {
                this.CurrentFeesSubtab = this.GetControlValContaining<string>(GetDecoratedName("tpApplicationFees"));
            }
            // Replays each tab rule recorded by AddTabId, passing that tab's client ID as the
            // special parameter, so visited tabs are refilled for the new license.
            IDictionaryEnumerator itr = TabIds.GetEnumerator();
            while (itr.MoveNext())
            {
                object[] oSpecialParams = new object[] { ((TabStruct)itr.Value).ClientId };
                result = VisualApplet.CallEventProc(VContext, (string)((TabStruct)itr.Value).Rule, null, oSpecialParams);
            }
            // Then reselects the tab the user was on, or the default tab when AddShowTabCmd has
            // hidden it.
            string currTab = GetControlValue<string>(this.TabDecorator + "tpApplInfo");
            if (this.UseDefaultTab)
            {
                currTab = m_defaultTabID;
            }
            result += Page.AddCommand(new CmdSetCurrentTab(this.TabDecorator + "tpApplInfo", currTab));

            return result;
        }

        /// <summary>
        /// Returns Show unless the milestone's constraints include one for the given control; then
        /// the first such constraint's setting wins. The query is enumerated twice, once for the
        /// null test and once to read the setting.
        /// </summary>
        private CDRConstraintsEnum GetConstraint(int milestoneKey, CDRConstraintControlEnum control)
        {
            //Default to show
            CDRConstraintsEnum settings = CDRConstraintsEnum.Show;

            //Find the constraint of the type we are looking for.
            var nc = from IConstraint x in GetConstraints<IConstraintCollection>(milestoneKey)
                     where x.ConstraintControlType == control
                     select x;

            if (nc.FirstOrDefault() != null)
            {
                settings = nc.First().Setting;
            }

            return settings;
        }

        private Result SetAccessOnJobDescriptionArea()
        {
            Result result = Result.Success;

            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            // Constraints apply only when the process state key is above 1. Hide hides the
            // priority box, the category box or the comments; Required marks them required; any
            // other setting leaves them alone.
            if (license != null && license.ProcessState.ProcessStateKey > 1)
            {
                CDRConstraintsEnum retStatus = GetConstraint(license.ProcessState.ProcessStateKey, CDRConstraintControlEnum.TradeLicense_Priority);

                if (retStatus == CDRConstraintsEnum.Hide)
                {
                    EditBox priorityComment = (EditBox)FindControl(GetDecoratedName("PriorityEditBox"));
                    if (priorityComment != null)
                    {
                        priorityComment.Visible = false;
                    }
                }
                else if (retStatus == CDRConstraintsEnum.Required)
                {
                    EditBox priorityComment = (EditBox)FindControl(GetDecoratedName("PriorityEditBox"));
                    if (priorityComment != null)
                    {
                        priorityComment.Required = true;
                    }
                }

                retStatus = GetConstraint(license.ProcessState.ProcessStateKey, CDRConstraintControlEnum.TradeLicense_License_Category);

                if (retStatus == CDRConstraintsEnum.Hide)
                {
                    EditBox licenseCategory = (EditBox)FindControl(GetDecoratedName("ebLicenseCategory"));
                    if (licenseCategory != null)
                    {
                        licenseCategory.Visible = false;
                    }
                }
                else if (retStatus == CDRConstraintsEnum.Required)
                {
                    EditBox licenseCategory = (EditBox)FindControl(GetDecoratedName("ebLicenseCategory"));
                    if (licenseCategory != null)
                    {
                        licenseCategory.Required = true;
                    }
                }

                retStatus = GetConstraint(license.ProcessState.ProcessStateKey, CDRConstraintControlEnum.TradeLicense_Comments);

                if (retStatus == CDRConstraintsEnum.Hide)
                {
                    HTMLComments comment = (HTMLComments)FindControl(GetDecoratedName("ebComments"));
                    Label commentTitle = (Label)FindControl(GetDecoratedName("lblComments"));
                    // Comments are hidden only when both the editor and its label are found, so
                    // the two disappear together.
                    if (comment != null && commentTitle != null)
                    {
                        comment.Visible = false;
                        commentTitle.Visible = false;
                    }
                }
                else if (retStatus == CDRConstraintsEnum.Required)
                {
                    HTMLComments comment = (HTMLComments)FindControl(GetDecoratedName("ebComments"));
                    if (comment != null)
                    {
                        comment.Required = true;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// NOTE: all altering of state data should be located with in this method
        /// </summary>
        private Result SetAccessOnLicenseDetailsArea()
        {
            Result result = Result.Success;
            string licType = "";
            string licStat = "";
            ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
            if (tl != null)
            {
                licType = tl.LicenseType.LicenseType;
                licStat = tl.TradeStatus.Code;
            }

            // Add and delete each need both the type right and the status right. The view right
            // hides the grid's _Outer wrapper rather than the grid itself.
            if (licType != null)
            {
                Grid gridLicenseDetails = (Grid)FindControl(GetDecoratedName("gridLicenseDetails"));
                if (gridLicenseDetails != null)
                {
                    
                    gridLicenseDetails.CanAdd = CurrentUser.HasAccess("CDR", "Trade License", "License Types", licType, "License", "View License", "View License Details", "Add") &&
                                                CurrentUser.HasAccess("CDR", "Trade License", "Status Codes", "License", "View License", "View License Details", "Add", "Status", licStat);
                    
                    gridLicenseDetails.CanDelete = CurrentUser.HasAccess("CDR", "Trade License", "License Types", licType, "License", "View License", "View License Details", "Delete") &&
                                                    CurrentUser.HasAccess("CDR", "Trade License", "Status Codes", "License", "View License", "View License Details", "Delete", "Status", licStat);

                    bool bView = CurrentUser.HasAccess("CDR", "Trade License", "License Types", licType, "License", "View License", "View License Details", "View License Details")
                                    && CurrentUser.HasAccess("CDR", "Trade License", "Status Codes", "License", "View License", "View License Details", "View", "Status", licStat);
                    result += ShowControl(GetDecoratedName("gridLicenseDetails") + "_Outer", bView);
                }
            }
            return result;
        }

        private Result SetAccessOnReviewsArea()
        {
            Result result = Result.Success;
            string licType = "";
            string licStat = "";
            ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
            if (tl != null)
            {
                licType = tl.LicenseType.LicenseType;
                licStat = tl.TradeStatus.Code;
                bool bAccess = CurrentUser.HasAccess("CDR", "Trade License", "License Types", licType, "License", "View License", "View Reviews", "Record Results") &&
                                CurrentUser.HasAccess("CDR", "Trade License", "Status Codes", "License", "View License", "View Reviews", "Record Results", "Status", licStat);

                // The Record Results link is wired to OnRecordReviewResults only when both rights
                // hold; otherwise its handler name is set to empty.
                if (bAccess)
                {
                    SetControlAttribute(GetDecoratedName("lbRecordReviewResults"),
                        "InfoViewer",
                        "OnRecordReviewResults");
                }
                else
                {
                    SetControlAttribute(GetDecoratedName("lbRecordReviewResults"),
                        "InfoViewer",
                        "");
                }

                Grid gridReview = (Grid)FindControl(GetDecoratedName("gReviews"));
                if (gridReview != null)
                {
                    gridReview.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Reviews/Add",
                                                             "CDR/Trade License/Status Codes/License/View License/View Reviews/Add/Status/" + licStat);

                    // Add needs the type/status add rights, and visibility goes through the _Outer
                    // wrapper using the view rights.
                    result += ShowControl(GetDecoratedName("gReviews") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Reviews/View Reviews",
                                                             "CDR/Trade License/Status Codes/License/View License/View Reviews/View/Status/" + licStat));
                }
            }
            return result;
        }

        private Result SetAccessOnInspectionsArea()
        {
            Result result = Result.Success;
            string licType = "";

            ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
            if (tl != null)
            {
                licType = tl.LicenseType.LicenseType;
            }

            if (licType != null)
            {
                // The Record Results rights here include the extra "View Inspections" level in
                // both the type path and the status path.
                bool bAccess = CurrentUser.HasAccess("CDR", "Trade License", "License Types", licType, "License", "View License", "View Inspections", "View Inspections", "Record Results") &&
                                CurrentUser.HasAccess("CDR", "Trade License", "Status Codes", "License", "View License", "View Inspections", "View Inspections", "Record Results", "Status", tl.TradeStatus.Code);

                if (bAccess)
                {
                    SetControlAttribute(GetDecoratedName("lbRecordInspectionResults"),
                        "InfoViewer",
                        "OnRecordInspectionResults");
                }
                else
                {
                    SetControlAttribute(GetDecoratedName("lbRecordInspectionResults"),
                        "InfoViewer",
                        "");
                }

                Grid gridInspection = (Grid)FindControl(GetDecoratedName("gInspections"));
                if (gridInspection != null)
                {
                    gridInspection.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Inspections/View Inspections/Add",
                                                                 "CDR/Trade License/Status Codes/License/View License/View Inspections/View Inspections/Add/Status/" + tl.TradeStatus.Code);

                    // Inspection grids are hidden through the grid's own Visible property, not
                    // through an _Outer wrapper.
                    gridInspection.Visible = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Inspections/View Inspections/View Inspections",
                                                               "CDR/Trade License/Status Codes/License/View License/View Inspections/View Inspections/View/Status/" + tl.TradeStatus.Code);
                }

                // The periodic schedules grid gets add, edit, delete and view from its own branch
                // of the access tree.
                gridInspection = (Grid)FindControl(GetDecoratedName("gInspectionSchedules"));
                if (gridInspection != null)
                {
                    gridInspection.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Inspections/View Periodic Inspection Schedules/Add",
                                                                 "CDR/Trade License/Status Codes/License/View License/View Inspections/View Periodic Inspection Schedules/Add/Status/" + tl.TradeStatus.Code);

                    gridInspection.CanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Inspections/View Periodic Inspection Schedules/Update",
                                                                 "CDR/Trade License/Status Codes/License/View License/View Inspections/View Periodic Inspection Schedules/Update/Status/" + tl.TradeStatus.Code);

                    gridInspection.CanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Inspections/View Periodic Inspection Schedules/Delete",
                                                                 "CDR/Trade License/Status Codes/License/View License/View Inspections/View Periodic Inspection Schedules/Delete/Status/" + tl.TradeStatus.Code);

                    gridInspection.Visible = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Inspections/View Periodic Inspection Schedules/View Periodic Inspection Schedules",
                                                               "CDR/Trade License/Status Codes/License/View License/View Inspections/View Periodic Inspection Schedules/View/Status/" + tl.TradeStatus.Code);
                }
            }
           
            return result;
        }
					
        /// <summary>
        /// NOTE: all altering of state data should be located with in this method
        /// </summary>
        private Result SetAccessOnConditionsArea()
        {
            Result result = Result.Success;
            string licType = "";
            string licStat = "";
            bool bAccess;
            ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
            if (tl != null)
            {
                licType = tl.LicenseType.LicenseType;
                licStat = tl.TradeStatus.Code;
            }

            if (licType != null)
            {
                Label labelApprove = (Label)FindControl(GetDecoratedName("lbApprove"));
                Grid gridCondition = (Grid)FindControl(GetDecoratedName("gConditions"));
                if (gridCondition != null)
                {
                    gridCondition.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Conditions/Add",
                                                                    "CDR/Trade License/Status Codes/License/View License/View Conditions/Add/Status/" + licStat);

                    gridCondition.CanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Conditions/Update",
                                                                     "CDR/Trade License/Status Codes/License/View License/View Conditions/Update/Status/" + licStat);

                    if (labelApprove != null)
                    {
                        // Approve is wired to OnMultiCondApprv only when the user may update
                        // conditions, because approval opens the condition editor or the
                        // multi-approval applet.
                        if (gridCondition.CanEdit == false)
                        {
                            SetControlAttribute(GetDecoratedName("lbApprove"), "InfoViewer", "");
                        }
                        else
                        {
                            SetControlAttribute(GetDecoratedName("lbApprove"), "InfoViewer", "OnMultiCondApprv");
                        }
                    }

                    gridCondition.CanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Conditions/Delete",
                                                                       "CDR/Trade License/Status Codes/License/View License/View Conditions/Delete/Status/" + licStat);

                    bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Conditions/View Conditions",
                                                       "CDR/Trade License/Status Codes/License/View License/View Conditions/View/Status/" + licStat);
                    gridCondition.Visible = bAccess;
                    // The fixed absolute placement is added on every call.
                    gridCondition.Attributes.Add("style", "LEFT: 0px; TOP: 35px; POSITION: absolute;");
                }
            }
            return result;
        }
						
		
		/// <summary>
		/// located within this class to avoid the overhead of checking this every time the info viewer is loaded.
		/// </summary>
		override protected Result SetAccessOnFeesArea()
		{
			Result result = Result.Success;
            string licType = "";
            string licStat = "";
            bool bAccess;
			ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
			if (tl != null)
			{
				licType = tl.LicenseType.LicenseType;
                licStat = tl.TradeStatus.Code;
			}

			if (licType != null)
			{
				// ACTIVE FEES
                // Pay Fees Link
                bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Fees/Pay Fee",
                                                    "CDR/Trade License/Status Codes/License/View License/View Fees/Pay Fee/Status/" + licStat);
				// Each fee link's InfoViewerEnabled attribute follows one type-and-status right.
				// The fee grid and transaction grids use pairs of HasAccess checks instead.
				SetControlAttribute(GetDecoratedName("labelActFeesPayFeesLink"), "InfoViewerEnabled", "InfoViewerEnable", bAccess);

                // Refund Fee Link
                bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Fees/Refund Fee",
                                                    "CDR/Trade License/Status Codes/License/View License/View Fees/Refund Fee/Status/" + licStat);
				SetControlAttribute( GetDecoratedName("labelActFeesRefundFeeLink"), "InfoViewerEnabled", "InfoViewerEnable", bAccess);
		
				// Add Payment Grid Row
                Grid gridFees = (Grid)FindControl("gAllFees");
                if (gridFees != null)
                {
                    gridFees.CanAdd = CurrentUser.HasAccess("CDR", "Trade License", "License Types", licType, "License", "View License", "View Fees", "Add") &&
                                         CurrentUser.HasAccess("CDR", "Trade License", "Status Codes", "License", "View License", "View Fees", "View Fees", "Add", "Status", licStat);

                    gridFees.CanEdit = CurrentUser.HasAccess("CDR", "Trade License", "License Types", licType, "License", "View License", "View Fees", "Adjust Fees") &&
                                        CurrentUser.HasAccess("CDR", "Trade License", "Status Codes", "License", "View License", "View Fees", "Adjust Fees", "Status", licStat);
                }
				
                // Refund Overpayments Link
                bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Fees/Refund Overpayment",
                                                    "CDR/Trade License/Status Codes/License/View License/View Fees/Refund Overpayment/Status/" + licStat);
                SetControlAttribute(GetDecoratedName("labelActFeesRefundOverpaymentLink"), "InfoViewerEnabled", "InfoViewerEnable", bAccess);

                // Transfer Overpayments Link
                bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Fees/Transfer Overpayment",
                                                    "CDR/Trade License/Status Codes/License/View License/View Fees/Transfer Overpayment/Status/" + licStat);
                SetControlAttribute(GetDecoratedName("labelActFeesTransferOverpaymentLink"), "InfoViewerEnabled", "InfoViewerEnable", bAccess);

                // Maintenance Fee section --
				
				// Recalculate Fee Link
                bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Fees/Recalculate Fee",
                                                    "CDR/Trade License/Status Codes/License/View License/View Fees/Recalculate Fee/Status/" + licStat);
				SetControlAttribute( GetDecoratedName("labelMaintRecalcFeeLink"), "InfoViewerEnabled", "InfoViewerEnable", bAccess);

                // Waive Fee Link
                bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Fees/Waive Fee",
                                                    "CDR/Trade License/Status Codes/License/View License/View Fees/Waive Fee/Status/" + licStat);
				SetControlAttribute( GetDecoratedName("labelMaintWaiveFeeLink"), "InfoViewerEnabled", "InfoViewerEnable", bAccess);

                // Deposit section

                // Refund Deposit Link 
                bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Fees/Refund Deposits",
                                                    "CDR/Trade License/Status Codes/License/View License/View Fees/Refund Deposits/Status/" + licStat);
                SetControlAttribute(GetDecoratedName("labelActFeesRefundDepositsLink"), "InfoViewerEnabled", "InfoViewerEnable", bAccess);

                // Clear Deposit Link
                bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Fees/Clear Deposits",
                                                    "CDR/Trade License/Status Codes/License/View License/View Fees/Clear Deposits/Status/" + licStat);
                SetControlAttribute(GetDecoratedName("labelActFeesClearDepositsLink"), "InfoViewerEnabled", "InfoViewerEnable", bAccess);

                // Reverse/Void Section 

                // Reverse/Void Link
                bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Fees/Reverse Payment",
                                                    "CDR/Trade License/Status Codes/License/View License/View Fees/Reverse Payment/Status/" + licStat);
				SetControlAttribute( GetDecoratedName("labelReverseLastPaymentLink"), "InfoViewerEnabled", "InfoViewerEnable", bAccess);
                
                bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Fees/Void Payment",
                                                    "CDR/Trade License/Status Codes/License/View License/View Fees/Void Payment/Status/" + licStat);
				SetControlAttribute( GetDecoratedName("labelVoidLastPaymentLink"), "InfoViewerEnabled", "InfoViewerEnable", bAccess);

                // Confirm payment section
                if (result.IsSuccess)
                {
                    // The template setup load result accumulates, so a failed load leaves this
                    // method with a failed result.
                    ITemplateSetup ts = (ITemplateSetup)Welririx.Core.ServerApplication.NewComponent("Welririx.CDR.TemplateSetup", null, this.CurrentUser);
                    if (ts != null)
                    {
                        ts.PrimaryKey = CDRProductFamily.CDR_TLIC;
                        result += ts.LoadByKey();
                        if (result.IsSuccess && !result.IsNoDataFound)
                        {
                            // Check for Notification setting on the template setup and if no Notification then don't display option to Send a Notification
                            if (ts.IsAutomaticConfirmationOn == true)
                            {
                                // With automatic confirmation on, the Confirm Payment link is made
                                // invisible; its enabled attribute is still set from rights
                                // afterwards.
                                result += Page.AddCommand(new CmdSetControlAttribute(GetDecoratedName("labelConfirmPaymentLink"), "Visible", false));
                            }
                        }
                    }
                }
                // Send Notify Link
                bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Fees/Confirm Payment",
                                                    "CDR/Trade License/Status Codes/License/View License/View Fees/Confirm Payment/Status/" + licStat);
                SetControlAttribute(GetDecoratedName("labelConfirmPaymentLink"), "InfoViewerEnabled", "InfoViewerEnable", bAccess);

                // TRANSACTION GRID
                bool bView = false;
				// Each of the three grids is shown only when both its type and status view rights
				// hold; a missing grid is skipped.
				Grid gridFeeTrans = (Grid)FindControl(GetDecoratedName("gFeeTransactions"));
				if (gridFeeTrans != null)
				{
                    bView = CurrentUser.HasAccess("CDR", "Trade License", "License Types", licType, "License", "View License", "View Fees", "View Fee Transactions", "View Fee Transactions")
                                && CurrentUser.HasAccess("CDR", "Trade License", "Status Codes", "License", "View License", "View Fees", "View Fee Transactions", "View", "Status", licStat);
					gridFeeTrans.Visible = bView;
				}
				// DEPOSIT GRID
				gridFeeTrans = (Grid)FindControl(GetDecoratedName("gDepositAccts"));
				if (gridFeeTrans != null)
				{
                    bView = CurrentUser.HasAccess("CDR", "Trade License", "License Types", licType, "License", "View License", "View Fees", "View Fee Deposits", "View Fee Deposits")
                                && CurrentUser.HasAccess("CDR", "Trade License", "Status Codes", "License", "View License", "View Fees", "View Fee Deposits", "Status", licStat);
					gridFeeTrans.Visible = bView;
				}
				// PAYMENT GRID
				gridFeeTrans = (Grid)FindControl(GetDecoratedName("gFeePayments"));
				if (gridFeeTrans != null)
				{
                    bView = CurrentUser.HasAccess("CDR", "Trade License", "License Types", licType, "License", "View License", "View Fees", "View Fee Payments", "View Fee Payments")
                                && CurrentUser.HasAccess("CDR", "Trade License", "Status Codes", "License", "View License", "View Fees", "View Fee Payments", "View", "Status", licStat);
					gridFeeTrans.Visible = bView;
				}
			}
            return result;
        }

        /// <summary>
        /// NOTE: all altering of state data should be located with in this method
        /// </summary>
        private Result SetAccessOnApplicantsArea()
        {
            Result result = Result.Success;
            string licType = "";
            string licStat = "";
            ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
            if (tl != null)
            {
                licType = tl.LicenseType.LicenseType;
                licStat = tl.TradeStatus.Code;
            }

            if (licType != null)
            {
                // With a process state, a Hide constraint hides the applicants grid outright, and
                // any other setting falls back to the view right. Without a process state, only
                // the view right decides.
                if (tl.ProcessState.ProcessStateKey > 1)
                {
                    Grid gridApplicant = (Grid)FindControl(GetDecoratedName("gLicApplicants"));
                    if (gridApplicant != null)
                    {
                        CDRConstraintsEnum retStatus = GetConstraint(tl.ProcessState.ProcessStateKey, CDRConstraintControlEnum.ApplicationViewer_Applicants);

                        if (retStatus == CDRConstraintsEnum.Hide)
                        {
                            gridApplicant.Visible = false;
                        } 
                        else
                        {
                            result += ShowControl(GetDecoratedName("gLicApplicants") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Additional Contacts/View Additional Contacts",
                                                                     "CDR/Trade License/Status Codes/License/View License/View Additional Contacts/View/Status/" + licStat));
                        }
                    }
                }
                else
                {
                        result += ShowControl(GetDecoratedName("gLicApplicants") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Additional Contacts/View Additional Contacts",
                                                                 "CDR/Trade License/Status Codes/License/View License/View Additional Contacts/View/Status/" + licStat));
                }

                // With the billing product, the responsible account holder column is shown or
                // hidden for the license's application type.
                if (HasCDRBillingLicense)
                {
                    var gridApplicants = FindControl<Grid>("gLicApplicants");
                    if (gridApplicants != null)
                    {
                        result += ShowHideRespAccountHolderGridColumn(gridApplicants, ((ICommonApplication)tl).CommonApplicationType, null, RespAcctHolderGridColumnId);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// NOTE: all altering of state data should be located with in this method
        /// </summary>
        private Result SetAccessOnEmployeesArea()
        {
            Result result = Result.Success;
            string licType = "";
            string licStat = "";
            ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
            if (tl != null)
            {
                licType = tl.LicenseType.LicenseType;
                licStat = tl.TradeStatus.Code;
            }

            if (licType != null)
            {
                // Add, delete and update each need their own type and status rights; the view
                // right hides the _Outer wrapper.
                Grid gridEmployee = (Grid)FindControl(GetDecoratedName("gEmployees"));
                if (gridEmployee != null)
                {
                    gridEmployee.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Employees/Add",
                                                                   "CDR/Trade License/Status Codes/License/View License/View Employees/Add/Status/" + licStat);

                    gridEmployee.CanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Employees/Delete",
                                                                      "CDR/Trade License/Status Codes/License/View License/View Employees/Delete/Status/" + licStat);

                    gridEmployee.CanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Employees/Update",
                                                                    "CDR/Trade License/Status Codes/License/View License/View Employees/Update/Status/" + licStat);

                    result += ShowControl(GetDecoratedName("gEmployees") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Employees/View Employees",
                                                             "CDR/Trade License/Status Codes/License/View License/View Employees/View/Status/" + licStat));
                }
            }
            return result;
        }

        /// <summary>
        /// NOTE: all altering of state data should be located with in this method
        /// </summary>
        private Result SetAccessOnRelatedRecordsArea()
        {
            Result result = Result.Success;
            string licType = "";
            string licStat = "";
            bool bAccess;
            // Tracks whether the parent and child grids are visible, so the controls below can be
            // moved up when grids above them are hidden.
            bool bParent = false;
            bool bChild = false;

            ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
            if (tl != null)
            {
                licType = tl.LicenseType.LicenseType;
                licStat = tl.TradeStatus.Code;
            }

            if (licType != null)
            {
                Grid gridRelParent = (Grid)FindControl(GetDecoratedName("grParents"));
                if (gridRelParent != null)
                {
                    gridRelParent.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Related Records/View Parents/Add",
                                                                    "CDR/Trade License/Status Codes/License/View License/View Related Records/View Parents/Add/Status/" + licStat);

                    gridRelParent.CanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Related Records/View Parents/Delete",
                                                                       "CDR/Trade License/Status Codes/License/View License/View Related Records/View Parents/Delete/Status/" + licStat);

                    gridRelParent.CanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Related Records/View Parents/Update",
                                                                     "CDR/Trade License/Status Codes/License/View License/View Related Records/View Parents/Update/Status/" + licStat);

                    bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Related Records/View Parents/View Parents",
                                                       "CDR/Trade License/Status Codes/License/View License/View Related Records/View Parents/View/Status/" + licStat);
                    gridRelParent.Visible = bAccess;
                    bParent = bAccess;
                }
                Grid gridRelChild = (Grid)FindControl(GetDecoratedName("grChildren"));
                if (gridRelChild != null)
                {
                    gridRelChild.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Related Records/View Children/Add",
                                                                    "CDR/Trade License/Status Codes/License/View License/View Related Records/View Children/Add/Status/" + licStat);

                    gridRelChild.CanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Related Records/View Children/Delete",
                                                                       "CDR/Trade License/Status Codes/License/View License/View Related Records/View Children/Delete/Status/" + licStat);

                    gridRelChild.CanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Related Records/View Children/Update",
                                                                     "CDR/Trade License/Status Codes/License/View License/View Related Records/View Children/Update/Status/" + licStat);

                    bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Related Records/View Children/View Children",
                                                       "CDR/Trade License/Status Codes/License/View License/View Related Records/View Children/View/Status/" + licStat);
                    gridRelChild.Visible = bAccess;
                    bChild = bAccess;
                }
                UserControlContainer uccRelApplications = (UserControlContainer)FindControl(GetDecoratedName("uccRelatedApplications"));

                if (uccRelApplications != null)
                {
                    bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Related Records/View Linked Applications/View Linked Applications",
                                                        "CDR/Trade License/Status Codes/License/View License/View Related Records/View Linked Applications/View/Status/" + licStat);
                    uccRelApplications.Visible = bAccess;
                }
                // With neither grid visible, the linked-applications container moves to the
                // top-left position. With only the parent hidden, the child grid moves up instead.
                if (bParent == false && bChild == false)
                {
                    UserControlContainer uccDefault = (UserControlContainer)FindControl(GetDecoratedName("uccRelatedApplications"));
                    uccDefault.Attributes.Add("style", "LEFT: 8px;TOP: 10px;POSITION: absolute;");
                }
                else
                {
                    if (bParent == false)
                    {
                        gridRelChild = (Grid)FindControl(GetDecoratedName("grChildren"));
                        gridRelChild.Attributes.Add("style", "LEFT: 8px;TOP: 10px;POSITION: absolute;");
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// NOTE: all altering of state data should be located with in this method
        /// </summary>
        private Result SetAccessOnLogsArea()
        {
            Result result = Result.Success;
            string licType = "";
            string licStat = "";
            bool bAccess;
            // Tracks whether the event log grid is visible; when it is hidden, the status grid
            // moves to the top position.
            bool bEvent = false;
            ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
            if (tl != null)
            {
                licType = tl.LicenseType.LicenseType;
                licStat = tl.TradeStatus.Code;
            }

            if (licType != null)
            {
                Grid gridEventLog = (Grid)FindControl(GetDecoratedName("gEventLog"));
                if (gridEventLog != null)
                {
                    gridEventLog.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Logs/View Event Log/Add",
                                                                   "CDR/Trade License/Status Codes/License/View License/View Logs/View Event Log/Add/Status/" + licStat);

                    gridEventLog.CanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Logs/View Event Log/Delete",
                                                                      "CDR/Trade License/Status Codes/License/View License/View Logs/View Event Log/Delete/Status/" + licStat);

                    gridEventLog.CanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Logs/View Event Log/Update",
                                                                    "CDR/Trade License/Status Codes/License/View License/View Logs/View Event Log/Update/Status/" + licStat);
                    bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Logs/View Event Log/View Event Log",
                                                       "CDR/Trade License/Status Codes/License/View License/View Logs/View Event Log/View/Status/" + licStat);
                    gridEventLog.Visible = bAccess;
                    bEvent = bAccess;
                }
                gridEventLog = (Grid)FindControl(GetDecoratedName("gStatus"));
                if (gridEventLog != null)
                {
                    bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Logs/View Status Log/View Status Log",
                                                              "CDR/Trade License/Status Codes/License/View License/View Logs/View Status Log/View/Status/" + licStat);
                    gridEventLog.Visible = bAccess;

                }
                if (bEvent == false)
                {
                    gridEventLog = (Grid)FindControl(GetDecoratedName("gStatus"));
                    gridEventLog.Attributes.Add("style", "LEFT: 8px;TOP: 10px;POSITION: absolute;");
                }
            }
            return result;
        }
        /// <summary>
        /// Sets the access on the NavBar buttons
        /// </summary>
        private Result SetNavBarButtonAccess()
        {
            // Sets the action menu, then the SOP, Check Status and Reports buttons, stopping at
            // the first failure. Callers Assert the result.
            Result rslt = Result.Success;
            rslt = SetAccessActionButtonItems();
            if (rslt.IsSuccess)
            {
                rslt = SetSOPButton();
            }
            if (rslt.IsSuccess)
            {
                rslt = SetCheckStatusButton();
            }
            if (rslt.IsSuccess)
            {
                rslt = SetReportButton();
            }
            return rslt;
        }

		/// <summary>
		/// NOTE: all altering of state data should be located with in this method
		/// </summary>
		private Result SetAccessFromLicenseType( Welririx.UI.Web.Controls.TabPane tp )
		{
			Result rslt = Result.Success;
            ITradeLicense tlicense = (ITradeLicense)CompList.GetByID(m_APPL);
            if (tlicense != null)
            {
                string sLicenseCode = tlicense.LicenseType.LicenseType;
                // Stores the type code in CurrentLicenseType, then builds or shows the tabs
                // through SetAccessOnTabPanes.
                CurrentLicenseType = sLicenseCode;
                rslt += SetAccessOnTabPanes(tp); 
            }

            return rslt;
		}

        /// <summary>
        /// NOTE: all altering of state data should be located with in this method
        /// </summary>
        private Result SetAccessOnTabSwap()
        {
            Result result = Result.Success;
            ITradeLicense tlicense = (ITradeLicense)CompList.GetByID(m_APPL);
            if (tlicense != null)
            {
                string sLicenseCode = tlicense.LicenseType.LicenseType;
            }
            return result;
        }

		/// <summary>
		/// Used to setup the values of the labels at the top of the viewer
		/// </summary>
		override protected Result SetHeaderAreaText()
		{
			Result result = Result.Success;
			result = base.SetHeaderAreaText ();

			ITradeLicense tlicense = (ITradeLicense)CompList.GetByID(m_APPL);
			if (tlicense != null)
			{
				//Status label
				String sStatus = null;
				// TTStatus1 formats the status code into the first label. The label is found by
				// decorated name, and otherwise through any control value whose ID contains the
				// label name.
				result += LoadLocalString(ref sStatus, "TTStatus1");
				if( sStatus != null && sStatus.Length > 0 )
				{
                    sStatus = String.Format(sStatus, tlicense.TradeStatus.Code);
					// 1) search for the id
					Welririx.UI.Web.Controls.Label label = (Welririx.UI.Web.Controls.Label)FindControl(GetDecoratedName("labelAppStat1"));
					if ( label != null )
					{
						label.Text = sStatus;
					}
					else
					{
						//2) Fall Back - have to look for the id
						SetControlValueContaining("labelAppStat1", sStatus);
					}
				}

                sStatus = null;
                // An empty process state code selects TTNoState instead of the TTStatusState
                // format.
                if (tlicense.ProcessState.Code.Length > 0)
                {
                    result += LoadLocalString(ref sStatus, "TTStatusState");
                    sStatus = String.Format(sStatus, tlicense.ProcessState.Code);
                }
                else
                {
                    result += LoadLocalString(ref sStatus, "TTNoState");
                }
                if (sStatus != null && sStatus.Length > 0)
                {
                    Welririx.UI.Web.Controls.Label label = (Welririx.UI.Web.Controls.Label)FindControl(GetDecoratedName("labelAppStat2"));
                    if (label != null)
                    {
                        label.Text = sStatus;
                    }
                    else
                    {
                        //2) Fall Back - have to look for the id
                        SetControlValueContaining("labelAppStat2", sStatus);
                    }
                }

				//Unpaid Fees label
				sStatus = null;
				result += LoadLocalString(ref sStatus, "TTStatus3");
                if (sStatus != null && sStatus.Length > 0)
                {
                    // Unpaid fees use the "N" format, so 1234.5 shows as 1,234.50 under an English
                    // culture.
                    sStatus = String.Format(sStatus, tlicense.Application.TotalUnpaidFees.ToString("N"));
                    Welririx.UI.Web.Controls.Label label = (Welririx.UI.Web.Controls.Label)FindControl(GetDecoratedName("labelAppStat3"));
                    if (label != null)
                    {
                        label.Text = sStatus;
                    }
                    else
                    {
                        //2) Fall Back - have to look for the id
                        SetControlValueContaining("labelAppStat3", sStatus);
                    }
                }

                // The account number is handed to the base class before the billing label is
                // filled. The label's tooltip shows the responsible account holder's name.
                base.SetAccountNumber(tlicense.Application.Account);
				//Account component
				if (CompList != null)
				{
					IAccount account = (IAccount)CompList.GetByID("Account");
				
					if ( account != null )
					{
						//1) search for the id
                        Label labelAcctNumber = FindControl<Label>(GetDecoratedName("labelBillingAccountNumber"));
						if( labelAcctNumber != null)
						{
							labelAcctNumber.Text = account.Number;
						}
						else
						{
							//2) Fall Back - have to look for the id
							SetControlValueContaining("labelBillingAccountNumber", account.Number);
						}
						
				        SetControlAttribute(GetDecoratedName("labelBillingAccountNumber"), "ToolTip", GetResponsibleAccountHolderName());
                        
					}
				}
			}
			return result;				
		}

        protected Result SetAccessActionButtonItems()
        {
            Result result = Result.Success;
            bool bAccess;
            bool bActionActive = false;

            // Without view access, the Action button is disabled and no menu items are evaluated.
            if (!HasViewAccess)
            {

                result += Page.AddCommand(new CmdSetInternalButtonDisabled("btAction", !bActionActive));
                return result;
            }

            ITradeLicense tlicense = (ITradeLicense)CompList.GetByID(m_APPL);
            // Loads the license if needed. A failed or empty load leaves the button and menu as
            // they were.
            if (!tlicense.IsLoaded)
            {
                result = tlicense.LoadByKey();
            }
            if (result.IsSuccess && !result.IsNoDataFound)
            {
                string licType = tlicense.LicenseType.LicenseType;
                string licStat = tlicense.TradeStatus.Code;
                int processStateKey = tlicense.ProcessState.ProcessStateKey;
                bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/Action Menu/Change License Status State",
                                                    "CDR/Trade License/Status Codes/License/View License/Action Menu/Change License Status State/Status/" + licStat);

                // 'Change Application Status' Menu Item
                if (bAccess)
                    bActionActive = true;
                // Each menu item is shown according to its right, and any visible item marks the
                // button active. At the end, the button is disabled only when no item was active.
                result += Page.AddCommand(new CmdSetActionButtonCommandsVisibility("btAction", true, "mcChangeStatusState", bAccess));

                // 'Change License Information'  Menu Item
                bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/Action Menu/Change License Information",
                                                            "CDR/Trade License/Status Codes/License/View License/Action Menu/Change License Information/Status/" + licStat);

                if (bAccess)
                    bActionActive = true;
                result += Page.AddCommand(new CmdSetActionButtonCommandsVisibility("btAction", true, "mcChangeLicenseInfo", bAccess));

                // 'Change Additional Contacts' Menu Item  
                if (tlicense.ProcessState.ProcessStateKey > 1)
                {
                    CDRConstraintsEnum retStatus = GetConstraint(tlicense.ProcessState.ProcessStateKey, CDRConstraintControlEnum.ApplicationViewer_Applicants);

                    // A Required constraint marks the add-contacts box required, and Hide hides
                    // it. Readonly or Hide also hides the Change Additional Contacts item
                    // regardless of rights.
                    if (retStatus != CDRConstraintsEnum.Show)
                    {

                        if (retStatus == CDRConstraintsEnum.Required)
                        {
                            EditBox AddContactEditBox = (EditBox)FindControl(GetDecoratedName("ebAddContacts"));
                            if (AddContactEditBox != null)
                            {
                                AddContactEditBox.Required = true;
                            }
                        }
                        else if (retStatus == CDRConstraintsEnum.Hide)
                        {
                            EditBox AddContactEditBox = (EditBox)FindControl(GetDecoratedName("ebAddContacts"));
                            if (AddContactEditBox != null)
                            {
                                AddContactEditBox.Visible = false;
                            }
                        }
                    }

                    if (retStatus == CDRConstraintsEnum.Readonly || retStatus == CDRConstraintsEnum.Hide)
                    {
                        result += Page.AddCommand(new CmdSetActionButtonCommandsVisibility("btAction", true, "mcChangeApplicants", false));
                    }
                    else
                    {
                        bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/Action Menu/Change Additional Contacts/Change Additional Contacts",
                                                            "CDR/Trade License/Status Codes/License/View License/Action Menu/Change Additional Contacts/View/Status/" + licStat);

                        if (bAccess)
                            bActionActive = true;
                        result += Page.AddCommand(new CmdSetActionButtonCommandsVisibility("btAction", true, "mcChangeApplicants", bAccess));
                    }
                }
                else
                {
                    bAccess = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/Action Menu/Change Additional Contacts/Change Additional Contacts",
                                                        "CDR/Trade License/Status Codes/License/View License/Action Menu/Change Additional Contacts/View/Status/" + licStat);

                    if (bAccess)
                        bActionActive = true;
                    result += Page.AddCommand(new CmdSetActionButtonCommandsVisibility("btAction", true, "mcChangeApplicants", bAccess));
                }

                // 'Suppervisor Override' Menu Item
                bAccess = tlicense.LicenseType.HasSupervisorOverride && HasViewAccess;
                {
                    // Supervisor override depends on the license type's flag and view access, not
                    // on an access path.
                    if (bAccess)
                        bActionActive = true;
                    result += Page.AddCommand(new CmdSetActionButtonCommandsVisibility("btAction", true, "mcSupervisorOverride", bAccess));
                }

                // Disables the Action button when no menu item was made visible above.
                result += Page.AddCommand(new CmdSetInternalButtonDisabled("btAction", !bActionActive));
            }

            return result;
        }

		/// <summary>
		/// Sets rights on GridState objects using license-type paths alone, with no status path.
		/// Visibility goes through the _Outer wrappers.
		/// </summary>
		private Result SetAccessGridItems(string licenseType)
		{
			Result rslt = Result.Success;
			// Related Parents
            GridState gs = (GridState)GetControlValueContaining("grParents");
			if( gs != null )
			{
				gs.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Related Records/View Parents/Add");
				gs.CanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Related Records/View Parents/Delete");
				gs.CanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Related Records/View Parents/Update");
                rslt += ShowControl(GetDecoratedName("grParents") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Related Records/View Parents/View Parents"));
            }
			// Related Children
			gs = (GridState)GetControlValueContaining("grChildren");
			if( gs != null )
			{
				gs.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Related Records/View Children/Add");
				gs.CanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Related Records/View Children/Delete");
				gs.CanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Related Records/View Children/Update");
                rslt += ShowControl(GetDecoratedName("grChildren") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Related Records/View Children/View Children"));
			}

			gs = (GridState)GetControlValueContaining("gFeePayments");
			if( gs != null )
			{
                rslt += ShowControl(GetDecoratedName("gFeePayments") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Fees/View Fee Payments/View Fee Payments"));
			}

			gs = (GridState)GetControlValueContaining("gFeeTransactions");
			if( gs != null )
			{
                rslt += ShowControl(GetDecoratedName("gFeeTransactions") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Fees/View Fee Transactions/View Fee Transactions"));
			}

			gs = (GridState)GetControlValueContaining("gFees");
			if( gs != null )
			{   
				gs.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Fees/Add");
                rslt += ShowControl(GetDecoratedName("gFees") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Fees/View Fees"));
			}

			// Conditions
			gs = (GridState)GetControlValueContaining("gConditions");
			if( gs != null )
			{   
				gs.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Activities/View Conditions/Add");
				gs.CanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Activities/View Conditions/Update");
				gs.CanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Activities/View Conditions/Delete");
                rslt += ShowControl(GetDecoratedName("gConditions") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Activities/View Conditions/View Conditions"));
			}

			// Reviews
			gs = (GridState)GetControlValueContaining("gReviews");
			if( gs != null )
			{
                rslt += ShowControl(GetDecoratedName("gReviews") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Activities/View Reviews/View Reviews"));
			}
			
			//Employees
			gs = (GridState)GetControlValueContaining("gEmployees");
			if( gs != null )
			{
				gs.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Supplementary/View Employees/Add");
				gs.CanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Supplementary/View Employees/Delete");
				gs.CanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Supplementary/View Employees/Update");
                rslt += ShowControl(GetDecoratedName("gEmployees") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Supplementary/View Employees/View Employees"));
			}
			//Event Log
			gs = (GridState)GetControlValueContaining("gEventLog");
			if( gs != null )
			{
				gs.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Supplementary/View Log/Add");
				gs.CanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Supplementary/View Log/Delete");
				gs.CanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Supplementary/View Log/Update");
                rslt += ShowControl(GetDecoratedName("gEventLog") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Supplementary/View Log/View Log"));
			}

			//See if any additional contacts, if so show them
			gs = (GridState)GetControlValueContaining("gApplicants");
			if( gs != null )
			{
                rslt += ShowControl(GetDecoratedName("gApplicants") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Additional Contacts/View Additional Contacts/View Additional Contacts"));
			}

			return rslt;
		}

		/// <summary>
		/// Sets the access items that can be determined during the intial load state.
		/// </summary>
		protected Result SetAccessGridItemsInOnLoad(string licenseType)
		{
		// Same rules as SetAccessGridItems, applied to Grid controls found through FindControl
		// during the initial load.
		Result rslt = Result.Success;
			// Related Records - Parents
			Welririx.UI.Web.Controls.Grid grid =(Welririx.UI.Web.Controls.Grid)FindControl(GetDecoratedName("grParents"));
			if( grid != null )
			{
				grid.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Related Records/View Parents/Add");
				grid.CanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Related Records/View Parents/Delete");
				grid.CanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Related Records/View Parents/Update");
                rslt += ShowControl(GetDecoratedName("grParents") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Related Records/View Parents/View Parents"));
			}

			grid =(Welririx.UI.Web.Controls.Grid)FindControl(GetDecoratedName("grChildren"));
			if( grid != null )
			{
				grid.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Related Records/View Children/Add");
				grid.CanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Related Records/View Children/Delete");
				grid.CanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Related Records/View Children/Update");
                rslt += ShowControl(GetDecoratedName("grChildren") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Related Records/View Children/View Children"));
			}

			grid = (Welririx.UI.Web.Controls.Grid)FindControl(GetDecoratedName("gFeePayments"));
			if( grid != null )
			{
                rslt += ShowControl(GetDecoratedName("gFeePayments") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Fees/View Fee Payments/View Fee Payments"));
			}

			grid = (Welririx.UI.Web.Controls.Grid)FindControl(GetDecoratedName("gFeeTransactions"));
			if( grid != null )
			{
                rslt += ShowControl(GetDecoratedName("gFeeTransactions") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Fees/View Fee Transactions/View Fee Transactions"));
			}

			grid = (Welririx.UI.Web.Controls.Grid)FindControl(GetDecoratedName("gFees"));
			if( grid != null )
			{   
				grid.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Fees/Add");
                rslt += ShowControl(GetDecoratedName("gFees") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Fees/View Fees"));
			}

			// Conditions
            grid = (Welririx.UI.Web.Controls.Grid)FindControl(GetDecoratedName("gConditions"));
			if( grid != null )
			{   
				grid.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Activities/View Conditions/Add");
				grid.CanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Activities/View Conditions/Update");
				grid.CanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Activities/View Conditions/Delete");

                rslt += ShowControl(GetDecoratedName("gConditions") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Activities/View Conditions/View Conditions"));
			}

			// Reviews
            grid = (Welririx.UI.Web.Controls.Grid)FindControl(GetDecoratedName("gReviews"));
			if( grid != null )
			{
                rslt += ShowControl(GetDecoratedName("gReviews") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Activities/View Reviews/View Reviews"));
			}
			
			//Employees
            grid = (Welririx.UI.Web.Controls.Grid)FindControl(GetDecoratedName("gEmployees"));
			if( grid != null )
			{
				grid.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Supplementary/View Employees/Add");
				grid.CanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Supplementary/View Employees/Delete");
				grid.CanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Supplementary/View Employees/Update");
                rslt += ShowControl(GetDecoratedName("gEmployees") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Supplementary/View Employees/View Employees"));
			}
			//Event Log
            grid = (Welririx.UI.Web.Controls.Grid)FindControl(GetDecoratedName("gEventLog"));
			if( grid != null )
			{
				grid.CanAdd = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Supplementary/View Log/Add");
				grid.CanDelete = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Supplementary/View Log/Delete");
				grid.CanEdit = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Supplementary/View Log/Update");
                rslt += ShowControl(GetDecoratedName("gEventLog") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Supplementary/View Log/View Log"));
			}

			//See if any additional contacts, if so show them
            grid = (Welririx.UI.Web.Controls.Grid)FindControl(GetDecoratedName("gApplicants"));
			if( grid != null )
			{
                rslt += ShowControl(GetDecoratedName("gApplicants") + "_Outer", CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licenseType + "/License/View License/View Additional Contacts/View Additional Contacts/View Additional Contacts"));
			}

			return rslt;
		}

        /// <summary>
        /// NOTE: all altering of state data should be located with in this method
        /// </summary>
        private Result SetAccessOnTabPanes(Welririx.UI.Web.Controls.TabPane tp)
        {
            Result result = Result.Success;
            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            if (!license.IsLoaded)
            {
                result = license.LoadByKey();
            }
            if (result.IsSuccess && !result.IsNoDataFound)
            {
                string licType = license.LicenseType.LicenseType;
                string licStat = license.TradeStatus.Code;
                // Tab visibility uses the type path plus the status path. The description and
                // applicants tabs are always shown.
                if (licType.Length > 0)
                {
                    bool AccReq2 = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View License Details/View License Details",
                                                            "CDR/Trade License/Status Codes/License/View License/View License Details/View/Status/" + licStat);

                    bool AccReq8 = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Reviews/View Reviews",
                                                            "CDR/Trade License/Status Codes/License/View License/View Reviews/View/Status/" + licStat);

                    bool AccReq9 = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Conditions/View Conditions",
                                                            "CDR/Trade License/Status Codes/License/View License/View Conditions/View/Status/" + licStat);

                    bool AccReq10 = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Fees/View Fees",
                                                             "CDR/Trade License/Status Codes/License/View License/View Fees/View/Status/" + licStat);

                    // A Hide constraint on applicants hides the Change Additional Contacts item,
                    // and that command's result replaces the result so far.
                    CDRConstraintsEnum retStatus = CDRConstraintsEnum.Show;
                    if (license.ProcessState.ProcessStateKey > 1)
                    {
                        retStatus = GetConstraint(license.ProcessState.ProcessStateKey, CDRConstraintControlEnum.ApplicationViewer_Applicants);
                        if (retStatus == CDRConstraintsEnum.Hide)
                        {
                            result = Page.AddCommand(new CmdSetActionButtonCommandsVisibility("btAction", true, "mcChangeApplicants", false));
                        } 
                    }

                    bool bEmployee = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Employees/View Employees",
                                                              "CDR/Trade License/Status Codes/License/View License/View Employees/View/Status/" + licStat);

                    bool bRelated = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Related Records/View Related Records",
                                                             "CDR/Trade License/Status Codes/License/View License/View Related Records/View/Status/" + licStat);

                    bool bLog = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Logs/View Logs",
                                                          "CDR/Trade License/Status Codes/License/View License/View Logs/View/Status/" + licStat);

                    bool bAttach = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Attachments/View Attachments",
                                                            "CDR/Trade License/Status Codes/License/View License/View Attachments/View/Status/" + licStat);

                    bool bInspect = CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + licType + "/License/View License/View Inspections/View Inspections",
                                                             "CDR/Trade License/Status Codes/License/View License/View Inspections/View/Status/" + licStat);


                    // Given a tab pane, the pages are created here. Without one, the existing
                    // pages get show/hide commands and the visited tabs are replayed.
                    if( tp != null )
                    {                                  
                        result += AddInfoViewerTab(tp, "tpgApplDescription", m_defaultTabID, "Rule_swpJobDescription", "CDR/15x13_ApplicationInformation.gif", true);
                        result += AddInfoViewerTab(tp, "tpgApplDetails", "License Details", "Rule_swpLicenseDetails", "CDR/15x13_ApplicationDetails.gif", AccReq2);
                        result += AddInfoViewerTab(tp, "tpgReviews", "Reviews", "Rule_swpReviews", "CDR/15x13_BulildingReview.gif", AccReq8);
                        result += AddInfoViewerTab(tp, "tpgInspections", "Inspections", "Rule_swpInspections", "CDR/15x13_BuildingInspection.gif", bInspect);
                        result += AddInfoViewerTab(tp, "tpgConditions", "Conditions", "Rule_swpConditions", "CDR/15x13_Conditions.gif", AccReq9);
                        result += AddInfoViewerTab(tp, "tpgFees", "Fees", "Rule_swpFees", "CDR/15x13_Fees.gif", AccReq10);
                        result += AddInfoViewerTab(tp, "tpgApplicants", "Applicants", "Rule_swpApplicants", "CDR/15x13_Applicants.gif", true);
                        result += AddInfoViewerTab(tp, "tpgEmployees", "Employees", "Rule_swpEmployees", "CDR/15x13_Employee.gif",bEmployee);
                        result += AddInfoViewerTab(tp, "tpgRelatedRecords", "Related Records", "Rule_swpRelatedRecords", "CDR/15x13_ParentChildren.gif", bRelated);
                        result += AddInfoViewerTab(tp, "tpgLogs", "Logs", "Rule_swpLogs", "CDR/15x13_Log.gif",bLog);                      
                        result += AddInfoViewerTab(tp, "tpgAttachments", "Attachments", "Rule_swpAttachments", "CDR/15x13_Attachments.gif",bAttach);

                        //Now check and see if we should be hiding controls and set them up on the state properly
                        result += SetAccessOnJobDescriptionArea();
                    }
                    else
                    {
                        // Cleared first; AddShowTabCmd sets it again if the current tab gets
                        // hidden.
                        UseDefaultTab = false;
                        result += AddShowTabCmd(this.TabDecorator +"tpApplInfo", m_defaultTabID, true);
						result += AddShowTabCmd(this.TabDecorator +"tpApplInfo", "License Details", AccReq2);
                        result += AddShowTabCmd(this.TabDecorator +"tpApplInfo", "Reviews", AccReq8);
                        result += AddShowTabCmd(this.TabDecorator +"tpApplInfo", "Inspections", bInspect);
                        result += AddShowTabCmd(this.TabDecorator +"tpApplInfo", "Conditions", AccReq9);
                        result += AddShowTabCmd(this.TabDecorator +"tpApplInfo", "Fees", AccReq10);
                        result += AddShowTabCmd(this.TabDecorator +"tpApplInfo", "Applicants", true);
                        result += AddShowTabCmd(this.TabDecorator +"tpApplInfo", "Employees", bEmployee);
                        result += AddShowTabCmd(this.TabDecorator +"tpApplInfo", "Related Records", bRelated);
                        result += AddShowTabCmd(this.TabDecorator +"tpApplInfo", "Logs", bLog);							
                        result += AddShowTabCmd(this.TabDecorator +"tpApplInfo", "Attachments", bAttach);

                        // Now check and see if we should be hiding controls and firing our area calls
                        result += SetAccessOnNextPrevious();
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// This methods adds a info viewer tab.
        /// </summary>
        private Result AddInfoViewerTab(Welririx.UI.Web.Controls.TabPane tp, string id, string title, string method, string icon, bool bShow)
        { 
            Result result = Result.Success;

            // Each page is bound to this applet instance and to the rule method that runs when the
            // tab is chosen.
            Welririx.UI.Web.Controls.TabPage page = new Welririx.UI.Web.Controls.TabPage(id);
            page.TabId = id;
            page.Title = title;
            page.Icon = icon;
            page.AppletId = Context.InstanceId;
            page.Method = method;
            page.Moniker = "Welririx.CDR.TradeLicense.TradeLicenseViewerApplet";
			tp.Pages.Add(page);

            string currTab = GetControlValue<string>(this.TabDecorator + "tpApplInfo");
            if (this.UseDefaultTab)
            {
                currTab = m_defaultTabID;
            }
            // The page whose title matches the current tab, or the default tab when UseDefaultTab
            // is set, becomes current.
            if (currTab == title)
            {
                tp.Current = page;
            }
			// Pages without access are still added and then hidden by a client command.
			if(!bShow)
			{
				Page.AddCommand(new CmdShowTab(this.TabDecorator + "tpApplInfo", title, bShow));
			}

            return result;
        }

        private Result AddShowTabCmd(string tab, string tabPage, bool bShow)
        {
            Result result = Result.Success;
            result = Page.AddCommand(new CmdShowTab(tab, tabPage, bShow));
            // Hiding the tab that is currently selected sets UseDefaultTab. For example, hiding
            // "Fees" while Fees is open makes SetAccessOnNextPrevious select the default tab.
            if (GetControlValue<string>(this.TabDecorator + "tpApplInfo") == tabPage && bShow == false)
            {
                UseDefaultTab = true;
            }
            return result;
        }

        public Result EmployeePopupClosed(params object[] info)
        {
            Result result = Result.Success;
            if (info != null && info.Length > 0 && info[0] is GridState && VContext.Session[this.SessionPopupSource] != null)
            {
                string source = VContext.Session[this.SessionPopupSource].ToString();
                VContext.Session.Remove(this.SessionPopupSource);
                GridState gs = info[0] as GridState;
                // Writes the chosen employee key into the control that opened the popup; no
                // selection leaves it unchanged.
                if (gs.SelectedKey != null)
                {
                    result = SetControlValue(source, Converter.CastToString(gs.SelectedKey));
                }
            }

            return result;
        }

        public Result OnEmployeePopup()
        {
            Result result = Result.Success;
            // Records the requesting control and opens the employee popup with false;
            // EmployeePopupClosed handles the reply.
            VContext.Session[this.SessionPopupSource] = this.VContext.SourceID;
            result += CallChildApplet("Welririx.Resources.EmployeePopupIDApplet", new EventDelegate(EmployeePopupClosed), false);

            return result;
        }

        override protected Result AddGridRows(GridState grid)
        {
            Result result = Result.Success;
            // Employee rows are checked before the base insert. The ID in the first added row must
            // load, the employee must not be expired (expiry unset or after today), and must be
            // hired (hire date unset, or today or earlier). A hire date tomorrow or an expiry
            // today fails with "Invalid Employee".
            if (grid.ID.IndexOf("gEmployees") != -1)
            {
                string name = GetGridName("gEmployees");
                // Messages target the grid name plus "!gcEmpID", the employee ID cell.
                string empIdField = name + "!gcEmpID";
                string errorMessage = "Invalid Employee";

                // Valid the data on adding
                try
                {
                    ILicenseEmployee licenseEmployee = (ILicenseEmployee)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.LicenseEmployee", null, CurrentUser);

                    if (grid.AddedRows.Count > 0 && licenseEmployee != null)
                    {
                        Result returnValue = Result.Success;
                        DateTime nonInitializedDate = new DateTime(1, 1, 1);
                        DateTime today = ServerApplication.GetDateToday();

                        licenseEmployee.Employee.EmployeeID = grid.AddedRows[0].Cells["gcEmpID"].Value.ToString();

                        returnValue = licenseEmployee.Employee.Load();

                        if (returnValue.IsSuccess && !returnValue.IsNoDataFound)
                        {
                            if (licenseEmployee.Employee.ExpireDate == nonInitializedDate
                                || licenseEmployee.Employee.ExpireDate > today)
                            {
                                if (licenseEmployee.Employee.HireDate == nonInitializedDate
                                    || licenseEmployee.Employee.HireDate <= today)
                                {
                                    result = base.AddGridRows(grid);
                                }
                                else
                                {
                                    base.SetValidationMessage(empIdField, errorMessage);
                                }
                            }
                            else
                            {
                                base.SetValidationMessage(empIdField, errorMessage);
                            }
                        }
                        else
                        {
                            // An employee id that loads nothing is invalid too.
                            base.SetValidationMessage(empIdField, errorMessage);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Any exception during the check is shown in an error box and the row is not
                    // added; the result stays success.
                    base.OpenErrorBox(exception);
                }
            }
            else
            {
                result = base.AddGridRows(grid);
            }
            return result;
        }

        override protected Result UpdateGridRows(GridState grid)
        {
            Result result = Result.Success;
            // Same employee checks as AddGridRows, run on the first updated row before the base
            // update.
            if (grid.ID.IndexOf("gEmployees") != -1)
            {
                string name = GetGridName("gEmployees");
                string empIdField = name + "!gcEmpID";
                string errorMessage = "Invalid Employee";
                try
                {
                    ILicenseEmployee licenseEmployee = (ILicenseEmployee)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.LicenseEmployee", null, CurrentUser);

                    if (grid.UpdatedRows.Count > 0 && licenseEmployee != null)
                    {
                        Result returnValue = Result.Success;
                        DateTime nonInitializedDate = new DateTime(1, 1, 1);
                        DateTime today = ServerApplication.GetDateToday();

                        licenseEmployee.Employee.EmployeeID = grid.UpdatedRows[0].Cells["gcEmpID"].Value.ToString();

                        returnValue = licenseEmployee.Employee.Load();

                        if (returnValue.IsSuccess && !returnValue.IsNoDataFound)
                        {
                            if (licenseEmployee.Employee.ExpireDate == nonInitializedDate
                                || licenseEmployee.Employee.ExpireDate > today)
                            {
                                if (licenseEmployee.Employee.HireDate == nonInitializedDate
                                    || licenseEmployee.Employee.HireDate <= today)
                                {
                                    result = base.UpdateGridRows(grid);
                                }
                                else
                                {
                                    base.SetValidationMessage(empIdField, errorMessage);
                                }
                            }
                            else
                            {
                                base.SetValidationMessage(empIdField, errorMessage);
                            }
                        }
                        else
                        {
                            // An employee id that loads nothing is invalid too.
                            base.SetValidationMessage(empIdField, errorMessage);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // As in AddGridRows, an exception is shown in an error box and the update is
                    // not passed on.
                    base.OpenErrorBox(exception);
                }           
            }
            else
            {
                result = base.UpdateGridRows(grid);
            }
            return result;
        }

        public Result OnViewAllDeposits()
        {
            Result result = Result.Success;

            ITradeLicense Application = (ITradeLicense)CompList.GetByID(m_APPL);
            if (Application != null && Application.TradeLicenseKey > 1)
            {
                // Opens the deposits applet with no return handler.
                result = CallChildApplet("Welririx.CDR.TradeLicense.TradeViewDepositsApplet", null, Application.TradeLicenseKey);
            }
            return result;
        }

        public Result OnVoidLastPayment()
        {
            Result result = Result.Success;
            ITradeLicense Application = (ITradeLicense)CompList.GetByID(m_APPL);
            if (Application != null && Application.TradeLicenseKey > 1)
            {
                bool bReverse, bVoid;
                int nLastPaymentKey = GetLastPayment(Application, out bReverse, out bVoid);
                // Only the newest payment can be voided, and only while it is awaiting; otherwise
                // VoidAwaitingStatusPaymentOnly is shown. A last key of 1 or less does nothing.
                if (nLastPaymentKey > 1)
                {
                    if (bVoid)
                    {
                        result = VoidLastPayment(Application, nLastPaymentKey);
                    }
                    else
                    {
                        result = DisplayMessage("VoidAwaitingStatusPaymentOnly");
                    }
                }
            }
            return result;
        }

        private GridState GetGridState(string gridName)
        {
            GridState gs;
            // Prefers the grid control's own state and falls back to a control value whose ID
            // contains the name.
            Grid coreGrid = (Grid)FindControl(gridName);
            if (coreGrid == null)
            {
                gs = (GridState)GetControlValueContaining(gridName);
            }
            else
            {
                gs = coreGrid.State;
            }
            return gs;
        }

        /// <summary>
        /// checks the collection of Payments and see if there are any records there.
        /// </summary>
        private int GetLastPayment(ITradeLicense license, out bool bReverse, out bool bVoid)
        {
            // Finds the payment with the highest key, and the flags describe only that payment.
            // Payments 5 (Awaiting) and 9 (Reverse) give 9 with bVoid false and bReverse true. No
            // payments gives 0.
            int nLastPaymentKey = 0;
            bReverse = false;
            bVoid = false;
            if (license != null && license.Application.FeePayments != null)
            {
                foreach (IFeePayment FeePayment in license.Application.FeePayments)
                {
                    if (nLastPaymentKey < FeePayment.PaymentKey)
                    {
                        nLastPaymentKey = FeePayment.PaymentKey;
                        if (FeePayment.PaymentStatus == PaymentStatus.Awaiting)
                        {
                            bVoid = true;
                        }
                        else
                        {
                            bVoid = false;
                        }
                        if (FeePayment.PaymentStatus == PaymentStatus.Reverse)
                        {
                            bReverse = true;
                        }
                        else
                        {
                            bReverse = false;
                        }
                    }
                }
            }
            return nLastPaymentKey;
        }

        private Result VoidLastPayment(ITradeLicense license, int nLastPaymentKey)
        {
            Result result = Result.Success;
            // A fresh payment component carries only the key to VoidPayment; on success the fees
            // are updated.
            IFeePayment FeePayment = (IFeePayment)ServerApplication.NewComponent("Welririx.CDR.FeePayment", null, CurrentUser);
            if (license != null && FeePayment != null)
            {
                FeePayment.PaymentKey = nLastPaymentKey;
                if (FeePayment.PaymentKey > 1)
                {
                    result = license.VoidPayment(FeePayment);
                    if (result.IsSuccess)
                    {
                        UpdateFees(true);
                    }
                }
            }
            return result;
        }
        private Result DisplayMessage(string sMsgID)
        {
            Result result = Result.Success;
            string sMessage = null;
            // Shows a message box only when the string table exists and the loaded string is
            // non-empty; a missing string shows nothing.
            if (ServerApplication.Strings != null)
            {
                result = LoadLocalString(ref sMessage, sMsgID);
            }
            if (result.IsSuccess && sMessage != null && sMessage.Length > 0)
            {
                OpenMessageBox(sMessage);
            }
            return result;

        }
        public Result OnViewTransaction()
        {
            Result result = Result.Success;
            ITradeLicense Application = (ITradeLicense)CompList.GetByID(m_APPL);
            result = Application.LoadByKey();
            if (Application != null && Application.TradeLicenseKey > 1)
            {
                result = CallChildApplet("Welririx.CDR.TradeLicense.TradeViewTransactionApplet", new EventDelegate(OnReturn), Application.TradeLicenseKey);
            }
            return result;
        }
        /// <summary>
        /// Return handler for the transaction viewer; it reports success and does nothing else.
        /// </summary>
        public Result OnReturn(params object[] keys)
        {
            Result result = Result.Success;
            return result;
        }
        public Result OnManageAccount()
        {
            Result result = Result.Success;

            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            if (license != null)
            {
                // An account key above 1 opens the account viewer; otherwise a critical box says
                // no account is available.
                if (license.Application.Account > 1)
                    result = CallChildApplet("Welririx.Billing.AccountInformationViewerApplet", null, license.Application.Account);
                else
                    this.OpenMessageBox("No Account Available", CmdShowMessageBox.MessageBoxType.Critical);
            }
            else
            {
                result = new Result(this, (long)CustomResultCodes.ComponentFromCompListIsNull, ResultSeverity.Error, "License came from CompList as null.");
            }
            return result;
        }

        public Result OnSearchLicenses()
        {
            Result result = Result.Success;
            ITradeLicense LicenseSearch = (ITradeLicense)CompList.GetByID(m_COMPID_LICapp_Search);
            ITradeLicense CurrentView = (ITradeLicense)CompList.GetByID(m_APPL);
            ITradeLicenseCollection LicenseColl = (ITradeLicenseCollection)CompList.GetByID(m_COMPID_LICapp_SearchColl);

            // The viewed license is cleared before searching, so a failed search leaves nothing
            // displayed.
            CurrentView.Clear();
            
            if (LicenseColl != null && LicenseSearch != null && CurrentView != null)
            {

                // dboLicenseTbl names the license table for the search item applet, and
                // dboLicenseSrch collects the criteria.
                DBOperativeCollection dboLicenseTbl = new DBOperativeCollection();
                DBOperativeCollection dboLicenseSrch = new DBOperativeCollection();
                dboLicenseTbl.Add(new IDOperativeByCommonID("CDR.TradeLicense", m_APPL));


                // A typed license number adds an equality criterion using the
                // EqualsIgnoreCaseTrailing operator.
                if (LicenseSearch.LicenseNumber != null && LicenseSearch.LicenseNumber.Length > 0)
                {
                    dboLicenseSrch.Add(new IDOperativeByCommonID("CDR.TradeLicense", "TradeLicense.LicenseNumber", ComparisonOperator.EqualsIgnoreCaseTrailing, LicenseSearch.LicenseNumber));
                }

                VisualDelegate childAdvSearch = this.FindChild("Welririx.Resources.ContactSearchItemApplet");

                // When the contact search child applet is present, it adds its own parameters to
                // both collections.
                if (childAdvSearch != null)
                {
                    result += CallChildApplet(childAdvSearch, "GetSearchParams", dboLicenseTbl, dboLicenseSrch, false);
                }
                // With the expired box clear, one criterion is not counted, so at least two are
                // needed; with it ticked, one is enough. The box value must be present as a bool
                // for the cast.
                int expiredCheckBoxCount = 1;
                bool isExpired = (bool)GetControlValueContaining("cbExpired");
                if (isExpired)
                {
                    expiredCheckBoxCount = 0;
                }

                //only search if there are parameters in the grid other than "sort by *"
                if (result.IsSuccess && dboLicenseSrch.Count > expiredCheckBoxCount)
                {
                    // Loads the first page of results. Fewer than 101 are shown, and 101 or more
                    // report TooManySearchResults.
                    result = LicenseColl.Load(null, dboLicenseSrch, null, true, true, 1, 101);

                    if (result.IsSuccess && !result.IsNoDataFound)
                    {
                        if (LicenseColl.Count < 101)
                        {
                            // Shows the first result and enables next/previous only when there are
                            // several.
                            CurrentlyViewedLicenseIndex = 0;
                            CurrentView.TradeLicenseKey = (int)LicenseColl[0].PrimaryKey;
                            result += CurrentView.LoadByKey();
                            if (CurrentUser.HasPurchasedServerLicense("CDR Billing"))
                            {
                                result += base.SetAccountNumber(CurrentView.Application.Account);
                            }
                            if (LicenseColl.Count > 1)
                            {
                                DisableNextAndPreviousButton(false);
                            }
                            else
                                DisableNextAndPreviousButton(true);

                            // Without view rights, the license is cleared and a blank group box
                            // titled with its number replaces the view. With rights, the search
                            // box collapses and the full view is swapped in.
                            bool AccessReview = (this.CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + CurrentView.LicenseType.LicenseType + "/License/View License/View License",
                                                                            "CDR/Trade License/Status Codes/License/View License/View/Status/" + CurrentView.TradeStatus.Code));
                            HasViewAccess = AccessReview;
                            SetNavBarButtonAccess().Assert();
                            if (!AccessReview)
                            {
                                String sInfo = null;
                                result += LoadLocalString(ref sInfo, "GBInfoTitle");
                                if (sInfo != null && sInfo.Length > 0)
                                {
                                    sInfo = String.Format(sInfo, CurrentView.LicenseNumber);
                                }
                                result += CurrentView.Clear();
                                result += SwapView(m_UCCID_InformationUCC, PagePath + "/TradeInformationViewerBlankGB.ascx");
                                result += SetBlankGBTitle(sInfo, true);
                                ViewDisabled = true;
                            }
                            else
                            {
                                result += this.CollapseSearchGB();
                                if (result.IsSuccess)
                                {
                                    result += SwapView(m_UCCID_InformationUCC, PagePath + "/TradeInformationViewerSwap.ascx");
                                    result += SetViewerTitle(false);
                                    ViewDisabled = false;
                                }
                            }
                        }
                        else
                        {
                            result += DisplayMessage("TooManySearchResults");
                        }
                    }
                    else if (result.IsSuccess)
                    {
                        // No data disables the buttons and shows the blank view with "No record
                        // found."
                        result += DisableNextAndPreviousButton(true);
                        result += SwapView(m_UCCID_InformationUCC, PagePath + "/TradeInformationViewerBlankGB.ascx");
                        Label labelMessage = (Label)FindControl(GetDecoratedName("labelNoAccess"));
                        if (labelMessage != null)
                        {
                            labelMessage.Text = "No record found.";
                        }
                    }
                    else
                    {
                        // A failed load gets the plain blank view with no message label.
                        result += DisableNextAndPreviousButton(true);
                        result += SwapView(m_UCCID_InformationUCC, PagePath + "/TradeInformationViewerBlank.ascx");
                    }
                    // The search group title shows the collection's total count.
                    result += SetSearchText(LicenseColl.GetTotalCount());
                }
                else
                {
                    // Too few criteria shows NeedSearchParams.
                    result += DisplayMessage("NeedSearchParams");
                }
            }
            return result;
        }

        public Result OnViewPrevious()
        {
            Result result = Result.Success;

            // At index 0 only the FirstRecord message appears. Otherwise the index is decremented
            // before it is read, so from index 2 the record at 1 loads.
            if (CurrentlyViewedLicenseIndex > 0)
            {
                ITradeLicense CurrentApp = (ITradeLicense)CompList.GetByID(m_APPL);
                ITradeLicenseCollection sessionCol = (ITradeLicenseCollection)CompList.GetByID(m_COMPID_LICapp_SearchColl);
                if (CurrentApp != null && sessionCol != null)
                {
                    CurrentApp.TradeLicenseKey = (int)sessionCol[--CurrentlyViewedLicenseIndex].PrimaryKey;
                    result = CurrentApp.LoadByKey();

                    bool AccessReview = (this.CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + CurrentApp.LicenseType.LicenseType + "/License/View License/View License",
                                                                            "CDR/Trade License/Status Codes/License/View License/View/Status/" + CurrentApp.TradeStatus.Code));
                    HasViewAccess = AccessReview;
                    SetNavBarButtonAccess().Assert();
                    // When refused, the swap to the blank view happens once, tracked by
                    // ViewDisabled; while it stays blank, only the title changes.
                    if (!AccessReview)
                    {
                        String sInfo = null;
                        result += LoadLocalString(ref sInfo, "GBInfoTitle");
                        if (sInfo != null && sInfo.Length > 0)
                        {
                            sInfo = String.Format(sInfo, CurrentApp.LicenseNumber);
                        }
                        result += CurrentApp.Clear();
                        if (!ViewDisabled)
                        {
                            result += SwapView(m_UCCID_InformationUCC, PagePath + "/TradeInformationViewerBlankGB.ascx");
                            result += SetBlankGBTitle(sInfo, true);
                            ViewDisabled = true;
                        }
                        else
                        {
                            result += SetBlankGBTitle(sInfo, false);
                        }
                    }
                    else
                    {
                        // When allowed, coming back from the blank view swaps the whole info
                        // control. Otherwise only the header and tab controls inside it are
                        // swapped, using the stored prefix.
                        if (ViewDisabled)
                        {
                            result += SwapView(m_UCCID_InformationUCC, PagePath + "/TradeInformationViewerSwap.ascx");
                            ViewDisabled = false;
                        }
                        else
                        {
                            result += SwapView(uccHeaderDecoratedID + "uccHeader", PagePath + "/TradeLicenseViewerHeader.ascx");
                            result += SwapView(uccHeaderDecoratedID + "uccTabPages", PagePath + "/TradeLicenseViewerTabPages.ascx");
                            WasLastShown = true;
                        }
                        if (result.IsSuccess)
                        {
                            result += SetHeaderAreaText();
                            result += SetViewerTitle(false);
                        }

                    }
                }
            }
            else
            {
                result += DisplayMessage("FirstRecord");
            }
            return result;
        }

        public Result OnViewNext()
        {
            Result result = Result.Success;
            ITradeLicense CurrentApp = (ITradeLicense)CompList.GetByID(m_APPL);
            ITradeLicenseCollection sessionCol = (ITradeLicenseCollection)CompList.GetByID(m_COMPID_LICapp_SearchColl);
            if (CurrentApp != null && sessionCol != null)
            {


                // Moves on only below the last index: with three results, index 2 gives
                // LastRecord. The index is incremented before it is read.
                if (CurrentlyViewedLicenseIndex < sessionCol.Count - 1)
                {
                    CurrentApp.TradeLicenseKey = (int)sessionCol[++CurrentlyViewedLicenseIndex].PrimaryKey;
                    result = CurrentApp.LoadByKey();
                    
                    bool AccessReview = (this.CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + CurrentApp.LicenseType.LicenseType + "/License/View License/View License",
                                                                            "CDR/Trade License/Status Codes/License/View License/View/Status/" + CurrentApp.TradeStatus.Code));
                    HasViewAccess = AccessReview;
                    SetNavBarButtonAccess().Assert();
                    if (!AccessReview)
                    {
                        String sInfo = null;
                        result += LoadLocalString(ref sInfo, "GBInfoTitle");
                        if (sInfo != null && sInfo.Length > 0)
                        {
                            sInfo = String.Format(sInfo, CurrentApp.LicenseNumber);
                        }
                        result += CurrentApp.Clear();
                        if (!ViewDisabled)
                        {
                            result += SwapView(m_UCCID_InformationUCC, PagePath + "/TradeInformationViewerBlankGB.ascx");
                            result += SetBlankGBTitle(sInfo, true);
                            ViewDisabled = true;
                        }
                        else
                        {
                            result += SetBlankGBTitle(sInfo, false);
                        }
                    }
                    else
                    {
                        if (ViewDisabled)
                        {
                            result += SwapView(m_UCCID_InformationUCC, PagePath + "/TradeInformationViewerSwap.ascx");
                            ViewDisabled = false;
                        }
                        else
                        {
                            result += SwapView(uccHeaderDecoratedID + "uccHeader", PagePath + "/TradeLicenseViewerHeader.ascx");
                            result += SwapView(uccHeaderDecoratedID + "uccTabPages", PagePath + "/TradeLicenseViewerTabPages.ascx");
                            WasLastShown = true;
                        }
                        if (result.IsSuccess)
                        {
                            result += SetHeaderAreaText();
                            result += SetViewerTitle(false);
                        }
                    }
                }
                else
                {
                    result += DisplayMessage("LastRecord");
                }
            }
            
            return result;
        }
        public Result OnClear()
        {
            Result result = Result.Success;
            ITradeLicense LicenseSearch = (ITradeLicense)CompList.GetByID(m_COMPID_LICapp_Search);
            ITradeLicense CurrentView = (ITradeLicense)CompList.GetByID(m_APPL);
            ITradeLicenseCollection LicenseColl = (ITradeLicenseCollection)CompList.GetByID(m_COMPID_LICapp_SearchColl);

            // Clears the viewed license, then asks the search item applet to clean its fields,
            // then clears the search criteria and the result collection.
            if (CurrentView != null)
            {
                result = CurrentView.Clear();
                if (result.IsSuccess)
                {
                    VisualDelegate childAdvSearch = this.FindChild("Welririx.Resources.ContactSearchItemApplet");
                    if (childAdvSearch != null)
                    {
                        result += CallChildApplet(childAdvSearch, "CleanUpSeachFields", 1);
                    }

                }
            }
            if (LicenseSearch != null)
            {
                result += LicenseSearch.Clear();
            }
            if (LicenseColl != null)
            {
                result += LicenseColl.Clear();
            }
            // Search control keys are gathered first and changed afterwards, so the control values
            // are not altered while they are being enumerated.
            IDictionaryEnumerator ide = VContext.ControlValues.GetEnumerator();
            ArrayList alControls = new ArrayList();
            while (ide.MoveNext())
            {
                if (ide.Key.ToString().IndexOf("SearchEdit_") != -1 ||
                    ide.Key.ToString().IndexOf("SearchCheck_") != -1 ||
                    ide.Key.ToString().IndexOf("SearchRange_") != -1)
                {
                    alControls.Add(ide.Key.ToString());
                }
            }
            // Edit boxes are emptied, checkboxes unset and each edit box inside a range cleared by
            // command. The loop stops at the first failed set.
            foreach (object o in alControls)
            {
                if (((string)o).IndexOf("SearchEdit_") != -1)
                {
                    result = SetControlValue((string)o, "");
                }
                else if (((string)o).IndexOf("SearchCheck_") != -1)
                {
                    result = SetControlValue((string)o, false);
                }
                else
                {
                    SearchRange sr = GetControlValue((string)o) as SearchRange;
                    foreach (object o2 in sr.Items)
                    {
                        if (o2 is EditBox)
                        {
                            Page.AddCommand(new CmdSetControlValue(((EditBox)o2).ID, ""));
                        }
                    }
                }
                if (!result.IsSuccess) break;
            }
            // Finally the action button and next/previous are disabled and the blank view is
            // shown.
            result += this.Page.AddCommand(new CmdSetInternalButtonDisabled("btAction", true));
            result += DisableNextAndPreviousButton(true);
            result += SwapView(m_UCCID_InformationUCC, PagePath + "/TradeInformationViewerBlank.ascx");
            return result;
        }
        public Result OnLicenseNoPopup()
        {
            Result result = Result.Success;
            object[] paramList = new object[1];
            paramList[0] = true;
            // Saves the current popup source in PrevSource before taking over the session entry;
            // OnLicenseNoClosed puts it back.
            this.SaveStateValue("PrevSource", VContext.Session[this.SessionPopupSource]);
            VContext.Session[this.SessionPopupSource] = this.VContext.SourceID;
            result = CallChildApplet("Welririx.CDR.TradeLicense.TradeLicensesPopupApplet", new EventDelegate(OnLicenseNoClosed), paramList);

            return result;
        }
        public Result OnLicenseNoClosed(params object[] obj)
        {
            Result result = Result.Success;
            // Removes this popup's entry, restores a non-blank saved source, and resets PrevSource
            // to empty.
            VContext.Session.Remove(this.SessionPopupSource);
            if (GetStateValue("PrevSource") != null)
            {
                string strPrev = GetStateValue("PrevSource").ToString();
                if (strPrev.Trim().Length > 0)
                {
                    VContext.Session[this.SessionPopupSource] = strPrev;
                }
                this.SaveStateValue("PrevSource", "");
            }
            // The chosen key goes into the license number search box.
            if (obj.Length > 0 && obj[0] is GridState)
            {
                GridState gs = (GridState)obj[0];
                result += SetControlValue("SearchEdit_EBLicenseNumber", gs.SelectedKey);
            }
            return result;
        }

        private Result DisableNextAndPreviousButton(bool Disable)
        {
            Result result = Result.Success;
            // Previous and next are switched together, so they never disagree.
            result += Page.AddCommand(new CmdSetInternalButtonDisabled(m_CTRLID_NavBarID, m_CTRLID_Previous, Disable));
            result += Page.AddCommand(new CmdSetInternalButtonDisabled(m_CTRLID_NavBarID, m_CTRLID_Next, Disable));
            return result;
        }

        private Result SetBlankGBTitle(string sInfoText, bool bFromSwap)
        {
            Result result = Result.Success;
            // After a swap, the group box is found directly and its client ID saved. Otherwise a
            // title command is sent to the saved ID.
            if (!bFromSwap)
            {
                CmdSetGroupTitle cmdShrGrp = new CmdSetGroupTitle(GBInformationID, sInfoText);
                Page.AddCommand(cmdShrGrp);
            }
            else
            {
                Welririx.UI.Web.Controls.GroupBox gb = (Welririx.UI.Web.Controls.GroupBox)FindControl("GBInformation");
                if (gb != null)
                {
                    gb.GroupBoxTitle = sInfoText;
                    GBInformationID = gb.ClientID;
                }
            }
            return result;
        }

        private Result SetSearchText(int count)
        {
            Result result = Result.Success;
            String sMsg = null;
            // NumRecsFound takes the count as {0}; a count of 12 is formatted into it, and the
            // result titles the search group box.
            result += LoadLocalString(ref sMsg, "NumRecsFound");
            if (sMsg != null && sMsg.Length > 0)
            {
                sMsg = String.Format(sMsg, count);
            }

            CmdSetGroupTitle cmdShrGrp = new CmdSetGroupTitle("GBSearch", sMsg);
            result += Page.AddCommand(cmdShrGrp);

            return result;
        }

        public Result OnEditInspectionSchedule(params object[] val)
        {
            Result res = Result.Success;

            // val[0] is the schedule key; keys of 1 or less are ignored. The matching schedule
            // object from the license's collection, not its key, is passed to the schedule applet.
            if (val.Length > 0)
            {
                int pisKey = (int)val[0];
                if (pisKey > 1)
                {
                    ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
                    if (tl != null)
                    {
                        foreach (IPeriodicInspectionSchedule pis in tl.PeriodicInspections)
                        {
                            if (pis.PeriodicInspectionScheduleKey == pisKey)
                            {
                                res = CallChildApplet(
                                        "Welririx.CDR.TradeLicense.TradeInformationViewerScheduleApplet",
                                        new EventDelegate(InspectionScheduleEditClosed),
                                        pis);
                                break;
                            }
                        }
                    }
                }
            }

            return res;
        }

        public Result OnAddInspectionSchedule()
        {
            Result res = Result.Success;

            // A new schedule is linked to this license by key and passed with the license to the
            // applet. InspectionScheduleAddClosed adds what comes back.
            IPeriodicInspectionSchedule pis = (IPeriodicInspectionSchedule)this.NewComponent("Welririx.CDR.TradeLicense.PeriodicInspectionSchedule");
            ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
            if(pis != null && tl != null)
            {
                pis.TradeLicense.TradeLicenseKey = tl.TradeLicenseKey;
                res = CallChildApplet(
                              "Welririx.CDR.TradeLicense.TradeInformationViewerScheduleApplet", 
                              new EventDelegate(InspectionScheduleAddClosed),
                              pis, tl);
            }

            return res;
        }		

        public Result InspectionScheduleAddClosed(params object[] val)
        {
            Result rslt = Result.Success;
            // The returned schedule is appended to the license's collection, and then the grid is
            // refreshed.
            if (val.Length > 0)
            {
				ITradeLicense tl = (ITradeLicense)CompList.GetByID(m_APPL);
				if (tl != null)
				{
					rslt = tl.PeriodicInspections.Add((IPeriodicInspectionSchedule)val[0]);
				}
                GridState gs = (GridState)GetControlValueContaining("gInspectionSchedules");
                if (gs != null)
                {
                    gs.Refresh(true);
                }
            }
            return rslt;
        }

        public Result InspectionScheduleEditClosed(params object[] val)
        {
            Result res = Result.Success;
            // On return from editing, only the schedules grid is refreshed.
            GridState gs = (GridState)GetControlValueContaining("gInspectionSchedules");
            if (gs != null)
            {
                gs.Refresh(true);
            }
            return res;               
        }

        public Result OnSupervisorOverride()
        {
            Result result = Result.Success;

            ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
            if (license != null && license.TradeLicenseKey > 1)
            {
                ILicenseProcessState nextProcessState;
                // Offered only when a next process state exists and the current one is not
                // completed; otherwise OverrideNextStateNotAvailable is shown.
                result = license.GetNextProcessState(out nextProcessState);

                if (nextProcessState != null && !license.ProcessState.IsCompletedProcessState)
                {
                    result = CallChildApplet("Welririx.CDR.TradeLicense.TradeSupervisorOverrideApplet",
                                             new EventDelegate(OnLicenseReload),
                                             (int)license.TradeLicenseKey);
                }
                else
                {
                    string strMessage = "";
                    strMessage = this.LoadLocalString("OverrideNextStateNotAvailable");
                    result = OpenMessageBox(strMessage);
                }
            }

            return result;
        }
		#region overrides needed from the base class

		/// <summary>
		/// Returns the application object of the license
		/// </summary>
		/// <returns>Result</returns>
		protected override Welririx.CDR.IApplication GetCDRApplicationObject()
		{
			Result rslt = Result.Success;
			// Gives the base class the license's linked application, or null when the license is
			// missing.
			ITradeLicense license = (ITradeLicense)CompList.GetByID(m_APPL);
			if (license != null)
			{
				return (IApplication)license.Application;
			}

			return null;
		}

		/// <summary>
		/// Used to reload the application on changes to contacts etc.
		/// Note -- license based applications need to override this method
		/// </summary>
		public override Result OnApplicationReload(params object[] keys)
		{
			// Set to call the method that does the save with the license as opposed to the application
			return OnLicenseReload(keys);
		}

		/// <summary>
		/// Sets the tab access for the type of license that is being dealt with
		/// </summary>
		protected override Result SetAccessFromApType(TabPane tp)
		{
			// Sends the base tab access setup to the license-type version.
			return SetAccessFromLicenseType(tp);
		}

		#endregion

        /// <summary>
        /// Codes cast to long when a handler builds an error Result. ComponentFromCompListIsNull
        /// marks a license missing from CompList.
        /// </summary>
        public enum CustomResultCodes
        {
            GridStateIsNull = 0,
            ComponentFromCompListIsNull = 1
        }  
	}
}
