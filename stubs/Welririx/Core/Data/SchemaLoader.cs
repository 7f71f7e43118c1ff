// Stand-in for the platform's Welririx.Core.Data.SchemaLoader: builds the schema a search joins, by common IDs.

namespace Welririx.Core.Data
{
	public class SchemaLoader
	{
		/// <summary>Adds an entity (a common ID, "Entity.Reference") to a schema.</summary>
		public virtual Result AddToSchemaByCommonID(string package, string commonId, ref CDBSchema schema)
		{
			if (schema == null) schema = new CDBSchema();
			schema.CommonIDs.Add(package + ":" + commonId);
			return Result.Success;
		}
		/// <summary>A new schema of an entity (a common ID).</summary>
		public virtual Result GenerateSchemaByCommonID(string package, string commonId, ref CDBSchema schema)
		{
			schema = new CDBSchema();
			return AddToSchemaByCommonID(package, commonId, ref schema);
		}
	}
}
