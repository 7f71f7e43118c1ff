/*
 * A status log entry; it adds no members to IComponent.
 */
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface IStatusLog : IComponent
	{
	}
}
