/*
 * Opens a modal deposits window for one trade license. SetDefaultValues creates an empty trade
 * license component and registers it under the TradeLicense id. InitView then converts its key to
 * an int and loads that license into the same component, so SetDefaultValues must have run first.
 * It starts the title as Deposits, lets LoadLocalString apply the DepositTitle string to it, and
 * opens TradeViewDeposits.aspx at 750 by 536.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// TradeViewDepositsApplet INHERITS FROM Applet
	/// </summary>
	public class TradeViewDepositsApplet : ChildVisualApplet
	{
        #region Private Members

        private const string m_Trade = "TradeLicense";

        #endregion

        public TradeViewDepositsApplet()
		{
		}

        public override Result InitView(object objKey)
        {
            Result rsltExecute = Result.Success;

            // Accepts an int or a numeric string, e.g. "17" gives 17; a null key gives 0.
            int intKey = Convert.ToInt32(objKey);

            ITradeLicense itemTradeLicense = (ITradeLicense)CompList.GetByID( m_Trade);
            itemTradeLicense.TradeLicenseKey = intKey;
            rsltExecute = itemTradeLicense.LoadByKey();

            if (rsltExecute.IsSuccess)
            {
                string strAppletDisplayName = "Deposits";
                rsltExecute += LoadLocalString(ref strAppletDisplayName, "DepositTitle");

                if (rsltExecute.IsSuccess)
                {
                    // Opens only if the load and the title lookup both succeeded; the open result
                    // replaces the running one.
                    rsltExecute = OpenModalWindow(this.PageUrl, 750, 536, strAppletDisplayName);
                }
            }
            return rsltExecute;
        }

     	protected override Result SetDefaultValues()
		{
            Result rsltExecute = Result.Success;
            rsltExecute = base.SetDefaultValues();
            
            ITradeLicense itemTradeLicense = (ITradeLicense)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.TradeLicense", null, CurrentUser);

            if (itemTradeLicense != null)
            {
                
                // Registered only when the component was created; otherwise the base result is
                // returned and InitView later finds nothing under this id.
                CompList.Add(itemTradeLicense, m_Trade);
                
            }

            return rsltExecute;
        }

		protected override Result InitialLoad()
		{
            Result rsltExecute = Result.Success;
            rsltExecute += base.InitialLoad();

			return rsltExecute;
        }

        protected override string PageUrl
        {
            get
            {
                return PagePath + @"/TradeViewDeposits.aspx";
            }
        }
    }
}
