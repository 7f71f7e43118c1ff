/*
 * Applet behind the TradeAPInfoExternal.ascx tab, which lists trade license information for a
 * contractor in the grid "gTradeAPInfoExternal". DMTabTradeAppContractor fills the tab, finds the
 * grid, and when a contractor ID is given builds a LicenseContact, after which LoadAPGrid fetches
 * that licensee's license rows. FilterOpenLicenses then drops every row whose status the current
 * user has no view right for before the rows reach the grid. InitViewEx switches the grid to
 * UseBindForId and, for integer keys above LOAD_BY_ADDRKEY, clears the TradeAppl component
 * registered in SetDefaultValues.
 */
namespace Welririx.CDR.TradeLicense
{
	using System;
	using System.Collections;
	using System.Data;
	using Welririx.Core;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;
	using Welririx.Core.Data;
	using Welririx.Core.Data.Paging;
	using Welririx.Core.Business;
	using Welririx.Resources;
	using Welririx.Resources.SP;
	using CCL=Welririx.Core.CCL;
	using Welririx.Util;

	public class TradeAPInfoExternalApplet : ContainedVisualApplet
	{
		/// <summary>
		/// Threshold for integer view keys: keys greater than 1 clear the TradeAppl component in
		/// InitViewEx.
		/// </summary>
		private const int LOAD_BY_ADDRKEY = 1;


		protected override string PageUrl
		{
			get { return (PagePath + "/" + "TradeAPInfoExternal.ascx"); }
		}

		/// <summary>
		/// Registers the TradeLicense component under the ID "TradeAppl" once the base defaults
		/// succeed.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			if (result.IsSuccess)
			{
				CompList.Add("Welririx.CDR.TradeLicense.TradeLicense", "TradeAppl");	
			}
			return (result);
		}
		/// <summary>
		/// Passes straight through to the base class, as does SaveStateSettings below.
		/// </summary>
		protected override Result RetrieveStateSettings()
		{
			return (base.RetrieveStateSettings());
		}
		protected override void SaveStateSettings(bool final)
		{
			base.SaveStateSettings (final);
		}
		/// <summary>
		/// Runs the base initialization, then sets UseBindForId on the license grid, then,
		/// depending on the key, clears the license component.
		/// </summary>
		public override Result InitViewEx(object key, UserControlContainer ucc)
		{
            Result result = Result.Success;
            result = base.InitViewEx(key, ucc);
            if (result.IsSuccess)
            {
                // Searches only two levels deep, the container's children and their children, for
                // a Grid whose client ID ends with "gTradeAPInfoExternal".
                foreach (System.Web.UI.Control ctl1 in ucc.Controls)
                {
                    foreach (System.Web.UI.Control ctl2 in ctl1.Controls)
                    {
                        if (ctl2 != null)
                        {
                            Grid grid2 = ctl2 as Grid;
                            if (grid2 != null)
                            {
                                if (grid2.ClientID.Length > 0 && grid2.ClientID.EndsWith("gTradeAPInfoExternal"))
                                {
                                    grid2.UseBindForId = true;
                                    // Exits only the inner loop, so the outer loop keeps scanning
                                    // the remaining top-level controls.
                                    break;
                                }

                            }
                        }
                    }
                }
                if (key != null)
                {
                    if (key is int)
                    {
                        // For example, a key of 2 clears the TradeAppl component, while 1, 0 or a
                        // non-int key leave it unchanged.
                        if ((int)key > LOAD_BY_ADDRKEY)
                        {
                            ITradeLicense tlAppl = (ITradeLicense)this.CompList.GetByID("TradeAppl");
                            tlAppl.Clear();
                        }
                    }
                }
            }
			return (result);
		}

		public override Result OnValidate()
		{
			Result result = Result.Success;
			result = base.OnValidate();
			return (result);
		}


		protected void FilterOpenLicenses(ref DataSetPager LookupData)
		// This utility function removes trade licenses from the DataSetPager
		// object unless the user has been granted both the License View -and- View Status category rights. 
		// It assumes the DataSetPager object is the first table in the DataSet in the pager and the table is formatted from the
		// CCL.trade_lic_apt_info_appl_all_na (see SearchTradesLicense component).
		{
			Result result = Result.Success;
			int i = 0;
			ArrayList cNonStringColumns = new ArrayList();
			// The status code collection is loaded only to gate the filtering; if it cannot be
			// created or loads no data, no rows are removed.
			ITradeStatusCodeCollection ccAppStatusCol = (ITradeStatusCodeCollection)NewComponent("Welririx.CDR.TradeLicense.TradeStatusCodeCollection");
			if (ccAppStatusCol != null)
			{
				result = ccAppStatusCol.Load();
				// A failed load or a no-data result skips the filter, so every row is kept.
				if ((result.IsSuccess) && (!result.IsNoDataFound))
				{
					foreach (DataRow oRow in LookupData.Tables[0].Rows)
					{
						string sStatus = "";
						string sRightsCheck;
						if (oRow["TRADELICSTATUS"] != System.DBNull.Value)
						{
							sStatus = (string)oRow["TRADELICSTATUS"];
						}
						// Rows with a null or empty TRADELICSTATUS are always kept.
						if (sStatus.Length > 0)
						{
							sRightsCheck = "CDR/Trade License/Status Codes/License/View License/View/Status/";
							sRightsCheck += sStatus;
							if (!CurrentUser.HaveAccRight(sRightsCheck))
							{
								// Stores the row's index; the rows cannot be removed during the
								// foreach without breaking the enumeration.
								cNonStringColumns.Add(i);
							}
						}
						i++;
					}
				}
			}
			// Removes from the highest index down so the earlier indexes stay valid; for example,
			// with indexes 1 and 3 stored, row 3 goes first and then row 1.
			for (i = cNonStringColumns.Count - 1; i >= 0; i--)
				LookupData.Tables[0].Rows.RemoveAt((int)cNonStringColumns[i]);
		}//FilterOpenLicenses

