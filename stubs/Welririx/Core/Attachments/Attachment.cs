// Stand-in for the platform's attachments (Welririx.Core.Attachments.Attachment): a stored file, by key and by the
// id the user sees.
using Welririx.Core.Business;
using System;

namespace Welririx.Core.Attachments
{
	public class Attachment : Component, IAttachment
	{
		public int AttachmentKey { get; set; }
		public string AttachmentID { get; set; }
		public string FileName { get; set; }
		public string Description { get; set; }

		object IAttachment.AttachmentKey
		{
			get { return AttachmentKey; }
			set { AttachmentKey = Convert.ToInt32(value); }
		}
		object IAttachment.AttachmentID
		{
			get { return AttachmentID; }
			set { AttachmentID = Convert.ToString(value); }
		}
	}
}
