using System;
using System.Collections;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls.Definitions;
using Welririx.CDR.TradeLicense;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A child applet for selecting License Categories to words a License of a given License Type.
	/// The list of Categories in the list is limited to current (Expire Date > Today) linked to the arguement License Type.
	/// This allows modal selection of Categories with in the appropriate context.
	/// Upon a cancelled select the applet returns an empty code, otherwise the Category Code is returned.
	/// </summary>
	public class TradeLicenseCategoryPopupApplet : ChildVisualApplet
	{
		#region Constructor
		public TradeLicenseCategoryPopupApplet() { }
		#endregion

		#region Members
		private const string POPUPTITLE = "License Category";
		private const string m_LICTYPE = "LicenseType";
		#endregion

		#region Methods
		/// <summary>
		/// PageUrl returns the path to the web page for this applet.  
		/// </summary>
		protected override string PageUrl
		{
			get { return base.PagePath + "/TradeLicenseCategoryPopup.aspx"; }
		}

		/// <summary>
		/// InitialCode represent the seledtec License Category code to open with.
		/// </summary>
		protected string InitialCode
		{
			get
			{
				// Falls back to an empty code when no state was saved, so the searches can call
				// Trim without checking for null.
				if (GetStateValue("InitialCode") == null) return "";
				else return (string)GetStateValue("InitialCode");
			}
			set{ SaveStateValue("InitialCode", value); }
		} 

		/// <summary>
		/// Overrides the base method.  This method must load up the business objects that this applet will use.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result oResult = base.SetDefaultValues();
			if (oResult.IsSuccess)
			{
				CompList.Add("Welririx.CDR.TradeLicense.LicenseType",m_LICTYPE);
			}
			return oResult;
		}

		/// <summary>
		/// Calls the modal window to prepare the select and accept categories 
		/// from the License Type that owns this applet.
		/// </summary>
		public override Result InitView()
		{
			Result oResult = Result.Success;
			try
			{
				//call the modal window with all these params.
				oResult = OpenModalWindow( PageUrl , 625 , 586 , POPUPTITLE );
			}
			catch (Exception ex)
			{
				OpenErrorBox(ex);
			}

			return oResult;
		}
		public Result InitView(string initialType, string initialCode)
		{
			Result oResult = Result.Success;
			try
			{
				//Load the grid with the data !!!
				ILicenseType oOwningType = (ILicenseType) CompList.GetByID(m_LICTYPE);
				if (oOwningType != null)
				{
					// Sets the license type code before the window opens. InitialLoad then reloads
					// the type by this ID.
					oOwningType.LicenseType = initialType;
				}

				InitialCode = initialCode;
				
				//call the modal window with all these params.
				oResult = OpenModalWindow( PageUrl , 675 , 586 , POPUPTITLE );
			}
			catch (Exception ex)
			{
				OpenErrorBox(ex);
			}

			return oResult;
		}

		protected override Result InitialLoad()
		{
			Result oResult = Result.Success; 
			oResult += base.InitialLoad();
			oResult += LoadLicenseCategory(true);
			//load the previous version !!!
			ILicenseType oOwningType = (ILicenseType) CompList.GetByID(m_LICTYPE);
			if (oOwningType != null)
			{
				//do not display code if its a fresh load
				//ie the servce type key is one or less
				if (oOwningType.LicenseTypeKey > 1)
				{
					SetControlValue("ebLicenseType",oOwningType.LicenseType);
				}

				SetControlValue("ebCode",InitialCode);
			}
			return oResult;
		}

		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			// Clears the stored code so that a later open does not start with a stale selection.
			ClearStateValue("InitialCode");
		}

		/// <summary>
		/// Used to Add a Category required for the license type that owns this.
		/// </summary>
		public Result OnRowAdd()
		{
			Result oResult = Result.Success;

			//get the owning service type, and ensure that it is valid !!!
			ILicenseType oOwningLicType = (ILicenseType) NewComponent("Welririx.CDR.TradeLicense.LicenseType" , CurrentUser.UserInfo);
			oOwningLicType.LicenseType = (string) GetControlValue("ebLicenseType");
			oResult = oOwningLicType.LoadByID();

			if(oResult.IsSuccess)
			{
				// NoDataFound with a blank type is allowed, and the category is then added against
				// that type's key. Only a non-blank type that is not found is rejected.
				if ((oResult.IsNoDataFound) && (oOwningLicType.LicenseType.Trim() != "") )
				{
					oResult = SetValidationMessage("ebLicenseType", "Unable to link new license cateogry to invalid license type.");
					// The grid is reloaded so the rejected added row does not linger in the
					// browser.
					oResult += RefreshCodeGrid();

				}
				else
				{
					ILicenseCategory oNewCategory = (ILicenseCategory) NewComponent("Welririx.CDR.TradeLicense.LicenseCategory" , CurrentUser.UserInfo);
					if (ValidateCode(oNewCategory))
					{
						oResult = oNewCategory.Add(oOwningLicType.LicenseTypeKey);
						if (oResult.IsSuccess)
						{			
							//affirm interaction
							GridState oGrid = (GridState)GetControlValue("gLicenseCategory");
							if (oGrid!=null)
							{
								// Edits are accepted only after the database add succeeds. On
								// failure the pending row stays for the user to correct.
								oResult = oGrid.AcceptEdits();
								if(oResult.IsSuccess)
								{
									//Add the new code the list displayed in the browser
									ILicenseType oOwningType = (ILicenseType) CompList.GetByID(m_LICTYPE);
									if (oOwningType != null)
									{
										// The new category is appended to the in-memory list
										// instead of being reloaded, so the grid shows it without
										// another query.
										oOwningType.LicenseCategories.Add( (Welririx.Core.Business.IComponent)oNewCategory );
									}

									oGrid.Refresh(true);
								}
							}
						}
					}
				}
			}

			return oResult;
		}

		/// <summary>
		/// Used to update a Category that the license type owns.
		/// </summary>
		public Result OnRowChange()
		{
			Result oResult = Result.Success;

			//get the owning service type, and ensure that it is valid !!!
			ILicenseType oOwningLicType = (ILicenseType) NewComponent("Welririx.CDR.TradeLicense.LicenseType" , CurrentUser.UserInfo);
			oOwningLicType.LicenseType = (string) GetControlValue("ebLicenseType");
			oResult = oOwningLicType.LoadByID();

			if(oResult.IsSuccess)
			{
				if ((oResult.IsNoDataFound) && (oOwningLicType.LicenseType.Trim() != "") )
				{
					oResult = SetValidationMessage("ebLicenseType", "Unable to link new license cateogry to invalid license type.");
				}
				else
				{
					ILicenseCategory oUpdatingCategory = (ILicenseCategory) NewComponent("Welririx.CDR.TradeLicense.LicenseCategory" , CurrentUser.UserInfo);
					if (ValidateCode(oUpdatingCategory))
					{
						oResult = oUpdatingCategory.Update(oOwningLicType.LicenseTypeKey);
						if (oResult.IsSuccess)
						{			
							//affirm interaction
							GridState oGrid = (GridState)GetControlValue("gLicenseCategory");
							if (oGrid!=null)
							{
								oResult = oGrid.AcceptEdits();
								if(oResult.IsSuccess)
								{
									//Add the new code the list displayed in the browser
									oResult = RefreshCodeGrid();
								}
							}
						}
					}
				}
			}


			return oResult;
		}

		/// <summary>
		/// Used to remove a Category that the owning License Type depends on.
		/// </summary>
		public Result OnRowDelete()
		{
			Result oResult = Result.Success;

			GridState oGridState = (GridState)GetControlValue("gLicenseCategory");
			// Only the first deleted key is processed; other keys in DeletedKeys are ignored. A
			// code that is no longer found is skipped quietly and returns success.
			if ((oGridState != null)&&(oGridState.DeletedKeys.Count>0))
			{
				ILicenseCategory oDeletingCategory = (ILicenseCategory) NewComponent("Welririx.CDR.TradeLicense.LicenseCategory" , CurrentUser.UserInfo);
				oDeletingCategory.Code = oGridState.DeletedKeys[0].ToString();
				oResult = oDeletingCategory.LoadByKey();
				if (oResult.IsSuccess)
				{
					if (!oResult.IsNoDataFound)
					{
						oResult = oDeletingCategory.Delete();
						if (oResult.IsSuccess)
							oResult = RefreshCodeGrid();
					}
				}
			}

			return oResult;
		}

		/// <summary>
		/// Used to search for a Category that the owning License Type depends on.
		/// </summary>
		public Result OnSearch()
		{
			Result oResult = Result.Success;
			oResult = LoadLicenseCategory(false);
			if(oResult.IsSuccess)
				oResult = RefreshCodeGrid();

			return oResult;
		}

		/// <summary>
		/// If the callling applet passed in a value, verify it, and return it if its fine.
		/// </summary>
		public Result OnSelect()
		{
			//Create return value.
			Result oResult = Result.Success;
			// Slot 0 carries the selected code. The caller receives the other two slots as they
			// are set here. If nothing is selected, the modal stays open.
			object[] oReturnValues = new object[3] {"", "", 1};

			GridState oGrid = (GridState)GetControlValue("gLicenseCategory");
			if( (oGrid!=null) && (oGrid.SelectedKey!=null) )
			{

				//select grid only returns 1 line since its a single select grid
				oReturnValues[0] = oGrid.SelectedKey;

				//Close the applet back to the caller with the result values
				oResult = CloseModalView(oReturnValues);
			}

			return oResult;
		}

		/// <summary>
		/// Used to open up the License Type search applet.
		/// </summary>
		public Result OnLicenseTypePopup()
		{
			Result oResult = Result.Success;

			string sModelID = "/License/Start License/Start License";
			string sQuery = "";

			//call the Applet to view this field
			oResult = CallChildApplet("Welririx.CDR.TradeLicense.TradeLicenseTypePopupApplet", new EventDelegate(this.OnLicenseTypePopupClosed), new object[] {true, sModelID, sQuery});
			
			return oResult;
		}
		public Result OnLicenseTypePopupClosed( params object[] val )
		{
			Result oResult = Result.Success;
			if ((val != null)  && (val.Length > 0) && (val[0] is GridState))
			{
				GridState gridCounts = (GridState)(val[0]);
				if( (gridCounts != null) && (gridCounts.SelectedRows.Count > 0 ) )
				{
					foreach( GridState.GridRow row in gridCounts.SelectedRows)
					{
						foreach(GridState.GridCell cell in row.Cells)
						{
							//make sure the cell is identified by processing code !!!
							if (cell.Column.ID != null)
							{
								//is code
								if ( cell.Column.Bind.CompareTo("LicenseType.LicenseType") == 0)
								{
									string oVal = Converter.CastToString(cell.Value);
									if ( (oVal.Length > 0) && (oVal.Trim()!="") )
									{
										//save value to the review code
										SetControlValue(VContext.SourceID , oVal);
									}
								}
							}
						}
					}
				}
			}
			return oResult;
		}

		public Result OnClear()
		{
			Result oResult = Result.Success;
			//clear controls
			IDictionaryEnumerator eb = VContext.ControlValues.GetEnumerator() ;
			ArrayList oArrayList = new ArrayList();
			
			while( eb.MoveNext() )
			{
				// Only string-valued controls are gathered, and only those whose decorated name
				// holds "_eb" are blanked. The keys are copied first so the dictionary is not changed
				// while it is being enumerated.
				if(eb.Value.GetType() == typeof(String))
				{
					oArrayList.Add(eb.Key.ToString() );
				}
			}

			foreach(string key in oArrayList)
				if(key.Contains("_eb" ))
					oResult = SetControlValue(key, "");

			//In clear, clear the collection also as we load them all up.
			ILicenseType oOwningType = (ILicenseType) CompList.GetByID(m_LICTYPE);
			if (oOwningType != null)
			{
				oOwningType.LicenseCategories.Clear();
			}

			//Clear Control
			GridState oGrid = (GridState)GetControlValue("gLicenseCategory");
			if (oGrid!=null)	
				oResult +=  oGrid.Refresh(true);


			return oResult;
		}

		/// <summary>
		/// Shared by the first load and later searches. The first load reloads the license type in
		/// place with its collections and filters by InitialCode alone; a search clears the license
		/// type, rebinds it to the typed ebLicenseType and reads code and description from the
		/// form.
		/// </summary>
		private Result LoadLicenseCategory(bool bIsInitialSearch)
		{
			//create the return value
			Result oReturn = Result.Success;

			//The owning License Type object
			ILicenseType oOwningType = (ILicenseType) CompList.GetByID(m_LICTYPE);
			if (oOwningType != null)
			{
				string sCat;
				string sDesc;

				if (bIsInitialSearch)
				{
					//Load the License Type
					oOwningType.ProcessCollectionsRecursively = true;
					oReturn = oOwningType.LoadByID();
					sCat = InitialCode;
					sDesc = "";
				}
				else //NOT INITIAL SEARCH !
				{
					//get the values
					sCat =	(string) GetControlValContaining("ebCode");
					sDesc =	(string) GetControlValContaining("ebDesc");

					//Go One by one, License Type, then all valid License Categories
					oOwningType.Clear();
					oOwningType.LicenseType = (string) GetControlValContaining("ebLicenseType");
					oReturn = oOwningType.LoadByID();
				}

				if (oReturn.IsSuccess)
				{
					DBOperativeCollection oWheres = new DBOperativeCollection();
					//Ensure CompKey.
					if (oOwningType.LicenseTypeKey > 1)
					{
						oWheres.Add( new IDOperativeByCommonID("CDR.TradeLicense", "LicenseTypeCatLink.LicenseType.LicenseTypeKey", ComparisonOperator.EqualsWithCase, oOwningType.LicenseTypeKey));

						//Attach code wild card search where too.
						if (sCat.Trim()!="")
							oWheres.Add( new IDOperativeByCommonID("CDR.TradeLicense", "LicenseTypeCatLink.LicenseCategory.Code", ComparisonOperator.Contains, sCat));

						//Attach code wild card search where too.
						if (sDesc.Trim()!="")
							oWheres.Add( new IDOperativeByCommonID("CDR.TradeLicense", "LicenseTypeCatLink.LicenseCategory.Description", ComparisonOperator.Contains, sDesc));

						//Is it effective only ?										
						string ckDecor = GetDecoratedName("cbEffectiveOnly");
						// If the effective-only check box has no decorated name, the filter still
						// applies, so the default is to show only categories in effect.
						if ((ckDecor == null) || ((bool)GetControlValue(ckDecor)))
						{
							//Attach Effective/expire date where
							//Effective 
							DBOperativeCollection oEffectiveWheres = new DBOperativeCollection();
							oEffectiveWheres.Add( new IDOperativeByCommonID("CDR.TradeLicense", "LicenseTypeCatLink.LicenseCategory.EffectiveDate", ComparisonOperator.IsNull, "null"));
							oEffectiveWheres.Add(new IDOperativeByCommonID("CDR.TradeLicense", "LicenseTypeCatLink.LicenseCategory.EffectiveDate", ComparisonOperator.LessThanOrEqual, ServerApplication.GetDateToday()));
							// Each nested pair is ORed inside and ANDed with the rest. A category
							// qualifies when EffectiveDate is null or not after today, and
							// ExpireDate is null or after today. Expiring today therefore means it
							// is excluded.
							oWheres.Add(new IDOpNestCollection(oEffectiveWheres, Concatinator.AND, Concatinator.OR));

							//Expire
							DBOperativeCollection oExpiredWheres = new DBOperativeCollection();
							oExpiredWheres.Add( new IDOperativeByCommonID("CDR.TradeLicense", "LicenseTypeCatLink.LicenseCategory.ExpireDate", ComparisonOperator.IsNull, "null"));
							oExpiredWheres.Add(new IDOperativeByCommonID("CDR.TradeLicense", "LicenseTypeCatLink.LicenseCategory.ExpireDate", ComparisonOperator.GreaterThan, ServerApplication.GetDateToday()));

							oWheres.Add(new IDOpNestCollection(oExpiredWheres, Concatinator.AND, Concatinator.OR));
						}

						//Load the License Categories
						oReturn = oOwningType.LicenseCategories.Load( oWheres );
					}
					else //Last Resort:
					{
						//Initial Load !!
						//Load all categories if it a new license type
						//without the join table of course.
						ILicenseCategoryCollection oCategories = (ILicenseCategoryCollection) NewComponent("Welririx.CDR.TradeLicense.LicenseCategoryCollection" , CurrentUser.UserInfo);
						if (sCat.Trim()!="")	
							oWheres.Add( new IDOperativeByCommonID("CDR.TradeLicense", "LicenseCategory.Code", ComparisonOperator.Contains, sCat));

						if (sDesc.Trim()!="")	
							oWheres.Add( new IDOperativeByCommonID("CDR.TradeLicense", "LicenseCategory.Description", ComparisonOperator.Contains, sDesc));

						//Is it effective only ?										
						string ckDecor = GetDecoratedName("cbEffectiveOnly");
						if ((ckDecor == null) || ((bool)GetControlValue(ckDecor)))
						{
							//Attach Effective/expire date where
							//Effective 
							DBOperativeCollection oEffectiveWheres = new DBOperativeCollection();
							oEffectiveWheres.Add( new IDOperativeByCommonID("CDR.TradeLicense", "LicenseCategory.EffectiveDate", ComparisonOperator.IsNull, "null"));
							oEffectiveWheres.Add(new IDOperativeByCommonID("CDR.TradeLicense", "LicenseCategory.EffectiveDate", ComparisonOperator.LessThanOrEqual, ServerApplication.GetDateToday()));
							oWheres.Add(new IDOpNestCollection(oEffectiveWheres, Concatinator.AND, Concatinator.OR));

							//Expire
							DBOperativeCollection oExpiredWheres = new DBOperativeCollection();
							oExpiredWheres.Add( new IDOperativeByCommonID("CDR.TradeLicense", "LicenseCategory.ExpireDate", ComparisonOperator.IsNull, "null"));
							oExpiredWheres.Add(new IDOperativeByCommonID("CDR.TradeLicense", "LicenseCategory.ExpireDate", ComparisonOperator.GreaterThan, ServerApplication.GetDateToday()));

							oWheres.Add(new IDOpNestCollection(oExpiredWheres, Concatinator.AND, Concatinator.OR));
						}


						oReturn = oCategories.Load(oWheres);
						if (oReturn.IsSuccess)
						{
							//Add the list to the license type
							//as if it had loaded its list 
							//of categories...
							oOwningType.LicenseCategories.Clear();
							foreach (ILicenseCategory item in oCategories)
								oReturn = oOwningType.LicenseCategories.Add(item);
						}
					}
				}
			}

			return oReturn;
		}

		/// <summary>
		/// Reads only the first added row, or failing that the first updated row, into oCat. It
		/// returns false when there is no grid, the code is blank, or the updated code is not
		/// found. With no added or updated rows it passes without changing oCat.
		/// </summary>
		private bool ValidateCode(ILicenseCategory oCat)
		{
			Result oResult = Result.Success;
			bool bPassed = true;
			GridState grLicenseCategory = (GridState)GetControlValue("gLicenseCategory");
			if(grLicenseCategory!=null)
			{
				//the object has already been created if an add occured.
				if (oCat == null)
					oCat = (ILicenseCategory) NewComponent("Welririx.CDR.TradeLicense.LicenseCategory" , CurrentUser.UserInfo);

				if(grLicenseCategory.AddedRows.Count >0)
				{
					string code = grLicenseCategory.AddedRows[0].Cells["gcCode"].Value.ToString();
					string desc = grLicenseCategory.AddedRows[0].Cells["gcDescription"].Value.ToString();
					string dpDesc = grLicenseCategory.AddedRows[0].Cells["gcDPDescription"].Value.ToString();
					string efdate = grLicenseCategory.AddedRows[0].Cells["gcEffectiveDate"].Value.ToString();
					string exdate = grLicenseCategory.AddedRows[0].Cells["gcExpireDate"].Value.ToString();
						
					if (code.Trim()=="")
					{
						bPassed = false;
						SetValidationMessage("gLicenseCategory!gcCode", "Enter a code.");
					}
					else
					{
						oCat.Code = code; 
						oCat.Description = desc;
						oCat.DPDescription = dpDesc;
						oCat.EffectiveDate = CellDate(efdate);
						oCat.ExpireDate = CellDate(exdate);
					}
				}
				else if (grLicenseCategory.UpdatedRows.Count >0)
				{
					string code = grLicenseCategory.UpdatedRows[0].Cells["gcCode"].Value.ToString();
					oCat.Code = code;
					// The stored record is loaded first so an update works on an existing row. Its
					// fields are then overwritten with the grid values.
					oResult = oCat.LoadByKey();
					if (oResult.IsSuccess && !oResult.IsNoDataFound)
					{
						//get the other data
						string desc = grLicenseCategory.UpdatedRows[0].Cells["gcDescription"].Value.ToString();
						string dpDesc = grLicenseCategory.UpdatedRows[0].Cells["gcDPDescription"].Value.ToString();
						string efdate = grLicenseCategory.UpdatedRows[0].Cells["gcEffectiveDate"].Value.ToString();
						string exdate = grLicenseCategory.UpdatedRows[0].Cells["gcExpireDate"].Value.ToString();

						//Even though code can't be updated, get it anyway
						oCat.Code = code; 
						oCat.Description = desc;
						oCat.DPDescription = dpDesc;
						oCat.EffectiveDate = CellDate(efdate);
						oCat.ExpireDate = CellDate(exdate);
					}
					else
					{
						bPassed = false;
						SetValidationMessage("gLicenseCategory!gcCode", "Cannot find updating code.");
					}
				}
			}
			else
			{
				bPassed = false;
			}
			return bPassed;
		}

		/// <summary>
		/// An empty date cell means no date, which the date filters take as always in effect or
		/// never expiring.
		/// </summary>
		private static DateTime CellDate(string value)
		{
			return value.Trim() == "" ? NullDefault.DateTimeDefault : DateTime.Parse(value);
		}
		
		private Result RefreshCodeGrid()
		{
			Result oResult = Result.Success;
			oResult = LoadLicenseCategory(false);
			
			GridState oGrid = (GridState)this.GetControlValue("gLicenseCategory");
			if (oGrid!=null)
				oResult +=  oGrid.Refresh(true);
			
			return oResult;
		}
		#endregion
	}
}
