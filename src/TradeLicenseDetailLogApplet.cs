/*
 * Loads one license detail and its log entries, then opens the log page for them. InitView creates
 * both components and registers them in CompList. It sets both keys from the same incoming value,
 * loads the detail and then the log, and opens TradeLicenseDetailLog.aspx. Both methods show
 * exceptions through OpenErrorBox instead of throwing them.
 */
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Search;
using Welririx.Core.Security;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.CDR.CDRCommon;
using static Welririx.UI.Web.Controls.Grid;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// TradeLicenseDetailLogApplet provides function to display
	/// detail log information for a Trade Licensee
	/// </summary>
	public class TradeLicenseDetailLogApplet : Welririx.UI.Web.ChildVisualApplet
    {
		#region Internal Constants
		/// <summary>
		/// CompList IDs under which InitView registers the detail component and its log collection.
		/// </summary>
		private const string m_DETAIL= "Detail";
		private const string m_DETAILLOG= "DetailLog";
        #endregion

        #region Override Methods
        /// <summary>
        /// Set Default Value
        /// </summary>
        /// <returns></returns>
        protected override Result SetDefaultValues()
        {
            Result res = Result.Success;
            try
            {
                // If the base call throws, the error box is shown and Success is still returned,
                // because res keeps its initial value.
                res = base.SetDefaultValues();
            }
            catch (Exception ex)
            {
                OpenErrorBox(ex);
            }

            return res;
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// TradeLicenseDetailLogApplet and related comonent will be initialized
        /// </summary>
        /// <param name="oKey"></param>
        /// <returns></returns>
        public Result InitView(object oKey)
        {
            Result resReturn = Result.Success;
            try 
            {
                // A null key throws here and ends in the error box with Success returned, as a
                // non-numeric key does at int.Parse. An empty string skips loading but still opens
                // the window.
                string sLicenseDetailKey = oKey.ToString();

                ILicenseDetail licenseDetail = (ILicenseDetail)NewComponent("Welririx.CDR.TradeLicense.LicenseDetail");
                ILicenseDetailLogCollection licenseDetailLogCollecton = (ILicenseDetailLogCollection)NewComponent("Welririx.CDR.TradeLicense.LicenseDetailLogCollection");

                if (licenseDetail != null && licenseDetailLogCollecton != null)
                {
                    CompList.Add(licenseDetail, m_DETAIL);
                    CompList.Add(licenseDetailLogCollecton, m_DETAILLOG);

                    if (sLicenseDetailKey.Length > 0)
                    {
                        licenseDetail.LicenseDetailKey = int.Parse(sLicenseDetailKey);
                        licenseDetailLogCollecton.LicenseDetail = int.Parse(sLicenseDetailKey);
                        resReturn = licenseDetail.LoadByKey();
                        // The log is loaded only after the detail loads. A failed detail load is
                        // returned, but the window is still opened.
                        if (resReturn.IsSuccess)
                            resReturn = licenseDetailLogCollecton.Load();
                    }

                    OpenWindow(PagePath + "/TradeLicenseDetailLog.aspx", 673, 536);
                }
            }
            catch (Exception ex)
            {
                OpenErrorBox(ex);
            }

            return resReturn;

        }
        #endregion

    }
}
