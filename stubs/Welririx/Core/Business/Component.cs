// Stand-in for the platform's Welririx.Core.Business.Component: the base of every business component. One generic
// mapper stores it in its table (see ComponentMeta): a key of 1 or less means a new row, real keys start at 2, a
// missing reference reads back as key 1 and an empty date as DateTime.MinValue.
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using Welririx.Core.AccessControl;
using Welririx.Core.Data;
using System;

namespace Welririx.Core.Business
{
	public class Component : IComponent
	{
		[ThreadStatic] private static int building;
		[ThreadStatic] private static int loading;
		private ComponentChildren children;

		public Component()
		{
			// New components come with their references and collections in place, empty, so that callers can
			// set "license.LicenseType.LicenseType" on a new license. The depth guard stops reference cycles.
			if (building > 3) return;
			building++;
			try
			{
				foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
				{
					if (!p.CanWrite || !p.CanRead || p.GetIndexParameters().Length > 0 || p.DeclaringType == typeof(Component)) continue;
					if (p.PropertyType == typeof(string))
					{
						if (p.GetValue(this, null) == null) p.SetValue(this, "", null);
					}
					else if (ComponentMeta.IsCollection(p.PropertyType) || ComponentMeta.IsReference(p.PropertyType))
					{
						if (p.GetValue(this, null) != null) continue;
						object o = ServerApplication.NewInstance(p.PropertyType);
						ComponentCollection coll = o as ComponentCollection;
						if (coll != null) coll.Owner = this;
						p.SetValue(this, o, null);
					}
				}
			}
			finally
			{
				building--;
			}
		}

		public IAccessUser CurrentUser { get; set; }
		public virtual ComponentBatchFlags BatchFlags { get; set; }
		public virtual bool IsLoaded { get; set; }
		public virtual bool ProcessCollectionsRecursively { get; set; }
		public virtual bool AutoLoad { get; set; }

		/// <summary>Agency extension components attached to this one, by moniker.</summary>
		public virtual ComponentChildren Children
		{
			get { return children ?? (children = new ComponentChildren()); }
		}

		public static bool IsEmptyValue(DateTime date)
		{
			return date == DateTime.MinValue;
		}

		protected ComponentMeta Meta { get { return ComponentMeta.For(GetType()); } }

		public virtual object PrimaryKey
		{
			get { return Meta.Key == null ? null : Meta.Key.GetValue(this, null); }
			set
			{
				if (Meta.Key != null)
				{
					Meta.Key.SetValue(this, ComponentMeta.FromDb(value is IComponent ? ((IComponent)value).PrimaryKey : value, Meta.Key.PropertyType), null);
				}
			}
		}

		/// <summary>Whether the key names a stored row (above 1, or a code that is not blank).</summary>
		public bool HasKey { get { return ComponentMeta.IsRealKey(this.PrimaryKey); } }

		public virtual Result LoadByKey()
		{
			if (!HasKey) return Result.NoDataFound;
			ComponentQuery q = new ComponentQuery(Meta);
			string where = "t0.\"" + ComponentMeta.Col(Meta.Key) + "\" = " + q.Parameter(this.PrimaryKey);
			return FillFirst(DataStore.Query(q.Select(where), q.Args));
		}

		/// <summary>Loads by the alternate key (see AlternateKey); by the key when the class names none.</summary>
		public virtual Result Load()
		{
			string[] alt = AlternateKey;
			if (alt.Length == 0) return LoadByKey();
			ComponentQuery q = new ComponentQuery(Meta);
			List<string> conds = new List<string>();
			foreach (string name in alt)
			{
				object v = Meta.Property(name).GetValue(this, null);
				if (v is IComponent) v = ((IComponent)v).PrimaryKey;
				string col = ComponentMeta.Col(Meta.Property(name));
				conds.Add(v is string ? "UPPER(RTRIM(t0.\"" + col + "\")) = UPPER(RTRIM(" + q.Parameter(v) + "))" : "t0.\"" + col + "\" = " + q.Parameter(v));
			}
			return FillFirst(DataStore.Query(q.Select(string.Join(" AND ", conds.ToArray())), q.Args));
		}

