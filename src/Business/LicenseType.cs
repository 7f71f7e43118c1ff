using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A licence type. Its alternate key is its code (LicenseType); it is also the common application type of
	/// its licences.
	/// </summary>
	public class LicenseType : Component, ILicenseType, ICommonApplicationType
	{
		public int LicenseTypeKey { get; set; }
		/// <summary>The type's code (column LicenseType; a property cannot be named like its class).</summary>
		[ComponentColumn("LicenseType")]
		public string TypeCode { get; set; }
		string BusinessLogic.ILicenseTypeBase.LicenseType { get { return TypeCode; } set { TypeCode = value; } }
		public string Description { get; set; }
		public string StandardOperatingProcedure { get; set; }
		public DateTime EffectiveDate { get; set; }
		public DateTime ExpireDate { get; set; }
		public bool HasSupervisorOverride { get; set; }
		public CDRRespAccountHolder RespAccountHolder { get; set; }
		public int AccountType { get; set; }
		object ICommonApplicationType.AccountType { get { return AccountType; } }
		public ILicenseCategoryCollection LicenseCategories { get; set; }
		public ILicenseDetailTypeCollection LicenseDetailTypes { get; set; }
		public PeriodicInspectionScheduleSetupCollection PeriodicInspectionScheduleSetups { get; set; }
		IComponentCollection ILicenseType.PeriodicInspectionScheduleSetups { get { return PeriodicInspectionScheduleSetups; } }

		protected override string[] AlternateKey
		{
			get { return new[] { "LicenseType" }; }
		}

		public Result LoadByID()
		{
			return Load();
		}

		public override string ToString()
		{
			return TypeCode;
		}
	}
}
