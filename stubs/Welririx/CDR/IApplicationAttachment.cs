// Stand-in for the platform's Welririx.CDR.IApplicationAttachment (interface): called members only.
using Welririx.Core.Business;
using Welririx.Core.Attachments;
using System;

namespace Welririx.CDR
{
	public interface IApplicationAttachment : IComponent
	{
		IAttachment Attachment { get; }
	}
}
