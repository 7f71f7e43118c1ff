// Stand-in for what the platform's CDR reviews and inspections share: an activity on an application (a licence)
// and the result recorded for it.
using Welririx.Core.Business;
using System;

namespace Welririx.CDR
{
	public interface IApplicationActivity : IComponent
	{
		/// <summary>The application (licence) the activity is for.</summary>
		ICommonApplication CommonApplication { get; set; }
		/// <summary>The result code recorded.</summary>
		IComponentCode ResultCode { get; }
		DateTime ResultDate { get; set; }
		string Comments { get; set; }
	}
}
