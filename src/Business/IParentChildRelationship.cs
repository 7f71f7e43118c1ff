/*
 * A parent–child link between two licences, with comments and a key; it offers Load, an add call
 * and two update calls.
 */
using Welririx.Core;
using Welririx.Core.Business;
using System;

namespace Welririx.CDR.TradeLicense
{
	public interface IParentChildRelationship : IComponent
	{
		ITradeLicense ChildLicense { get; set; }
		string Comments { get; set; }
		int ParentChildRelationshipKey { get; set; }
		ITradeLicense ParentLicense { get; set; }
		Result AddParentChildRelationship();
		void Clear();
		Result Load();
		Result Update();
		Result UpdateParentChildRelationship();
	}
}
