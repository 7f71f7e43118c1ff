/*
 * Manages the list of conditions attached to one trade license, which is kept in the applet's
 * component list under the id "TradeLicense". InitView and InitViewEx load the license by key, and
 * InitViewEx and InitialLoad collect the client IDs of grids in the page. That list is saved with
 * the applet state between requests, and GetGridID uses it to turn the short name "gConditions"
 * into the grid's full id. Adding or changing a condition opens the child condition applet, and
 * its close callback, LoadCondition, reloads the conditions and refreshes the grid. Deletion and
 * direct row edits read the grid state instead. The condition type popup stores the id of the
 * control that opened it in session, and PopupClosed reads it back.
 */
#region "Imports"
using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using Welririx.UI.Web;
using Welririx.UI.Web.Data;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Views;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;   
using Welririx.Resources;
using Welririx.UI.Web.Controls;

using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections.Generic;
#endregion

namespace Welririx.CDR.TradeLicense
{
	public class TradeConditionGridApplet : ContainedVisualApplet
	{
		/// <summary>
		/// Component id of the trade license in CompList; every method that needs the license looks
		/// it up with this id.
		/// </summary>
		private const string m_Trade = "TradeLicense";

		/// <summary>
		/// List object to keep track of grid names that are passed in 
		/// </summary>
		private ArrayList m_GridNamesList = null;	
		/// <summary>
		/// Action flags: 1 makes GetGridCellData read the grid's added rows and any other value
		/// reads its updated rows. OnConditionAdd also passes 1 to the child applet.
		/// </summary>
		private const int m_nActionAdd = 1;
		private const int m_nActionUpd = 2;
		/// <summary>
		/// State key under which m_GridNamesList is saved by SaveStateSettings and restored by
		/// RetrieveStateSettings.
		/// </summary>
		private const string m_GridNames = "GridNames";
		
		/// <summary>
		///  Session parameter for conditions grid applet
		/// </summary>
		private string m_KeyFromPopup = "KeyFromPopup";

		/// <summary>
		///  Path to the page code.
		/// </summary>
		protected override string PageUrl
		{
			get { return this.PagePath + "/TradeConditionGrid.ascx";  }
		}

		/// <summary>
		/// Session key prefixed with the instance id, so each applet instance has its own key. It
		/// holds the source id that PopupClosed later writes the selected key back to.
		/// </summary>
		protected string SessionPopupSource
		{
			get { return ((VContext.InstanceId + "_SOURCE")); }
		}

		/// <summary>
		/// Executed when applet object re-creates.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result result = base.SetDefaultValues();
			// The popup flag is reset and a new, empty grid name list starts on each re-creation.
			SaveStateValue(m_KeyFromPopup, false);
			m_GridNamesList = new ArrayList();
			if(result.IsSuccess)			
			{
				// Only when the base succeeded is the component list emptied and the trade license
				// registered under m_Trade. Every later CompList.GetByID(m_Trade) call depends on
				// this step.
				if(this.CompList!=null)
				{
					this.CompList.Clear();
				}	
				this.CompList.Add("Welririx.CDR.TradeLicense.TradeLicense",m_Trade);
			}
			return result;
		}

