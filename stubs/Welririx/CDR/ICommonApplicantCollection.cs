// Stand-in for the platform's Welririx.CDR.ICommonApplicantCollection (interface): called members only.
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR
{
	public interface ICommonApplicantCollection : IComponentCollection
	{
		Result Add(ICommonApplicant comPrimaryApplicant);
		Result Clear();
		Result Remove(ICommonApplicant oOldPrimary);
		void RemoveByKey(int applicantKey);
	}
}