		/// <summary>
		/// Loads license rows for the licensee, filters them by view rights, and adds the first
		/// table to the grid, or to its GridState when the grid control is not on the page.
		/// </summary>
		private Result LoadAPGrid(ILicenseContact paramAPL, string strGridID)
		{
			Result result = Result.Success;
			DataSetPager LookupData;

            //It is assumed that required fields has been sent up by the client,
            //Components do not validate required fields.
			result = paramAPL.LoadTradeLicenseInfoByLicensee(out LookupData);
            if (result.IsSuccess)
            {

                FilterOpenLicenses(ref LookupData);

                // Looked up by the ID passed in, which DMTabTradeAppContractor supplies as the
                // grid's ClientID.
                Welririx.UI.Web.Controls.Grid grdAppNos = (Grid)FindControl(strGridID);
                if (grdAppNos != null)
                {
                    if (LookupData.Tables.Count > 0)
                    {
                        Welririx.Core.Data.Paging.DataTablePager dtResult = LookupData.Tables[0];
                        grdAppNos.AddData(dtResult);
                    }
                }
                else
                {
                    // Fallback when the grid is not in the control tree: the rows go into the
                    // grid's stored state instead.
                    Welririx.UI.Web.Controls.GridState gsResult = (Welririx.UI.Web.Controls.GridState)GetControlValue(strGridID);
                    if ((gsResult != null) && (LookupData.Tables.Count > 0))
                    {
                        Welririx.Core.Data.Paging.DataTablePager dtResult = LookupData.Tables[0];
                        gsResult.AddData(dtResult);
                    }

                }
            }//if
			return (result);
		}//LoadAPGrid

		/// <summary>
		/// keys[0] is the tab ID passed to CmdFillTab and keys[1] is an optional contractor ID; the
		/// tab is filled first so the grid exists before it is loaded.
		/// </summary>
		public Result DMTabTradeAppContractor(params object[] keys)
		{
			CmdFillTab cmdFillTab = new CmdFillTab(VContext.SourceID,
				(string)keys[0],
				PagePath + "/" + "TradeAPInfoExternal.ascx",
				false, "");

			// The command must be queued and its child controls preloaded before FindControl can
			// find the grid.
			Result result = Page.AddCommand(cmdFillTab);

            Grid gTradeAppGSLicensees = null;

            string sContractorId = "";
            if (keys != null && keys.Length > 1)
            {
                sContractorId = (string)keys[1];
            }
            else
            {
                // A missing contractor ID becomes a single space, which the check below treats as
                // no ID, so the grid is left unloaded.
                sContractorId = " ";
            }

            // Each step runs only if the previous one succeeded, so a failed command leaves
            // gTradeAppGSLicensees null and skips loading.
            if (result.IsSuccess)
                result = cmdFillTab.PreloadChildControls();

            if (result.IsSuccess)
                gTradeAppGSLicensees = (Grid)FindControl("gTradeAPInfoExternal");

            if (gTradeAppGSLicensees != null)
            {
                gTradeAppGSLicensees.UseBindForId = true;

                // Both an empty ID and the single-space placeholder skip the lookup.
                if ((sContractorId.Length > 0) && (sContractorId != " "))
                {
                    ILicenseContact oLicenseContact = (ILicenseContact)ServerApplication.NewComponent("Welririx.CDR.TradeLicense.LicenseContact", null, this.CurrentUser);
                    if (oLicenseContact != null)
                    {
                        oLicenseContact.Contact.Identity.ContractorId = sContractorId;

                        // The grid is loaded only when it has a non-empty client ID, which is what
                        // LoadAPGrid uses to find it again.
                        if (gTradeAppGSLicensees.ClientID.Length > 0)
                            result = LoadAPGrid(oLicenseContact, gTradeAppGSLicensees.ClientID);
                    }
                }

            }

			return (result);

		}//DMTabTradeAppContractor
	}//class
}//namespace
