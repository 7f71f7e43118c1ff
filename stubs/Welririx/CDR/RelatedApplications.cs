// Stand-in for the platform's Welririx.CDR.RelatedApplications (class): called members only.
using System;

namespace Welririx.CDR
{
	public class RelatedApplications
	{
		public RelatedApplications()
		{
		}
		public virtual bool bGridCanAdd { get; set; }
		public virtual bool bGridCanDelete { get; set; }
		public virtual bool bGridCanUpdate { get; set; }
		public virtual FamilyStruct[] Families { get; set; }
		public virtual string GridTitle { get; set; }
	}
}
