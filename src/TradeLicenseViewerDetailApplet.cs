/*
 * Shows one trade license detail record in a popup window. InitView loads the record by the
 * integer key it is given, keeps it in the component list under the LicenseDetail id and opens the
 * viewer page. On first load, and each time the previous or next button moves to another record,
 * both save buttons are disabled unless the user has Update rights. On navigation the details tab
 * and its page extensions are also refilled, and the comments control is shown or hidden by View
 * rights. HasAccess decides both rights by checking two access paths. Saving updates the detail,
 * advances the parent license's state and runs the default save rule; Save&Close then asks a
 * parent viewer applet to reload and closes the modal view.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Welririx.Core;
using Welririx.Core.Threading;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.AccessControl;
using Welririx.CDR.Common;
using Welririx.CDR.TradeLicense;

using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Search;

namespace Welririx.CDR.TradeLicense
{
	public class TradeLicenseViewerDetailApplet : InfoViewerApplet
	{
        #region Constants
		/// <summary>
		/// Id under which the loaded detail is registered in CompList and handed to InitInfoViewer.
		/// The Add in InitView and every GetByID below must use the same id.
		/// </summary>
		private const string m_DETAIL_ID = "LicenseDetail";
        /// <summary>
        /// Session names of the two internal save buttons, which DisableSaveButton always switches
        /// together.
        /// </summary>
        private const string SaveButtonSessionIdentifier = "btnSave";
        private const string NavigationBarIdentifier = "nbDetail";
        private const string SaveCloseButtonSessionIdentifier = "btnSaveClose";
        #endregion

        #region Private Properties

        public TradeLicenseViewerDetailApplet()
		{
		}

        /// <summary>
        /// Session key made from the applet instance id plus a fixed suffix, so each open instance
        /// gets its own entry.
        /// </summary>
        protected string SessionPopupSource
        {
            get { return VContext.InstanceId + "_SOURCE"; }
        }
        #endregion

        #region Overrides : VisualApplet

        protected override Result RetrieveStateSettings()
        {
            Result rsltRetrieve = base.RetrieveStateSettings();

            return rsltRetrieve;
        }

        protected override void SaveStateSettings(bool final)
        {
            base.SaveStateSettings(final);
        }

        protected override Result SetDefaultValues()
        {
            Result rsltDefault = base.SetDefaultValues();

            if (rsltDefault.IsSuccess)
            {
                // Switches page validation off only when the base defaults succeeded; a failed
                // base result is returned as it came, with the mode left as it was.
                this.PageValidationMode = PageValidationMode.None;

            }

            return rsltDefault;
        }

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Queues one command per button, Save and Save &amp; Close, with the same flag and adds
        /// both results, so the two buttons never differ. Callers pass the negation of
        /// HasAccess("Update", ...), so true here means the user lacks update rights.
        /// </summary>
        private Result DisableSaveButton(bool disable)
        {
            Result rsltDisableButton = Result.Success;
            rsltDisableButton += Page.AddCommand(new CmdSetInternalButtonDisabled(TradeLicenseViewerDetailApplet.SaveButtonSessionIdentifier, disable));
            rsltDisableButton += Page.AddCommand(new CmdSetInternalButtonDisabled(TradeLicenseViewerDetailApplet.SaveCloseButtonSessionIdentifier, disable));
            return rsltDisableButton;
        }

        /// <summary>
        /// Depth-first search of the control tree. It checks the control itself, then its children
        /// in order, and returns the first NavigationBar found, or null when the subtree holds
        /// none.
        /// </summary>
        private NavigationBar findNavBar(System.Web.UI.Control cont)
        {
            if (cont is NavigationBar)
            {
                return (cont as NavigationBar);
            }
            else if (cont.HasControls())
            {
                for (int i = 0; i < cont.Controls.Count; i++)
                {
                    NavigationBar nbResult = findNavBar(cont.Controls[i]);

                    if(nbResult != null) 
                    {
                        return nbResult;
                    }
                }
            }

            return null;
        }
        #endregion

        #region Overrides : InfoViewerApplet

        /// <summary>
        /// vals must print as an int key, for example 42 or "42". A null or non-numeric vals throws
        /// before anything is loaded; the catch shows the exception in an error box, and Success is
        /// returned because rsltInitialize has not yet been reassigned.
        /// </summary>
        public override Result InitView(object vals)
        {
            Result rsltInitialize = Result.Success;

            // Initialize the appletframework and Load the Record
            base.InitInfoViewer(vals, m_DETAIL_ID);

            try
            {
                // The cast expects the created object to implement ILicenseDetail. If NewComponent
                // gives null, nothing is loaded and Success is returned with no window opened.
                ILicenseDetail itemDetail = (ILicenseDetail)NewComponent("Welririx.CDR.TradeLicense.LicenseDetail");

                if (itemDetail != null)
                {
                    itemDetail.LicenseDetailKey = int.Parse(vals.ToString());
                    rsltInitialize = itemDetail.LoadByKey();


                    if (rsltInitialize.IsSuccess)
                    {
                        // The component is registered, and the 685 by 536 window opened, only
                        // after a successful load, so later GetByID lookups always find a loaded
                        // record.
                        CompList.Add(itemDetail, TradeLicenseViewerDetailApplet.m_DETAIL_ID);

                        OpenWindow(PagePath + "/TradeLicenseViewerDetail.aspx", 685, 536);
                    }

                }
            }
            catch (Exception errorException)
            {
                OpenErrorBox(errorException);
            }

            return rsltInitialize;
        }

		protected override Result InitialLoad()
		{
			Result rsltExecute = Result.Success;

			try
			{
                // If no detail is registered, the access check throws; the error box shows it and
                // loading still goes on into the base class.
                ILicenseDetail itemDetail = (ILicenseDetail)CompList.GetByID(TradeLicenseViewerDetailApplet.m_DETAIL_ID);
                rsltExecute += DisableSaveButton(!HasAccess("Update", itemDetail));
            }
			catch (Exception errorException)
			{
				OpenErrorBox(errorException);
			}

			return base.InitialLoad();
		}

		/// <summary>
		/// Lets the base class move to the previous record. If a non-empty value comes back, it
		/// pushes VContext.Data to the window and refreshes the tab, the comments and the buttons
		/// for that record; a null or empty val leaves the window as the base class left it.
		/// </summary>
		public override Result InfoPreviousButtonClicked(object val, bool windowClosed)
		{
			Result rsltInitialize = base.InfoPreviousButtonClicked(val, windowClosed);

            if (val != null && val.ToString().Length > 0)
            {

                // Runs before the refresh; the steps below run only if this push and the base
                // navigation both succeeded.
                rsltInitialize += ToWindow(VContext.Data);

                ILicenseDetail itemDetail = (ILicenseDetail)CompList.GetByID(TradeLicenseViewerDetailApplet.m_DETAIL_ID);

                if (itemDetail != null && rsltInitialize.IsSuccess)
                {
                    if (rsltInitialize.IsSuccess)
                    {
                        // Order matters: the details tab and its extensions are filled first, then
                        // the comments check, which may fill the comments tab itself, and the save
                        // buttons are set last from Update rights on the record now shown.
                        Rule_swpDetails();
                        OnSelectComments();
                        rsltInitialize += DisableSaveButton(!HasAccess("Update", itemDetail));
                    }
                }

                
            }
			return rsltInitialize;
		}

		/// <summary>
		/// Same steps as InfoPreviousButtonClicked but for the next record; a change to one should
		/// be made to the other.
		/// </summary>
		public override Result InfoNextButtonClicked(object val, bool windowClosed)
		{
			Result rsltInitialize = base.InfoNextButtonClicked(val, windowClosed);

            if (val != null && val.ToString().Length > 0)
            {

                rsltInitialize += ToWindow(VContext.Data);

                ILicenseDetail itemDetail = (ILicenseDetail)CompList.GetByID(TradeLicenseViewerDetailApplet.m_DETAIL_ID);

                if (itemDetail != null && rsltInitialize.IsSuccess)
                {
                    if (rsltInitialize.IsSuccess)
                    {
                        Rule_swpDetails();
                        OnSelectComments();
                        rsltInitialize += DisableSaveButton(!HasAccess("Update", itemDetail));
                    }
                }

                
            }
			return rsltInitialize;
        }
        #endregion

        #region Overrides Helpers

        /// <summary>
        /// Returns true only when both checks pass. The first path is fixed levels, then the
        /// requested right, then the license's current status code, e.g. CDR, Trade License, Status
        /// Codes, License Detail, Update, Status, then the code. The second path is the one
        /// returned for the detail type's access item with its last element replaced. If that path
        /// cannot be fetched, a message box shows the reason and false is returned.
        /// </summary>
        public bool HasAccess(string UpdateView, ILicenseDetail dtl)
        {
            bool blnAccessToRecord = false;

            IList<string> lstBaseAccessForLicenseDetail;
            IList<string> accPath = new List<string>();

            accPath.Add("CDR");
            accPath.Add("Trade License");
            accPath.Add("Status Codes");
            accPath.Add("License Detail");
            accPath.Add(UpdateView);
            accPath.Add("Status");
            // dtl, its TradeLicense and that license's TradeStatus must all be non-null here.
            accPath.Add(dtl.TradeLicense.TradeStatus.Code);

            Result rsltAccess = CurrentUser.GetAccessPath(dtl.LicenseDetailType.AccessItem.AccessId,out lstBaseAccessForLicenseDetail);



            if (rsltAccess.IsSuccess)
            {
                // Replaces the final element with the requested right: a returned path A, B, C
                // with UpdateView "View" becomes A, B, View. The returned list must hold at least
                // one element.
                int totalcount = lstBaseAccessForLicenseDetail.Count - 1;
                lstBaseAccessForLicenseDetail.RemoveAt(totalcount);

                lstBaseAccessForLicenseDetail.Add(UpdateView);

                if (CurrentUser.HasAccess(lstBaseAccessForLicenseDetail) && CurrentUser.HasAccess(accPath))
                {
                    blnAccessToRecord = true;
                }
            }
            else
            {
                this.OpenMessageBox("There was a problem getting the access id from the license detail type. "+ rsltAccess.Description);
            }


            return blnAccessToRecord;
        }


        public Result Rule_swpDetails()
        {
            Result rsltExecute = Result.Success;
            string strTabId = "tbDetail";

            // If the tab fill fails, nothing else is done and the failure is returned.
            rsltExecute += FillTab(GetDecoratedName("tpViewerDetail"), strTabId, PagePath + "/TradeLicenseViewerDetailsTab.ascx");

            if (rsltExecute.IsSuccess)
            {

                ILicenseDetail itemDetail = (ILicenseDetail)CompList.GetByID(TradeLicenseViewerDetailApplet.m_DETAIL_ID);
               

                // An empty ClassName means the detail type has no page extensions, and only the
                // tab is filled.
                if (itemDetail.LicenseDetailType.ClassName.Length > 0 )
                {


                    AgencyPageExtensionColl extension;
                    ArrayList codeArray = new ArrayList();
                    codeArray.Add(itemDetail.LicenseDetailType.ClassName);
                    if (HasAccess("View", itemDetail))
                    {
                        // Assigns rather than adds, so from here on the returned result is the
                        // extension lookup's.
                        rsltExecute = ServerApplication.GetPageExtensionCollection(codeArray, out extension);
                        if (extension != null)
                        {
                            // When the container is missing from the page, no extensions are added
                            // and the lookup result is returned.
                            object objUserControl = FindControl("UserControlUcc");
                            if (objUserControl != null)
                            {
                                UserControlContainer uccUserControl = objUserControl as UserControlContainer;
                                // Set before the extensions are added, so the container carries
                                // this applet's instance id and moniker when they are loaded into
                                // it.
                                uccUserControl.AppletId = this.VContext.InstanceId;
                                uccUserControl.AppletMoniker = "Welririx.CDR.TradeLicense.TradeLicenseViewerDetailApplet";
                                rsltExecute += ServerControlUtils.AddPageExtensionCollection(extension, "TradeLicenseViewerDetail.aspx", objUserControl);

                                
                            }

                        }
                    }
                }

            }


            return rsltExecute;
        }

        public Result Rule_swpComments()
        {
            Result rsltExecute = Result.Success;
            string strTabId = "tbComment";
            // Fills the comments tab of the same tab panel the details tab uses, from its own user
            // control.
            rsltExecute += FillTab(GetDecoratedName("tpViewerDetail"), strTabId, PagePath + "/TradeLicenseViewerDetailCommentsTab.ascx");
            return rsltExecute;
        }

        /// <summary>
        /// Shows the comments control only with View rights. If the control is not on the page, it
        /// tries the decorated name instead. If that is also missing, it fills the comments tab and
        /// runs again once the fill has put the control on the page.
        /// </summary>
        public Result OnSelectComments()
        {
            Result rsltExecute = Result.Success;


            ILicenseDetail itemDetail = (ILicenseDetail)CompList.GetByID(TradeLicenseViewerDetailApplet.m_DETAIL_ID);

            // A control under this id that is not an HTMLComments counts as missing, and the
            // decorated-name path is taken.
            object objHTMLComments = FindControl("hcComments");
            Welririx.UI.Web.Controls.HTMLComments hcComment = objHTMLComments as Welririx.UI.Web.Controls.HTMLComments;

            if (hcComment != null)
            {
                hcComment.Visible = HasAccess("View", itemDetail);
            }
            else
            {
                string strDecoratedName = GetDecoratedName("hcComments");

                if (strDecoratedName != null)
                {
                    // Without the control object, visibility goes through an attribute command on
                    // the decorated name instead.
                    rsltExecute += SetControlAttribute(strDecoratedName, "visible", HasAccess("View", itemDetail));
                }
                else
                {
                    // Runs again only when filling the tab has put the control on the page.
                    rsltExecute += Rule_swpComments();
                    if (rsltExecute.IsSuccess && GetDecoratedName("hcComments") != null)
                    {
                        rsltExecute += OnSelectComments();
                    }
                }
            }

            return rsltExecute;
        }

        public Result OnClickSaveAndClose()
        {
            Result rsltExecute = Result.Success;

            // Passes the Save&Close marker so that a successful save also reloads the parent and
            // closes the view.
            rsltExecute += OnSave("Save&Close");
            
            return rsltExecute;
        }

        /// <summary>
        /// Does nothing and returns Success when page validation fails or no detail is registered.
        /// objValues[0], if given, names the button; only the exact text Save&amp;Close closes the
        /// view afterwards.
        /// </summary>
        public Result OnSave(params object[] objValues)
        {
            // Validate all Controls and populate the business layer
            Result rsltExecute = Result.Success;

            if (ValidatePageControls())
            {
                ILicenseDetail itemDetail = (ILicenseDetail)CompList.GetByID(TradeLicenseViewerDetailApplet.m_DETAIL_ID);

                if (itemDetail != null)
                {
                    // Call the Save Rule when the Save/Save&Close Button is pressed.
                    string strButtonClicked = NullDefault.StringDefault;

                    if (objValues != null && objValues.Length > 0)
                    {
                        strButtonClicked = Converter.CastToString(objValues[0]);
                    }

                    // Each later step runs only if all before it succeeded: update the detail,
                    // load the parent license if it is not loaded, advance its state, then run
                    // DefaultSaveRule.
                    rsltExecute = itemDetail.UpdateLicenseDetail();

                    if (rsltExecute.IsSuccess)
                    {
                        if (!itemDetail.TradeLicense.IsLoaded)
                            rsltExecute += itemDetail.TradeLicense.Load();

                        if (rsltExecute.IsSuccess)
                            rsltExecute += itemDetail.TradeLicense.ProcessNextState();

                        if (rsltExecute.IsSuccess)
                            rsltExecute = DefaultSaveRule();
                    }

                    // Set only after every save step succeeded; on any failure IsClean is left as
                    // it was.
                    if (rsltExecute.IsSuccess)
                        IsClean = true;

                    // Close the Applet if Save&Close was clicked and it was successfull

                    if (rsltExecute.IsSuccess && strButtonClicked.Equals("Save&Close"))
                    {
                        // Only a parent that is the trade license viewer applet is asked to
                        // reload; with any other parent the view just closes.
                        if (ParentDelegate != null && ParentDelegate.Moniker == "Welririx.CDR.TradeLicense.TradeLicenseViewerApplet")
                            rsltExecute += CallParentDelegate("OnLicenseReload");
                   

                        rsltExecute += CloseModalView();
                    }
                }
            }

            return rsltExecute;
        }

        /// <summary>
        /// Closes without saving, asking a trade license viewer parent to reload first, the same
        /// way Save&amp;Close does.
        /// </summary>
        public Result OnClose()
        {
            Result rsltExecute = Result.Success;

            if (ParentDelegate != null && ParentDelegate.Moniker == "Welririx.CDR.TradeLicense.TradeLicenseViewerApplet")
                rsltExecute += CallParentDelegate("OnLicenseReload");
            
            rsltExecute += CloseModalView();
            return rsltExecute;
        }
        #endregion
	}
}
