/*
 * Binds an ObjectBridge to the source named by mGBView when isView is true, and otherwise to
 * LicenseNDR.LICENSE_NDR_TABLE, forwarding pFast to Create unchanged.
 */
using Welririx.CDR.Core;
using Welririx.Common;
using Welririx.Common.DataBridge;
using Welririx.Common.DataObjects;
using Welririx.CDR.ObjectModel;
using Welririx.CommonErrorMessages;
using Welririx.WarningMessages;


namespace Welririx.CDR.TradeLicense
{
	public class TradePublishPermitBridge : ObjectBridge
	{
        #region Members
        private string mGBView = "TRD_LICENSENDR";
        #endregion

		public TradePublishPermitBridge(bool isView, bool pFast)
		{
            // Create is called exactly once, on only one of the two branches.
            if (isView == true)
                this.Create(mGBView, pFast);
            else
			    this.Create(LicenseNDR.LICENSE_NDR_TABLE, pFast);
		}
	}
}
