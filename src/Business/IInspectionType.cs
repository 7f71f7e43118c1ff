/*
 * An inspection type of a licence type, read by LoadByID; its key is typed as object.
 */
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface IInspectionType : IComponent
	{
		string Code { get; }
		Result LoadByID();
		ILicenseType LicenseType { set; }
		object InspectionTypeKey { get; set; }
	}
}
