/*
 * Browser applet that loads a trade license by key and chooses which page to show from the user's
 * view rights. SetDefaultValues registers the license component under the ID "TradeLicense", which
 * the other members look up. InitViewEx parses the key, clears and loads the component and sets
 * PrimaryKey, falling back to 1 when nothing was loaded. ApplViewRights checks access once and
 * caches the answer in state until CleanUpStateSettings clears it, and PageUrl uses that answer to
 * pick the status viewer or a blank page. OnTradeApplViewer opens the license viewer only when
 * PrimaryKey is above 1.
 */
using System;
using System.Web.UI.WebControls;

using Welririx.Core;
using Welririx.Core.Aom.CommonComponents;
using Welririx.Core.Security;
using Welririx.Utility;
using Welririx.Main;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.CDR.TradeLicense
{
    public class TradeLicBrowserInfoApplet : BrowserDetailApplet
	{
        #region Fields

        /// <summary>
        /// Key of the license last requested through InitViewEx; it is set before the load is
        /// tried, so it holds the requested key even if loading fails.
        /// </summary>
        private int appKey;
        #endregion Fields

        #region Properties

        protected bool ApplViewRights
        {
            get
            {
                // Null means no cached answer; if the component is absent, false is returned
                // without caching, so the check runs again on the next read.
                if (GetStateValue("ApplViewRights") == null)
                {
                    ITradeLicense component = (ITradeLicense)CompList.GetByID("TradeLicense");

                    if (component!= null)
                    {

                        // Both rights paths embed license data; for a license type X, the first
                        // becomes "CDR/Trade License/License Types/X/License/View License/View
                        // License".
                        bool res = this.CurrentUser.HaveAccRight("CDR/Trade License/License Types/" + component.LicenseType
                            + "/License/View License/View License",
                            "CDR/Trade License/Status Codes/License/View License/View/Status/" + component.TradeStatus.Code);

                        this.SaveStateValue("ApplViewRights", res);

                        return res;
                    }

                    return false;
                }
                else
                {
                    return (bool)GetStateValue("ApplViewRights");
                }

            }
        }

        //  property PageURL
        protected override String PageUrl
        {
            get
            {
                if (ApplViewRights)
                    return this.PagePath + "/TradeApplViewerTabStatus.ascx";
                else
                    return this.PagePath + "/TradeApplBrowserInfoBlank.ascx";
            }
        }

        #endregion Properties


        protected override Result SetDefaultValues()
        {
            Result retVal = base.SetDefaultValues();
            CompList.Add(this.NewComponent("Welririx.CDR.TradeLicense.TradeLicense"), "TradeLicense");
            return retVal;
        }

        protected override Result RetrieveStateSettings()
        {
            Result retVal = base.RetrieveStateSettings();
            return retVal;
        }

        protected override void SaveStateSettings(bool final)
        {
            base.SaveStateSettings (final);
        }

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();

            this.ClearStateValue("ApplViewRights");
        }

        // new signature of the InitView
        public Result InitViewEx(object key, string id, string action)
        {
            Result retVal = Result.Success;

            if (key != null)
            {
                if (key is System.String)
                {
                    // int.Parse throws a FormatException on a non-numeric string such as "abc",
                    // while "42" gives appKey 42.
                    appKey = int.Parse((string)key);
                }
                else if (key is int)
                {
                    appKey = (int)key;
                }
                else
                {
                    // Any other key type ends here with NoDataFound, which skips both the load and
                    // base.InitViewEx.
                    this.OpenMessageBox("Check the key's type.");
                    retVal = Result.NoDataFound;
                    return retVal;
                }

                ITradeLicense tradeLicense = (ITradeLicense)CompList.GetByID("TradeLicense");

                retVal = tradeLicense.Clear();

                if (retVal.IsSuccess)
                {
                    tradeLicense.TradeLicenseKey = appKey;

                    retVal = tradeLicense.LoadByKey();
                }

                // A miss or a failed Clear or LoadByKey sets PrimaryKey to 1; for example, key
                // "42" loaded successfully gives PrimaryKey 42.
                if (retVal.IsSuccess && !retVal.IsNoDataFound)
                {
                    this.PrimaryKey = appKey;
                }
                else
                {
                    this.PrimaryKey = 1;
                }
            }

            if (retVal.IsSuccess)
            {
                retVal = base.InitViewEx(key, id);
            }

            return retVal;

        }

        public override Result OnValidate()
        {
            Result retVal = Result.Success;

            return retVal;
        }

        public Result OnTradeApplViewer()
        {
            Result retVal = Result.Success;

            ITradeLicense tradeLicense = (ITradeLicense)CompList.GetByID("TradeLicense");

            if (tradeLicense != null && this.PrimaryKey > 1)
            {
                this.CallChildApplet("Welririx.CDR.TradeLicense.TradeLicenseViewerApplet", null, new object[] { tradeLicense.TradeLicenseKey });
            }

            return retVal;

        }


    }
}
