// Stand-in for the platform's Welririx.Core.Attachments.IAttachment (interface): called members only.
using Welririx.Core.Business;
using System;

namespace Welririx.Core.Attachments
{
	public interface IAttachment : IComponent
	{
		object AttachmentID { get; set; }
		object AttachmentKey { get; set; }
	}
}
