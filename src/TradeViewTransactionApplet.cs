/*
 * Shows the fee transactions for one trade license in a popup window. SetDefaultValues creates the
 * license component and registers it in CompList under the "TradeLicense" key, and InitView and
 * LoadTransactionsGrid both fetch it back by that key. InitView sets the license key, loads the
 * record and opens a modal window. The page that window shows depends on whether the user has the
 * "CDR Billing" server license. InitialLoad fills the transactions grid only under that same
 * condition.
 */
using System;
using System.Data;
using Welririx.Core;
using Welririx.UI.Web.Controls;
using Welririx.Forms;
using Welririx.Core.Business;
using Welririx.Core.Logging;
using Welririx.UI.Web;


namespace Welririx.CDR.TradeLicense
{
    public class TradeViewTransactionApplet : Welririx.UI.Web.ChildVisualApplet
    {
        /// <summary>
        /// Key under which the license component is stored in CompList and looked up again.
        /// </summary>
        private const string m_License = "TradeLicense";
        public TradeViewTransactionApplet()
            : base()
        { }

        /// <summary>
        /// Loads the trade license with the given key and opens the transactions window.
        /// </summary>
        public override Result InitView(object objKey)
        {
            Result res = Result.Success;
            // Convert.ToInt32 returns 0 for a null key and throws if the key is not numeric.
            int iTradeLicenseKey = Convert.ToInt32(objKey);

            ITradeLicense iV = (ITradeLicense)CompList.GetByID(m_License);
            iV.TradeLicenseKey = iTradeLicenseKey;

            res = ((IComponent)iV).LoadByKey();
            if (res.IsSuccess)
            {
                // The window opens only after a successful load; otherwise the failed load result
                // is returned.
                res = OpenModalWindow(this.PageUrl, 750, 536, "Transactions");
            }

            return res;
        }


        protected override Result SetDefaultValues()
        {
            Result rs = Result.Success;
            rs = base.SetDefaultValues();

            // create a new ITradeLicense component
            ITradeLicense iTradeLicense = (ITradeLicense)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.TradeLicense", null, CurrentUser);
            if (iTradeLicense != null)
            {
                // If NewComponent returns null, nothing is registered, and later lookups by
                // m_License find nothing.
                CompList.Add(iTradeLicense, m_License);
            }

            return rs;
        }

        protected override Result InitialLoad()
        {
            Result rs = Result.Success;
            rs = rs + base.InitialLoad();
            // the transactions grid is loaded only when server billing is enabled
            if (CurrentUser.HasPurchasedServerLicense("CDR Billing"))
            {
                rs = rs + LoadTransactionsGrid();
            }

            return rs;
        }

        private Result LoadTransactionsGrid()
        {
            Result rs = Result.Success;

            ITradeLicense iTradeLicense = (ITradeLicense)CompList.GetByID(m_License);
            if (iTradeLicense != null)
            {
                DataTable transactionsData = new DataTable();
                // The table is passed by ref, so the call may replace it, which is why it is
                // checked for null before use.
                rs = rs + iTradeLicense.Application.LoadFeeTransactionsBilling(ref transactionsData);

                Grid gFeeTransactions = (Grid)FindControl("gFeeTransactions");
                if (gFeeTransactions != null)
                {
                    if (transactionsData != null)
                    {
                        rs = rs + gFeeTransactions.AddData(transactionsData);
                    }
                }
                else
                {
                    // When the grid control is not on the page, the rows go into the grid's stored
                    // state instead.
                    GridState gridState = (GridState)this.GetControlValue("gFeeTransactions");
                    if (gridState != null && transactionsData != null)
                    {
                        rs = rs + gridState.AddData(transactionsData);
                    }
                }
            }

            return rs;

        }

        // route to different pages based on wether Billing is enabled or not
        protected override string  PageUrl
        {
            get
            {
                // Uses the same license test as InitialLoad, so the page chosen matches whether
                // transactions were loaded.
                if (!CurrentUser.HasPurchasedServerLicense("CDR Billing"))
                {
                    return PagePath + "/TradeViewTransaction.aspx";
                }
                return PagePath + "/TradeViewTransactionBilling.aspx";
            }
        }

        protected String SessionPopupSource
        {
            get
            {
                // Appends "_SOURCE" to this applet's InstanceId, so each instance gets its own
                // key.
                return VContext.InstanceId + "_SOURCE";
            }
        }
    }
}
