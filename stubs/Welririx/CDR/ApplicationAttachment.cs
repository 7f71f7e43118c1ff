// Stand-in for the platform's attachment links of a CDR application (Welririx.CDR.ApplicationAttachment): an
// attached file of an application; a copied application links the same file.
using Welririx.Core;
using Welririx.Core.Attachments;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR
{
	public class ApplicationAttachment : Component, IApplicationAttachment
	{
		public int ApplicationAttachmentKey { get; set; }
		public IApplication Application { get; set; }
		public IAttachment Attachment { get; set; }

		/// <summary>Stores the link as a new row of its application.</summary>
		internal Result Add()
		{
			ApplicationAttachmentKey = 1;
			return Insert();
		}
	}

	/// <summary>The attachments of an application.</summary>
	public class ApplicationAttachmentCollection : ComponentCollection
	{
	}
}
