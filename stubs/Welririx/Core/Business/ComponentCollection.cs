// Stand-in for the platform's Welririx.Core.Business.ComponentCollection: a list of components of one class,
// loaded from its table. A collection that belongs to a component loads the rows that refer to it; the
// collection's own simple properties, when set, filter the rows by the item columns of the same name.
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Welririx.Core.Data;
using System;

namespace Welririx.Core.Business
{
	public class ComponentCollection : IComponentCollection
	{
		private readonly ArrayList items = new ArrayList();
		private bool loaded;

		/// <summary>The class of the items; by default the class whose name is this one's less "Collection".</summary>
		protected virtual Type ItemType
		{
			get { return ServerApplication.FindType(GetType().FullName.Substring(0, GetType().FullName.Length - "Collection".Length)); }
		}

		/// <summary>The component the collection belongs to, if any.</summary>
		public Component Owner { get; set; }

		public virtual bool AutoPage { get; set; }

		protected ComponentMeta ItemMeta { get { return ComponentMeta.For(ItemType); } }

		public static ComponentMeta ItemMetaOf(Type collectionType)
		{
			ComponentCollection c = (ComponentCollection)ServerApplication.NewInstance(collectionType);
			return c.ItemMeta;
		}

		/// <summary>The item property that refers to the owner's class, when there is exactly one.</summary>
		public static PropertyInfo OwnerReference(ComponentMeta item, Type ownerType)
		{
			PropertyInfo found = null;
			foreach (PropertyInfo p in item.References)
			{
				if (p.PropertyType.IsAssignableFrom(ownerType))
				{
					if (found != null) return null;
					found = p;
				}
			}
			return found;
		}

		/// <summary>Forgets the items so that the next read loads them again.</summary>
		public void Reset()
		{
			items.Clear();
			loaded = false;
		}

		private void EnsureLoaded()
		{
			if (!loaded && Owner != null && Owner.HasKey)
			{
				Load();
			}
		}

		public virtual int Count
		{
			get
			{
				EnsureLoaded();
				return items.Count;
			}
		}

		public virtual object this[int index]
		{
			get
			{
				EnsureLoaded();
				return items[index];
			}
		}

		public virtual IEnumerator GetEnumerator()
		{
			EnsureLoaded();
			return ((ArrayList)items.Clone()).GetEnumerator();
		}

		public virtual Result Add(IComponent item)
		{
			EnsureLoaded();
			loaded = true;
			items.Add(item);
			return Result.Success;
		}

		public virtual Result Remove(IComponent item)
		{
			EnsureLoaded();
			items.Remove(item);
			return Result.Success;
		}

		public virtual void RemoveByKey(object key)
		{
			EnsureLoaded();
			for (int i = items.Count - 1; i >= 0; i--)
			{
				if (Equals(Convert.ToString(((IComponent)items[i]).PrimaryKey), Convert.ToString(key)))
				{
					items.RemoveAt(i);
				}
			}
		}

		public virtual IComponent FindByKey(object key)
		{
			EnsureLoaded();
			foreach (IComponent c in items)
			{
				if (Equals(Convert.ToString(c.PrimaryKey), Convert.ToString(key))) return c;
			}
			return null;
		}

		public virtual Result Clear()
		{
			items.Clear();
			loaded = true;
			return Result.Success;
		}

		/// <summary>The conditions of a plain Load: the owner's key and the filter properties that are set.</summary>
		protected virtual void AddFilters(ComponentQuery q, List<string> conds)
		{
			ComponentMeta item = ItemMeta;
			if (Owner != null)
			{
				PropertyInfo owner = OwnerReference(item, Owner.GetType());
				if (owner != null)
				{
					conds.Add("t0.\"" + ComponentMeta.Col(owner) + "\" = " + q.Parameter(Owner.PrimaryKey));
				}
			}
			foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				if (!p.CanRead || !ComponentMeta.IsScalar(p.PropertyType) || p.GetIndexParameters().Length > 0) continue;
				PropertyInfo col = item.Property(p.Name);
				object v = p.GetValue(this, null);
				if (col == null || !item.IsMapped(col) || v == null || Equals(v, ComponentMeta.FromDb(null, p.PropertyType))) continue;
				conds.Add("t0.\"" + ComponentMeta.Col(col) + "\" = " + q.Parameter(v));
			}
		}

		public virtual Result Load()
		{
			ComponentQuery q = new ComponentQuery(ItemMeta);
			List<string> conds = new List<string>();
			AddFilters(q, conds);
			return Fill(DataStore.Query(q.Select(string.Join(" AND ", conds.ToArray())) + OrderBy, q.Args));
		}

		public Result LoadByID()
		{
			return Load();
		}

		/// <summary>Loads the items that match the filters. Filters on another entity with a reference to the item
		/// class (a link table such as "LicenseTypeCatLink") select the items that entity refers to.</summary>
		public virtual Result Load(DBOperativeCollection operatives)
		{
			ComponentMeta item = ItemMeta;
			ComponentMeta root = item;
			foreach (DBOperative op in Flatten(operatives))
			{
				IDOperativeByCommonID id = op as IDOperativeByCommonID;
				if (id == null || id.Operator == null) continue;
				string entity = ComponentQuery.EntityOf(id.QualifiedCommonID);
				if (!string.Equals(entity, item.Table, StringComparison.OrdinalIgnoreCase))
				{
					root = ComponentMeta.ForTable(entity) ?? item;
				}
				break;
			}
			ComponentQuery q = new ComponentQuery(root);
			string where = q.Where(operatives);
			if (root == item)
			{
				return Fill(DataStore.Query(q.Select(where) + OrderBy, q.Args));
			}
			PropertyInfo link = OwnerReference(root, item.Type);
			Clear();
			foreach (DataRow r in DataStore.Query(q.Select(where, "DISTINCT t0.\"" + ComponentMeta.Col(link) + "\""), q.Args).Rows)
			{
				IComponent c = (IComponent)ServerApplication.NewInstance(ItemType);
				c.PrimaryKey = r[0];
				if (c.LoadByKey().IsSuccess) items.Add(c);
			}
			loaded = true;
			return Result.Success;
		}

		private static IEnumerable<DBOperative> Flatten(DBOperativeCollection ops)
		{
			if (ops == null) yield break;
			foreach (DBOperative op in ops)
			{
				IDOpNestCollection nest = op as IDOpNestCollection;
				if (nest != null)
				{
					foreach (DBOperative inner in Flatten(nest.Operatives)) yield return inner;
				}
				else
				{
					yield return op;
				}
			}
		}

		/// <summary>The ORDER BY of a load; by key.</summary>
		protected virtual string OrderBy
		{
			get { return " ORDER BY t0.\"" + ComponentMeta.Col(ItemMeta.Key) + "\""; }
		}

		/// <summary>Replaces the items with the components of the rows.</summary>
		protected Result Fill(DataTable t)
		{
			items.Clear();
			foreach (DataRow r in t.Rows)
			{
				Component c = (Component)ServerApplication.NewInstance(ItemType);
				c.Fill(r);
				items.Add(c);
			}
			loaded = true;
			return Result.Success;
		}

		/// <summary>The number of rows the filters match.</summary>
		public virtual Result GetDatabaseCount(bool distinct, DBOperativeCollection searchOp, ref int count)
		{
			ComponentQuery q = new ComponentQuery(ItemMeta);
			string where = q.Where(searchOp);
			count = Convert.ToInt32(DataStore.Scalar(q.Select(where, "COUNT(DISTINCT t0.\"" + ComponentMeta.Col(ItemMeta.Key) + "\")"), q.Args));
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
	}
}
