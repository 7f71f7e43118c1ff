using System;
using System.Collections;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Controls.Layouts;
using Welririx.UI.Web.Logic;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Report;
using Welririx.Core.AccessControl;
using Welririx.CDR.TradeLicense;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	///     Provides UI logic for the TradeGroupParentRelationship.ascc   
	/// </summary>
	public class TradeGroupParentRelationshipApplet : ChildVisualApplet
	{
		#region Validation Error Enumerations
		/// <summary>
		/// Error codes returned by ValidateNewRelationShip; OnParentChildSave treats None and
		/// AlreadyParent as the only codes that allow a commit.
		/// </summary>
		private struct ValidationErrors
		{
			public const int None  = 0;
			public const int NoAppExists = 1;
			public const int SelfRelationship  = 2;
			public const int AlreadyChild   = 3;
			public const int AlreadyParent = 4;
			public const int Expired = 5;
		}
		#endregion

		#region Local constant strings
		//Local Strings
		private const string NoAppExists				= "Application does not exist.";
		private const string SelfRelationship			= "Cannot set the parent relationship with itself. (Application #{0})";
		private const string AlreadyChild				= "Cannot set Application #{0} as a parent because it is already associated as a child to Application #{1}.";
		private const string AlreadyParent				= "Application is already set as the parent.";
		private const string Expired					= "Expired application";
		private const string PAGETITLE					= "Parent Relationship";
		private const string COLLECTIONMONIKER = "Welririx.CDR.TradeLicense.TradeLicenseCollection";
		private const string TRADELICENSES				= "TradeLicenses" ;
		private const string COMPONENTMONIKER			= "Welririx.CDR.TradeLicense.ParentChildRelationship";
		private const string BOUNDCOMPONENT				= "ParentChildRelationship";
		private const string APPLICATIONMONIKER = "Welririx.CDR.TradeLicense.TradeLicense";
		#endregion

		public TradeGroupParentRelationshipApplet()
		{
		}

		/// <summary>
		/// Return the relative URL of the Web page that implements this applet's UI.
		/// </summary>
		protected override string PageUrl
		{
			get { return PagePath + "/TradeGroupParentRelationship.aspx"; }
		}
	
		/// <summary>
		/// The session variable that stores the id of the instance that launched this modal dialog
		/// </summary>
		protected string SessionPopupSource
		{
			get { return VContext.InstanceId + "_SOURCE"; }
		}

		#region Public Functions

		/// <summary>
		/// Initialize the Trade Parent Page
		/// </summary>
		/// <param name="keys">CDR keys for currenly selected rows. Typically This collection will only have one Application.</param> 
		public Result InitView(ArrayList keys) 
		{
			Result result = Result.Success;
			try
			{
				IParentChildRelationship relation = (IParentChildRelationship)NewComponent(COMPONENTMONIKER);
				if( relation != null )
				{
					// Create a collection object and add a child relationship to it
					ITradeLicenseCollection apps = (ITradeLicenseCollection)NewComponent(COLLECTIONMONIKER);
					if (apps!=null)
					{
						foreach (object key in keys)
						{
							ITradeLicense aChild = (ITradeLicense)NewComponent(APPLICATIONMONIKER);
							if (aChild!=null)
							{
								aChild.TradeLicenseKey = (int)key;
								result = aChild.LoadByKey();
								// Licences that are not found are left out silently, so the
								// collection can hold fewer licences than keys were passed.
								if (result.IsSuccess && !result.IsNoDataFound)
								{	
									apps.Add(aChild);
								}
							}
						}
						// The dialog opens even when no licence loaded, leaving it with an empty
						// collection.
						CompList.Add(apps, TRADELICENSES);
						CompList.Add(relation, BOUNDCOMPONENT);
						result = OpenModalWindow (PageUrl, 600, 366, PAGETITLE);
					}
				}
			}
			catch(Exception e) 
			{
				OpenErrorBox(e);
			}
			return result;
		}

		#region Overrides

		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			try
			{
				result = base.InitialLoad();
			}
			catch(Exception e) 
			{
				OpenErrorBox(e);
			}
			return result;
		}
		#endregion

		/// <summary>
		/// Launches Permit Popup Window in Add parent mode.
		/// </summary>
		public Result ApplicationsPopupWithoutExpired()
		{
			Result result = Result.Success;
			//we will pass a true to indicate that the search is to be performed immediately and that
			//the user does not want to have the search panel opened to begin with
			object[] vals = new object[]{true, false};

			// Store Applet InstanceID in Session
			VContext.Session[SessionPopupSource] = VContext.SourceID;

			result = CallChildApplet("Welririx.CDR.TradeLicense.TradeLicensesPopupApplet", new EventDelegate(PopupClosed), vals);
			return result;
		}

		/// <summary>
		/// Launches Permit Popup Window in Add Parent mode.
		/// </summary>
		public Result ApplicationsPopup()
		{
			Result result = Result.Success;
			//we will pass a true to indicate that the search is to be performed immediately and that
			//the user does not want to have the search panel opened to begin with
			object[] vals = new object[]{true};

			// Store Applet InstanceID in Session
			VContext.Session[SessionPopupSource] = VContext.SourceID;

			result = CallChildApplet("Welririx.CDR.TradeLicense.TradeLicensesPopupApplet", new EventDelegate(PopupClosed), vals);
			return result;
		}
		
		/// <summary>
		///		Method used as an event handler function. Used when the user clicks on an Application from the ApplicationsPopup applet.
		///		The selected key is loaded into the control that launched the popup.
		///		(The method also performs various cleanup functions)
		/// </summary>
		/// <param name="info">A state object provided by the system. Can be of type GridState or SimpleResultsState</param>
		public Result PopupClosed(params object[] info)
		{
			if (info != null && info.Length > 0 && info[0] is GridState)
			{
				// The stored source id is read and removed in one step, so a second close event on
				// this popup finds no source.
				string parentUID = (string)VContext.Session[SessionPopupSource];
				VContext.Session.Remove(SessionPopupSource);

				GridState gState = info[0] as GridState;
				if (gState != null)
				{
					// Get the application number associated with the row that was selected by the user
					if (gState.SelectedRows.Count > 0) 
					{
						foreach(GridState.GridRow gRow in gState.SelectedRows)
						{
							foreach (GridState.GridCell cell in gRow.Cells)
							{
								if (cell.Column.ID != null && cell.Column.Bind.CompareTo("LicenseApplication.TradeLicenseKey") == 0)
								{
									int.Parse(cell.Value.ToString());
									break;
								}
							}
						}
					}
					// The key of the selected row goes into the control that opened the popup; the
					// loop above only parses the cell value and does not change what is set.
					return SetControlValue(parentUID, Converter.CastToString(gState.SelectedKey));
				}
			}

			return Result.Success;
		}

        /// <summary>
        /// Returns whether a child-parent relationship is valid.
        /// </summary>
        /// <param name="app">The current application controlled by this applet</param>
        /// <param name="addedNumber">The number of the application entered by the user</param>
        /// <param name="errorMsg">An error message that may be returned if the relationship is unsuccessful</param>
        /// <param name="errorCode">The error code associated with a returned error</param>
        public Result ValidateNewRelationShip(ITradeLicense app, string addedNumber, ref string errorMsg, ref int errorCode)
        {
            Result result = Result.Success;

            ITradeLicense newParentApp = (ITradeLicense)NewComponent(APPLICATIONMONIKER);
            newParentApp.LicenseNumber = addedNumber;
            errorMsg = "";
            errorCode = 0;

            // Test to see if application number entered exists in the database
            result = newParentApp.Load();
            if (result.IsNoDataFound)
            {
                // A localised message is used when one exists; the built-in constant is the
                // fallback when none is found.
                Result localMe = base.LoadLocalString(ref errorMsg, "NoAppExists");
                if (localMe.IsNoDataFound) errorMsg = NoAppExists;									// Could not find a "database_string" entry
                errorCode = ValidationErrors.NoAppExists;
                return result;
            }

            // Test to see if the child application number matches the parent number
            if (app.LicenseNumber == addedNumber)
            {
                Result localMe = base.LoadLocalString(ref errorMsg, "SelfRelationship");
                if (localMe.IsNoDataFound) errorMsg = SelfRelationship;							// Could not find a "database_string" entry
                // {0} receives the licence's own number; for example, licence 100 gives "…with
                // itself. (Application #100)".
                errorMsg = string.Format(errorMsg, app.LicenseNumber);
                errorCode = ValidationErrors.SelfRelationship;
                // Code 100 makes the result a failure, so the caller shows the message instead of
                // saving.
                Result resMe = new Result(100, result.Severity, result.Description, result.Exception);
                resMe += result;
                return resMe;
            }

            DateTime currentTime = DateTime.Now;
            DateTime EmptyBase = DateTime.Parse("01/01/0001");
            // A parent whose expiry date is DateTime.MinValue never expires; otherwise it counts
            // as expired from its expiry date onward, down to the day.
            if (newParentApp.ExpireDateTime.Date != EmptyBase.Date)
            {
                if (currentTime.Date >= newParentApp.ExpireDateTime.Date)
                {
                    Result localMe = base.LoadLocalString(ref errorMsg, "Expired");
                    if (localMe.IsNoDataFound) errorMsg = Expired;													// Could not find a "database_string" entry
                    errorCode = ValidationErrors.Expired;
                    // Expiry is reported as NoDataFound, which the caller treats as a failure.
                    return Result.NoDataFound;
                }
            }
            // Iterate through application's children collection (if any) and compare existing application
            // numbers to the one entered by the user. If a matching relationship is found, the entered relationship is invalid.			
            foreach (IParentChildRelationship cRel in app.ChildRelationships)
            {
                if (cRel.ChildLicense.LicenseNumber == addedNumber)
                {
                    Result localMe = base.LoadLocalString(ref errorMsg, "AlreadyChild");
                    if (localMe.IsNoDataFound) errorMsg = AlreadyChild;						// Could not find a "database_string" entry
                    // {0} is the entered number and {1} the current licence; the entered licence
                    // is already a child of this one, so making it the parent as well would link
                    // the two both ways.
                    errorMsg = string.Format(errorMsg, addedNumber, app.LicenseNumber);
                    errorCode = ValidationErrors.AlreadyChild;
                    Result resMe = new Result(100, result.Severity, result.Description, result.Exception);
                    resMe += result;
                    return resMe;
                }
            }

            // Iterate through application's parent collection (if any) and compare existing application
            // numbers to the one entered by the user. If a matching relationship is found, the entered relationship is invalid.			
            foreach (IParentChildRelationship pRel in app.ParentRelationships)
            {
                if (pRel.ParentLicense.LicenseNumber == addedNumber)
                {
                    Result localMe = base.LoadLocalString(ref errorMsg, "AlreadyParent");
                    if (localMe.IsNoDataFound) errorMsg = AlreadyParent;						// Could not find a "database_string" entry
                    // AlreadyParent is the one failing code the caller treats as "append comments"
                    // rather than as an error.
                    errorCode = ValidationErrors.AlreadyParent;
                    Result resMe = new Result(100, result.Severity, result.Description, result.Exception);
                    resMe += result;
                    return resMe;
                }
            }
            return result;
        }

		/// <summary>
		/// Calls the Business logic's AddParentChildRelationship method, then loads all parent 
		/// relationships it can find for this application.
		/// </summary>
		/// <param name="app">The current child application</param>
		/// <param name="relation">The current relationship</param>
		public Result AddRelationship(ITradeLicense app, IParentChildRelationship relation)
		{
			Result result = Result.Success;

			relation.ChildLicense.TradeLicenseKey = app.TradeLicenseKey;
			// The child key is set on the shared bound relationship, so the same object is reused
			// for every licence selected.
			result = relation.AddParentChildRelationship();
			if (result.IsSuccess)
			{
				// Attempt to load the newly created relationship
				app.ParentRelationships.Clear();
				app.ParentRelationships.ChildLicense = app.TradeLicenseKey;
				app.ParentRelationships.LoadByID();
			}
			
			return result;
		}
			
		/// <summary>
		/// Calls the Business logic's UpdateParentChildRelationship method, after appending any
		/// comments entered to existing ones.
		/// </summary>
		/// <param name="app">The current child application.</param>
		/// <param name="relation">The current relationship.</param>
		public Result UpdateRelationship(ITradeLicense app, IParentChildRelationship relation)
		{
			Result result = Result.Success;

			// With no new comments there is nothing to update, and success is returned.
			if (relation.Comments.Length > 0)
			{
                IParentChildRelationship ur = (IParentChildRelationship)NewComponent(COMPONENTMONIKER);
				if( ur != null )
				{
					ur.ParentLicense = relation.ParentLicense;
					ur.ChildLicense = app;

					// Get the comments from the current relationship
					Result result2 = ur.Load();
					// A missing existing relationship leaves result as success, so the caller
					// still commits; a failed load is returned, so the caller rolls back.
					if (result2.IsSuccess && !result2.IsNoDataFound)
					{
						// Append the new comments to existing ones
						ur.Comments = ur.Comments + "<BR><BR>" + relation.Comments;
						result = ur.Update();
						if (result.IsSuccess)
						{
							// Attempt to load all parent relationships that exist in the system for this application
							app.ParentRelationships.Clear();
							app.ParentRelationships.ChildLicense = app.TradeLicenseKey;
							app.ParentRelationships.LoadByID();
						}
					}
					else if (!result2.IsSuccess)
					{
						result = result2;
					}
				}
				else
				{
					result = new Result(100, ResultSeverity.Error, "UpdateRelationship: Unable to allocate a ParentChildRelationship object.");
				}
			}
			return result;
		}
		#endregion

		#region Event Handlers

		/// <summary>
		/// Save child relationship info. Uses local ValidateNewRelationShip function to make sure
		/// that entered relationship is valid. Any new relationships are added using the 
		/// local method AddRelationship(). If the parent relationship already exists, the entered 
		/// comments are appended to it.
		/// </summary>
		public Result OnParentChildSave()
		{
			Result result = Result.Success;
			int RelationValidateResult = 0;

			IParentChildRelationship relation = (IParentChildRelationship)CompList.GetByID(BOUNDCOMPONENT);
			ITradeLicenseCollection app = (ITradeLicenseCollection)CompList.GetByID(TRADELICENSES);
            
			string relationErrorMsg = "";

			if (ValidatePageControls())
			{
				// To roll back these database operations in case of error, build a transaction operation.
				app.BeginTransaction("UpdateParent");

				// Add a relationship
				foreach (ITradeLicense aApp in app)
				{
					// Every selected licence is checked against the same entered parent number;
					// the first real error stops the loop.
					result = ValidateNewRelationShip(aApp, relation.ParentLicense.LicenseNumber, ref relationErrorMsg, ref RelationValidateResult);
					if (result.IsSuccess && RelationValidateResult == ValidationErrors.None)
					{
						// Add parent-child relationship
						result = AddRelationship(aApp, relation);
					}
					else if (RelationValidateResult == ValidationErrors.AlreadyParent)
					{
						result = UpdateRelationship(aApp, relation);
					}
					else
					{
						// Relationship errors are shown against the ebAppNo control under its
						// page-decorated name.
						if (relationErrorMsg.Length > 0)
						{
							SetValidationMessage((string)GetDecoratedName("ebAppNo"), relationErrorMsg); 
						}
						// Leaving the loop early skips the licences after it, and the rollback
						// below undoes the ones already linked.
						break;
					}
					// A failed add or update stops the loop too, so the rollback below undoes the
					// licences already linked.
					if (!result.IsSuccess)
					{
						break;
					}
				}
				// Close the applet if no problems were encountered
				if (result.IsSuccess)
				{
					// Only a last code of None or AlreadyParent allows a commit; anything else
					// falls through to the rollback.
					if (RelationValidateResult == ValidationErrors.None || RelationValidateResult == ValidationErrors.AlreadyParent)
					{
						// OK to commit
						result = app.CommitTransaction("UpdateParent");
						// The dialog closes only when the commit succeeded; a failed commit is
						// returned and reported.
						if (result.IsSuccess)
						{
							result = CloseModalView(true);
						}
						return result;
					}
				}
				// Not OK to commit ... rolling back
				result += app.RollBackTransaction("UpdateParent");
			}
			return result;
		}

		/// <summary>
		/// Closes the Page.
		/// </summary>
		public Result OnRelationClose()
		{
			Result result = Result.Success;
			result = CloseModalView(true);
			return result;
		}

		#endregion

		#region Cleanup
		/// <summary>
		/// Do state bag cleanup
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			// The popup source key is removed whether or not a popup was opened.
			VContext.Session.Remove(SessionPopupSource);
		}
		#endregion
	}
}
