/*
 * Lets a batch task's settings be edited on a page and carried between requests as XML. The
 * TaskConfig property converts between an XML string and a TradeLicenseBatchConfig kept in applet
 * state under "ConfigData", so every method reads from and writes to that state entry rather than
 * relying on the field alone. InitViewEx loads the incoming XML into state. SetDefaultValues adds
 * the TradeLicense component, and SetFieldValues then pushes the stored values onto that component
 * and onto the numeric edit boxes. OnValidate validates the page controls and then copies the
 * control values back into the stored config.
 */
namespace Welririx.CDR.TradeLicense
{
    using System.Text;
    using System.IO;
    using System.Xml.Serialization;
    using System.Web;
    using Welririx.Core;
    using Welririx.Core.Data;
    using Welririx.Core.BatchProcessing;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    using Welririx.Core.Business;
    using Welririx.Util;

    /// <summary>
    /// Visual applet for the task configuration page; its ITaskApplet members are TaskConfig,
    /// TaskConfigPageName and the InitViewEx overloads.
    /// </summary>
    public class TaskScheduleControlApplet : ContainedVisualApplet, ITaskApplet
    {
        /// <summary>
        /// Unique ID of the container that opened this applet, recorded by both InitViewEx
        /// overloads.
        /// </summary>
        private string m_strCallersUCCID;
        /// <summary>
        /// Name of the .ascx page; it is used both to build PageUrl and to answer
        /// TaskConfigPageName.
        /// </summary>
        private string m_TaskConfigPageName = "TaskScheduleControl.ascx";
        /// <summary>
        /// Starts out as an empty config with default field values, so SetDefaultValues finds a
        /// non-null value on first use.
        /// </summary>
        private TradeLicenseBatchConfig m_TaskConfig = new TradeLicenseBatchConfig();

        private long EXPIRE_DATE_RANGE_INVALID = 100;
        /// <summary>
        /// Result code returned by OnValidate when the page controls fail validation.
        /// </summary>
        private long INVALID_DATA = 101;

        //This is the default constructor
        public TaskScheduleControlApplet()
        {

        }

        /// <summary>
        /// URL of the configuration page: PagePath joined with the page name by a slash.
        /// </summary>
        protected override string PageUrl
        {
            get { return (PagePath + "/" + m_TaskConfigPageName); }
        }

        /// <summary>
        /// XML form of the task configuration, stored in applet state under "ConfigData".
        /// </summary>
        public string TaskConfig
        {
            get
            {
                XmlSerializer ser = new XmlSerializer(typeof(TradeLicenseBatchConfig));
                StringBuilder sb = new StringBuilder();
                StringWriter sw = new StringWriter(sb);

                // Reads from state rather than from the field, so the XML reflects the latest
                // saved values, including the edits made by GetFieldValues.
                m_TaskConfig = ((TradeLicenseBatchConfig)GetStateValue ("ConfigData"));

                if (m_TaskConfig != null)
                {
                    ser.Serialize(sw, m_TaskConfig);
                }

                // Returns an empty string when no config is stored in state.
                return sb.ToString();
            }
            set
            {
                XmlSerializer ser = new XmlSerializer(typeof(TradeLicenseBatchConfig));
                StringReader sr = null;

                // An empty string keeps the current m_TaskConfig, which is saved back to state
                // below; the value must be non-null because its Length is read.
                if (value.Length > 0)
                {
                    sr = new StringReader(value);
                    m_TaskConfig = ((TradeLicenseBatchConfig)ser.Deserialize(sr));
                }

                // Runs in both cases, so even an empty input makes sure state holds the current
                // config.
                SaveStateValue("ConfigData", (TradeLicenseBatchConfig)m_TaskConfig);
            }
        }


        public string TaskConfigPageName
        {
            get { return (m_TaskConfigPageName); }
        }

        /// <summary>
        /// Removes the stored config along with the base applet's state.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue("ConfigData");
        }

        /// <summary>
        /// Stores the initial config in state and registers the TradeLicense component under the ID
        /// "TradeLicense", which SetFieldValues looks up.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Welririx.Core.Result oResult = Result.Success;

            oResult = base.SetDefaultValues();

            if (m_TaskConfig != null)
            {
                SaveStateValue("ConfigData", (TradeLicenseBatchConfig)m_TaskConfig);
                // Skipped when m_TaskConfig is null; SetFieldValues would then fail to find the
                // component by ID.
                CompList.Add(NewComponent("Welririx.CDR.TradeLicense.TradeLicense"), "TradeLicense"); 
            }

