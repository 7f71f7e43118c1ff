// Stand-in for the platform's Welririx.Core.Business.CopyEnhancedCompDetails (class): called members only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Core.Attachments;
using Welririx.Resources;
using Welririx.CDR;
using Welririx.Billing;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.Search;
using Welririx.Common.DataBridge;
using Welririx.Core.BatchProcessing;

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
