// Stand-in for the platform's Welririx.Core.Business.ComponentBatchFlags (enum): called members only.
using System;

namespace Welririx.Core.Business
{
	public enum ComponentBatchFlags
	{
		NoDataRequired
	}
}
