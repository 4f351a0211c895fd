/*
 * Maps one table entry of a .NET configuration section onto typed properties: the name,
 * description and paginationSortColumns attributes, plus the nested dataColumns, primaryKeys and
 * childTables collections. Each property reads and writes the value bag kept by
 * ConfigurationElement, keyed by the constants below, so a constant and its attribute must use the
 * same string.
 */
using System.Configuration;

namespace peldeNex.Data.Configuration
{
    public class DataTableElement : ConfigurationElement
    {
        #region Tag and Attribute Constants
        protected const string XML_NAME_ATTRIBUTE = "name";
        protected const string XML_DESCRIPTION_ATTRIBUTE = "description";
        protected const string XML_PAGINATIONSORTCOLUMNS_ATTRIBUTE = "paginationSortColumns";      
        
        protected const string XML_DATACOLUMNS_ELEMENT = "dataColumns";
        protected const string XML_PRIMARYKEYS_ELEMENT = "primaryKeys";
        protected const string XML_CHILDTABLES_ELEMENT = "childTables";
        protected const string XML_FOREIGNKEYS_ELEMENT = "foreignKeys";        
        #endregion

        #region Constructors
        /// <summary>
        /// The configuration system uses this parameterless constructor when it builds elements
        /// while reading a file.
        /// </summary>
        public DataTableElement()
        {}

        public DataTableElement(string name)
        {
            this.Name = name;
        }

        public DataTableElement(string name, string description):this(name)
        {
            this.Description = description;
        }
        #endregion

        #region Configuration Properties
        /// <summary>
        /// IsKey makes Name the value that identifies this element within its parent collection, so
        /// two tables with the same name clash there.
        /// </summary>
        [ConfigurationProperty(XML_NAME_ATTRIBUTE, IsKey = true, IsRequired = true)]
        public string Name
        {
            get { return (string)this[XML_NAME_ATTRIBUTE]; }
            set { this[XML_NAME_ATTRIBUTE] = value; }
        }

        /// <summary>
        /// DefaultValue makes an omitted attribute read back as an empty string instead of null.
        /// </summary>
        [ConfigurationProperty(XML_DESCRIPTION_ATTRIBUTE, IsRequired = false, DefaultValue = "")]
        public string Description
        {
            get { return (string)this[XML_DESCRIPTION_ATTRIBUTE]; }
            set { this[XML_DESCRIPTION_ATTRIBUTE] = value; }
        }

        [ConfigurationProperty(XML_PAGINATIONSORTCOLUMNS_ATTRIBUTE, IsRequired = false, DefaultValue = "")]
        public string PaginationSortColumns
        {
            get { return (string)this[XML_PAGINATIONSORTCOLUMNS_ATTRIBUTE]; }
            set { this[XML_PAGINATIONSORTCOLUMNS_ATTRIBUTE] = value; }
        }

        /// <summary>
        /// With IsDefaultCollection false, the columns sit inside their own dataColumns child
        /// element rather than directly under the table element; primaryKeys and childTables work
        /// the same way.
        /// </summary>
        [ConfigurationProperty(XML_DATACOLUMNS_ELEMENT, IsDefaultCollection = false)]
        public DataColumnElementCollection DataColumns
        {
            // There is no setter, so callers change the contents of the returned collection
            // instead.
            get { return (DataColumnElementCollection)this[XML_DATACOLUMNS_ELEMENT]; }
        }

        [ConfigurationProperty(XML_PRIMARYKEYS_ELEMENT, IsDefaultCollection = false)]
        public PrimaryKeyElementCollection PrimaryKeys
        {
            get { return (PrimaryKeyElementCollection)this[XML_PRIMARYKEYS_ELEMENT]; }
        }

        [ConfigurationProperty(XML_CHILDTABLES_ELEMENT, IsDefaultCollection = false)]
        public ChildTableElementCollection ChildTables
        {
            get { return (ChildTableElementCollection)this[XML_CHILDTABLES_ELEMENT]; }
        }
        #endregion
    }
}
