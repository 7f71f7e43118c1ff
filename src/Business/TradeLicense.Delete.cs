using System;
using System.Collections;
using System.Data;
using Welririx.CDR;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// Deleting a licence, and its payments.
	/// </summary>
	public partial class TradeLicense
	{
		public Result DeleteTradeLicense()
		{
			throw new NotImplementedException();
		}
		public Result VoidPayment(IFeePayment fp)
		{
			throw new NotImplementedException();
		}
	}
}
