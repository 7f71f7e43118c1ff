/*
 * Runs a popup search over license types in the CDR.TradeLicense package and can trim the results
 * to the types the current user holds an access right for. An InitView overload picks the mode. It
 * stores AccessPath and RestrictResults in applet state, can add an initial license-type filter,
 * and opens the TradeLicenseTypePopup user control. PerformSearch then adds effective-date and
 * expire-date tests unless the ckEffectiveOnly control is cleared, and LoadGridData reads the
 * stored flag to drop rows before the grid is filled. CleanUp tells a TradeLicenseApplet parent
 * that the popup closed, and CleanUpStateSettings clears both stored values.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.ComponentModel;

using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Search;

namespace Welririx.CDR.TradeLicense
{
	public class TradeLicenseTypePopupApplet : Welririx.Search.SearchApplet
	{

		public TradeLicenseTypePopupApplet()
            : base()
		{
            DefaultTitle = "Trade License Type Popup";
		}

        /// <summary>
        /// Suffix added to each license type's access-right path in RemoveTypesWithoutAccess; it
        /// reads as an empty string when nothing is stored, so the check then uses the type path
        /// alone.
        /// </summary>
        protected string AccessPath
        {
            get { return (GetStateValue("AccessPath") != null ? (string)GetStateValue("AccessPath") : ""); }
            set { SaveStateValue("AccessPath", value); }
        }

        /// <summary>
        /// When true, LoadGridData filters rows by access right; it reads as false when nothing is
        /// stored in state.
        /// </summary>
        protected bool RestrictResults
        {
            get { return (GetStateValue("RestrictResults") != null ? (bool)GetStateValue("RestrictResults") : false); }
            set { SaveStateValue("RestrictResults", value); }
        }

        /// <summary>
        /// Function to execute on the server when an instance of the applet is cleaned up.
        /// </summary>
        /// <returns>A Result object representing success or errors.</returns>
        public override Result CleanUp()
        {
            Result result = Welririx.Core.Result.Success;
            // Only a parent with this exact moniker gets the LicenseTypePopupClosed call, and the
            // call is made before base.CleanUp runs.
            if( this.ParentDelegate.Moniker == "Welririx.CDR.TradeLicense.TradeLicenseApplet" ) 
				{
				CallParentDelegate( "LicenseTypePopupClosed", null);
				}
			result = base.CleanUp();
            return result;
        }

        /// <summary>
        /// Function to execute on the server when CleanUp is called, and view states are cleared.
        /// </summary> 
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue("AccessPath");
            ClearStateValue("RestrictResults");
        }

        public override Result InitView()
        {
            // Opens the popup control without resetting AccessPath or RestrictResults, so values
            // already held in state stay in effect.
            return base.InitView(true, this.PagePath + "/TradeLicenseTypePopup.ascx");
        }

        /// <summary> 
        /// Custom initialize method.
        /// </summary> 
		public Result InitView(bool modal)
		{
            // Resets both state values, so a search opened this way keeps every license type the
            // query returns.
            AccessPath = null;
            RestrictResults = false;
			return this.InitView(modal, true, this.PagePath + "/TradeLicenseTypePopup.ascx");
		}

		public Result InitView(bool modal, string AccPath)
		{
            AccessPath = AccPath;
            RestrictResults = true;
			return this.InitView(modal, true, this.PagePath + "/TradeLicenseTypePopup.ascx");
		}
		public Result InitView(bool modal, string AccPath, string sApplType )
		{
			// A null, empty or single-space type falls through to the two-argument overload, so
			// sApplType " " gives the same search as InitView(modal, AccPath), with no type
			// filter.
			if (sApplType != null && sApplType.Length>0 && sApplType != " ")
			{
				DBOperativeCollection wheres = new DBOperativeCollection();
				// Preloads the search with LicenseType.LicenseType equal to the given type and
				// passes it as the initial where collection.
				wheres.Add(new IDOperativeByCommonID( "CDR.TradeLicense", "LicenseType.LicenseType",
					ComparisonOperator.Equal, sApplType));
            AccessPath = AccPath;
            RestrictResults = true;
				return this.InitView(modal, true, this.PagePath + "/TradeLicenseTypePopup.ascx",wheres);
			}
			return InitView(modal, AccPath);
		}

        /// <summary>
        /// This function adds the effective and expire date restrictions
        /// to the search criteria and executes the search.
        /// </summary>
        /// <param name="wheres">Collection of comparisons for the DataBroker.</param>
        /// <param name="substitute">Defines whether comparison widgets should substitute their values into the where collection.</param>
        /// <returns>A Result object representing success or errors.</returns>
        protected override Result PerformSearch(DBOperativeCollection wheres, bool substitute)
        {
            Result result = Result.Success;

            string pkg = "CDR.TradeLicense";
            string view = "LicenseType";

            // A null collection is replaced so the date filters below have a collection to be
            // added to.
            if (wheres == null)
            {
                wheres = new DBOperativeCollection();
            }
            else if (wheres.Count > 0 && wheres[0].Value != null && wheres[0].Value.ToString().Length == 0 )
            {
                // #4958 - remove empty strings if present, because if we go into the block below
                // this will cause us to end up with an empty where clause, which will bring
                // tons of data back
                wheres.RemoveAt(0);
            }
            if (wheres != null)
            {
                string controlId = GetDecoratedName("ckEffectiveOnly");
                // The date limits apply when the checkbox is checked or when no decorated name is
                // found for it, so by default only current types are shown.
                if (controlId == null || (bool)GetControlValue(controlId))
                {
                    DBOperativeCollection effectiveDateWhere = new DBOperativeCollection();
                    
                    effectiveDateWhere.Add(
                        new IDOperativeByCommonID(pkg, view + ".EffectiveDate", 
                        ComparisonOperator.IsNull, "null"));
                    
                    effectiveDateWhere.Add(
                        new IDOperativeByCommonID(pkg, view + ".EffectiveDate",
                        ComparisonOperator.LessThanOrEqual, ServerApplication.GetDateNow()));
                    
                    // The IsNull test and the comparison with GetDateNow go into their own nested
                    // collection, which is added as a single entry and kept apart from the other
                    // criteria.
                    wheres.Add(new IDOpNestCollection(effectiveDateWhere, Concatinator.And, Concatinator.Nothing));
                    
                    
                    DBOperativeCollection expireDateWhere = new DBOperativeCollection();
                    
                    expireDateWhere.Add(
                        new IDOperativeByCommonID(pkg, view + ".ExpireDate", 
                        ComparisonOperator.IsNull, "null"));
                    
                    // Expire date must be strictly after GetDateToday, so a type whose ExpireDate
                    // equals the value GetDateToday returns is excluded.
                    expireDateWhere.Add(
                        new IDOperativeByCommonID(pkg, view + ".ExpireDate",
                        ComparisonOperator.GreaterThan, ServerApplication.GetDateToday()));
                    
                    wheres.Add(new IDOpNestCollection(expireDateWhere, Concatinator.And, Concatinator.Nothing));
                    
                } 

                // Hands the extended criteria to the base search, with substitute passed through
                // unchanged.
                result = base.PerformSearch(wheres, substitute);
            }
            return result;
        }

        protected override Result LoadGridData(DataTablePager table, GridState gridState)
        {
            Result result = Welririx.Core.Result.Success;

            if (RestrictResults)
            {
                // Rows are removed from the pager table before base.LoadGridData gets it, and each
                // Result is added into the returned total.
                result += RemoveTypesWithoutAccess(ref table);
            }
            result += base.LoadGridData(table, gridState);
            return result;
        }

        private Result RemoveTypesWithoutAccess(ref DataTablePager table)
        {
            Result result = Welririx.Core.Result.Success;

            // Rows to drop are gathered first and removed in a second loop, because removing from
            // a DataRowCollection while enumerating it throws InvalidOperationException.
            System.Collections.ArrayList ToBeRemoved = new System.Collections.ArrayList();
            foreach (DataRow t in table.Rows )
            {
                string applType = (string)t["LICENSETYPE"]; 
                // Example: type ELEC with AccessPath "/Issue" checks "CDR/Trade License/License
                // Types/ELEC/Issue", and with AccessPath empty it checks "CDR/Trade
                // License/License Types/ELEC".
                if ( !CurrentUser.HaveAccRight( "CDR/Trade License/License Types/" + applType + AccessPath ) )
                {
                    ToBeRemoved.Add(t);
                }
            }
            foreach( DataRow t in ToBeRemoved )
            {
                table.Rows.Remove(t);
            }
 
            // Returns Success in every case, and rows the user has no right to are dropped without
            // any message.
            return result;
        }
    }
}
