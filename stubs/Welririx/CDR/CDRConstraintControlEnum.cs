// Stand-in for the platform's Welririx.CDR.CDRConstraintControlEnum (enum): called members only. The values are stored in tables, so each is fixed.
using System;

namespace Welririx.CDR
{
	public enum CDRConstraintControlEnum
	{
		AddRemoveApplicants = 0,
		ApplicationViewer_Applicants = 1,
		EnterComments = 2,
		LicenseCategory = 3,
		Priority = 4,
		TradeLicense_Comments = 5,
		TradeLicense_License_Category = 6,
		TradeLicense_Priority = 7,
		ValidateApplicant = 8,
		ValidateLicenseType = 9,
		ValidatePriority = 10,
		WorkDescription = 11
	}
}
