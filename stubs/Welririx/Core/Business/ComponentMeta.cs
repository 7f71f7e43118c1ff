// Stand-in for the platform's generic mapper: which properties of a component class are columns of its table
// (simple values by name, a referenced component as its key), read by reflection.
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using Welririx.Core.Data;
using System;

namespace Welririx.Core.Business
{
	public class ComponentMeta
	{
		private static readonly Dictionary<Type, ComponentMeta> cache = new Dictionary<Type, ComponentMeta>();

		public Type Type { get; private set; }
		public string Table { get; private set; }
		public PropertyInfo Key { get; private set; }
		/// <summary>Mapped properties that hold simple values (the key among them).</summary>
		public List<PropertyInfo> Scalars { get; private set; }
		/// <summary>Mapped properties that hold another component, stored as its key.</summary>
		public List<PropertyInfo> References { get; private set; }

		public static ComponentMeta For(Type type)
		{
			lock (cache)
			{
				ComponentMeta m;
				if (!cache.TryGetValue(type, out m))
				{
					m = new ComponentMeta(type);
					cache[type] = m;
				}
				return m;
			}
		}

		/// <summary>The mapping of the class that ServerApplication creates for a component type or interface.</summary>
		public static ComponentMeta ForInterface(Type type)
		{
			Type impl = ServerApplication.ImplementationOf(type);
			return impl == null ? null : For(impl);
		}

		/// <summary>The mapping of the component class whose table has the given name.</summary>
		public static ComponentMeta ForTable(string table)
		{
			Type t = ServerApplication.FindComponentType(table);
			return t == null ? null : For(t);
		}

		private ComponentMeta(Type type)
		{
			this.Type = type;
			ComponentTableAttribute attr = (ComponentTableAttribute)Attribute.GetCustomAttribute(type, typeof(ComponentTableAttribute));
			this.Table = attr != null ? attr.Table : type.Name;
			string keyName = attr != null ? attr.Key : type.Name + "Key";
			HashSet<string> cols = DataStore.Columns(this.Table);
			this.Scalars = new List<PropertyInfo>();
			this.References = new List<PropertyInfo>();
			foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!p.CanRead || !p.CanWrite || p.GetIndexParameters().Length > 0 || !cols.Contains(Col(p)))
				{
					continue;
				}
				if (Col(p) == keyName)
				{
					this.Key = p;
				}
				if (IsScalar(p.PropertyType))
				{
					this.Scalars.Add(p);
				}
				else if (IsReference(p.PropertyType))
				{
					this.References.Add(p);
				}
			}
			if (this.Key == null)
			{
				this.Key = Property(keyName);
			}
		}

		/// <summary>The property of a column (or, failing that, of a property name).</summary>
		public PropertyInfo Property(string name)
		{
			foreach (PropertyInfo p in this.Type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				ComponentColumnAttribute a = (ComponentColumnAttribute)Attribute.GetCustomAttribute(p, typeof(ComponentColumnAttribute));
				if (a != null && string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase)) return p;
			}
			return this.Type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
		}

		/// <summary>The column of a property: its name, unless a ComponentColumn attribute names another.</summary>
		public static string Col(PropertyInfo p)
		{
			ComponentColumnAttribute a = (ComponentColumnAttribute)Attribute.GetCustomAttribute(p, typeof(ComponentColumnAttribute));
			return a != null ? a.Name : p.Name;
		}

		public bool IsMapped(PropertyInfo p)
		{
			return this.Scalars.Contains(p) || this.References.Contains(p);
		}

		public static bool IsScalar(Type t)
		{
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(DateTime) || t == typeof(decimal);
		}

		public static bool IsReference(Type t)
		{
			return typeof(IComponent).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t);
		}

		public static bool IsCollection(Type t)
		{
			return typeof(IComponentCollection).IsAssignableFrom(t);
		}

		/// <summary>A key that names a row: an int above 1 or a string that is not blank.</summary>
		public static bool IsRealKey(object key)
		{
			if (key == null || key is DBNull) return false;
			if (key is string) return ((string)key).Trim().Length > 0;
			try
			{
				return Convert.ToInt64(key, CultureInfo.InvariantCulture) > 1;
			}
			catch (FormatException)
			{
				return false;
			}
		}

		/// <summary>A value read from the table, in the type of the property.</summary>
		public static object FromDb(object value, Type t)
		{
			if (value == null || value is DBNull)
			{
				if (t == typeof(string)) return "";
				if (t == typeof(DateTime)) return DateTime.MinValue;
				return t.IsValueType ? Activator.CreateInstance(t) : null;
			}
			if (t == typeof(string)) return Convert.ToString(value, CultureInfo.InvariantCulture);
			if (t == typeof(DateTime))
			{
				return value is DateTime ? (DateTime)value : DateTime.Parse(value.ToString(), CultureInfo.InvariantCulture);
			}
			if (t == typeof(bool))
			{
				string s = value.ToString();
				return s == "1" || string.Equals(s, "true", StringComparison.OrdinalIgnoreCase);
			}
			if (t.IsEnum)
			{
				return value is string ? Enum.Parse(t, (string)value, true) : Enum.ToObject(t, Convert.ToInt32(value, CultureInfo.InvariantCulture));
			}
			return Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
		}

		/// <summary>The key type of the referenced class: int keys read NULL back as 1, string keys as "".</summary>
		public object EmptyKey()
		{
			if (this.Key == null) return null;
			return this.Key.PropertyType == typeof(string) ? (object)"" : Convert.ChangeType(1, this.Key.PropertyType, CultureInfo.InvariantCulture);
		}
	}
}
