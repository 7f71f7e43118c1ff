// Stand-in for the platform's Welririx.CDR.OtherContactType (enum): called members only.
using System;

namespace Welririx.CDR
{
	public enum OtherContactType
	{
		Applicant,
		Contact,
		Licensed,
		Licensee,
		NA,
		New,
		Owner,
		SiteContact
	}
}
