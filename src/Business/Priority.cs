/*
 * Maps licence priorities to the Priority table; the code is both the row's key and the text the
 * priority shows.
 */
using Welririx.Core.Business;

namespace Welririx.CDR.TradeLicense
{
	/// <summary>
	/// A licence priority code.
	/// </summary>
	[ComponentTable("Priority", "Code")]
	public class Priority : Component, IComponentCode
	{
		public string Code { get; set; }
		public string Description { get; set; }

		public override string ToString()
		{
			return Code;
		}
	}
}
