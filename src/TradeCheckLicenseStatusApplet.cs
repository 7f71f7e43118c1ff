/*
 * Shows the status of a trade license as a set of colour-coded web grids, one per category of
 * outstanding item. InitView loads the license by key and opens the status page. InitialLoad
 * advances the license's process state and swaps the grids user control into uccStatusGrids.
 * InitialLoad(id) for that container records the current milestone, decides which grids may show
 * (ShowGrids) and fills them (LoadStatusGrid). LoadGridWithStyle then hands one shared status
 * table to per-category loaders, and each loader splits it into master and child tables built by
 * InitializeDatatable. View state holds the visible-grid flags, the current milestone, the next
 * grid top and the show-all flag between requests.
 */
using System;
using System.Data;
using Welririx.Core;
using Welririx.UI.Web.Controls;
using Welririx.Utility.Attributes;
using Welririx.CDR;
using Welririx.CDR.Common;
using Welririx.CDR.TradeLicense;
using System.Drawing;

namespace Welririx.CDR.TradeLicense
{
    /// <summary>
    /// Applet behind the license status page. It keeps one TradeLicense component in CompList under
    /// the id held in m_Trade, and it reads and writes page state through GetStateValue and
    /// SaveStateValue.
    /// </summary>
    public class TradeCheckLicenseStatusApplet : Welririx.UI.Web.ChildVisualApplet
    {
        /// <summary>
        /// Vertical step between stacked grids, also reused as a column width in the sub-grids.
        /// GridTop advances by this amount on every read, so grids placed after a reset to 0 get
        /// tops 0, 400, 800 in load order.
        /// </summary>
        private const int m_GridSpacing = 400;
        /// <summary>
        /// State keys, each naming one value kept across requests. CleanUpStateSettings clears all
        /// four that this class stores: GridTop, CurrentMS, ShowGrid and ShowAll.
        /// </summary>
        private const string m_GridTop = "GridTop";
        private const string m_CurrentMilestone = "CurrentMS";
        /// <summary>
        /// Id of the license component in CompList, not a state key. SetDefaultValues adds the
        /// component under this id, and every loader fetches it with GetByID.
        /// </summary>
        private const string m_Trade = "TradeLicense";
        private const string m_ShowGrid = "ShowGrid";
        private const string m_ShowAllFlag = "ShowAll";

        #region "Status Grid Positions"
        /// <summary>
        /// Positions of the columns in the status table filled by CheckLicenseStatus. The loaders
        /// index it with literal numbers in the same order: 0 status, 4 type, 5 key, 7 process
        /// state key, 9 due date. Columns 12 and 13 are copied into child rows as the series number
        /// and partial flag.
        /// </summary>
        private const int colStatus = 0;
        private const int colTitle = 1;
        private const int colItemDescription = 2;
        private const int colItemStatus = 3;
        private const int colType = 4;
        private const int colKey = 5;
        private const int colDPDesc = 6;
        private const int colProcessStateKey = 7;
        private const int colAssignedTo = 8;
        private const int colDueDate = 9;
        private const int colSOP = 10;
        private const int colItemType = 11;
        #endregion

        #region "Public enums and structs"
        /// <summary>
        /// Which category grids may be shown. ShowGrids computes it and saves it under m_ShowGrid,
        /// and LoadGridWithStyle passes each field as the show flag of its loader. RequiredFields
        /// is not read there; the required-fields grid shows whenever it has rows.
        /// </summary>
        public struct ShowTradeGrid
        {
            public bool Conditions;
            public bool Fees;
            public bool Miscellaneous;
            public bool Reviews; 
            public bool RequiredFields;
            public bool Inspections;
        };

        /// <summary>
        /// Selects which loaders LoadGridWithStyle runs. Values are compared with ==, not masked,
        /// so only a single flag or All selects anything; a combination such as Reviews | Fees
        /// (0x000A) runs no loader.
        /// </summary>
        public enum TradeGridFlags 
        {
            Conditions  = 0x0001,
            Fees        = 0x0002,
            Miscellaneous = 0x0004,
            Reviews     = 0x0008,
            RequiredFields = 0x0010,
            Inspections = 0x0020,
	
            /// <summary>
            /// A flags value equal to this runs all six loaders.
            /// </summary>
            All         = 0x1FFF
        };
        #endregion

        /// <summary>
        /// Show-all checkbox value kept in state. It reads false until first saved and is passed to
        /// CheckLicenseStatus as its show-all argument.
        /// </summary>
        public bool ShowAllFlag
        {
            get
            {
                if (GetStateValue(m_ShowAllFlag) == null)
                    return false;
                else
                    return (bool)GetStateValue(m_ShowAllFlag);
            }
            set
            {
                SaveStateValue(m_ShowAllFlag, value);
            }
        }

        /// <summary>
        /// Next top position for a grid. Each read returns the stored value and stores that value
        /// plus 400, so each read moves the next grid down. InitialLoad(id) sets it to 0 before any
        /// grid is placed, and the getter needs a saved value to unbox.
        /// </summary>
        public int GridTop
        {
            get
            {
                int i = (int)GetStateValue(m_GridTop);
                SaveStateValue(m_GridTop, i + m_GridSpacing);
                return i;
            }

            set
            {
                SaveStateValue(m_GridTop, value);
            }
        }

        /// <summary>
        /// Result codes for this applet; ComponentFromCompListIsNull takes the implicit value 1.
        /// </summary>
        public enum CustomResultCodes
        {
            GridStateIsNull = 0,
            ComponentFromCompListIsNull,
        }

        /// <summary>
        /// Called before ComponentApplet.Cleanup to clean up state based settings.
        /// </summary>
		override protected void CleanUpStateSettings()
        {
            // Base cleanup runs first. Then the four state values this class owns are cleared, so
            // a later visit starts with no grid flags, milestone, grid top or show-all setting
            // left over.
            base.CleanUpStateSettings ();
            
            ClearStateValue(m_ShowGrid);
            ClearStateValue(m_CurrentMilestone);
            ClearStateValue(m_GridTop);
            ClearStateValue(m_ShowAllFlag);
        }

        /// <summary>
        /// Gives CompList exactly one fresh TradeLicense component under m_Trade, created for the
        /// current user. Any exception is shown in an error box, and the base result is returned.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;

            try
            {
                result = base.SetDefaultValues();
                
                if (CompList != null)
                    CompList.Clear();
                
                CompList.Add(NewComponent("Welririx.CDR.TradeLicense.TradeLicense", Context.CurrentUser), m_Trade);
            }
            catch (Exception exception)
            {
                OpenErrorBox (exception);
            }

            return result;
        }

