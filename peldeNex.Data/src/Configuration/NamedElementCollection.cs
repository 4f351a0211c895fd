using System.Configuration;

namespace peldeNex.Data.Configuration
{
	/// <summary>
	/// A BasicMap collection of elements keyed by their "name" attribute, each written as a plain
	/// element named by ElementName, as DataTableElementCollection does for tables.
	/// </summary>
	public abstract class NamedElementCollection<T> : ConfigurationElementCollection where T : ConfigurationElement, new()
	{
		public override ConfigurationElementCollectionType CollectionType
		{
			get { return ConfigurationElementCollectionType.BasicMap; }
		}

		protected override bool ThrowOnDuplicate
		{
			get { return true; }
		}

		protected override ConfigurationElement CreateNewElement()
		{
			return new T();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			return element.ElementInformation.Properties["name"].Value;
		}

		public T this[int index]
		{
			get { return (T)BaseGet(index); }
		}

		public new T this[string name]
		{
			get { return (T)BaseGet(name); }
		}

		/// <summary>
		/// The names of the elements, in the order the mapping file gives them.
		/// </summary>
		public string[] Names
		{
			get
			{
				string[] names = new string[Count];
				for (int index = 0; index < Count; index++)
					names[index] = (string)GetElementKey(BaseGet(index));
				return names;
			}
		}
	}

	public class DataColumnElement : ConfigurationElement
	{
		[ConfigurationProperty("name", IsRequired = true, IsKey = true)]
		public string Name
		{
			get { return (string)base["name"]; }
		}
	}

	public class DataColumnElementCollection : NamedElementCollection<DataColumnElement>
	{
		protected override string ElementName
		{
			get { return "dataColumn"; }
		}
	}

	public class PrimaryKeyElementCollection : NamedElementCollection<PrimaryKeyElement>
	{
		protected override string ElementName
		{
			get { return "primaryKey"; }
		}
	}

	public class ForeignKeyElementCollection : NamedElementCollection<ForeignKeyElement>
	{
		protected override string ElementName
		{
			get { return "foreignKey"; }
		}
	}

	/// <summary>
	/// A child table of a mapped table; its foreign keys match the parent's primary keys in order.
	/// </summary>
	public class ChildTableElement : ConfigurationElement
	{
		[ConfigurationProperty("name", IsRequired = true, IsKey = true)]
		public string Name
		{
			get { return (string)base["name"]; }
		}

		[ConfigurationProperty("foreignKeys", IsDefaultCollection = false)]
		public ForeignKeyElementCollection ForeignKeys
		{
			get { return (ForeignKeyElementCollection)base["foreignKeys"]; }
		}
	}

	public class ChildTableElementCollection : NamedElementCollection<ChildTableElement>
	{
		protected override string ElementName
		{
			get { return "childTable"; }
		}
	}
}
