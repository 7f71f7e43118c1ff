/*
 * Declares a page with an applicant-number edit box, an applicants grid, add, update and delete
 * applicant menu commands, buttons, a navigation bar and a group box. During initialization it
 * sets the page's header title and ID and attaches an empty Page_Load handler to the Load event.
 */
using System;
using System.Web;
using Welririx.UI.CDRWeb.Controls;
using Welririx.UI.Web.Controls;
using Welririx.CDR;
using Welririx.CDR.Security;
using Welririx.CDR.Constants;
using Welririx.CDR.Fees;
using Welririx.CDR.Report;
using Welririx.CDR.Search;
using Welririx.CDR.TradeLicense.Utils;

namespace Welririx.CDR.TradeLicense
{
    public class TradeChangeApplicants : Page
    {
        protected EditBox ebApNumber;
        protected Button button1;
        protected MenuCommand mcAddApplicant;
        protected MenuCommand mcUpdateApplicant;
        protected MenuCommand mcDeleteApplicant;
        protected Button button2;
        protected Button button3;
        protected NavigationBar nbTradeChangeApplicants;
        protected Grid gApplicants;
        protected GridColumn gcApplicantKey;
        protected GroupBox GroupBox3;

        private void Page_Load(object sender, EventArgs e)
        {
        }

        override protected void OnInit(EventArgs e)

        {
            // InitializeComponent runs before base.OnInit, so the header title, ID and Load
            // handler are already set when the base initialization runs.
            InitializeComponent();

            base.OnInit(e);
            
        }

        private void InitializeComponent()
  {
            // Provide the HeaderTitle for the page 
            this.HeaderTitle = "Change Applicants";

            this.ID = "TradeChangeApplicants";

            this.Load += new System.EventHandler(this.Page_Load);

	}
    }
}
