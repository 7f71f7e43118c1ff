// Stand-in for the platform's query builder: turns filters on "Entity.Property[.Property]" into a SELECT on the
// entity's table, joining the tables of the references the path goes through. Values go in as parameters.
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using Welririx.Core.Data;
using System;

namespace Welririx.Core.Business
{
	public class ComponentQuery
	{
		private readonly List<string> joins = new List<string>();
		private readonly Dictionary<string, string> aliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		private readonly List<object> args;
		private readonly string alias;

		public ComponentQuery(ComponentMeta root)
			: this(root, "t", new List<object>())
		{
		}

		/// <summary>A query whose table aliases start with the given letter, sharing the parameters of another.</summary>
		private ComponentQuery(ComponentMeta root, string alias, List<object> args)
		{
			this.Root = root;
			this.alias = alias;
			this.args = args;
			aliases[""] = alias + "0";
		}

		public ComponentMeta Root { get; private set; }
		public object[] Args { get { return args.ToArray(); } }

		public string Parameter(object value)
		{
			args.Add(value);
			return "@p" + (args.Count - 1);
		}

		/// <summary>The entity a common ID names ("TradeLicense" in "TradeLicense.LicenseNumber").</summary>
		public static string EntityOf(string commonId)
		{
			int i = commonId.IndexOf('.');
			return i < 0 ? commonId : commonId.Substring(0, i);
		}

		/// <summary>The SQL column for a path of properties below the root, joining reference tables as needed.</summary>
		public string Column(string path)
		{
			PropertyInfo p;
			return Column(path, out p);
		}

		/// <summary>The SQL column for a path, and the property it ends at.</summary>
		public string Column(string path, out PropertyInfo last)
		{
			string[] parts = path.Split('.');
			ComponentMeta meta = this.Root;
			string current = alias + "0";
			string prefix = "";
			for (int i = 0; i < parts.Length; i++)
			{
				PropertyInfo p = meta.Property(parts[i]);
				if (p == null)
				{
					throw new ArgumentException("No field " + parts[i] + " in " + meta.Table + " (" + path + ")");
				}
				last = p;
				if (i == parts.Length - 1 || !ComponentMeta.IsReference(p.PropertyType))
				{
					return current + ".\"" + ComponentMeta.Col(p) + "\"";
				}
				ComponentMeta target = ComponentMeta.ForInterface(p.PropertyType);
				// The key of a referenced row is the column that holds the reference.
				if (i == parts.Length - 2 && target.Key != null && string.Equals(ComponentMeta.Col(target.Key), parts[i + 1], StringComparison.OrdinalIgnoreCase))
				{
					return current + ".\"" + ComponentMeta.Col(p) + "\"";
				}
				prefix += p.Name + ".";
				string next;
				if (!aliases.TryGetValue(prefix, out next))
				{
					next = alias + aliases.Count;
					aliases[prefix] = next;
					joins.Add(" LEFT JOIN \"" + target.Table + "\" " + next + " ON " + next + ".\"" + ComponentMeta.Col(target.Key) + "\" = " + current + ".\"" + ComponentMeta.Col(p) + "\"");
				}
				current = next;
				meta = target;
			}
			throw new ArgumentException(path);
		}

		/// <summary>The WHERE condition of the filters that name the root entity (other operatives are skipped).</summary>
		public string Where(DBOperativeCollection ops)
		{
			if (ops == null) return "";
			StringBuilder sb = new StringBuilder();
			foreach (DBOperative op in ops)
			{
				string join = " AND ";
				string cond = null;
				IDOpNestCollection nest = op as IDOpNestCollection;
				if (nest != null)
				{
					string inner = WhereJoined(nest.Operatives, InnerOr(nest) ? " OR " : " AND ");
					if (inner.Length > 0) cond = "(" + inner + ")";
					if (IsOr(nest.Inner) && IsOr(nest.Outer)) join = " OR ";
				}
				else
				{
					cond = Condition(op as IDOperativeByCommonID);
				}
				if (cond == null) continue;
				if (sb.Length > 0) sb.Append(join);
				sb.Append(cond);
			}
			return sb.ToString();
		}

		private string WhereJoined(DBOperativeCollection ops, string with)
		{
			List<string> parts = new List<string>();
			foreach (DBOperative op in ops)
			{
				IDOpNestCollection nest = op as IDOpNestCollection;
				string c = nest != null ? "(" + WhereJoined(nest.Operatives, InnerOr(nest) ? " OR " : " AND ") + ")" : Condition(op as IDOperativeByCommonID);
				if (c != null && c != "()") parts.Add(c);
			}
			return string.Join(with, parts.ToArray());
		}

		/// <summary>A group's conditions are alternatives (an empty date or a date in range, ...) unless both of its
		/// concatenators say And; the callers name the two in either order.</summary>
		private static bool InnerOr(IDOpNestCollection nest)
		{
			return !(IsAnd(nest.Inner) && IsAnd(nest.Outer));
		}

