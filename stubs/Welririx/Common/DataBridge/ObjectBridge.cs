// Stand-in for the platform's Welririx.Common.DataBridge.ObjectBridge: a bridge bound by name to one table or view
// of the database, whose rows its callers read through it.
using Welririx.Core.Data;
using System.Data;
using System;

namespace Welririx.Common.DataBridge
{
	public class ObjectBridge
	{
		/// <summary>The table or view the bridge is bound to; null before Create.</summary>
		public string Source { get; private set; }

		/// <summary>Binds the bridge to the table or view of this name; fails when the database holds none. The fast
		/// flag is the caller's hint; the stand-in reads the same way either way.</summary>
		public virtual void Create(string name, bool fast)
		{
			if (DataStore.Columns(name).Count == 0)
			{
				throw new ArgumentException("The database holds no table or view " + name + ".");
			}
			Source = name;
		}

		/// <summary>The rows of the bound table or view.</summary>
		public virtual DataTable Select()
		{
			if (Source == null)
			{
				throw new InvalidOperationException("The bridge is bound to nothing.");
			}
			return DataStore.Query("SELECT * FROM \"" + Source + "\"");
		}
	}
}
