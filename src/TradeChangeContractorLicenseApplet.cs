/*
 * Runs a two-page flow for changing the contractor on a trade license, with the pages tracked in
 * state as a back-navigation stack. InitView loads the license by key and opens the contractor
 * grid. The Next handler copies the selected row's applicant key into state and moves to the edit
 * page. The Previous handler pops the stack to go back. SetDefaultValues creates the stack and a
 * placeholder applicant key of 1, CleanUpStateSettings removes them, and the edit-close handler
 * clears components before handing the license key, if set, back to the parent.
 */
using System;
using System.Collections;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Core.Business;
using Welririx.CDR.CDRCommon;


namespace Welririx.CDR.TradeLicense
{
    /// <summary>
    /// Child applet that keeps one TradeLicense component in CompList and uses state keys for page
    /// history and the chosen applicant.
    /// </summary>
    public class TradeChangeContractorLicenseApplet : ChildVisualApplet
    {
        /// <summary>
        /// CompList ID of the TradeLicense component, looked up by InitialLoad, InitView and
        /// OnContractorLicenseEditClose.
        /// </summary>
        private const string m_APTRADE = "TradeLicense";
        private const string m_ApplicantLicenseCheck = "ApplicantLicenseCheck";
        /// <summary>
        /// State key for the Stack of page names used by AddCurrentPage, GetCurrentPage and
        /// GetPreviousPage.
        /// </summary>
        private const string m_PAGENAV = "PageNav";
        /// <summary>
        /// Serves both as the state key for the chosen applicant and as the grid column Bind name
        /// that GetSelectedApplicant matches.
        /// </summary>
        private const string m_ApplicantKey = "ApplicantKey";

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            // remove all member var from session
            ClearStateValue(m_PAGENAV);
            // Removes the applicant key and navigation stack written by SetDefaultValues, so a
            // reopened applet starts with no history.
            ClearStateValue(m_ApplicantKey);
            ClearStateValue("parentPage");
        } // CleanupState
        //---------------------------------------------------

        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;

            try
            {
                // A new empty stack each time defaults are set, so navigation history never
                // carries over from an earlier session of the applet.
                Stack ps = new Stack();
                if (ps != null)
                {
                    SaveStateValue(m_PAGENAV, ps);
                } // if page nav state not empty
                // 1 is the "no applicant chosen" value; GetSelectedApplicant writes it back when
                // the grid has no selection.
                SaveStateValue(m_ApplicantKey, 1);

                // result for parent class function
                result = base.SetDefaultValues();

                // set up childern components
                if (CompList != null)
                    CompList.Clear();

                // appl license
                CompList.Add(NewComponent("Welririx.CDR.TradeLicense.TradeLicense",
                    Context.CurrentUser), m_APTRADE);
            }
            catch (Exception ex)
            {
                OpenErrorBox(ex);
            } // catch

