/*
 * Holds a licence's own values, its child collections and the views of them that its interfaces
 * ask for. The number, milestone, status and licensee are filled in when the licence is added, and
 * the milestone and status are changed as it moves on. Status checks read the conditions, reviews
 * and inspections, and the fees of the application.
 */
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Resources;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A trade licence. Its alternate key is the licence number.
	/// </summary>
	public partial class TradeLicense : Component, ITradeLicense
	{
		/// <summary>
		/// AddTradeLicense sets this to 1 before inserting and again after a rollback; Update and
		/// the condition methods use it to tie links and conditions to this licence.
		/// </summary>
		public int TradeLicenseKey { get; set; }
		/// <summary>
		/// Set from a numbering row's prefix and next number, e.g. "TL" and 41 give "TL41"; emptied
		/// when the add rolls back.
		/// </summary>
		public string LicenseNumber { get; set; }
		public ILicenseType LicenseType { get; set; }
		public ITradeStatusCode TradeStatus { get; set; }
		/// <summary>
		/// Counted valid only when it loads and belongs to LicenseType.
		/// </summary>
		public ILicenseProcessState ProcessState { get; set; }
		public ILicenseCategory LicenseCategory { get; set; }
		public Priority Priority { get; set; }
		/// <summary>
		/// Its ContactKey is taken from the licensee link on add and read again from the stored
		/// links on each Update.
		/// </summary>
		public IContact Licensee { get; set; }
		public IApplication Application { get; set; }
		/// <summary>The description of work.</summary>
		public string Comments { get; set; }
		public DateTime LicenseIssuedDateTime { get; set; }
		public DateTime ExpireDateTime { get; set; }
		public bool IsInactive { get; set; }

		public ILicenseContactCollection LicenseContacts { get; set; }
		public ILicenseDetailCollection Details { get; set; }
		public IConditionCollection Conditions { get; set; }
		public IParentChildRelationshipCollection ParentRelationships { get; set; }
		public IParentChildRelationshipCollection ChildRelationships { get; set; }
		public IPeriodicInspectionScheduleCollection PeriodicInspections { get; set; }
		public LicenseEmployeeCollection LicenseEmployees { get; set; }
		public LogCollection Log { get; set; }
		public StatusLogCollection StatusLog { get; set; }

		/// <summary>
		/// These explicit members only read, so values are set through the public properties.
		/// </summary>
		IComponentCode ITradeLicense.Priority { get { return Priority; } }
		IComponentCollection ITradeLicense.LicenseEmployees { get { return LicenseEmployees; } }
		IComponentCollection ITradeLicense.Log { get { return Log; } }
		IComponentCollection ITradeLicense.StatusLog { get { return StatusLog; } }
		IComponentCode BusinessLogic.ITradeLicense.LicenseCategory { get { return LicenseCategory; } }
		BusinessLogic.ILicenseTypeBase BusinessLogic.ITradeLicense.LicenseType { get { return LicenseType; } }
		BusinessLogic.ILicenseProcessStateBase BusinessLogic.ITradeLicense.ProcessState { get { return ProcessState; } }
		string BusinessLogic.ITradeLicense.LicenseNumber { get { return LicenseNumber; } }
		/// <summary>The licence type, as the common CDR logic sees the type of an application.</summary>
		public ICommonApplicationType CommonApplicationType { get { return LicenseType as ICommonApplicationType; } }

		protected override string[] AlternateKey
		{
			get { return new[] { "LicenseNumber" }; }
		}
	}
}
