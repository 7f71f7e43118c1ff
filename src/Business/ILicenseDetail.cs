/*
 * A licence detail; LicenseDetail adds it under a new key and reads it back, and on update it logs
 * a change to Comments.
 */
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface ILicenseDetail : IComponent
	{
		int LicenseDetailKey { get; set; }
		ILicenseDetailType LicenseDetailType { get; }
		ITradeLicense TradeLicense { get; set; }
		Result AddLicenseDetail();
		Result CopyFrom(ILicenseDetail detail);
		Result DeleteLicenseDetail();
		Result LoadByKey();
		Result UpdateLicenseDetail();
	}
}
