/*
 * Child applet for editing an additional license contact in a modal window. InitView registers the
 * given contact under "Applicant", records "TradeContact.ascx" as the CurrentSwap state and opens
 * TradeApplicantEdit.aspx. On initial load, when that contact is present, the shared contact
 * control applet is embedded and bound to Applicant.Contact.ContactKey. Save validates the page
 * controls and then the embedded applet, copies its primary key into the bound property and closes
 * the modal view.
 */
#region "Imports"

using System;
using System.ComponentModel;
using System.Web;
using Welririx.UI.Web;
using Welririx.UI.Web.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;   
using Welririx.Resources;
using Welririx.UI.Web.Controls;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Welririx.Core.Logging;
using Welririx.UI.Web.Views;
#endregion

namespace Welririx.CDR.TradeLicense
{
	public class TradeContactsApplet  : ChildVisualApplet
	{
		/// The Component Key for Trade Applicant.
		private const string m_APTRADEAPL = "Applicant";
		private bool m_Init = true;

		protected override Result SetDefaultValues()
		{
			Result result=Result.Success;
			try
			{
				result=base.SetDefaultValues();				
				
			}
			catch(Exception oEx)
			{
				// A failure in the base defaults is shown in an error box, and the result stays
				// Success.
				this.OpenErrorBox(oEx);					
			}
			return result ;
		}
	
		/// <summary>
		/// Executes when the applet is destroyed.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings ();
			ClearStateValue("CurrentSwap");
			
		}


		/// <summary>
		/// Executes when the applet loads for the first time.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			result += base.InitialLoad();
			
			string sApplicantAppletName="";
			string sApplicantControlName="";
			string sBind="";
			
			// configure the general contact control on to the PAG 
			ILicenseContact oAppPAG=(ILicenseContact)CompList.GetByID(m_APTRADEAPL);
			
			if(oAppPAG!=null)
			{
				sApplicantAppletName="Welririx.Resources.ContactControlApplet";				
				sApplicantControlName="uccLicenseContactSwap";
				sBind="Applicant.Contact.ContactKey";				

				// The embedded applet is added only when the contact component exists, and its
				// result is added into the load result.
				result += AddChildAppletEx( null, sApplicantAppletName, sApplicantControlName, sBind, new object[]{true,false});
			}			
			
			m_Init = false;
			return result;
		}


		public Result InitView(ILicenseContact oAPL)
		{
			Result  result=Result.Success;
			try
			{
				SaveStateValue("CurrentSwap", "TradeContact.ascx");
				// The contact must be registered before the window opens, because InitialLoad and
				// the save path look it up by this id.
				this.CompList.Add(oAPL, m_APTRADEAPL);

				OpenModalWindow(this.PagePath + "/TradeApplicantEdit.aspx", 800, 636, "Additional Contact");

			}
			catch(Exception oEx)
			{
				this.OpenErrorBox(oEx) ;
			}
			return result;
		}


		private Result CallContactOnClose()
		{	
			
			// Returns Success without doing anything when there is no contact or no child applet.
			// In that case the save goes on to close the window.
			string sAppletName="";

			Result result=Result.Success;
			ILicenseContact oObj=(ILicenseContact)CompList.GetByID(m_APTRADEAPL);
            if (oObj != null)
            {
                sAppletName = "Welririx.Resources.ContactControlApplet";

                // Only Validate the ChildApplet to allow closure
                if (ChildDelegates.Count > 0)
                {
                    VisualDelegate childvisualDelegate = this.FindChild(sAppletName);
                    if (childvisualDelegate != null)
                    {
                        // The found child must have exactly the contact applet's moniker for
                        // OnValidate to be called.
                        if (childvisualDelegate.Moniker.CompareTo(sAppletName) == 0)
                            result = CallChildApplet(childvisualDelegate, "OnValidate", new object[] { });

                        // The child's primary key is copied into the bound property only for a
                        // successful result with severity Ok. A successful result with any other
                        // severity skips the copy and, in the save handler, the close.
                        if (result.IsSuccess)
                            if (result.Severity == ResultSeverity.Ok)
                                if (childvisualDelegate.Bind != null && childvisualDelegate.Bind.Length > 0)
                                {
                                    SetComponentProperty(childvisualDelegate.Bind, GetDelegateProperty(childvisualDelegate, "PrimaryKey"));
                                }
                    }
                }
            }

			return result;
		}
		

		#region Event Handlers
	
		
		public Result OnApplicantModalClose() 
		{	
            // Closes the view with false and an empty argument array, without validating or
            // copying the contact.
            return this.CloseView(false, new object[] { });
		}

		/// <summary>
		/// Called when the Save button is pressed. Before closing the Modal Control
		/// the Trade Applicant will be validated.
		/// </summary>
		public Result OnTradeLicenseContactEditSave()
		{
			Result result = Result.Success;

			ILicenseContact oPAG=(ILicenseContact)CompList.GetByID(m_APTRADEAPL);
			// close modal window 
			if(this.ValidatePageControls())
			{						
				result = CallContactOnClose();
				{
					if (result.IsSuccess)
					{
						if(result.Severity == ResultSeverity.Ok)
						{
							try
							{
								result = CloseModalView();
							}
							catch(Exception oEx)
							{
								// An exception while closing is shown in an error box, and the
								// result from CallContactOnClose is returned.
								OpenErrorBox( oEx );
							}
						}
					}

				}
			}

			return result;
		}
		#endregion
	}
}
