/*
 * Wraps one employee record, which can only be read.
 */
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface ILicenseEmployee : IComponent
	{
		IEmployee Employee { get; }
	}
}