		public Result LoadByID()
		{
			return Load();
		}

		public virtual Result Load(DBOperativeCollection operatives)
		{
			ComponentQuery q = new ComponentQuery(Meta);
			string where = q.Where(operatives);
			return FillFirst(DataStore.Query(q.Select(where), q.Args));
		}

		/// <summary>The properties that together name a row besides its key; Load() reads by them.</summary>
		protected virtual string[] AlternateKey { get { return new string[0]; } }

		private Result FillFirst(DataTable t)
		{
			if (t.Rows.Count == 0)
			{
				this.IsLoaded = false;
				return Result.NoDataFound;
			}
			Fill(t.Rows[0]);
			return Result.Success;
		}

		/// <summary>Sets the mapped properties from a row; referenced rows are loaded two levels deep.</summary>
		public virtual void Fill(DataRow row)
		{
			foreach (PropertyInfo p in Meta.Scalars)
			{
				p.SetValue(this, ComponentMeta.FromDb(row[ComponentMeta.Col(p)], p.PropertyType), null);
			}
			foreach (PropertyInfo p in Meta.References)
			{
				IComponent r = p.GetValue(this, null) as IComponent ?? (IComponent)ServerApplication.NewInstance(p.PropertyType);
				ComponentMeta rm = ComponentMeta.For(r.GetType());
				object key = row[ComponentMeta.Col(p)];
				r.PrimaryKey = key is DBNull ? rm.EmptyKey() : key;
				Component rc = r as Component;
				if (rc != null)
				{
					rc.IsLoaded = false;
					if (ComponentMeta.IsRealKey(key) && loading < 2)
					{
						loading++;
						try
						{
							r.LoadByKey();
						}
						finally
						{
							loading--;
						}
					}
				}
				p.SetValue(this, r, null);
			}
			foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				ComponentCollection c = p.CanRead && p.CanWrite && ComponentMeta.IsCollection(p.PropertyType) && p.GetIndexParameters().Length == 0
					? p.GetValue(this, null) as ComponentCollection : null;
				if (c != null)
				{
					c.Owner = this;
					c.Reset();
				}
			}
			this.IsLoaded = true;
		}

