// Stand-in for the platform's Welririx.Core.Business.CopyEnhancedCompDetails (class): called members only.
using Welririx.UI.Web;
using System;

namespace Welririx.Core.Business
{
	public class CopyEnhancedCompDetails
	{
		public CopyEnhancedCompDetails(VisualApplet p0)
		{
		}
		/// <summary>Puts unsaved copies (key 1) of the details into the start details. (This installation has no
		/// agency extensions to copy with them.)</summary>
		public virtual Result CopyStartDetails<T>(IComponentCollection startDetails, IComponentCollection details, bool p2)
		{
			Result res = Result.Success;
			foreach (IComponent detail in details)
			{
				IComponent copy = (IComponent)ServerApplication.NewInstance(detail.GetType());
				res = copy.CopyFrom(detail);
				if (!res.IsSuccess) break;
				copy.PrimaryKey = 1;
				res += startDetails.Add(copy);
			}
			return res;
		}
	}
}