            return oResult;
        }

        /// <summary>
        /// Fills the fields from the stored config only when a config object is present; otherwise
        /// it returns Success without changes.
        /// </summary>
        protected override Result InitialLoad()
        {
            Welririx.Core.Result result = Result.Success;
            if (m_TaskConfig != null)
            {
                //1. set fields value
                result = this.SetFieldValues();
            }
            return result;
        }


        /// <summary>
        /// Initializes the base view first, then, only if that succeeds, treats a non-empty string
        /// key as the XML configuration.
        /// </summary>
        public override Result InitViewEx(object key, UserControlContainer ucc)
        {
            Welririx.Core.Result result = Result.Success;
            result = base.InitViewEx(key, ucc);

            // Recorded before the success check, so it is kept even when base initialization
            // fails.
            m_strCallersUCCID = ucc.UniqueID;

            if (result.IsSuccess)
            {
                // A key that is not a string, or is an empty string, leaves the config as it was.
                if ((key != null) && (key is string))
                {
                    if (key.ToString().Length > 0)
                    {
                        this.TaskConfig = (string)key;
                    }

                }
			
            }

            return result;
        }

        /// <summary>
        /// Overload taking the config XML explicitly; it loads the config first and then
        /// initializes the base view by ID.
        /// </summary>
        public Result InitViewEx(object key, string id, string sConfig)
        {
            Result result = Result.Success;

            // A null sConfig skips both storing the caller ID and loading the config, but
            // base.InitViewEx still runs.
            if (sConfig != null)
            {
                m_strCallersUCCID = id;

                if (result.IsSuccess)
                {
                    if (sConfig != null)
                    {
						this.TaskConfig = sConfig;
                    }
                }
            }

            if (result.IsSuccess)
            {
                // Runs after TaskConfig has been set, so the stored config already exists during
                // base initialization.
                result = base.InitViewEx(key, id);
            }

            return (result);
        }

        /// <summary>
        /// The taskKey argument is ignored; the call forwards to the three-argument overload.
        /// </summary>
        public Result InitViewEx(object p_Key, string p_Id, string p_sConfig, int taskKey)
        {
            return InitViewEx(p_Key, p_Id, p_sConfig);
        }

        /// <summary>
        /// Copies control values into the config only after the page controls pass validation; on
        /// failure it returns an error result carrying code INVALID_DATA.
        /// </summary>
        public override Result OnValidate()
        {
            Welririx.Core.Result result = Result.Success;

            if (this.ValidatePageControls())
            {
                if (result.IsSuccess)
                {
                    result = GetFieldValues();
                }
            }
            else
            {
                // Error result with code 101 and an empty message.
                result = new Result(INVALID_DATA, ResultSeverity.Error, "");
            }

            return result;
        }

        /// <summary>
        /// Copies the edited control values into the config in state; a missing config is left
        /// missing and Success is still returned.
        /// </summary>
        private Result GetFieldValues()
        {
            Welririx.Core.Result result = Result.Success;

            // Reloaded from state because the field may be stale after a postback.
            m_TaskConfig = (TradeLicenseBatchConfig)GetStateValue ("ConfigData");

            if (m_TaskConfig != null)
            {
                // Controls are read through GetDecoratedName, while SetFieldValues writes the
                // numeric boxes by their plain names.
                m_TaskConfig.LicenseType = (string)GetControlValue(GetDecoratedName("APTypeEditBox"));
                m_TaskConfig.LicenseCategory = (string)GetControlValue(GetDecoratedName("ebLicenseCategory"));
                m_TaskConfig.Priority = (string)GetControlValue(GetDecoratedName("ebPriority"));
                m_TaskConfig.Licensee = (string)GetControlValue(GetDecoratedName("ebLicenseeLastName"));
                // The numeric boxes are cast straight to int, so their control value must be an
                // int for this cast to succeed.
                m_TaskConfig.nNumOfRecsToCommit = (int)GetControlValue(GetDecoratedName("ebNumOfRec"));
                m_TaskConfig.nNumOfDays = (int)GetControlValue(GetDecoratedName("ebNumOfDays"));
                this.SaveStateValue("ConfigData", (TradeLicenseBatchConfig)m_TaskConfig);
            }//if

            return result;

        }//GetFieldValues()

        /// <summary>
        /// Pushes the stored config onto the TradeLicense component and onto the two numeric edit
        /// boxes.
        /// </summary>
        private Result SetFieldValues()
        {
            Welririx.Core.Result result = Result.Success;

            m_TaskConfig = (TradeLicenseBatchConfig)GetStateValue ("ConfigData");

            if (m_TaskConfig != null)
            {
                // Depends on SetDefaultValues having added this component under the ID
                // "TradeLicense".
                ITradeLicense tradeApp = (ITradeLicense)CompList.GetByID("TradeLicense");
				tradeApp.LicenseType.LicenseType = m_TaskConfig.LicenseType;
                tradeApp.LicenseCategory.Code = m_TaskConfig.LicenseCategory;
				tradeApp.Priority.Code = m_TaskConfig.Priority;
                tradeApp.Licensee.Identity.LastName = m_TaskConfig.Licensee;
				// Numbers are written as text; for example, an nNumOfRecsToCommit of 50 shows as
				// "50".
				SetControlValue("ebNumOfRec", m_TaskConfig.nNumOfRecsToCommit.ToString());
                SetControlValue("ebNumOfDays", m_TaskConfig.nNumOfDays.ToString());
            }//if

            return result;

        }//SetFieldValues()

    }//class
}//namespace
