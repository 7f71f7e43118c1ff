/*
 * Binds an ObjectBridge to one data source picked once in the constructor: the name held in mGView
 * when isView is true, otherwise AppSpecInfoSubgroup.TABLE_NAME, with pFast forwarded unchanged.
 */
using System.Data.SqlClient;
using Welririx.CDR.Core;
using Welririx.Common;
using Welririx.WarningMessages;
using Welririx.Common.DataBridge;
using Welririx.Common.DataObjects;
using Welririx.CDR.ObjectModel;
using Welririx.DESKCDR;

namespace Welririx.CDR.TradeLicense
{
    class ApAppSpecificInfoBridge : ObjectBridge
    {
        #region Members
        private string mGView = "V_ADDR_TRADE_APAPINFOSUBGRP";
        #endregion Members

        #region Public Methods
        public ApAppSpecificInfoBridge(bool isView, bool pFast)
        {
            // mGView is read only on this branch and is never reassigned.
            if (isView == true)
                this.Create(mGView, pFast);
            else
                this.Create(AppSpecInfoSubgroup.TABLE_NAME, pFast);
        }

        #endregion Public Methods
    } //end class
} //end namespace...
