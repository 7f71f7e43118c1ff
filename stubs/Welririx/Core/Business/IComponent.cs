// Stand-in for the platform's Welririx.Core.Business.IComponent (interface): called members only.
using Welririx.Core.Data;
using System;

namespace Welririx.Core.Business
{
	public interface IComponent : IDisposable
	{
		ComponentBatchFlags BatchFlags { get; set; }
		object PrimaryKey { get; set; }
		Result BeginTransaction(string bEGIN_TRANSACTION);
		Result CommitTransaction(string bEGIN_TRANSACTION);
		Result CopyFrom(IComponent p0);
		Result Load();
		Result Load(DBOperativeCollection operatives);
		Result LoadByKey();
		Result RollBackTransaction(string bEGIN_TRANSACTION);
		Result Update();
	}
}
