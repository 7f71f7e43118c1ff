/*
 * Drives a modal editor for a periodic inspection schedule that belongs to a trade license.
 * InitView stores the schedule, and optionally the license, in CompList under fixed ids, then
 * opens the edit page. InitialLoad, the save handler, the popup callback and ValidateBeforeAdd all
 * read the schedule back through the same id. A schedule key of 1 or less takes the add path: the
 * inspection type box is enabled, the type must match one of the license type's schedule setups,
 * and the schedule is added. A larger key is updated in place.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.Common;

using Welririx.Core;
using Welririx.Core.Util;
using Welririx.UI;
using Welririx.UI.Web;
using Welririx.UI.Web.Events;
using Welririx.UI.Web.Controls;
using Welririx.UI.Validator;
using Welririx.Database.Data;
using Welririx.Common.Utilities;
using Welririx.Security.Authorization.Common;
using Welririx.CDR.TradeLicense;

namespace Welririx.CDR.TradeLicense
{
    public class TradeInformationViewerScheduleApplet : ChildVisualApplet
    {

        #region Constants
        /// <summary>
        /// This CompList id is shared by every method that reads the schedule back, so it must
        /// match the id InitView adds the schedule under.
        /// </summary>
        private const string m_InspectionScheduleCompId = "InspectionSchedule";
        /// <summary>
        /// This CompList id holds the trade license. Only the two-argument InitView stores it, and
        /// only OnInspectionTypePopup reads it.
        /// </summary>
        private const string m_APPLICATION = "TradeLicense"; 
        #endregion


        #region Constructors

        public TradeInformationViewerScheduleApplet() : base()
        {

        }

        #endregion

        #region properties
        /// <summary>
        /// Resolved against PagePath. InitView opens this URL as the modal window.
        /// </summary>
        protected override string PageUrl
        {
            get
            {
                return PagePath + "/TradeInformationViewerScheduleEdit.aspx";
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Adds nothing to the base cleanup and only forwards the call.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
        }
        #endregion

        #region Methods

        #region Initializers

        /// <summary>
        /// Stores the license first and then delegates, so OnInspectionTypePopup can later find the
        /// license under m_APPLICATION. The one-argument overload never stores a license, and the
        /// popup then does nothing.
        /// </summary>
        public Result InitView(IPeriodicInspectionSchedule oInspectionSchedule, ITradeLicense oTradeLicense)
        {
            CompList.Add(oTradeLicense, m_APPLICATION); 
            return InitView(oInspectionSchedule);
        }

        /// <summary>
        /// For a schedule whose key is 1 or less, unlocks the inspection type box so a type can be
        /// chosen. Existing schedules keep whatever enabled state the page gives the box. The base
        /// load runs afterwards in both cases.
        /// </summary>
        protected override Result InitialLoad()
        {
            IPeriodicInspectionSchedule oPeriodicIS = (IPeriodicInspectionSchedule)CompList.GetByID(m_InspectionScheduleCompId);
            if (oPeriodicIS != null && oPeriodicIS.PeriodicInspectionScheduleKey <= 1)
            {
                // A missing control is skipped instead of failing the load.
                EditBox ebInspectionType = (EditBox) FindControl("ebInspectionType");
                if (ebInspectionType != null)
                {
                    ebInspectionType.Enabled = true;
                }
            }
            return base.InitialLoad(); 
        }

        /// <summary>
        /// The schedule is added to CompList even when it is null, but a window opens only for a
        /// non-null schedule. With a null schedule the method returns Success and nothing is shown.
        /// </summary>
        public Result InitView(IPeriodicInspectionSchedule oInspectionSchedule)
        {
            Result returnVal = Result.Success;

            CompList.Add(oInspectionSchedule, m_InspectionScheduleCompId);

            if (oInspectionSchedule != null)
            {
                string strTitle =""; 
                // Uses += so a failed title lookup is folded into the result and stops the window
                // from opening.
                returnVal += LoadLocalString(ref strTitle, "WinTitle");
                if (returnVal.IsSuccess)
                {
                    // Opens an 800 by 626 modal window on PageUrl, titled with the localized
                    // WinTitle string.
                    returnVal = OpenModalWindow(PageUrl, 800, 626, strTitle);
                }
            }

            return returnVal;
        }
        #endregion


        #region Events

        #region Inspection Schedule

        /// <summary>
        /// Saves the edited schedule and then closes the modal window with it. Any exception is
        /// shown through OpenErrorBox, and the result gathered so far is returned.
        /// </summary>
        public Result OnSaveInspectionSchedule()
        {
            Result returnVal = Result.Success;
            // Starts as true so existing schedules, which skip ValidateBeforeAdd, go straight to
            // saving. Only new schedules can turn it false.
            bool exists = true;
            bool dateChanged = false;

            try
            {
                IPeriodicInspectionSchedule oPeriodicIS = (IPeriodicInspectionSchedule)CompList.GetByID(m_InspectionScheduleCompId);
                // Only a new schedule, with a key of 1 or less, must prove that its inspection
                // type matches a setup of the license type. ValidateBeforeAdd also copies the
                // matching setup key onto the schedule.
                if (oPeriodicIS != null && oPeriodicIS.PeriodicInspectionScheduleKey <= 1)
                {
                    returnVal += ValidateBeforeAdd(out exists);
                    
                }

                if (exists)
                {
                    // When page validation fails, the method returns without saving and without
                    // closing, still carrying the result so far.
                    if (!ValidatePageControls()) return returnVal;

                    if (oPeriodicIS != null)
                    {
                        // For an existing schedule, loads a separate copy of the stored time
                        // schedule so the starting date on the page can be compared with the saved
                        // one.
                        if (oPeriodicIS.PeriodicInspectionScheduleKey > 1 && oPeriodicIS.TimeSchedule.TimeScheduleKey > 1)
                        {
                            ITimeSchedule oTimeSchedule = (ITimeSchedule)NewComponent("Welririx.Resources.TimeSchedule");
                            if (oTimeSchedule != null)
                            {
                                oTimeSchedule.TimeScheduleKey = oPeriodicIS.TimeSchedule.TimeScheduleKey;
                                returnVal = oTimeSchedule.LoadByKey();
                                // Compares only the date parts. For example, the same day at a
                                // different time leaves dateChanged false, while any different day
                                // sets it.
                                if (((DateTime)GetControlValContaining("ebStartingDate")).Date != oTimeSchedule.StartingDate.Date)
                                {
                                    dateChanged = true;
                                }
                            }
                        }

                        // Child applets are validated only if the time schedule load succeeded.
                        if (returnVal.IsSuccess)
                            returnVal = ValidateChildApplets();

                        if (returnVal.IsSuccess)
                        {
                            int ScheduleKey = (int)oPeriodicIS.PeriodicInspectionScheduleKey; 
                            // A key above 1 takes the update path, and any other key takes the add
                            // path.
                            if (ScheduleKey > 1)
                            {
                                // When the starting date moved, the schedule's own time schedule
                                // is reloaded. Its StartingDate is then copied into both
                                // next-schedule fields, and it is saved before the schedule
                                // itself.
                                if (dateChanged)
                                {
                                    returnVal = oPeriodicIS.TimeSchedule.LoadByKey();
                                    if (returnVal.IsSuccess)
                                    {
                                        oPeriodicIS.NextScheduled = oPeriodicIS.TimeSchedule.StartingDate;
                                        oPeriodicIS.TimeSchedule.NextScheduleDate = oPeriodicIS.TimeSchedule.StartingDate;
                                        returnVal = oPeriodicIS.TimeSchedule.Update();
                                    }
                                }
                                // Child collections are not processed on update, but they are on
                                // add (see below).
                                oPeriodicIS.ProcessCollectionsRecursively = false;
                                if (returnVal.IsSuccess)
                                    returnVal = oPeriodicIS.Update();
                            }
                            else
                            {
                                // For a new schedule, the next-run dates are seeded from the
                                // starting date. The time schedule is updated before Add, and a
                                // failed update skips the Add.
                                oPeriodicIS.ProcessCollectionsRecursively = true;
                                oPeriodicIS.NextScheduled = oPeriodicIS.TimeSchedule.StartingDate;
                                oPeriodicIS.TimeSchedule.NextScheduleDate = oPeriodicIS.TimeSchedule.StartingDate;
                                returnVal = oPeriodicIS.TimeSchedule.Update(); 
                                if (returnVal.IsSuccess)
                                    returnVal = oPeriodicIS.Add();
                                
                            }
                            // The window closes only after a successful save, and the saved
                            // schedule is passed back.
                            if (returnVal.IsSuccess)
                                returnVal = CloseModalView(oPeriodicIS);
                        }
                    }
                }
                else
                {
                    // Reached only when ValidateBeforeAdd finds no setup for the chosen inspection
                    // type. Nothing is saved and the window stays open.
                    SetValidationMessage("ebInspectionType", "No Periodic Inspection Schedule defined for this inspection type");
                }
            }
            catch (System.Exception e)
            {
                OpenErrorBox(e);
            }
            return returnVal;
        }
        /// <summary>
        /// Closes the window without passing back a schedule and without saving.
        /// </summary>
        public Result OnCloseInspectionSchedule()
        {
            return CloseModalView();
        }
        #endregion

        #region TimeSchedule

        /// <summary>
        /// Asks the time scheduling child applet to run its OnValidate handler. If no such child
        /// exists, the method returns Success.
        /// </summary>
        private Result SaveTimeSchedule()
        {
            Result result = Result.Success;

            try
            {
                VisualDelegate oTimeScheduler = FindChild("Welririx.Resources.TimeSchedulingApplet");

                if (oTimeScheduler != null)
                {
                    result = CallChildApplet(oTimeScheduler, "OnValidate");

                }
            }
            catch (System.Exception e)
            {
                OpenErrorBox(e);
            }

            return result;
        }
        /// <summary>
        /// Reads the PrimaryKey property of the time scheduling child applet. It returns 0 when the
        /// child is missing, when the property is null, or when the cast fails, in which case
        /// OpenErrorBox is shown.
        /// </summary>
        private int GetTimeScheduleKey()
        {
            Int32 result = 0;
            Result returnValue = Result.Success;

            try
            {
                VisualDelegate oTimeScheduler = FindChild("Welririx.Resources.TimeSchedulingApplet");

                if (oTimeScheduler != null)
                {
                    object PK = GetDelegateProperty(oTimeScheduler, "PrimaryKey"); 
                    if (PK != null)
                    {
                        result = (int)PK;
                    }
                }
            }
            catch (System.Exception e)
            {
                OpenErrorBox(e);
            }

            return result;
        }
        #endregion

        /// <summary>
        /// Opens the periodic schedules popup, filtered by the license's license type key, with
        /// PeriodicSchedulesPopupClosed as the callback. Without a stored license it does nothing
        /// and returns Success.
        /// </summary>
        public Result OnInspectionTypePopup()
        {
            Result result = Result.Success;
            ITradeLicense poTradeLicense = (ITradeLicense)CompList.GetByID(m_APPLICATION);
            if (poTradeLicense != null)
            {
                result = CallChildApplet("Welririx.CDR.TradeLicense.TradePeriodicSchedulesPopupApplet", new EventDelegate(PeriodicSchedulesPopupClosed), true, poTradeLicense.LicenseType.LicenseTypeKey);
            }
            return result;
        }

        /// <summary>
        /// Popup callback. It expects a GridState as the first argument and ignores any other
        /// input. It always returns Success.
        /// </summary>
        public Result PeriodicSchedulesPopupClosed(params object[] info)
        {
            if ((info != null) && (info.Length > 0) && (info[0] is GridState))
            {
                GridState oPeriodicSchedulesGridState = info[0] as GridState;
                IPeriodicInspectionSchedule oPeriodicIS = (IPeriodicInspectionSchedule)CompList.GetByID(m_InspectionScheduleCompId);

                // Walks every cell of every selected row. Only cells whose column has an ID are
                // looked at, and they are matched by their binding path.
                if (oPeriodicSchedulesGridState != null && oPeriodicSchedulesGridState.SelectedRows.Count > 0)
                {
                    // Set the fields onto the main panel
                    foreach (GridState.GridRow oRow in oPeriodicSchedulesGridState.SelectedRows)
                    {
                        foreach (GridState.GridCell oCell in oRow.Cells)
                        {
                            if (oCell.Column.ID != null)
                            {
                                if (oCell.Column.Bind.CompareTo("PeriodicInspectionScheduleSetup.PeriodicInspectionScheduleSetupKey") == 0)
                                {
                                    // Setup keys of 1 or less are ignored. For example, a cell
                                    // value of "7" loads setup 7 and copies that setup's
                                    // inspection type key onto the schedule, while "1" changes
                                    // nothing.
                                    int PeriodicScheduleSetupKey = (int.Parse(oCell.Value.ToString()));
                                    if (PeriodicScheduleSetupKey > 1)
                                    {
                                        if (oPeriodicIS != null)
                                        {
                                            oPeriodicIS.PeriodicInspectionScheduleSetup.PeriodicInspectionScheduleSetupKey = PeriodicScheduleSetupKey;
                                            oPeriodicIS.PeriodicInspectionScheduleSetup.LoadByKey();
                                            oPeriodicIS.InspectionType.InspectionTypeKey = oPeriodicIS.PeriodicInspectionScheduleSetup.InspectionType.InspectionTypeKey;
                                        }
                                    }
                                }
                                else if (oCell.Column.Bind.CompareTo("PeriodicInspectionScheduleSetup.InspectionType.Code") == 0)
                                {
                                    // The code column only fills the visible inspection type box.
                                    // The schedule's InspectionType is set through the key column
                                    // above.
                                    SetControlValue("ebInspectionType", oCell.Value.ToString());
                                }
                            }
                        }
                    }
                }
            }
            return Result.Success;

        }




        #endregion

        #region Logic
        /// <summary>
        /// Reports through bFound whether the license type has a periodic schedule setup whose
        /// inspection type code equals the schedule's code. On a match it copies that setup's key
        /// onto the schedule. OnSaveInspectionSchedule calls it only after checking that the
        /// schedule is not null.
        /// </summary>
        private Result ValidateBeforeAdd(out bool bFound)
        {
            Result returnVal = Result.Success;
            bFound = false; 
            IPeriodicInspectionSchedule oPeriodicIS = (IPeriodicInspectionSchedule)CompList.GetByID(m_InspectionScheduleCompId);
            
            // An empty code, or a code of a single space, counts as no inspection type chosen, so
            // bFound stays false.
            if (oPeriodicIS.InspectionType != null && oPeriodicIS.InspectionType.Code.Length > 0 && oPeriodicIS.InspectionType.Code.CompareTo(" ") != 0)
            {
                // Gives the inspection type the license's license type before LoadByID, so the
                // lookup uses that license type.
                oPeriodicIS.InspectionType.LicenseType = oPeriodicIS.TradeLicense.LicenseType;
                returnVal += oPeriodicIS.InspectionType.LoadByID();

                // Uses a fresh LicenseType component loaded by key to get the list of setups. It
                // is skipped when the key is 1 or less.
                ILicenseType oLicenseType = (ILicenseType)NewComponent("Welririx.CDR.TradeLicense.LicenseType");
                if (oLicenseType != null)
                {
                    oLicenseType.LicenseTypeKey = oPeriodicIS.TradeLicense.LicenseType.LicenseTypeKey;
                    if (oLicenseType.LicenseTypeKey > 1)
                    {
                        returnVal += oLicenseType.LoadByKey();
                        if (returnVal.IsSuccess)
                        {
                            // The first setup whose code matches wins. For example, with setups
                            // coded A, B and B and a schedule code of B, the second setup's key is
                            // copied and the loop stops.
                            foreach (IPeriodicInspectionScheduleSetup oPeriodicISSetup in oLicenseType.PeriodicInspectionScheduleSetups)
                            {
                                if (oPeriodicISSetup.InspectionType.Code.CompareTo(oPeriodicIS.InspectionType.Code) == 0)
                                {
                                    bFound = true;
                                    oPeriodicIS.PeriodicInspectionScheduleSetup.PeriodicInspectionScheduleSetupKey = oPeriodicISSetup.PeriodicInspectionScheduleSetupKey;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return returnVal;
        }

        #endregion

        #endregion

    }
}
