// Stand-in for the platform's Welririx.CDR.CDRApplicantChangeAction (enum): called members only.
using System;

namespace Welririx.CDR
{
	public enum CDRApplicantChangeAction
	{
		AddEditAdd,
		AddEditEdit,
		Current,
		InsertApplicant,
		InsertReplaceApplicant,
		New,
		None,
		RemoveApplicant,
		Update
	}
}