		/// <summary>
		/// Executed when applet is distroyed.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(m_GridNames);
			ClearStateValue(m_KeyFromPopup);
			// ExtCond is the flag set by InitViewEx and read by InitialLoad.
			ClearStateValue("ExtCond");

		}

		/// <summary>
		/// Map values from system object(VBFSAPPLINST) to applet fields
		/// </summary>
		/// <returns></returns>
		protected override Result RetrieveStateSettings()
		{
			Result result = Result.Success;
			result=base.RetrieveStateSettings();			
			// Restoring the list here lets GetGridID resolve grid names on postbacks after the one
			// that collected them.
			m_GridNamesList = (ArrayList)this.GetStateValue(m_GridNames);
			return result;
		}


		/// <summary>
		/// Save values to system object (VBFSAPPLINST)
		/// </summary>
		protected override void SaveStateSettings (bool final)
		{
			base.SaveStateSettings (final);
			// The list is written back on every save, including entries added during this request.
			SaveStateValue(m_GridNames,m_GridNamesList);
		}

		/// <summary>
		/// Overridden. Populates parameter fields based on provided key.
		/// </summary>
		/// <remarks>
		/// Used to suppress unneccessary DB hits in special cases when primary key is known and
		/// and user cannot go back to change primary component.
		/// </remarks>
		/// <param name="key">Key</param>
		/// <returns>Result</returns>
		public override Result InitView(object key)
		{
			Result		result = Result.Success;
			if(result.IsSuccess && key != null)
			{
				// Only integer keys above 1 load a license. For example, a key of 1 or a string
				// key skips the load but still reaches base.InitView.
				if(key is int && (int)key > 1)
				{
					ITradeLicense tradeLicense;
					tradeLicense = (ITradeLicense)this.CompList.GetByID(m_Trade);
					tradeLicense.Clear();	
					tradeLicense.TradeLicenseKey = (int)key;
					result = tradeLicense.LoadByKey();
				}		
				// A load failure is added to the base view's result, so it reaches the caller.
				result += base.InitView(key);
			}
			return result;
		}


		/// <summary>
		/// Runs the base initialization first and then scans the hosting container. When the
		/// container has controls, ExtCond is set so that InitialLoad anchors the grid to the
		/// bottom and right edges. When a key above 1 is given, the license is loaded and that load
		/// result replaces the base result.
		/// </summary>
		public override Result InitViewEx (object key, UserControlContainer ucc)
		{
			Result  result = Result.Success;
			result = base.InitViewEx (key, ucc);
			if (result.IsSuccess)
			{			
				if (ucc.Controls.Count > 0)
				{
					SaveStateValue("ExtCond", true);
                    // Only the direct children of the container and their children are searched,
                    // so a grid nested deeper is not recorded.
                    foreach (Control g in ucc.Controls)
					{
						foreach(Control control in g.Controls)
						{
							if(control != null )
							{					
								Welririx.UI.Web.Controls.Grid grid = (Control)control as Welririx.UI.Web.Controls.Grid;
								// Grids with an empty client id are skipped, and nothing is
								// recorded while the list is null.
								if(grid != null && m_GridNamesList != null && grid.ClientID.Length > 0 )
								{	
									m_GridNamesList.Add(grid.ClientID.ToString());
								}									
							}
						}				
					}
				}

				if(key != null && key is int && (int)key > 1)
				{
					ITradeLicense tradeLicense;
					tradeLicense = (ITradeLicense)this.CompList.GetByID(m_Trade);
					tradeLicense.Clear();	
					tradeLicense.TradeLicenseKey = (int)key;
					result = tradeLicense.LoadByKey();
				}
			}
			return result;
		}

		/// <summary>
		/// Executes when the applet loads for the first time.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result res = base.InitialLoad();
			int appletKey = this.ParentDelegate.AppletID;					
			Grid grid = (Grid) this.FindControl("gConditions");
			if(grid != null)
			{			
				// The null check comes first because ExtCond is only saved when InitViewEx found
				// controls in the container.
				if( this.GetStateValue("ExtCond") != null  && (bool)this.GetStateValue("ExtCond") )
				{
					grid.FollowsBottomEdge = true;
					grid.FollowsRightEdge = true;
				}
				// Access rights are applied before the grid id is recorded, and the rights result
				// is added into the load result.
				res += SetAccessFromType();

				// This adds the grid's own id, so GetGridID("gConditions") can resolve it even
				// without a container. The same id may already have been added by InitViewEx;
				// GetGridID returns the first match.
				if(m_GridNamesList != null && grid.ClientID.Length > 0)
				{			
					m_GridNamesList.Add(grid.ClientID.ToString());
				}	
			}
			return res;
		}


		public override Result OnValidate()
		{
			Result res = Result.Success;
			// No checks are added on top of the base validation.
			res = base.OnValidate();		
			return res;
		}


		#region "Grid Event Handlers" 
		
		/// <summary>
		/// Adds or updates a condition from the grid data.
		/// </summary>		
		private	Result DoAddOrUpdateCondition(int nAction) 
		{			
			// Builds a Condition component from the single added row (nAction 1) or the single
			// updated row (nAction 2) of gConditions, then saves it through the license. For an
			// update, the existing condition is loaded by its ConditionKey and its fields are
			// overwritten. For an add, the new condition is attached to the license. The result is
			// Success, error 1004 when a date cell cannot be converted, or whatever AddCondition
			// or UpdateCondition returns.
			Result result = Result.Success;
			
			IConditionType cType = (IConditionType)NewComponent("Welririx.CDR.TradeLicense.ConditionType");
			ICondition condition = (ICondition)NewComponent("Welririx.CDR.TradeLicense.Condition");
			
			String gridName = "gConditions";	
			ITradeLicense tradeLicense = (ITradeLicense)CompList.GetByID(m_Trade);						
			if (tradeLicense != null)
			{
				String sType = GetGridCellData("ConditionType.ConditionTypeKey", gridName, nAction);
				// The type key arrives as a string because GetGridCellData returns each cell's
				// value as text.
				int iType = (int)TypeDescriptor.GetConverter(typeof(int)).ConvertFromString(sType);

				if (nAction == m_nActionUpd)
				{						
					String timeSt = GetGridCellData("ConditionKey", gridName, nAction);
					condition.ConditionKey = (int)TypeDescriptor.GetConverter(typeof(int)).ConvertFromString(timeSt);

					condition.LoadByKey();
				} 
				else
				{			
					// A new condition is linked to the license here. For an update, the loaded
					// condition keeps its own license.
					condition.TradeLicense = tradeLicense;
				}

				condition.ConditionType.Code = GetGridCellData("ConditionType.Code", gridName, nAction) ;
				condition.ConditionType.ConditionTypeKey = iType;
				condition.ApprovalCode.Code = GetGridCellData("ApprovalCode.Code", gridName, nAction);	

				if (nAction == m_nActionUpd)
				{						
					String timeSt = GetGridCellData("ApprovedDateTime", gridName, nAction);
					// A date that cannot be converted becomes error 1004. That failure then skips
					// every later step guarded by result.IsSuccess, including the save.
					try
					{
						condition.ApprovedDateTime = (DateTime) TypeDescriptor.GetConverter(typeof(DateTime)).ConvertFromString(timeSt);
					}
					catch (Exception exception)
					{
						result = new Result(1004, ResultSeverity.Error, exception.Message, exception); 
					}
				
					if (result.IsSuccess)
					{
						// The approver and applicant ids are copied only when the approved date
						// converted.
						condition.ApprovedBy.EmployeeID = GetGridCellData("ApprovedBy.EmployeeID", gridName, nAction);
						condition.AppliedBy.EmployeeID = GetGridCellData("AppliedBy.EmployeeID", gridName, nAction);
					}
					
					if(result.IsSuccess)
					{	
						timeSt = GetGridCellData("AppliedDateTime", gridName, nAction);
						try
						{
							condition.AppliedDateTime = (DateTime) TypeDescriptor.GetConverter(typeof(DateTime)).ConvertFromString(timeSt);
						}
						catch (Exception exception)
						{
							result = new Result(1004, ResultSeverity.Error, exception.Message, exception); 
						}
					}

					String txt = GetGridCellData("IsSupervisorRequired", gridName, nAction); 
					// Only the exact text "Y" gives true. Any other value, including "" for a
					// missing cell, gives false.
					condition.IsSupervisorRequired = (txt.ToString() == "Y" ? true : false);
				}


				if (result.IsSuccess)
				{
					// On the add path the result is still Success here, so this and the comments
					// below are always copied for an add.
					condition.AssignedTo.EmployeeID = GetGridCellData("AssignedTo.EmployeeID", gridName, nAction);						
				}

				if (result.IsSuccess)
				{	
					condition.Comments = GetGridCellData("Comments", gridName, nAction);
				}

				if (nAction == m_nActionUpd)
				{						
					String timeSt = GetGridCellData("ConditionKey", gridName, nAction);						
					// The key is taken from the row again after the field copies, so the update is
					// sent with the row's own key.
					condition.ConditionKey = (int)TypeDescriptor.GetConverter(typeof(int)).ConvertFromString(timeSt);
					// An update is sent only when both dates parsed; otherwise the error 1004 is
					// returned.
					if (result.IsSuccess)
					{
						result = tradeLicense.UpdateCondition(condition);
					}
				}
				else if (result.IsSuccess )
				{
					result = tradeLicense.AddCondition(condition);							
				}	

				// Whatever the result, a license key above 1 refreshes the grid state and reloads
				// the license. For example, a failed update on license 25 still refreshes and
				// reloads.
				if (tradeLicense.TradeLicenseKey > 1)
				{
					String gridID = GetGridID(gridName);

					GridState gs  = (GridState)GetControlValue(gridID);
					if (gs != null)
					{
						gs.Refresh(true);
					}
					tradeLicense.LoadByKey();		
				}	
			}
			return result;
		}			

		
		/// <summary>
		/// Opens the condition applet to add a condition.
		/// </summary>
		public Result OnConditionAdd()
		{
			Result result = Result.Success;
			try
			{
				ITradeLicense tradeLicense;				
				tradeLicense = (ITradeLicense)this.CompList.GetByID(m_Trade);
				if (null != tradeLicense)
				{							
                    // The child applet receives the add flag, the license key and "Add", and calls
                    // LoadCondition when it closes. If the license is missing, nothing opens and
                    // Success is returned.
                    result = CallChildApplet("Welririx.CDR.TradeLicense.TradeConditionApplet", new EventDelegate(LoadCondition), new object[] { m_nActionAdd, tradeLicense.TradeLicenseKey, "Add" });
				}

			}
			catch (Exception exception)
			{
				// An exception is shown in an error box, and the method still returns Success
				// unless CallChildApplet had already returned a result.
				OpenErrorBox(exception);				
			}
			return result;
		}
		
		/// <summary>
		/// EventDelegate for the window being closed.
		/// </summary>
		/// <param name="keys"></param>
		/// <returns></returns>
		public Result LoadCondition(params object[] keys)
		{			
			Result result = Result.Success;
			// The grid state is found by a control value name containing "gConditions", without
			// the grid name list. The passed keys are ignored and the result is always Success.
			GridState gridState = (GridState)GetControlValueContaining( "gConditions" );
			if (gridState != null)			
			{		   
				ITradeLicense tradeLicense = (ITradeLicense)this.CompList.GetByID(m_Trade);
				tradeLicense.Conditions.Load();	
				gridState.Refresh(true); 
			}	
			return result;
		}
		
		/// <summary>
		/// Opens the condition applet to change the given condition.
		/// </summary>
		public Result OnConditionChange(object key)
		{			
			Result result = Result.Success;
			try
			{						
				ITradeLicense tradeLicense;								
				tradeLicense = (ITradeLicense)this.CompList.GetByID(m_Trade);
				if (null != tradeLicense)
				{							
                    // Same as OnConditionAdd, except that the condition key takes the place of the
                    // add flag and "Update" replaces "Add".
                    result = CallChildApplet("Welririx.CDR.TradeLicense.TradeConditionApplet", new EventDelegate(LoadCondition), new object[] { key, tradeLicense.TradeLicenseKey, "Update" });
				}
			}
			catch (Exception exception)
			{
				OpenErrorBox(exception);							
			}
			return result;			
		}
		
		/// <summary>
		/// Executed when the delete button is clicked.
		/// </summary>		
		public Result OnConditionDelete()
		{			
			Result result = Result.Success;
			
			ICondition condition = (ICondition) NewComponent("Welririx.CDR.TradeLicense.Condition");
			ITradeLicense tradeLicense = (ITradeLicense)CompList.GetByID(m_Trade);						
			String gridID = GetGridID("gConditions");
			if (gridID != null)
			{
				object	obj = GetControlValue(gridID); 
				if(obj is Welririx.UI.Web.Controls.GridState)
				{
					ArrayList deletedKeys = ((GridState)obj).DeletedKeys;	
					// A condition is deleted only when exactly one row was deleted. With zero or
					// several deleted rows nothing is deleted, but the grid and license are still
					// refreshed below.
					if(deletedKeys.Count == 1)
					{
						String ctypeKey = deletedKeys[0].ToString();	

						try     //convert
						{
							condition.ConditionKey = (int)TypeDescriptor.GetConverter(typeof(int)).ConvertFromString(ctypeKey);
						}
						catch (Exception exception)
						{
							// A key that cannot be converted becomes error 1004 and skips the
							// delete.
							result = new Result(1004, ResultSeverity.Error, exception.Message, exception); 
						}
					
						if(result.IsSuccess)
						{
							// Keys of 1 or less are not sent to DeleteCondition.
							if (condition.ConditionKey > 1)
							{  	
								result = tradeLicense.DeleteCondition(condition);							
							}
						}
					}
					
					if (tradeLicense != null && tradeLicense.TradeLicenseKey > 1)
					{
						GridState gs  = (GridState)GetControlValue(gridID);
						if (gs != null)
						{
							gs.Refresh(true);
						}
						tradeLicense.LoadByKey();	
					}
				}
			}
			return result;
		}

		public Result TradeConditionTypePopup()
		{				
			Result		result	= Result.Success;
			object[] objs;

			// The popup receives true and then the license's type key, loading the license first
			// when it is not loaded. These two values match the parameters of the (bool, int)
			// InitView overload of TradeConditionTypePopupApplet. If the license is missing, the
			// second entry stays null.
			objs		= new object[2];
			objs[0]		= true;
			ITradeLicense LicType;
			LicType = (ITradeLicense)	CompList.GetByID(m_Trade);
			if (LicType != null)
			{				
				if (!LicType.IsLoaded)
				{
					LicType.LoadByKey();
				} 
				objs[1] =  LicType.LicenseType.LicenseTypeKey;
			}

			// The source id is stored before the popup opens, so PopupClosed knows which control
			// to write the selected key into.
			VContext.Session[SessionPopupSource]=VContext.SourceID;	

            result = CallChildApplet("Welririx.CDR.TradeLicense.TradeConditionTypePopupApplet", new EventDelegate(PopupClosed), objs);
			return result;	
		}


		public Result PopupClosed(params object[] info)
		{		
			GridState gridState = FindGridState( "gConditions" );
			
			// Runs only when the popup returned its search grid state and a source id is still in
			// session. The session entry is removed, so it is used once.
			if(info != null && info.Length > 0 && info[0] is GridState && VContext.Session[SessionPopupSource] != null)
			{
				string source=(string)VContext.Session[SessionPopupSource];
				VContext.Session.Remove(SessionPopupSource);
				GridState tbSearchGridControlState = info[0] as GridState;
				if(tbSearchGridControlState != null && tbSearchGridControlState.SelectedRows.Count > 0)
				{					
					// For each selected row, a ConditionType.ConditionTypeKey value above 1 is
					// written into column index 10 of the conditions grid's "_EDITOR_RECORD_"
					// record. The break leaves only the cell loop, so with several selected rows
					// the last qualifying row's value is the one that remains.
					foreach( GridState.GridRow selectedRow in (CollectionBase)tbSearchGridControlState.SelectedRows )
					{
						foreach( GridState.GridCell cell in selectedRow.Cells)
							{
								if(cell.Column.ID != null )
								{	
									String bind = cell.Column.Bind; 	
									if (bind.CompareTo("ConditionType.ConditionTypeKey") == 0 )
									{
										int ctk = int.Parse(((cell.Value)).ToString());							
										if (ctk > 1)
										{
											if (null != gridState)
											{												
												gridState.SetCellValue("_EDITOR_RECORD_", gridState.Columns[10], ctk);
											}
											break;
										}
									}
								}
							}
					}
				}
				// After the grid update, the popup's selected key is converted to a string and set
				// as the value of the source control, and that result is returned.
				if(tbSearchGridControlState.SelectedKey != null)
				{					
					return SetControlValue(source,((Welririx.Core.Converter.CastToString(tbSearchGridControlState.SelectedKey))));				

				}
			}			
			return Result.Success;
		}


		
		/// <summary>
		/// Must provide the name of the grid to be worked on. If for some reason more than one rows was added / updated
		/// it will pick the one with lowest index.
		/// </summary>
		/// <param name="sBind">Field to look for.</param>
		/// <param name="sGridName">Grid name without the id.</param>
		/// <param name="nActionFlag">1 = Adds 2 = Updated.</param>
		/// <returns></returns>
		private string GetGridCellData(string sBind, string sGridName, Int32 nActionFlag)
		{			
			// Returns the text of the cell whose column bind equals sBind in the one added row
			// (flag 1) or the one updated row (any other flag). The row collection must hold
			// exactly one row. For example, with two updated rows, or an unknown bind or grid
			// name, the result is "". Columns without an ID are skipped.
			String ret="";
			string sGridID=""; 			
			if(sGridName!=null && sGridName.Length>0)
			{
				sGridID = GetGridID(sGridName);
				if (sGridID != null)
				{
					GridState gs = GetControlValue(sGridID) as GridState;								

					if (gs != null)
					{						
						GridState.GridRowCollection grc=null;						
						if(nActionFlag==1)
						{
							grc = gs.AddedRows;
						}
						else
						{
							grc = gs.UpdatedRows;
						}

						if(grc.Count==1)
						{						
							foreach(GridState.GridCell gc in grc[0].Cells)
							{						
								if(gc.Column.ID != null )
								{	
									String bind = gc.Column.Bind; 					
									if (bind.CompareTo(sBind) == 0 )
									{							
										ret = ((gc.Value)).ToString();
										break;
									}
								}
							}					
						}
					}
				}
			}
			return ret;
		}


		/// <summary>
		/// Gets the full GridID
		/// </summary>
		/// <param name="sGridID"></param>
		/// <returns></returns>
		private string GetGridID(string sGridID)
		{
			// If no name matches, or the list is empty, the result is "". This method throws if
			// the list is null.
			string ret="";
			// Matching is by suffix and the first entry wins. For example, "gConditions" matches
			// any recorded id ending in "gConditions".
			foreach (Object obj in m_GridNamesList)
			{
				if (((string)obj).EndsWith(sGridID))
				{
					ret=(string)obj;
					break;
				}
			}
			return ret;
		}

		private GridState FindGridState(string sGridID)
		{
			// A control value matches when its key equals the name or contains "_" followed by the
			// name. Its value must then have exactly the type name
			// Welririx.UI.Web.Controls.GridState. The first match in enumeration order is
			// returned, or null if there is none.
			string sTest="_" + sGridID;
			IDictionaryEnumerator enumerator = VContext.ControlValues.GetEnumerator ();
			while (enumerator.MoveNext () )
			{
				if (enumerator.Key.ToString() == sGridID || enumerator.Key.ToString().IndexOf(sTest) != -1 )
				{
					if (enumerator.Value.GetType().FullName == "Welririx.UI.Web.Controls.GridState")
					{
						return (GridState) enumerator.Value;
					}
				}
			}
			return null;		
		}
		#endregion
		
		private Result SetAccessFromType()
		{
			Result res = Result.Success;
			if(this.ParentDelegate!=null)
			{
				string baseAccPath= null;
				string atype = null;	
				// Both properties must be present, or no rights are changed. They are read from
				// the parent delegate as strings.
				baseAccPath = (string)GetDelegateProperty(this.ParentDelegate,("BaseAccessPath"));
				atype = (string)GetDelegateProperty(this.ParentDelegate,("AccessType"));
				string path = "";
				string path1 = "";
				if(baseAccPath!=null && atype!=null) 
				{
					Grid gd = (Grid)this.FindControl(this.GetDecoratedName("gConditions"));
					if (gd != null)
					{
						// path is the same for both access types, and only path1 differs. Any
						// other AccessType leaves both paths "", so rights are checked against
						// bare names such as "Add" and "Add/Status/" plus the status code.
						switch (atype)
						{
							case "RecordReviewResult":										
								path = baseAccPath + "View Conditions/View Conditions/";					
								path1 = "CDR/Trade License/Status Codes/Review/Record Review Results/View Conditions/View Conditions/";
								break;
							case "RecordResult":
								path = baseAccPath + "View Conditions/View Conditions/";				
								path1 = "CDR/Trade License/Status Codes/Inspection/Record Inspection Results/View Conditions/View Conditions/";
								break;						
						}
						ITradeLicense license = (ITradeLicense)this.CompList.GetByID(m_Trade);
						if (license != null)
						{
							
						// Each right pairs a path under the parent's base path with a
						// status-specific path. For example, AccessType "RecordResult" and status
						// code X check "...Record Inspection Results/View Conditions/View
						// Conditions/Add/Status/X". The view right decides whether the grid is
						// shown.
						gd.CanAdd=this.CurrentUser.HaveAccRight(path+"Add", path1+"Add/Status/" + license.TradeStatus.Code );
						gd.CanEdit=this.CurrentUser.HaveAccRight(path+"Update", path1+"Update/Status/" + license.TradeStatus.Code );
						gd.CanDelete=this.CurrentUser.HaveAccRight(path+"Delete", path1+"Delete/Status/" + license.TradeStatus.Code );
						res += ShowControl(this.GetDecoratedName("gConditions"),this.CurrentUser.HaveAccRight(path+"View Conditions",path1+"View/Status/" + license.TradeStatus.Code ));
						}
					}
				}
			}
			return res;
		}

		/// <summary>
		/// Same rights as SetAccessFromType, but set on the grid state and on the "_Outer" wrapper.
		/// </summary>
		protected override Result LoadPrimaryComponent()
		{
			Result res = base.LoadPrimaryComponent();		
			if(this.ParentDelegate!=null)
			{
				string baseAccPath= null;
				string atype = null;	
				baseAccPath = (string)GetDelegateProperty(this.ParentDelegate,("BaseAccessPath"));
				atype = (string)GetDelegateProperty(this.ParentDelegate,("AccessType"));
				string path = "";
				string path1 = "";
				if(baseAccPath!=null && atype!=null) 
				{
					// This works on the stored grid state instead of the Grid control, and on the
					// "_Outer" wrapper for visibility. The result of the base load is kept and the
					// ShowControl result is added to it.
					GridState gs = (GridState)GetControlValueContaining("gConditions"); 
					if (gs != null)
					{
						switch (atype)
						{
							case "RecordReviewResult":										
								path = baseAccPath + "View Conditions/View Conditions/";					
								path1 = "CDR/Trade License/Status Codes/Review/Record Review Results/View Conditions/View Conditions/";
								break;
							case "RecordResult":
								path = baseAccPath + "View Conditions/View Conditions/";
								path1 = "CDR/Trade License/Status Codes/Inspection/Record Inspection Results/View Conditions/View Conditions/";
								break;
						}
						ITradeLicense license = (ITradeLicense)this.CompList.GetByID(m_Trade);
						if (license != null)
						{
							gs.CanAdd=this.CurrentUser.HaveAccRight(path+"Add", path1+"Add/Status/" + license.TradeStatus.Code );
							gs.CanEdit=this.CurrentUser.HaveAccRight(path+"Update", path1+"Update/Status/" + license.TradeStatus.Code );
							gs.CanDelete=this.CurrentUser.HaveAccRight(path+"Delete", path1+"Delete/Status/" + license.TradeStatus.Code );
							res += ShowControl(this.GetDecoratedName("gConditions")+"_Outer",this.CurrentUser.HaveAccRight(path+"View Conditions",path1+"View/Status/" + license.TradeStatus.Code ));
						}
					}
				}
			}
			return res;
		}
	}
}
