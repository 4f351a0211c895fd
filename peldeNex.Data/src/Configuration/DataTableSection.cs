using System.Configuration;
using System.Data;

namespace peldeNex.Data.Configuration
{
	/// <summary>
	/// The "dataTables" section of a mapping file: each table's primary keys and child tables.
	/// </summary>
	public class DataTableSection : ConfigurationSection
	{
		[ConfigurationProperty("", IsDefaultCollection = true)]
		public DataTableElementCollection DataTables
		{
			get { return (DataTableElementCollection)base[""]; }
		}

		public DataTableElement this[string tableName]
		{
			get { return DataTables[tableName]; }
		}

		public string[] GetPrimaryKeys(string tableName)
		{
			return this[tableName].PrimaryKeys.Names;
		}

		/// <summary>
		/// The parent's columns that the child's foreign keys refer to: its primary keys.
		/// </summary>
		public string[] GetParentColumns(string parentTableName, string childTableName)
		{
			return GetPrimaryKeys(parentTableName);
		}

		public string[] GetChildColumns(string parentTableName, string childTableName)
		{
			return this[parentTableName].ChildTables[childTableName].ForeignKeys.Names;
		}

		/// <summary>
		/// Gives the table in the DataSet its mapped primary key, when every key column is among
		/// the given columns (null means all), and relates it to each mapped child table that the
		/// DataSet holds, down the whole tree.
		/// </summary>
		public void ConstituteRestriction(string tableName, DataSet dataSet, string[] columns)
		{
			DataTable table = dataSet.Tables[tableName];
			DataTableElement element = this[tableName];
			if (table == null || element == null)
				return;
			DataColumn[] keys = GetColumns(table, element.PrimaryKeys.Names, columns);
			if (keys != null)
				table.PrimaryKey = keys;
			foreach (ChildTableElement child in element.ChildTables)
			{
				DataTable childTable = dataSet.Tables[child.Name];
				if (childTable == null)
					continue;
				ConstituteRestriction(child.Name, dataSet, null);
				string relationName = tableName + "_" + child.Name;
				DataColumn[] childColumns = GetColumns(childTable, child.ForeignKeys.Names, null);
				if (keys != null && childColumns != null && !dataSet.Relations.Contains(relationName))
					dataSet.Relations.Add(relationName, keys, childColumns);
			}
		}

		private static DataColumn[] GetColumns(DataTable table, string[] names, string[] columns)
		{
			DataColumn[] result = new DataColumn[names.Length];
			for (int index = 0; index < names.Length; index++)
			{
				if (columns != null && System.Array.FindIndex(columns, c => string.Equals(c, names[index], System.StringComparison.OrdinalIgnoreCase)) < 0)
					return null;
				result[index] = table.Columns[names[index]];
				if (result[index] == null)
					return null;
			}
			return result.Length == 0 ? null : result;
		}
	}
}
