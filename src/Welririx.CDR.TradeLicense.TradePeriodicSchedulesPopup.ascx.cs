using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Controls.Definitions;
using Welririx.Core.Business;


namespace Welririx.CDR.TradeLicense 
{
	public class TradePeriodicSchedulesPopup : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.CheckBox ckEffectiveOnly;
		protected Welririx.UI.Web.Controls.EditBox ebInspType;
		protected Welririx.UI.Web.Controls.Grid gdSearch;
		protected Welririx.UI.Web.Controls.SearchGridLayout RG;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}

	#region TradePeriodicSchedulesPopupApplet
	/// <summary>
	/// TradePeriodicSchedulesPopupApplet is used to display the
	/// list of Periodic Inspection Schedules.  The searched results are passed back to the calling
	/// applet (TradePeriodicSchedulesApplet).  Behavior is modeled after WOTasksSearchApplet.
	/// </summary>
	public class TradePeriodicSchedulesPopupApplet : Welririx.Search.SearchApplet
	{
		public TradePeriodicSchedulesPopupApplet()
		{
			DefaultTitle = "Periodic Inspection Schedules Popup";
		}

		protected string SessionApplTypeKey
		{
			get
			{
				// The key is scoped per instance so that two open popups in one session do not
				// share a license type key.
				return VContext.InstanceId + "_APPLTYPEKEY";
			}
		}

		public override Result InitView()
		{
			return base.InitView(true, this.PagePath + "/TradePeriodicSchedulesPopup.ascx");
		}

		public Result InitView(bool modal)
		{
			return base.InitView(modal, true, this.PagePath + "/TradePeriodicSchedulesPopup.ascx");
		}

		/// <summary>
		/// In modal mode, when the TradePeriodicSchedulesApplet invokes the modal window for
		/// searching Periodic Inspection Schedules, it needs to pass in additional parameters.
		/// 1st parameter is required - the ApplTypeKey which the user needs to limit the Periodic Inspection Schedule searching.
		/// When the user has selected the inspection, this ApplTypeKey does NOT need to be passed back to the
		/// Parent Applet - only the result values.
		/// An overload is provided above for when this modal applet is invoked normally (without additional parameters).
		/// </summary>
		/// <param name="modal"></param> Mandatory - specifies the overloaded method
		/// <param name="nApplTypeKey"></param> Mandatory - the ApplTypeKey provided by the Trade Service Type.
		/// This limits the unique set of Periodic Inspection Schedules available from which one is chosen.
		public Result InitView(bool modal, int nApplTypeKey)
		{
			// The key is stored after the base InitView runs. PerformSearch casts it to int, so a
			// search started without this overload will fail on the missing value.
			Result oResult = InitView(modal);
			VContext.Session[SessionApplTypeKey] = nApplTypeKey;
			return oResult;
		}


		/// <summary>
		/// When a search occurs, either from the SearchApplet closeup search button or the OnSearch call, this
		/// overridden method is the chance for the applet designer to change search settings before the search occurs.
		/// </summary>
		/// <param name="wheres">A DBOperativeCollection containing the wheres supplied by the user that will be searched with.</param>
		/// <param name="substitute">When true, the user queried with a substitute value.</param>
		/// <returns></returns>
		protected override Result PerformSearch(DBOperativeCollection wheres, bool substitute)
		{
			Result oResult = Result.Success;

			// An unboxing cast; it throws if the session value was never set or has already been
			// removed.
			int nApplTypeKey = ((int)VContext.Session[SessionApplTypeKey]);

			if (wheres == null)
			{
				wheres = new DBOperativeCollection();
			}
			else if (wheres.Count > 0 && wheres[0].Value != null && wheres[0].Value.ToString().Length == 0)
			{
				//If the number typed into the search box was empty, remove the blank wheres[0] comparison
				//because the Code operator needs to remain at further points with in the Wheres
				//Essentially the code of type '' = '' is being added to the search even if its blank
				wheres.RemoveAt(0);
			}
			//Lets sorting work !
			else if (wheres.Count > 0)
			{
				// Otherwise the first condition is redirected to InspectionType.Code. This assumes
				// it is an IDOperativeByCommonID, because the as cast yields null for anything
				// else.
				IDOperativeByCommonID wh = wheres[0] as IDOperativeByCommonID;
				//Apply the update code column !!!!
				wh.QualifiedCommonID = "InspectionType.Code";
			}

			//This section handles the Licence Type related code and the Effective/Expire date code.
			if (wheres != null)
			{
				//If type is general, don't attach !!!!
				if (nApplTypeKey > 1)
				{
					wheres.Add( 
						new IDOperativeByCommonID(
						"CDR.TradeLicense"
						,"PeriodicInspectionScheduleSetup.LicenseType.LicenseTypeKey"
						,ComparisonOperator.EqualsWithCase
						,nApplTypeKey
						) 
						);
				}

				//Is it effective only ?							
				string ckDecor = this.GetDecoratedName("ckEffectiveOnly");
				if ((ckDecor == null) || ((bool)GetControlValue(ckDecor)))
				{
					//Setup some short values
					string sAppl = "CDR.TradeLicense";
					string sTable = "PeriodicInspectionScheduleSetup";

					//Setup the effectiveDate stuff
					DBOperativeCollection effWheres = new DBOperativeCollection();
					effWheres.Add( new IDOperativeByCommonID(sAppl,sTable +".EffectiveDate",ComparisonOperator.IsNull,"null"));
					effWheres.Add(new IDOperativeByCommonID(sAppl,sTable +".EffectiveDate", ComparisonOperator.LessThanOrEqual, ServerApplication.GetDateToday()));
					// Schedules count as current when EffectiveDate is null or not after today,
					// and ExpireDate is null or after today.
					wheres.Add(new IDOpNestCollection(effWheres, Concatinator.AND, Concatinator.OR));
					
					//Expire Stuff
					DBOperativeCollection expWheres = new DBOperativeCollection();
					expWheres.Add( new IDOperativeByCommonID(sAppl,sTable +".ExpireDate",ComparisonOperator.IsNull,"null"));
					expWheres.Add(new IDOperativeByCommonID(sAppl,sTable +".ExpireDate", ComparisonOperator.GreaterThan, ServerApplication.GetDateToday()));
					wheres.Add(new IDOpNestCollection(expWheres, Concatinator.AND, Concatinator.OR));
				}

				oResult = base.PerformSearch(wheres, substitute);
			}
			return oResult;

		}

		#region OVERRIDABLE METHODS
		/// <summary>
		/// The CleanUpStateSettings method is called in case of an error.  This method is designed to clean up
		/// the applet state so the next browse will run correctly.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			// The key is removed before the base cleanup, so the next popup has to set a new
			// license type key.
			if(VContext.Session != null && VContext.Session[SessionApplTypeKey] !=	null)
			{
				VContext.Session.Remove(SessionApplTypeKey);
			}
			base.CleanUpStateSettings();
		}


		/// <summary>
		/// Overrideable method to perform some processing after the grid table data is loaded.
		/// </summary>
		/// <param name="table">DataTablePager containing the table just read from the database.</param>
		/// <param name="gridState">GridState of the grid that the data is displayed in.</param>
		/// <returns>The result of the post processing.</returns>
		protected override Result LoadGridData(DataTablePager table, GridState gridState)
		{
			Result oResult = Result.Success;
			oResult += base.LoadGridData(table, gridState);

			return oResult;
		}
		#endregion
	}
	#endregion
}
