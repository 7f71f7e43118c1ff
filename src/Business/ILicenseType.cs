using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A licence type: its code, description, dates, standard operating procedure, milestones, detail types
	/// and categories.
	/// </summary>
	public interface ILicenseType : BusinessLogic.ILicenseTypeBase
	{
		string Description { get; }
		DateTime EffectiveDate { get; }
		DateTime ExpireDate { get; }
		bool HasSupervisorOverride { get; }
		bool IsLoaded { get; }
		ILicenseCategoryCollection LicenseCategories { get; }
		ILicenseDetailTypeCollection LicenseDetailTypes { get; }
		IComponentCollection PeriodicInspectionScheduleSetups { get; }
		bool ProcessCollectionsRecursively { set; }
		CDRRespAccountHolder RespAccountHolder { set; }
		string StandardOperatingProcedure { get; }
		Result Clear();
		Result LoadByID();
	}
}