         /// <summary>
         /// Fills the grids when the container uccStatusGrids loads; other ids do nothing and
         /// return success. The order of steps matters. GridTop is reset before any grid is placed,
         /// and the milestone key is saved for the zoom delegates to compare against. ShowGrids
         /// must store the visibility flags before LoadStatusGrid reads them back.
         /// </summary>
         override protected Result InitialLoad(string id)
        {
            Result result = Result.Success;

            if (id == "uccStatusGrids" && result.IsSuccess)
            {
                GridTop = 0;

                if (result.IsSuccess)
                {
                    ITradeLicense oLicense = (ITradeLicense)CompList.GetByID(m_Trade);

                    if (oLicense != null)
                    {
                        // Copied into state so that later reloads from the zoom delegates, which
                        // read ShowAllFlag, use the same setting.
                        ShowAllFlag = (bool)GetControlValue("cbShowAll");

                        // The milestone at the time the grids are built. ZoomReviewDelegate and
                        // ZoomInspectionDelegate compare it with the reloaded license to choose
                        // between refreshing one grid and rebuilding the view.
                        SaveStateValue(m_CurrentMilestone, oLicense.ProcessState.ProcessStateKey);
                        result = ShowGrids(oLicense);

                        // Runs only after the visibility flags are saved; All loads every category
                        // grid.
                        if (result.IsSuccess)
                            result = LoadStatusGrid(ShowAllFlag, (int)TradeGridFlags.All);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Page-level first load. It advances the license to its next process state, records the
        /// show-all checkbox and swaps TradeStatusGrids.ascx into uccStatusGrids, the container
        /// whose load InitialLoad(string) handles. Later results are combined with += onto the base
        /// result.
        /// </summary>
        override protected Result InitialLoad()
        {
            Result result = Result.Success;
            result = base.InitialLoad ();
            ITradeLicense oLicense = (ITradeLicense)CompList.GetByID(m_Trade);
            // The license component must already be in CompList from SetDefaultValues.
            // ProcessNextState runs before the swap, so any process state change it makes is in
            // place when the grids control loads.
            result += oLicense.ProcessNextState();
            ShowAllFlag = (bool)GetControlValue("cbShowAll");
            result += SwapView("uccStatusGrids", PagePath + "/TradeStatusGrids.ascx");
            return result;
        }

        /// <summary>
        /// Entry point that shows the status page for the license whose key is objKey, which must
        /// unbox to int. A modal call opens the page in an 800 by 636 window; otherwise the current
        /// view is replaced. A failed load is thrown into the catch so its description reaches the
        /// error box, and the failed result is still returned.
        /// </summary>
        public Result InitView(bool bModal, object objKey)
        {
            Result result = Result.Success;
	
            try	
            {
                ITradeLicense oLicense = (ITradeLicense)CompList.GetByID(m_Trade); 
        
                oLicense.TradeLicenseKey = (int)objKey;
                result = oLicense.LoadByKey();

                if (result.IsSuccess)
                {
                    if (bModal)
                        result = OpenWindow(PagePath + @"/TradeCheckLicenseStatus.aspx", 800,636);
                    else
                        SetViewPage(PagePath + @"/TradeCheckLicenseStatus.aspx");
                }
                else
                    throw new Exception(result.Description);
            }
            catch (Exception e)
            {
                OpenErrorBox(e);
            }
        
            return result;
        }
		

/// <summary>
/// Builds the required-fields grid from rows whose type column (4) is "Required". Unlike the other
/// category grids it has no show flag and no child rows. With no matching rows the grid is removed
/// from the gbStatus group box; otherwise it is placed and filled, and every row's status cell is
/// coloured red.
/// </summary>
public Result LoadRequiredFieldsStatusGrid(DataTable dtStatus)
{
    Result result = Result.Success;
    DataTable dtMaster = new DataTable();
    DataTable dtChild = new DataTable();

    result += InitializeDatatable(ref dtMaster, ref dtChild, "Required");

    foreach (DataRow dr in dtStatus.Rows)
    {
        if (dr[4].ToString() == "Required")
        {
            // Eleven values fill the first eleven of the twelve master columns, status through
            // SOP; the item type column is left null.
            dtMaster.Rows.Add(dr[0], dr[1], dr[2], dr[3], dr[4], dr[5], dr[6], dr[7], dr[8], dr[9], dr[colSOP]);
        }
    }

    Grid results = (Grid)FindControl("gRequiredStatus");
    // Reset grid if no summary conditions.
    if (results != null && dtMaster.Rows.Count == 0)
    {
        // gbStatus is the group box holding every status grid; removing the control keeps an empty
        // grid off the page.
        GroupBox gbStatus = (GroupBox)FindControl("gbStatus");

        if (gbStatus != null)
        {
            gbStatus.Controls.Remove(results);
        }
    }
    else if (dtMaster.Rows.Count > 0)
    {
        if (results != null)
        {
            SetGridTop(results);
            results.AddData(dtMaster);

            for (int i = 0; i < dtMaster.Rows.Count; i++)
            {
                // Column 7 of each master row, the process state key, is passed as the row key for
                // colouring.
                results.State.SetCellForeground(dtMaster.Rows[i].ItemArray[7].ToString(), "gcStatusRF", Color.Red);
            }
        }

        else
        {
            // With no Grid control on the page, the saved GridState found by a name containing
            // gRequiredStatus is filled and refreshed instead. No colouring is done on this path.
            GridState gridState = (GridState)GetControlValueContaining("gRequiredStatus");

            if (gridState != null)
            {
                gridState.AddData(dtMaster);
                gridState.Refresh(true);
            }
        }
    }
    return result;
}

 /// <summary>
 /// Shows condition items as a master grid with expandable child rows. A "Condition" row whose key
 /// column (5) is "0" becomes a master row; any other key makes it a child. For example, keys 0, 14
 /// and 15 give one master and two children. With bShowGrid false the grid is removed from
 /// gbStatus, and with no master rows nothing is loaded even when children exist.
 /// </summary>
 public Result LoadConditionStatusGrid(DataTable dtStatus, bool bShowGrid)
{
    Result result = Result.Success;
    DataTable dtMaster = new DataTable();
    DataTable dtChild = new DataTable();

    result += InitializeDatatable(ref dtMaster, ref dtChild, "Condition");

    foreach (DataRow dr in dtStatus.Rows)
    {
		if (dr[4].ToString() == "Condition" && dr[5].ToString() != "0" )
		{
			dtChild.Rows.Add(dr[0], dr[1], dr[2], dr[3], dr[4], dr[5], dr[6], dr[7], dr[8], dr[9], dr[colSOP],dr[colItemType] );
		}
		else if (dr[4].ToString() == "Condition")
		{
			dtMaster.Rows.Add(dr[0], dr[1], dr[2], dr[3], dr[4], dr[5], dr[6], dr[7], dr[8], dr[9], dr[colSOP],dr[colItemType]);
		}
    }

    Grid gridCondStatus = (Grid)FindControl("gCondStatus");

   		// Removal happens before the row check, so a hidden grid is dropped even when it would
   		// have had rows.
   		if (gridCondStatus != null && bShowGrid == false)
		{
			GroupBox gbStatus = (GroupBox)FindControl("gbStatus");

			if (gbStatus != null)
			{
				gbStatus.Controls.Remove(gridCondStatus);
			}
		}


    if (dtMaster.Rows.Count > 0)
    {
		if (bShowGrid)
		{
			object objGrid = null;
			GridState gridState = null;

			// The grid is reached in one of two ways. A Grid control on the page is positioned and
			// its State is used for colouring. Otherwise the saved GridState is fetched by a name
			// containing gCondStatus and used for both loading and colouring.
			if (gridCondStatus != null)
			{
				SetGridTop(gridCondStatus);

				gridState = gridCondStatus.State;
				objGrid = gridCondStatus;
			}
			else
			{
				gridState = (GridState)GetControlValueContaining("gCondStatus");
				objGrid = gridState;
			}

			if (objGrid != null)
			{
				// The sub-grid loader receives the object itself and tests its type to pick the
				// Grid path or the GridState path.
				result += LoadConditionSubGrids(objGrid, dtMaster, dtChild);

				for (int i = 0; i < dtMaster.Rows.Count; i++)
				{
						// Master status cells are black only for Successful or Passed; any other
						// text, including empty, makes them red.
						if ( dtMaster.Rows[i].ItemArray[0].ToString() != "Successful" && dtMaster.Rows[i].ItemArray[0].ToString() != "Passed")
						{	
							gridState.SetCellForeground(dtMaster.Rows[i].ItemArray[7].ToString(), "gcStatusC" , Color.Red);
						}
						else
						{
							gridState.SetCellForeground(dtMaster.Rows[i].ItemArray[7].ToString(), "gcStatusC" , Color.Black);
						}

				}
				gridState.Refresh(true);
			}
		}
    }	
    return result;
}

 /// <summary>
 /// Loads master rows into the grid. When child rows exist, it adds a sub-column bound to dtChild
 /// with gcProcessStateKeyC as its primary column. Nothing happens when dtMaster is empty. For a
 /// saved GridState only the data and sub data source are set; the sub-column layout is built only
 /// on the Grid path.
 /// </summary>
 public Result LoadConditionSubGrids(object oGrid,  DataTable dtMaster, DataTable dtChild)
{
    Result result = Result.Success;
    Grid gridWebGrid = oGrid as Grid;

    if (dtMaster.Rows.Count > 0)
    {
        if (gridWebGrid != null)
        {
            gridWebGrid.AddData(dtMaster);

            if (dtChild.Rows.Count > 0)
            {
                GridSubColumnBind subColumn = new GridSubColumnBind();
                // The sub-column is added to the grid before it is configured. The child columns
                // below must use the C-suffixed names that InitializeDatatable gave dtChild.
                gridWebGrid.Columns.Add(subColumn);

                subColumn.PrimaryColumn = "gcProcessStateKeyC";
                subColumn.HideAlways = true;
           
                gridWebGrid.SubDataSource = dtChild;

                // Hidden key column of long type whose zoom column is itself. The visible child
                // columns are the description, with the HTML editor option, and the item status.
                GridColumn gcKey = new GridColumn("gcKeyC", "Number", "gcKeyC");
                gcKey.HideAlways = true;
                gcKey.ZoomColumn = "gcKeyC";
                gcKey.DataType = DataType.Long;
                subColumn.Columns.Add(gcKey);

				GridColumn gcItemDescription = new GridColumn ("gcItemDescriptionC", "Description", "gcItemDescriptionC"); 
				gcItemDescription.Width = m_GridSpacing;
				gcItemDescription.UseHTMLEditor = true;
				subColumn.Columns.Add(gcItemDescription);

                GridColumn gcStatus = new GridColumn("gcStatusC", "Status", "gcStatusC");
				gcStatus.HideAlways = true;
                subColumn.Columns.Add(gcStatus);

				GridColumn gcItemStatus = new GridColumn("gcItemStatusC", "Status", "gcItemStatusC");
                gcItemStatus.Width = m_GridSpacing;
                subColumn.Columns.Add(gcItemStatus);
			
				GridColumn gcProcessStateKey = new GridColumn ("gcProcessStateKeyC", "gcProcessStateKeyFee", "gcProcessStateKeyC"); 
				gcProcessStateKey.HideAlways = true;
				subColumn.Columns.Add(gcProcessStateKey);

                subColumn.AddStyleColumn();
            }

            foreach (DataRow row in dtChild.Rows)
            {
				// Child rows are black only for Successful; Passed shows red here, unlike in the
				// fee, review and inspection sub-grids.
				gridWebGrid.SetRowForeground(row, row["gcStatusC"].ToString() == "Successful" ?
                    System.Drawing.Color.Black : System.Drawing.Color.Red);
            }
        }
        else
        {
            GridState gridState = oGrid as GridState;

            if (gridState != null)
            {
                gridState.AddData(dtMaster);
                gridState.SubDataSource = dtChild;
                gridState.Refresh(true);

                foreach (DataRow row in dtChild.Rows)
                {
                    gridState.SetRowForeground(row, row["gcStatusC"].ToString() == "Successful" ?
                        System.Drawing.Color.Black : System.Drawing.Color.Red);
                }
            }
        }
    }

    return result;
}

 /// <summary>
 /// Same flow as the condition grid for rows of type "Fee". Key "0" rows are masters and the others
 /// are children. The grid is removed when bShowGrid is false, and placed and loaded when it is
 /// true and master rows exist. Master status cells are coloured in column gcStatusFee.
 /// </summary>
 public Result LoadFeeStatusGrid(DataTable dtStatus, bool bShowGrid)
{
    Result result = Result.Success;
    DataTable dtMaster = new DataTable();
    DataTable dtChild = new DataTable();

    result += InitializeDatatable(ref dtMaster, ref dtChild, "Fee");

    foreach (DataRow dr in dtStatus.Rows)
    {
			if (dr[4].ToString() == "Fee" && dr[5].ToString() != "0")
            {
                dtChild.Rows.Add(dr[0], dr[1], dr[2], dr[3], dr[4], dr[5], dr[6], dr[7], dr[8], dr[9], dr[colSOP], dr[colItemType]);
            }

            else if (dr[4].ToString() == "Fee")
            {
                dtMaster.Rows.Add(dr[0], dr[1], dr[2], dr[3], dr[4], dr[5], dr[6], dr[7], dr[8], dr[9], dr[colSOP], dr[colItemType]);
            }
    }

    Grid gridFeeStatus = (Grid)FindControl("gFeeStatus");
   		// A hidden grid is removed even if rows exist. A visible grid with no master rows is left
   		// in place unchanged.
   		if (gridFeeStatus != null && bShowGrid == false)
		{
			GroupBox gbStatus = (GroupBox)FindControl("gbStatus");

			if (gbStatus != null)
			{
				gbStatus.Controls.Remove(gridFeeStatus);
			}
		}


    if (dtMaster.Rows.Count > 0)
    {
		if (bShowGrid)
		{
			object objGrid = null;
			GridState gridState = null;

			if (gridFeeStatus != null)
			{
				SetGridTop(gridFeeStatus);

				gridState = gridFeeStatus.State;
				objGrid = gridFeeStatus;
			}
			else
			{
				gridState = (GridState)GetControlValueContaining("gFeeStatus");
				objGrid = gridState;
			}

			if (objGrid != null)
			{
				// LoadFeeSubGrids does the data load. The loop below only colours master rows,
				// addressed by their process state key (column 7).
				result += LoadFeeSubGrids(objGrid, dtMaster, dtChild);

				for (int i = 0; i < dtMaster.Rows.Count; i++)
				{
						if ( dtMaster.Rows[i].ItemArray[0].ToString() != "Successful" && dtMaster.Rows[i].ItemArray[0].ToString() != "Passed")
						{	
							gridState.SetCellForeground(dtMaster.Rows[i].ItemArray[7].ToString(), "gcStatusFee" , Color.Red);
						}
						else
						{
							gridState.SetCellForeground(dtMaster.Rows[i].ItemArray[7].ToString(), "gcStatusFee" , Color.Black);
						}

				}
				gridState.Refresh(true);
			}
		}
    }	
    return result;
}

 /// <summary>
 /// Fee variant of the sub-grid loader. Child rows link through gcProcessStateKeyFee and show their
 /// description and status. Child rows are black when their status is Successful or Passed and red
 /// otherwise.
 /// </summary>
 public Result LoadFeeSubGrids(object oGrid,  DataTable dtMaster, DataTable dtChild)
{
    Result result = Result.Success;
    Grid gridWebGrid = oGrid as Grid;

    if (dtMaster.Rows.Count > 0)
    {
        if (gridWebGrid != null)
        {
            gridWebGrid.AddData(dtMaster);

            if (dtChild.Rows.Count > 0)
            {
                GridSubColumnBind subColumn = new GridSubColumnBind();
                gridWebGrid.Columns.Add(subColumn);

                subColumn.PrimaryColumn = "gcProcessStateKeyFee";
                subColumn.HideAlways = true;
           
                gridWebGrid.SubDataSource = dtChild;

                GridColumn gcKey = new GridColumn("gcKeyFee", "Number", "gcKeyFee");
                gcKey.HideAlways = true;
                gcKey.ZoomColumn = "gcKeyFee";
                gcKey.DataType = DataType.Long;
                subColumn.Columns.Add(gcKey);

                GridColumn gcItemDescription = new GridColumn("gcItemDescriptionFee", "Description", "gcItemDescriptionFee");
                gcItemDescription.Width = 700;
                gcItemDescription.Width = System.Web.UI.WebControls.Unit.Parse("400px");
                subColumn.Columns.Add(gcItemDescription);

				GridColumn gcItemStatus = new GridColumn ("gcItemStatusFee", "Status", "gcItemStatusFee"); 
				gcItemStatus.Width = m_GridSpacing;
				subColumn.Columns.Add(gcItemStatus);
			
				GridColumn gcProcessStateKey = new GridColumn ("gcProcessStateKeyFee", "gcProcessStateKeyFee", "gcProcessStateKeyFee"); 
				gcProcessStateKey.HideAlways = true;
				subColumn.Columns.Add(gcProcessStateKey);

                subColumn.AddStyleColumn();
            }

            foreach (DataRow row in dtChild.Rows)
            {
                    gridWebGrid.SetRowForeground(row, row["gcStatusFee"].ToString() == "Successful" 
                                                 || row["gcStatusFee"].ToString() == "Passed" ? System.Drawing.Color.Black : System.Drawing.Color.Red);

            }
        }
        else
        {
            GridState gridState = oGrid as GridState;

            if (gridState != null)
            {
                gridState.AddData(dtMaster);
                gridState.SubDataSource = dtChild;
                gridState.Refresh(true);

                foreach (DataRow row in dtChild.Rows)
                {
                    gridState.SetRowForeground(row, row["gcStatusFee"].ToString() == "Successful"  || row["gcStatusFee"].ToString() == "Passed" ?
                        System.Drawing.Color.Black : System.Drawing.Color.Red);
                }
            }
        }
    }

    return result;
}

 /// <summary>
 /// Review rows follow the same master/child split and show rules. Child rows take 14 values, so
 /// the status table must have columns 12 and 13. Their due date passes through IsMinDate, while
 /// master rows keep the raw due date text.
 /// </summary>
 public Result LoadReviewStatusGrid(DataTable dtStatus, bool bShowGrid)
{
    Result result = Result.Success;
    DataTable dtMaster = new DataTable();
    DataTable dtChild = new DataTable();

    result += InitializeDatatable(ref dtMaster, ref dtChild, "Review");

    foreach (DataRow dr in dtStatus.Rows)
    {
			if (dr[4].ToString() == "Review" && dr[5].ToString() != "0")
            {
                // The 14 values land in the child columns in order; the last two become
                // gcSeriesNumR and gcIsPartialR.
                dtChild.Rows.Add(dr[0], dr[1], dr[2], dr[3], dr[4], dr[5], dr[6], dr[7], dr[8], IsMinDate(dr[9].ToString()), dr[colSOP], dr[colItemType], dr[12], dr[13]);
            }

            else if (dr[4].ToString()== "Review")
            {
                dtMaster.Rows.Add(dr[0], dr[1], dr[2], dr[3], dr[4], dr[5], dr[6], dr[7], dr[8], dr[9], dr[colSOP], dr[colItemType]);
            }
    }

    Grid gridRevStatus = (Grid)FindControl("gRevStatus");
   		if (gridRevStatus != null && bShowGrid == false)
		{
			GroupBox gbStatus = (GroupBox)FindControl("gbStatus");

			if (gbStatus != null)
			{
				gbStatus.Controls.Remove(gridRevStatus);
			}
		}


    if (dtMaster.Rows.Count > 0)
    {
		if (bShowGrid)
		{
			object objGrid = null;
			GridState gridState = null;

			if (gridRevStatus != null)
			{
				SetGridTop(gridRevStatus);

				gridState = gridRevStatus.State;
				objGrid = gridRevStatus;
			}
			else
			{
				gridState = (GridState)GetControlValueContaining("gRevStatus");
				objGrid = gridState;
			}

			if (objGrid != null)
			{
				result += LoadReviewSubGrids(objGrid, dtMaster, dtChild);

				for (int i = 0; i < dtMaster.Rows.Count; i++)
				{
						if ( dtMaster.Rows[i].ItemArray[0].ToString() != "Successful" && dtMaster.Rows[i].ItemArray[0].ToString() != "Passed")
						{	
							gridState.SetCellForeground(dtMaster.Rows[i].ItemArray[7].ToString(), "gcStatusR" , Color.Red);
						}
						else
						{
							gridState.SetCellForeground(dtMaster.Rows[i].ItemArray[7].ToString(), "gcStatusR" , Color.Black);
						}

				}
				gridState.Refresh(true);
			}
		}
    }	
    return result;
}

 /// <summary>
 /// Review variant of the sub-grid loader. The grid's default text colour is set to red before
 /// per-row colours are applied. The child key column is zoomable, opening TradeReviewViewerApplet
 /// with ZoomReviewDelegate named as its delegate.
 /// </summary>
 public Result LoadReviewSubGrids(object oGrid,  DataTable dtMaster, DataTable dtChild)
{
    Result result = Result.Success;
    Grid gridWebGrid = oGrid as Grid;

    if (dtMaster.Rows.Count > 0)
    {
		
        if (gridWebGrid != null)
        {
            gridWebGrid.AddData(dtMaster);
			gridWebGrid.ForeColor = System.Drawing.Color.Red;

            if (dtChild.Rows.Count > 0)
            {
                GridSubColumnBind subColumn = new GridSubColumnBind();
                gridWebGrid.Columns.Add(subColumn);

                // Unlike the condition and fee sub-columns, this one is not set HideAlways.
                subColumn.PrimaryColumn = "gcProcessStateKeyR";
           
                gridWebGrid.SubDataSource = dtChild;

                GridColumn gcKey = new GridColumn("gcKeyR", "Number", "gcKeyR");
				gcKey.ZoomColumn = "gcKeyR";
                // The string matches the name of the ZoomReviewDelegate method below.
                gcKey.ZoomDelegate = "ZoomReviewDelegate";
                gcKey.Zoom = "Welririx.CDR.TradeLicense.TradeReviewViewerApplet";
                gcKey.DataType = DataType.Long;
                subColumn.Columns.Add(gcKey);

				GridColumn gcItemCategory = new GridColumn ("gcItemTypeR", "Type", "gcItemTypeR"); 
				gcItemCategory.Width = 100;
				subColumn.Columns.Add(gcItemCategory);
				GridColumn gcItemSeriesNum = new GridColumn ("gcSeriesNumR", "#", "gcSeriesNumR"); 
				gcItemSeriesNum.Width = 30;
				subColumn.Columns.Add(gcItemSeriesNum);
				GridColumn gcItemDescription = new GridColumn ("gcItemDescriptionR", "Description", "gcItemDescriptionR"); 
				gcItemDescription.Width = 200;
				gcItemDescription.UseHTMLEditor = true;
				subColumn.Columns.Add(gcItemDescription);
				GridColumn gcAssignedTo = new GridColumn ("gcAssignedToR", "Assigned To", "gcAssignedToR"); 
				gcAssignedTo.Width = 100;
				subColumn.Columns.Add(gcAssignedTo);
				GridColumn gcDueDate = new GridColumn ("gcDueDateR", "Due Date", "gcDueDateR"); 
				subColumn.Columns.Add(gcDueDate);
				GridColumn gcItemStatus = new GridColumn ("gcItemStatusR", "Status", "gcItemStatusR"); 
				gcItemStatus.Width = 100;
				subColumn.Columns.Add(gcItemStatus);
			
				GridColumn gcProcessStateKey = new GridColumn ("gcProcessStateKeyR", "gcProcessStateKeyR", "gcProcessStateKeyR"); 
				gcProcessStateKey.HideAlways = true;
				subColumn.Columns.Add(gcProcessStateKey);

                subColumn.AddStyleColumn();
            }

            foreach (DataRow row in dtChild.Rows)
            {
			    gridWebGrid.SetRowForeground(row, row["gcStatusR"].ToString() == "Successful" || row["gcStatusR"].ToString() == "Passed" ? System.Drawing.Color.Black : System.Drawing.Color.Red);
            }
        }
        else
        {
            GridState gridState = oGrid as GridState;

            if (gridState != null)
            {
                gridState.AddData(dtMaster);
                gridState.SubDataSource = dtChild;
                gridState.Refresh(true);

                foreach (DataRow row in dtChild.Rows)
                {
                    gridState.SetRowForeground(row, row["gcStatusR"].ToString() == "Successful" || row["gcStatusR"].ToString() == "Passed" ?
                        System.Drawing.Color.Black : System.Drawing.Color.Red);
                }
            }
        }
    }

    return result;
}

 /// <summary>
 /// Zoom delegate of the review key column. It reloads the license under its own key with
 /// collections processed recursively. If the process state key still equals the milestone saved by
 /// InitialLoad(string), only the review grid is refreshed. If it changed, the grids control is
 /// swapped in again and the new status, process state code and comments are written to the page
 /// fields.
 /// </summary>
 public Result ZoomReviewDelegate()
{
	Result result = Result.Success;
	int reviewKey = 1;

	ITradeLicense oMaister = (ITradeLicense) CompList.GetByID(m_Trade) ;
	if (oMaister != null)
	{
		// The key is saved before Clear and put back so that LoadByKey reloads the same license;
		// the starting value 1 is overwritten before use.
		reviewKey = oMaister.TradeLicenseKey;
		oMaister.Clear();
		oMaister.ProcessCollectionsRecursively = true;
		oMaister.TradeLicenseKey = reviewKey;
		result = oMaister.LoadByKey();

		// A load that finds no data changes nothing on the page, and its result is returned.
		if (result.IsSuccess && !result.IsNoDataFound)
		{
			// Requires the milestone saved by InitialLoad(string); with no saved value the
			// unboxing cast fails.
			int iCurrentMilestone = (int)GetStateValue(m_CurrentMilestone);

			if (iCurrentMilestone == oMaister.ProcessState.ProcessStateKey)
				result = LoadStatusGrid(ShowAllFlag, (int)TradeGridFlags.Reviews);
			else
			{
				result += SwapView("uccStatusGrids", PagePath + "/TradeStatusGrids.ascx");
				SetControlValue(GetDecoratedName("ebStatus"), oMaister.TradeStatus.Code);
				SetControlValue(GetDecoratedName("ebProcessState"), oMaister.ProcessState.Code);
				SetControlValue(GetDecoratedName("hcComments"), oMaister.ProcessState.Comments);
			}
		}
	}
	return result;
}

 /// <summary>
 /// Inspection rows use the same split as reviews, including IsMinDate on child due dates. It
 /// differs in two ways. Master status cells turn black only for Successful. When the grid is shown
 /// but has no master rows, it is emptied instead of left as it was.
 /// </summary>
 public Result LoadInspectionStatusGrid(DataTable dtStatus, bool bShowGrid)
{
    Result result = Result.Success;
    DataTable dtMaster = new DataTable();
    DataTable dtChild = new DataTable();

    result += InitializeDatatable(ref dtMaster, ref dtChild, "Inspection");

    foreach (DataRow dr in dtStatus.Rows)
    {
			if (dr[4].ToString() == "Inspection" && dr[5].ToString() != "0")
            {
                dtChild.Rows.Add(dr[0], dr[1], dr[2], dr[3], dr[4], dr[5], dr[6], dr[7], dr[8], IsMinDate(dr[9].ToString()), dr[colSOP], dr[colItemType], dr[12], dr[13]);
            }

            else if (dr[4].ToString()== "Inspection")
            {
                dtMaster.Rows.Add(dr[0], dr[1], dr[2], dr[3], dr[4], dr[5], dr[6], dr[7], dr[8], dr[9], dr[colSOP], dr[colItemType]);
            }
    }

    Grid gridInspStatus = (Grid)FindControl("gInspStatus");
   		if (gridInspStatus != null && bShowGrid == false)
		{
			GroupBox gbStatus = (GroupBox)FindControl("gbStatus");

			if (gbStatus != null)
			{
				gbStatus.Controls.Remove(gridInspStatus);
			}
		}


    if (dtMaster.Rows.Count > 0 && bShowGrid != false)
    {

		object objGrid = null;
		GridState gridState = null;

		if (gridInspStatus != null)
		{
			SetGridTop(gridInspStatus);

			gridState = gridInspStatus.State;
			objGrid = gridInspStatus;
		}
		else
		{
			gridState = (GridState)GetControlValueContaining("gInspStatus");
			objGrid = gridState;
		}

		if (objGrid != null)
		{
			result += LoadInspectionSubGrids(objGrid, dtMaster, dtChild);

			for (int i = 0; i < dtMaster.Rows.Count; i++)
			{
					if ( dtMaster.Rows[i].ItemArray[0].ToString() != "Successful")
					{	
						gridState.SetCellForeground(dtMaster.Rows[i].ItemArray[7].ToString(), "gcStatusI" , Color.Red);
					}
					else
					{
						gridState.SetCellForeground(dtMaster.Rows[i].ItemArray[7].ToString(), "gcStatusI" , Color.Black);
					}

			}
			gridState.Refresh(true);
		}
    }	
	else if(bShowGrid != false)
	{
		// Shown but with no master rows: a page grid is fed the empty table, or the saved state is
		// cleared and refreshed, so rows from an earlier load disappear.
		if (gridInspStatus != null)
		{
			gridInspStatus.AddData(dtMaster);
		}
		else
		{
			GridState gridReviewState = (GridState)GetControlValueContaining("gInspStatus");

			if (gridReviewState != null)
			{
				gridReviewState.ClearData();
				gridReviewState.Refresh(true);
			}
		}

	}
	return result;
}

 /// <summary>
 /// Inspection variant of the sub-grid loader. Its zoomable key opens TradeInspectionViewerApplet
 /// through ZoomInspectionDelegate, and it adds Scheduled (the due date) and Partial columns. Child
 /// rows are black for Successful or Passed.
 /// </summary>
 public Result LoadInspectionSubGrids(object oGrid,  DataTable dtMaster, DataTable dtChild)
{
    Result result = Result.Success;
    Grid gridWebGrid = oGrid as Grid;

    if (dtMaster.Rows.Count > 0)
    {
		
        if (gridWebGrid != null)
        {
            gridWebGrid.AddData(dtMaster);
			gridWebGrid.ForeColor = System.Drawing.Color.Red;

            if (dtChild.Rows.Count > 0)
            {
                GridSubColumnBind subColumn = new GridSubColumnBind();
                gridWebGrid.Columns.Add(subColumn);

                subColumn.PrimaryColumn = "gcProcessStateKeyI";
           
                gridWebGrid.SubDataSource = dtChild;

                GridColumn gcKey = new GridColumn("gcKeyI", "Number", "gcKeyI");
				gcKey.ZoomColumn = "gcKeyI";
                gcKey.ZoomDelegate = "ZoomInspectionDelegate";
                gcKey.Zoom = "Welririx.CDR.TradeLicense.TradeInspectionViewerApplet";
                gcKey.DataType = DataType.Long;
                subColumn.Columns.Add(gcKey);
				
				GridColumn gcItemCategory = new GridColumn ("gcItemTypeI", "Type", "gcItemTypeI"); 
				gcItemCategory.Width = 90;
				subColumn.Columns.Add(gcItemCategory);
				GridColumn gcItemSeriesNum = new GridColumn ("gcSeriesNumI", "#", "gcSeriesNumI"); 
				gcItemSeriesNum.Width = 30;
				subColumn.Columns.Add(gcItemSeriesNum);
				GridColumn gcItemDescription = new GridColumn ("gcItemDescriptionI", "Description", "gcItemDescriptionI"); 
				gcItemDescription.Width = 200;
				gcItemDescription.UseHTMLEditor = true;
				subColumn.Columns.Add(gcItemDescription);
				GridColumn gcAssignedTo = new GridColumn ("gcAssignedToI", "Assigned To", "gcAssignedToI"); 
				gcAssignedTo.Width = 100;
				subColumn.Columns.Add(gcAssignedTo);
				GridColumn gcDueDate = new GridColumn ("gcDueDateI", "Scheduled", "gcDueDateI"); 
				subColumn.Columns.Add(gcDueDate);
				GridColumn gcIsPartial = new GridColumn ("gcIsPartialI", "Partial", "gcIsPartialI"); 
				gcIsPartial.Width = 50;
				subColumn.Columns.Add(gcIsPartial);
				GridColumn gcItemStatus = new GridColumn ("gcItemStatusI", "Status", "gcItemStatusI"); 
				gcItemStatus.Width = 100;
				subColumn.Columns.Add(gcItemStatus);
			
				GridColumn gcProcessStateKey = new GridColumn ("gcProcessStateKeyI", "gcProcessStateKeyI", "gcProcessStateKeyI"); 
				gcProcessStateKey.HideAlways = true;
				subColumn.Columns.Add(gcProcessStateKey);

                subColumn.AddStyleColumn();
            }

            foreach (DataRow row in dtChild.Rows)
            {
                gridWebGrid.SetRowForeground(row, row["gcStatusI"].ToString() == "Successful" || row["gcStatusI"].ToString() == "Passed" ? System.Drawing.Color.Black : System.Drawing.Color.Red);
            }
        }
        else
        {
            GridState gridState = oGrid as GridState;

            if (gridState != null)
            {
                gridState.AddData(dtMaster);
                gridState.SubDataSource = dtChild;
                gridState.Refresh(true);

                foreach (DataRow row in dtChild.Rows)
                {
                    gridState.SetRowForeground(row, row["gcStatusI"].ToString() == "Successful" || row["gcStatusI"].ToString() == "Passed" ?
                        System.Drawing.Color.Black : System.Drawing.Color.Red);
                }
            }
        }
    }

    return result;
}

 /// <summary>
 /// Inspection counterpart of ZoomReviewDelegate. It reloads the same license, then refreshes only
 /// the inspection grid if the process state is unchanged since InitialLoad(string). If the process
 /// state moved on, it rebuilds the view and the status fields.
 /// </summary>
 public Result ZoomInspectionDelegate()
{
	Result result = Result.Success;
	int inspKey = 1;

	ITradeLicense oMaster = (ITradeLicense) CompList.GetByID(m_Trade) ; 
	
	if (oMaster != null)
	{
		inspKey = oMaster.TradeLicenseKey ;
		oMaster.Clear();
		oMaster.ProcessCollectionsRecursively = true;
		oMaster.TradeLicenseKey = inspKey;
		result = oMaster.LoadByKey();

		if (result.IsSuccess && !result.IsNoDataFound)
		{
			int iCurrentMilestone = (int)GetStateValue(m_CurrentMilestone);

			if (iCurrentMilestone == oMaster.ProcessState.ProcessStateKey)
                result = LoadStatusGrid(ShowAllFlag, (int)TradeGridFlags.Inspections);
			else
			{
				result += SwapView("uccStatusGrids", PagePath + "/TradeStatusGrids.ascx");
				SetControlValue(GetDecoratedName("ebStatus"), oMaster.TradeStatus.Code);
				SetControlValue(GetDecoratedName("ebProcessState"), oMaster.ProcessState.Code);
				SetControlValue(GetDecoratedName("hcComments"), oMaster.ProcessState.Comments);
			}
		}
	}
	return result;
}

/// <summary>
/// Takes rows whose type is "Formula" or "Next Renewal Date", all as master rows with no children.
/// The grid is removed when bShowGrid is false and loaded only when it is shown and has rows. On
/// the Grid path the default text colour is red and status cells in gcStatusM turn black for
/// Successful or Passed. The saved-state path loads data without colouring.
/// </summary>
public Result LoadMiscellaneousStatusGrid(DataTable dtStatus, bool bShowGrid)
{
    Result result = Result.Success;
    DataTable dtMaster = new DataTable();
    DataTable dtChild = new DataTable();

    result += InitializeDatatable(ref dtMaster, ref dtChild, "Misc");

    foreach (DataRow dr in dtStatus.Rows)
    {
			if (dr[4].ToString() == "Formula" || dr[4].ToString() == "Next Renewal Date")
		    {
                dtMaster.Rows.Add(dr[0], dr[1], dr[2], dr[3], dr[4], dr[5], dr[6], dr[7], dr[8], dr[9], dr[colSOP],dr[colItemType]);
            }
    }

    Grid gridMiscStatus = (Grid)FindControl("gMiscStatus");
	
   		if (gridMiscStatus != null && bShowGrid == false)
		{
			GroupBox gbStatus = (GroupBox)FindControl("gbStatus");

			if (gbStatus != null)
			{
				gbStatus.Controls.Remove(gridMiscStatus);
			}
		}

    if (dtMaster.Rows.Count > 0 && bShowGrid == true)
    {
		if (bShowGrid)
		{
			if (gridMiscStatus != null)
			{
				SetGridTop(gridMiscStatus);
				gridMiscStatus.AddData(dtMaster);
                gridMiscStatus.ForeColor = System.Drawing.Color.Red;
			
				for (int i = 0; i < dtMaster.Rows.Count; i++)
				{
						if ( dtMaster.Rows[i].ItemArray[0].ToString() != "Successful" && dtMaster.Rows[i].ItemArray[0].ToString() != "Passed")
						{	
							gridMiscStatus.State.SetCellForeground(dtMaster.Rows[i].ItemArray[7].ToString(), "gcStatusM" , Color.Red);
						}
						else
						{
							gridMiscStatus.State.SetCellForeground(dtMaster.Rows[i].ItemArray[7].ToString(), "gcStatusM" , Color.Black);
						}
				}
				gridMiscStatus.State.Refresh(true);
			}
			else
			{
				GridState gridMiscState = (GridState)GetControlValueContaining("gMiscStatus");

				if (gridMiscState != null)
				{
					gridMiscState.AddData(dtMaster);
					gridMiscState.Refresh(true);
				}
			}
		}
    }	
    return result;
}


/// <summary>
/// Handler for the show-all checkbox. It stores the checkbox value and swaps TradeStatusGrids.ascx
/// into uccStatusGrids again, the same step InitialLoad uses to bring the grids up.
/// </summary>
public Result OnShowAllChecked()
{
	Result result = Result.Success;

	ShowAllFlag = (bool)GetControlValue("cbShowAll");
	result += SwapView("uccStatusGrids", PagePath + "/TradeStatusGrids.ascx");
	return result;
}

/// <summary>
/// Decides which category grids may show for the license's current process state and saves the
/// answer under m_ShowGrid for LoadGridWithStyle. An invalid current milestone shows only the
/// miscellaneous grid. Otherwise the status checks defined for the process state are loaded, and
/// each effective check turns on its category. A failed load, or no checks found, leaves those
/// flags false, and the load result is returned.
/// </summary>
private Result ShowGrids(ITradeLicense oTrade)
{
	Result result = Result.Success;
	// Fields not set here, Inspections and RequiredFields, start false as struct defaults.
	ShowTradeGrid st = new ShowTradeGrid();
	st.Conditions = false;
	st.Fees = false;
	st.Miscellaneous = false;
	st.Reviews = false;

	// The current milestone may not be valid.
	if (!oTrade.IsCurrentMilestoneValid())
		st.Miscellaneous = true;
	else
	{
	IProcessStateStatusCheckCollection oStatusChecks = (IProcessStateStatusCheckCollection)
		ServerApplication.NewComponent("Welririx.CDR.TradeLicense.ProcessStateStatusCheckCollection", null ,CurrentUser);

		if (oStatusChecks != null)
		{
			oStatusChecks.ProcessState = oTrade.ProcessState.ProcessStateKey;

			result = oStatusChecks.Load();
		
			if (result.IsSuccess && result != Result.NoDataFound)
			{
				foreach (IProcessStateStatusCheck oCheck in oStatusChecks)
				{
					if (oCheck.IsEffective)
					{
						if (oCheck.CheckType == (int)EnumsMessages.ProcessStatusCheckType.Conditions ||
							oCheck.CheckType == (int)EnumsMessages.ProcessStatusCheckType.ManualConditions)
				   			st.Conditions = true;
						if (oCheck.CheckType == (int)EnumsMessages.ProcessStatusCheckType.Fees)
					    	st.Fees = true;
						if (oCheck.CheckType == (int)EnumsMessages.ProcessStatusCheckType.Reviews)
							st.Reviews = true;
						// A check whose formula handler key is above 1 turns on the miscellaneous
						// grid whatever its type. So one check can enable two grids: a Fees check
						// with handler key 2 enables both Fees and Miscellaneous.
						if (oCheck.CheckFormula.HandlerKey > 1 ||
							oCheck.CheckType == (int)EnumsMessages.ProcessStatusCheckType.ManualMisc)
				    		st.Miscellaneous = true;
						if (oCheck.CheckType == (int)EnumsMessages.ProcessStatusCheckType.Inspections)
							st.Inspections = true;
					}
				}
			}
		}
	}

	// Saved even when the status checks fail to load, so LoadGridWithStyle finds a value after
	// this runs.
	SaveStateValue(m_ShowGrid, st);

	return result;
}


/// <summary>
/// Asks the license for its status table; CheckLicenseStatus fills dtMasterStatus through ref. The
/// grids chosen by flags are loaded when the table has rows, then the status and process state
/// codes are written to the page fields. An empty table loads no grids and leaves them as they
/// were, but the codes are still written.
/// </summary>
private Result LoadStatusGrid(bool bShowAll, int flags)
{
    Result result = Result.Success;
    ITradeLicense oLicense = (ITradeLicense)CompList.GetByID(m_Trade) ; 

    DataTable dtMasterStatus = new DataTable();

    if (oLicense != null && dtMasterStatus != null)
    {
        oLicense.CheckLicenseStatus(bShowAll, ref dtMasterStatus);

        if (dtMasterStatus.Rows.Count > 0)
        {
            result = LoadGridWithStyle(dtMasterStatus, true, flags);
        }

        if (result.IsSuccess)
        {
			// Written only when loading succeeded; an empty status table leaves result as success
			// here.
			SetControlValueContaining("ebStatus", oLicense.TradeStatus.Code);
			SetControlValueContaining("ebProcessState", oLicense.ProcessState.Code);
        }
    }

    return result;
}

/// <summary>
/// Runs the loader for each selected category in a fixed order: reviews, inspections, fees,
/// conditions, miscellaneous, required fields. That order sets the vertical stacking, because each
/// placed grid takes the next GridTop. If reviews, fees and required fields all show, their tops
/// are 0, 400 and 800. Each call replaces result, so with All the returned result comes from the
/// required-fields loader. Needs the ShowTradeGrid saved by ShowGrids.
/// </summary>
private Result LoadGridWithStyle(DataTable dtStatus, bool bColorTitleBackGround, int flags)
{
	Result result = Result.Success;

	ShowTradeGrid  showTradeGrid = (ShowTradeGrid)GetStateValue(m_ShowGrid);

	if ((flags == (int)TradeGridFlags.Reviews) || (flags == (int)TradeGridFlags.All))
	{
		result = LoadReviewStatusGrid(dtStatus, showTradeGrid.Reviews);
	}
	if ((flags == (int)TradeGridFlags.Inspections) || (flags == (int)TradeGridFlags.All))
	{
		result = LoadInspectionStatusGrid(dtStatus, showTradeGrid.Inspections);
	}
	if ((flags == (int)TradeGridFlags.Fees) || (flags == (int)TradeGridFlags.All))
	{
		result = LoadFeeStatusGrid(dtStatus, showTradeGrid.Fees);
	}
	if ((flags == (int)TradeGridFlags.Conditions) || (flags == (int)TradeGridFlags.All))
	{
		result = LoadConditionStatusGrid(dtStatus, showTradeGrid.Conditions);
	}
	if ((flags == (int)TradeGridFlags.Miscellaneous) || (flags == (int)TradeGridFlags.All))
	{
		result = LoadMiscellaneousStatusGrid(dtStatus, showTradeGrid.Miscellaneous);
	}
	if ((flags == (int)TradeGridFlags.RequiredFields) || (flags == (int)TradeGridFlags.All))
	{
		result = LoadRequiredFieldsStatusGrid(dtStatus);
	}
	return result;
}

/// <summary>
/// Styles rows of the gRevStatus grid from a table whose column 1 is a Y flag, column 0 a status
/// and column 3 an item status. Rows are addressed as _AUTOKEY_ plus their position, so table order
/// is taken to match grid row order; the third row is _AUTOKEY_2.
/// </summary>
public Result DecorateGrid(DataTable dtChild)
{
    Result result = Result.Success;
    bool bShaded = true;
    Grid gReviewStatus = (Grid)FindControl("gRevStatus");
    int rowCount = 0;


    if (gReviewStatus != null)
    {

        foreach (DataRow row in dtChild.Rows)
        {
            string key = "";
            key = "_AUTOKEY_" + rowCount.ToString();

            if (key != null && key.Length > 0)
            {
                // Make all the required grey...
                if (row[1].ToString() == "Y")
                {
                    // bShaded never changes, so every Y row gets the grey background. The row
                    // style is set only if that call succeeded.
                    if (bShaded)
                        result = gReviewStatus.SetRowBackground(key, System.Drawing.Color.FromArgb(240, 238, 230));
                        
                    if (result.IsSuccess)
                        result = gReviewStatus.SetRowStyle(key, true, false, false);
                }

                //If row is failed then color the row 
                else if (row[0].ToString() == "Failed")
                {
                    result = gReviewStatus.SetRowForeground(key, System.Drawing.Color.Red);
                }

                // If the status is marked Pending then color it red
                if (result.IsSuccess && row[3].ToString().IndexOf("Pending") >= 0)
                {
                    result = gReviewStatus.SetCellForeground(key, "gcItemStatus", System.Drawing.Color.Red);
                }
            }

            // The counter advances for every row, styled or not, so each key stays aligned with
            // its row's position.
            rowCount++;
        }
    }
    return result;

}

/// <summary>
/// Builds empty master and child tables whose column names carry a suffix per category: Review R,
/// Inspection I, Fee Fee, Condition C, Misc M, Required RF; any other type gets no suffix. For
/// example, "Fee" yields gcStatusFee and gcProcessStateKeyFee, the names the fee loaders colour and
/// link on. Both tables share twelve columns in status-table order, and the child table adds
/// gcSeriesNum and gcIsPartial. Key and process state key are Int32 columns, so values added there
/// must convert to integers.
/// </summary>
public Result InitializeDatatable(ref DataTable dtMaster, ref DataTable dtChild, String StatusType)
{
    string cSuffix = "";
	switch(StatusType) 
	{ 
		case "Review":
			cSuffix = "R";
			break;
		case "Inspection":
			cSuffix = "I";
			break;
		case "Fee":
			cSuffix = "Fee";
			break;		
		case "Condition":	
			cSuffix = "C";
			break;
		case "Misc":	
			cSuffix = "M";
			break;	
		case "Required":	
			cSuffix = "RF";
			break;	
	} 
	
    Result result = Result.Success;
    DataTable myMaster = new DataTable();
    DataTable myChild = new DataTable();

    myMaster.Columns.Add("gcStatus" + cSuffix, typeof(System.String));
    myMaster.Columns.Add("gcTitle" + cSuffix, typeof(System.String));
    myMaster.Columns.Add("gcItemDescription" + cSuffix, typeof(System.String));
    myMaster.Columns.Add("gcItemStatus" + cSuffix, typeof(System.String));
    myMaster.Columns.Add("gcType" + cSuffix, typeof(System.String));
    myMaster.Columns.Add("gcKey" + cSuffix, typeof(System.Int32));
	myMaster.Columns.Add("gcDPDesc" + cSuffix, typeof(System.String));
    myMaster.Columns.Add("gcProcessStateKey" + cSuffix, typeof(System.Int32));
    myMaster.Columns.Add("gcAssignedTo" + cSuffix, typeof(System.String));
    myMaster.Columns.Add("gcDueDate" + cSuffix, typeof(System.String));
    myMaster.Columns.Add("gcSop" + cSuffix, typeof(System.String));
    myMaster.Columns.Add("gcItemType" + cSuffix, typeof(System.String));
    
    // Copy gives the caller its own table with the same columns; through ref it replaces whatever
    // table was passed in.
    dtMaster = myMaster.Copy();

    myChild.Columns.Add("gcStatus" + cSuffix, typeof(System.String));
    myChild.Columns.Add("gcTitle" + cSuffix, typeof(System.String));
    myChild.Columns.Add("gcItemDescription" + cSuffix, typeof(System.String));
    myChild.Columns.Add("gcItemStatus" + cSuffix, typeof(System.String));
    myChild.Columns.Add("gcType" + cSuffix, typeof(System.String));
    myChild.Columns.Add("gcKey" + cSuffix, typeof(System.Int32));
	myChild.Columns.Add("gcDPDesc" + cSuffix, typeof(System.String));
    myChild.Columns.Add("gcProcessStateKey" + cSuffix, typeof(System.Int32));
    myChild.Columns.Add("gcAssignedTo" + cSuffix, typeof(System.String));
    myChild.Columns.Add("gcDueDate" + cSuffix, typeof(System.String));
    myChild.Columns.Add("gcSop" + cSuffix, typeof(System.String));
    myChild.Columns.Add("gcItemType" + cSuffix, typeof(System.String));
    myChild.Columns.Add("gcSeriesNum" + cSuffix, typeof(System.String));
    myChild.Columns.Add("gcIsPartial" + cSuffix, typeof(System.String));
    
    dtChild = myChild.Copy();

    return result;
}

/// <summary>
/// Returns the date text unchanged, or an empty string when the text is empty or appears anywhere
/// inside the current-culture text of DateTime.MinValue. Because the test is a substring match, any
/// date text that is part of the minimum value's text is also blanked.
/// </summary>
private string IsMinDate(string date)
{
    string returnDate = "";
	string minDate = DateTime.MinValue.ToString();

	int length = date.Length;
    if ( length > 0 && minDate.IndexOf(date) == -1)
    {
        returnDate = date;
    }

    return returnDate;
}

/// <summary>
/// Sets the grid's CSS top from GridTop. Each call uses up one slot, so the next grid lands 400
/// further down.
/// </summary>
private void SetGridTop(Grid grid)
{
	grid.Style["Top"] = GridTop.ToString();
}

	}
}
