/*
 * Defines a typed collection of "dataTable" configuration elements, keyed by each element's Name.
 * Its public members wrap the protected Base* methods of ConfigurationElementCollection and cast
 * results to DataTableElement.
 */
using System.Configuration;


namespace peldeNex.Data.Configuration
{
	public class DataTableElementCollection : ConfigurationElementCollection
	{
		public DataTableElementCollection()
		{
		}

		public override ConfigurationElementCollectionType CollectionType
		{
			get
			{
				// BasicMap means each child is written directly as an element named by
				// ElementName, rather than through add/remove/clear directives.
				return ConfigurationElementCollectionType.BasicMap;
			}
		}

		protected override string ElementName
		{
			get
			{
				return "dataTable";
			}
		}

		protected override bool ThrowOnDuplicate
		{
			get
			{
				// BasicMap collections tolerate duplicate keys by default, so returning true makes
				// a repeated Name an error instead of a silent overwrite.
				return true;
			}
		}

		protected override ConfigurationElement CreateNewElement()
		{
			return new DataTableElement();
		}

		protected override object GetElementKey(ConfigurationElement element)
		{
			// Name is the key, so the string indexer, Remove(string) and duplicate detection all
			// match on it.
			return ((DataTableElement)element).Name;
		}

		public object[] AllKeys
		{
			get
			{
				return base.BaseGetAllKeys();
			}
		}

		public DataTableElement this[int index]
		{
			get
			{
				return (DataTableElement)base.BaseGet(index);
			}
			set
			{
				// Removing first and then inserting at the same index replaces the element in
				// place.
				if (base.BaseGet(index) != null)
					base.BaseRemoveAt(index);
				base.BaseAdd(index, value);
			}
		}

		public new DataTableElement this[string name]
		{
			get
			{
				// Returns null when no element has the given name.
				return (DataTableElement)base.BaseGet(name);
			}
		}

		public int IndexOf(DataTableElement value)
		{
			return base.BaseIndexOf(value);
		}

		public void Add(DataTableElement value)
		{
			BaseAdd(value);
		}

		public void Remove(DataTableElement value)
		{
			// A value that is not in the collection is ignored; a present one is removed through
			// its Name key.
			if (base.BaseIndexOf(value) >= 0)
				BaseRemove(value.Name);
		}

		public void Remove(string name)
		{
			BaseRemove(name);
		}

		public void RemoveAt(int index)
		{
			BaseRemoveAt(index);
		}

		public new void Clear()
		{
			base.BaseClear();
		}
	}
}