            return result;
        } // SetDefaultValues
        //---------------------------------------------------

        protected override Result InitialLoad()
        {
            Result result = Result.Success;
            // result for parent class function, will load container
            result += base.InitialLoad();

            if (result.IsSuccess)
            {
                // The component was added by SetDefaultValues, so this lookup depends on that
                // having run first.
                ITradeLicense License = (ITradeLicense)CompList.GetByID(m_APTRADE);
                if (License != null)
                {
                    int LicenseKey = License.TradeLicenseKey;
                    // Keys of 1 or less are treated as unset, so only a real key triggers a
                    // database load here.
                    if (LicenseKey > 1)
                        result = License.LoadByKey();
                } // if obj (aptrade) not null
            } // if success

            return result;
        } // InitialLoad
        //---------------------------------------------------

        public override Result InitView(object objKey)
        {
            Result result = Result.Success;

            try
            {
                // objKey must be a boxed int. A failed cast or load is caught and shown through
                // OpenErrorBox instead of being thrown to the caller.
                int nLicenseKey = (int)objKey;
                ITradeLicense License = (ITradeLicense)CompList.GetByID(m_APTRADE);
                License.TradeLicenseKey = nLicenseKey;

                result = License.LoadByKey();

                if (result.IsSuccess)
                {
                    // Opens the grid only after a successful load, then records it as the first
                    // page on the stack, e.g. [TradeContractorLicenseGrid.aspx].
                    result = OpenWindow(PagePath + "/TradeContractorLicenseGrid.aspx", 800, 636);
                    AddCurrentPage("TradeContractorLicenseGrid.aspx");
                }
            }
            catch (Exception ex)
            {
                OpenErrorBox(ex);
            } // catch
            return result;
        } // InitView(objKey)
        // ----------------------------------------------------------

        private void AddCurrentPage(string sCurrentPageUrl)
        {
            // Pushes onto the stack held in state; does nothing once the stack has been set to
            // null by OnContractorLicenseEditClose.
            Stack sNav = (Stack)GetStateValue(m_PAGENAV);
            if (sNav != null)
            {
                sNav.Push(sCurrentPageUrl);
            }

        } // AddCurrentPage
        // ----------------------------------------------------------

        private string GetPreviousPage()
        {
            string sPageUrl = "";

            Stack sNav = (Stack)GetStateValue(m_PAGENAV);
            if (sNav != null)
            {
                // Pops the current page and returns the new top, e.g. [Grid, GridEdit] becomes
                // [Grid] and "TradeContractorLicenseGrid.aspx" is returned.
                sNav.Pop();     // remove current
                // peek previous
                sPageUrl = (string)sNav.Peek();
            }
            return sPageUrl;
        } // GetPreviousPage
        // ----------------------------------------------------------

        private string GetCurrentPage()
        {
            string sPageUrl = "";

            Stack sNav = (Stack)GetStateValue(m_PAGENAV);
            if (sNav != null)
            {
                // Reads the top entry without removing it; returns "" when no stack is in state.
                sPageUrl = (string)sNav.Peek();
            }
            return sPageUrl;
        } // GetCurrentPage
        // ----------------------------------------------------------

        public void OnContractorLicenseEditClose()
        {
            // The license is fetched before CompList.Clear so its key can still be read after the
            // component list is emptied.
            ITradeLicense License = (ITradeLicense)CompList.GetByID(m_APTRADE);

            CompList.Clear();
            // Drops the page history so later navigation calls find no stack.
            SaveStateValue(m_PAGENAV, null);

            if (ParentDelegate != null)
            {
                int nLicenseKey = License.TradeLicenseKey;
                // A key above 1 is passed back to the parent delegate; otherwise, or with no
                // parent, the view closes without a value.
                if (nLicenseKey > 1)
                    CloseView(nLicenseKey);
                else
                    CloseView();
            }
            else
                CloseView();
        } // OnContractorLicenseEditClose
        // ----------------------------------------------------------

        public void OnChangeContractorLicensePrevious()
        {
            string sPage = "";
            string sLocation = "";

            sPage = GetPreviousPage();
            // An empty name means there is no history to return to, so the current page stays.
            if (sPage.Length > 0)
            {
                sLocation = PagePath + "/" + sPage;
                this.SetViewPage(sLocation);
            }
        } // OnChangeContractorLicensePrevious
        // ----------------------------------------------------------

        public Result OnChangeContractorLicenseNext()
        {
            Result result = Result.Success;
            
            result = GetSelectedApplicant();
            // Only a NoDataFound result, meaning no row was selected, keeps the user on the grid
            // page.
            if (result.Code != Welririx.Core.Result.NoDataFound.Code)
            {
                SetViewPage(PagePath + "/TradeContractorLicenseGridEdit.aspx");

                // After this the stack is e.g. [TradeContractorLicenseGrid.aspx,
                // TradeContractorLicenseGridEdit.aspx], which GetPreviousPage unwinds.
                AddCurrentPage("TradeContractorLicenseGridEdit.aspx");
            }
            return result;
        } // OnChangeContractorLicenseNext
        //-------------------------------------

        private Result GetSelectedApplicant()
        {
            Result result = Result.Success;
            // Control ID of the contractor grid whose state is read.
            string sId = "GDTradeContractorLicenseGrid0";
            GridState State = GetControlValue(sId) as GridState;

            if (State != null)
            {
                if (State.SelectedRows.Count > 0)
                {
                    foreach (GridState.GridRow row in State.SelectedRows)
                    {
                        foreach (GridState.GridCell cell in row.Cells)
                        {
                            // Matches cells whose column is bound to "ApplicantKey". With several
                            // selected rows, each match overwrites the stored key, so the last
                            // selected row's value is the one kept.
                            if (cell.Column.ID != null && cell.Column.Bind.CompareTo(m_ApplicantKey) == 0)
                            {
                                int nApplicantKey = int.Parse(cell.Value.ToString());
                                SaveStateValue(m_ApplicantKey, nApplicantKey);
                            }
                        }
                    }
                }
                else
                {
                    // On an empty selection the user is told, the key is reset to the placeholder
                    // 1, and NoDataFound blocks the page move.
                    OpenMessageBox("There is no selected contractor");
                    SaveStateValue(m_ApplicantKey, 1);
                    result = Result.NoDataFound;
                }
            }
            // When the grid state is missing, Success is returned and the stored applicant key is
            // left as it was.
            return result;
        } // GetSelectedApplicant
        // ----------------------------------------------------------
    } // class TradeChangeContractorLicenseApplet
} // Welririx.CDR.TradeLicense