		/// <summary>The values of the mapped columns, references as their keys (none as NULL).</summary>
		protected Dictionary<string, object> ColumnValues()
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			foreach (PropertyInfo p in Meta.Scalars)
			{
				values[ComponentMeta.Col(p)] = p.GetValue(this, null);
			}
			foreach (PropertyInfo p in Meta.References)
			{
				IComponent r = p.GetValue(this, null) as IComponent;
				object key = r == null ? null : r.PrimaryKey;
				values[ComponentMeta.Col(p)] = ComponentMeta.IsRealKey(key) ? key : null;
			}
			return values;
		}

		/// <summary>Stores a new row; an int key of 1 or less gets the next free key (2 at the least).</summary>
		protected virtual Result Insert()
		{
			if (Meta.Key.PropertyType != typeof(string) && !HasKey)
			{
				object max = DataStore.Scalar("SELECT MAX(\"" + ComponentMeta.Col(Meta.Key) + "\") FROM \"" + Meta.Table + "\"");
				long next = Math.Max(2, max == null ? 2 : Convert.ToInt64(max, CultureInfo.InvariantCulture) + 1);
				this.PrimaryKey = next;
			}
			Dictionary<string, object> values = ColumnValues();
			List<string> names = new List<string>();
			List<string> ps = new List<string>();
			List<object> args = new List<object>();
			foreach (KeyValuePair<string, object> kv in values)
			{
				names.Add("\"" + kv.Key + "\"");
				ps.Add("@p" + args.Count);
				args.Add(kv.Value);
			}
			DataStore.Execute("INSERT INTO \"" + Meta.Table + "\" (" + string.Join(", ", names.ToArray()) + ") VALUES (" + string.Join(", ", ps.ToArray()) + ")", args.ToArray());
			this.IsLoaded = true;
			return Result.Success;
		}

		/// <summary>Writes the mapped columns of the row with this key.</summary>
		public virtual Result Update()
		{
			if (!HasKey) return Result.NoDataFound;
			List<string> sets = new List<string>();
			List<object> args = new List<object>();
			foreach (KeyValuePair<string, object> kv in ColumnValues())
			{
				if (kv.Key == ComponentMeta.Col(Meta.Key)) continue;
				sets.Add("\"" + kv.Key + "\" = @p" + args.Count);
				args.Add(kv.Value);
			}
			args.Add(this.PrimaryKey);
			int n = DataStore.Execute("UPDATE \"" + Meta.Table + "\" SET " + string.Join(", ", sets.ToArray()) + " WHERE \"" + ComponentMeta.Col(Meta.Key) + "\" = @p" + (args.Count - 1), args.ToArray());
			return n == 0 ? Result.NoDataFound : Result.Success;
		}

		/// <summary>Stores a new row or removes the row, for the platform's own grids (see InfoViewerApplet).</summary>
		internal Result InsertRow()
		{
			return Insert();
		}
		internal Result DeleteStoredRow()
		{
			return DeleteRow();
		}

		/// <summary>Removes the row with this key.</summary>
		protected virtual Result DeleteRow()
		{
			if (!HasKey) return Result.NoDataFound;
			int n = DataStore.Execute("DELETE FROM \"" + Meta.Table + "\" WHERE \"" + ComponentMeta.Col(Meta.Key) + "\" = @p0", this.PrimaryKey);
			return n == 0 ? Result.NoDataFound : Result.Success;
		}

		/// <summary>Empties every mapped value; references go back to key 1.</summary>
		public virtual Result Clear()
		{
			foreach (PropertyInfo p in Meta.Scalars)
			{
				p.SetValue(this, ComponentMeta.FromDb(null, p.PropertyType), null);
			}
			foreach (PropertyInfo p in Meta.References)
			{
				IComponent r = p.GetValue(this, null) as IComponent;
				if (r != null) r.PrimaryKey = ComponentMeta.For(r.GetType()).EmptyKey();
			}
			this.IsLoaded = false;
			return Result.Success;
		}

		/// <summary>Copies the mapped values of another component of the same class, references by key.</summary>
		public virtual Result CopyFrom(IComponent other)
		{
			Component src = other as Component;
			if (src == null || !GetType().IsInstanceOfType(src)) return new Result(-1, ResultSeverity.Error, "CopyFrom: not a " + GetType().Name);
			foreach (PropertyInfo p in Meta.Scalars)
			{
				p.SetValue(this, p.GetValue(src, null), null);
			}
			foreach (PropertyInfo p in Meta.References)
			{
				IComponent from = p.GetValue(src, null) as IComponent;
				IComponent to = p.GetValue(this, null) as IComponent;
				if (from == null) continue;
				if (to == null || to == from)
				{
					to = (IComponent)ServerApplication.NewInstance(p.PropertyType);
					p.SetValue(this, to, null);
				}
				to.CopyFrom(from);
			}
			this.IsLoaded = src.IsLoaded;
			return Result.Success;
		}

		public virtual Result BeginTransaction(string name)
		{
			return DataStore.Begin();
		}
		public virtual Result CommitTransaction(string name)
		{
			return DataStore.Commit();
		}
		public virtual Result RollBackTransaction(string name)
		{
			return DataStore.Rollback();
		}

		public virtual void Dispose()
		{
		}

		public override string ToString()
		{
			object k = this.PrimaryKey;
			return k == null ? GetType().Name : k.ToString();
		}
	}

	/// <summary>Agency extension components of a component, keyed by moniker.</summary>
	public class ComponentChildren : IEnumerable
	{
		private readonly Hashtable items = new Hashtable();

		public void Add(IEnhancedComponent child)
		{
			items[child.MonikerName] = child;
		}
		public int Count { get { return items.Count; } }
		public void Clear()
		{
			items.Clear();
		}
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
