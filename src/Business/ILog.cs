/*
 * A log entry of a licence, chosen by LogKey; AddLog and UpdateLog store it.
 */
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface ILog : IComponent
	{
		int LogKey { set; }
		ITradeLicense TradeLicense { get; }
		Result AddLog();
		Result Clear();
		Result Load();
		Result UpdateLog();
	}
}