		private static bool IsAnd(Concatinator c)
		{
			return c == Concatinator.And || c == Concatinator.AND;
		}

		private static bool IsOr(Concatinator c)
		{
			return c == Concatinator.Or || c == Concatinator.OR;
		}

		private string Condition(IDOperativeByCommonID op)
		{
			if (op == null || op.Operator == null || op.QualifiedCommonID == null) return null;
			string id = op.QualifiedCommonID;
			int dot = id.IndexOf('.');
			if (dot < 0) return null;
			string path = id.Substring(dot + 1);
			if (!string.Equals(id.Substring(0, dot), this.Root.Table, StringComparison.OrdinalIgnoreCase))
			{
				// A field of a referenced entity ("InspectionType.Code" on a schedule set-up) goes through the reference.
				PropertyInfo reference = this.Root.Property(id.Substring(0, dot));
				if (reference == null || !ComponentMeta.IsReference(reference.PropertyType)) return null;
				path = id;
			}
			string collection = CollectionCondition(path, op);
			if (collection != null) return collection;
			PropertyInfo prop;
			string col = Column(path, out prop);
			return Compare(col, op.Operator.ToString(), Typed(op.Value, prop.PropertyType));
		}

		/// <summary>A condition on a field of a collection's items ("TradeLicense.LicenseContacts.ContactType").</summary>
		private string CollectionCondition(string path, IDOperativeByCommonID op)
		{
			int dot = path.IndexOf('.');
			if (dot < 0) return null;
			PropertyInfo p = this.Root.Property(path.Substring(0, dot));
			if (p == null || !ComponentMeta.IsCollection(p.PropertyType)) return null;
			ComponentMeta item = ComponentCollection.ItemMetaOf(p.PropertyType);
			PropertyInfo owner = ComponentCollection.OwnerReference(item, this.Root.Type);
			ComponentQuery sub = new ComponentQuery(item, alias + "s", args);
			PropertyInfo prop;
			string col = sub.Column(path.Substring(dot + 1), out prop);
			string cond = sub.Compare(col, op.Operator.ToString(), Typed(op.Value, prop.PropertyType));
			return "EXISTS (" + sub.Select(sub.aliases[""] + ".\"" + ComponentMeta.Col(owner) + "\" = " + alias + "0.\"" + ComponentMeta.Col(this.Root.Key) + "\" AND " + cond, "1") + ")";
		}

		/// <summary>An enum's name as its stored number.</summary>
		private static object Typed(object value, Type t)
		{
			string s = value as string;
			if (s != null && t.IsEnum && Enum.IsDefined(t, s)) return Enum.Parse(t, s);
			return value;
		}

		private string Compare(string col, string op, object value)
		{
			if (value is IComponent) value = ((IComponent)value).PrimaryKey;
			switch (op)
			{
				case "IsNull":
					return col + " IS NULL";
				case "Is":
					return value == null || "null".Equals(value as string, StringComparison.OrdinalIgnoreCase) ? col + " IS NULL" : col + " = " + Parameter(value);
				case "NotIn":
				case "NotBetweenList":
					return col + " NOT IN (" + List(value) + ")";
				case "Like":
					return col + " LIKE " + Parameter(Convert.ToString(value).Replace('*', '%'));
				case "Contains":
					return col + " LIKE '%' || " + Parameter(value) + " || '%'";
				case "BeginsWithIgnoreCase":
					return "UPPER(" + col + ") LIKE UPPER(" + Parameter(value) + ") || '%'";
				case "EqualsIgnoreCaseTrailing":
					return "UPPER(RTRIM(" + col + ")) = UPPER(RTRIM(" + Parameter(value) + "))";
				case "GreaterThan":
					return col + " > " + Parameter(value);
				case "GreaterThanEqualTo":
				case "GreaterThanOrEqual":
				case "GreaterThanOrEquals":
					return col + " >= " + Parameter(value);
				case "LessThanOrEqual":
				case "LessThanOrEquals":
					return col + " <= " + Parameter(value);
				default:
					return col + " = " + Parameter(value);
			}
		}

		private string List(object value)
		{
			List<string> ps = new List<string>();
			IEnumerable list = value as IEnumerable;
			if (list == null || value is string)
			{
				ps.Add(Parameter(value));
			}
			else
			{
				foreach (object o in list) ps.Add(Parameter(o));
			}
			return ps.Count == 0 ? "NULL" : string.Join(", ", ps.ToArray());
		}

		/// <summary>SELECT t0.* with the joins the WHERE needs.</summary>
		public string Select(string where, string columns = "t0.*")
		{
			return "SELECT " + columns + " FROM \"" + this.Root.Table + "\" " + alias + "0" + string.Join("", joins.ToArray())
				+ (string.IsNullOrEmpty(where) ? "" : " WHERE " + where);
		}
	}
}
