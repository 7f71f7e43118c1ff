using System;
using Welririx.Core;
using Welririx.Core.Security;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// TradeLicenseStatusApplet displays the Trade license status information.
	/// </summary>
	public class TradeLicenseStatusApplet : Welririx.UI.Web.ChildVisualApplet
    {
		#region Internal Constants
		private const string m_APTRADE ="TradeLicense";
		#endregion

		/// <summary>
		/// Summary of TradeLicenseStatusApplet
		/// </summary>
		public TradeLicenseStatusApplet()
		{
		}

		#region Override Methods
		/// <summary>
		/// Retrieve the "state" settings for this applet. For example, the selected record.
		/// </summary>
		/// <returns>The result of the execution Success or Failure (and its type)</returns>
		protected override Result RetrieveStateSettings()
		{
			// Nothing is added to the base state retrieval; state values are read in InitialLoad
			// instead.
			Result res = base.RetrieveStateSettings();
			return res;
		}

		/// <summary>
		/// Saves the state values for this applet.
		/// </summary>
		/// <param name="final"></param>
		protected override void SaveStateSettings(Boolean final)
		{
			base.SaveStateSettings(final);
		}

        /// <summary>
        /// CleanUpStateSettings is called when the applet is closed.
        /// It is used to clean up state values.
        /// </summary>
        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings ();
			ClearStateValue("BeginMessage");
			ClearStateValue("EndMessage");
			ClearStateValue("ZoomMessage");
			ClearStateValue("TheKey");
			ClearStateValue("ZoomMoniker");
			ClearStateValue("ZoomKey");
        }

		/// <summary>
		/// Adds any components to the comp list that this applet requires. Different
		/// than most in that it is not cleared when the date moniker changes.
		/// </summary>
		/// <returns>The result of the execution Success or Failure (and its type)</returns>
		protected override Result SetDefaultValues()
		{

			Result res = Result.Success;

			try
			{
				res = base.SetDefaultValues();

				// see if we have to do this
				if (CompList != null)
					CompList.Clear();	

				CompList.Add(NewComponent("Welririx.CDR.TradeLicense.TradeLicense", Context.CurrentUser), m_APTRADE);
			}
			catch (Exception ex)
			{
				OpenErrorBox(ex);
			}

			return res;

		}

		/// <summary>
		/// This method is called when the component collection is available to the applet.
		/// Use it to do things like load a ComponentCollection, modify a property, etc...
		/// </summary>
		/// <returns>The result of the execution Success or Failure (and its type)</returns>
		protected override Result InitialLoad()
		{
			Result res = Result.Success;

			res += base.InitialLoad ();
			if (res.IsSuccess)
			{
				string sBeginMsg = (string)GetStateValue("BeginMessage") ;
				String sZoomMsg = (string )GetStateValue ("ZoomMessage") ;
				string sEndMessage = (string)GetStateValue("EndMessage") ;
				string sMoniker = (string)GetStateValue("ZoomMoniker") ;
				// InitView always saves the key; the zoom key is saved only when one is given, and
				// a missing one reads as 0 (no zoom link).
				int iKey = (int)GetStateValue ("TheKey");
				int iZoomKey = Convert.ToInt32(GetStateValue ("ZoomKey"));

				TextButton tb = (TextButton)FindControl("tbBeginMsg");
				TextButton tb1 = (TextButton)FindControl("tbEndMsg");
				TextButton tb2 = (TextButton)FindControl("tbZoomMsg");

				// A message is shown only when it is non-empty; otherwise the button keeps its
				// markup text.
				if (tb != null && sBeginMsg != null && sBeginMsg.Length > 0)
				{
                    tb.Text = sBeginMsg;
                    tb.Font.Underline = false;                    
				}
				// The zoom link shows only when the zoom key is above 1 and both a message and a
				// moniker were saved.
				if (tb2 != null && iZoomKey > 1 && sZoomMsg != null && sZoomMsg.Length > 0 && sMoniker != null && sMoniker.Length > 0)
				{
					tb2.Text = sZoomMsg;
				}
				if (tb1 != null && sEndMessage != null && sEndMessage.Length > 0)
				{
					tb1.Text = sEndMessage;
                    tb1.Font.Underline = false;                    
				}
			}
			return res;
		}
		#endregion

		/// <summary>
		/// Initialize the applet. If objKey is not null, get Trade appliation component,
		/// and call "OpenModalWindow" or "SetViewPage" to open a page.
		/// </summary>
		/// <param name="bModal">if true, the page is opened as a modal window</param>
		/// <param name="objKey">Trade application primary key</param>
		/// <returns></returns>
		public Result InitView(
			bool bModal,
			bool bAddZoom,
			object objKey,
			string sBeginMessage,
			string sZoom,
			string sEndMessage,
			String sZoomMoniker,
			Object objZoomKey)
		{
			// Each value is saved to state only when supplied, so a null argument keeps whatever
			// an earlier call stored.
			Result res = Result.Success;

			try
			{
				if (sBeginMessage!=null)
				{
					this.SaveStateValue("BeginMessage", sBeginMessage);
				}
				if (sZoom != null)
				{     
					// The zoom message is stored only when bAddZoom is set, which keeps the zoom
					// link hidden otherwise.
					if (bAddZoom)
					{        
						this.SaveStateValue("ZoomMessage", sZoom);
					}
				}
				if (sEndMessage!= null)
				{
					this.SaveStateValue("EndMessage", sEndMessage);
				}
				if (objKey!= null)
				{
					this.SaveStateValue("TheKey", (int)objKey);
				}
				if (sZoomMoniker != null)
				{
					this.SaveStateValue ("ZoomMoniker", sZoomMoniker);
				}
				if (objZoomKey !=null)
				{
					this.SaveStateValue ("ZoomKey", (int) objZoomKey);
				}
				// objKey is required; a null here throws and is reported through the error box.
				int iKey = (int)objKey;
				ITradeLicense oTL = (ITradeLicense)CompList.GetByID(m_APTRADE);
				oTL.TradeLicenseKey = iKey;
				res = oTL.LoadByKey();

				if (res.IsSuccess)
				{
					if (bModal) 
					{
						res=this.OpenModalWindow(PagePath+"/TradeLicenseStatus.aspx", 770 , 386, "Trade License Status");
					}
					else
					{
						this.SetViewPage(PagePath+"/TradeLicenseStatus.aspx");
					}
				}
				else
				{
					// A failed load is turned into an exception so the user sees its description
					// in the error box.
					throw new Exception(res.Description);
				}
			}
			catch (Exception ex)
			{
				OpenErrorBox(ex);
			}

			return res;
		}

		#region Event Handlers
		
		/// <summary>
		/// Close the status page and free components
		/// </summary>
		public void OnAPStatusClose()
		{
			// Components are freed before the view closes so the next open starts from a fresh
			// load.
			this.CompList.Clear();
			this.CloseView();
		}
		
		/// <summary>
		/// Close Modal window and initialize LicenseStatus applet
		/// Add command for modal close event to return to the OnCheckLicenseStatus method in TradeLicenseStatusApplet
		/// </summary>
		/// <returns>The result of the execution</returns>
		public Result OnCheckStatus()
		{
			Result res = Result.Success;

			// Closing the modal view names OnCheckLicenseStatus as the handler to run afterward,
			// which opens the license check.
			this.CloseModalView("OnCheckLicenseStatus");
			

			return res;
		}

		/// <summary>
		/// Open Modal window to show LicenseStatusApplet
		/// Gets TradeLicense component and passes it to LicenseStatusApplet
		/// </summary>
		/// <returns>The result of the execution</returns>
		public Result OnCheckLicenseStatus()
		{
			Result res = Result.Success;
			ITradeLicense tradeLicense = (ITradeLicense)CompList.GetByID(m_APTRADE);
			// Keys of 1 or less are treated as no license loaded, and no check applet opens.
			if (tradeLicense != null && tradeLicense.TradeLicenseKey > 1)
			{
				res = CallChildApplet("Welririx.CDR.TradeLicense.TradeCheckLicenseStatusApplet", null, true, tradeLicense.TradeLicenseKey);
			}
			return res;
		}

		
		#endregion
    }
}
