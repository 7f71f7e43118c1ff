// Stand-in for the platform's Welririx.CDR.PaymentStatus (enum): called members only.
using System;

namespace Welririx.CDR
{
	public enum PaymentStatus
	{
		Awaiting,
		Paid,
		Reverse,
		Void
	}
}
