/*
 * Configuration element with one required key attribute, "name", kept in the base property bag.
 * The setter rejects both null and empty values, so the string constructor can't create an unnamed
 * element.
 */
using System.Configuration;

using System;

namespace peldeNex.Data.Configuration
{
	public class ForeignKeyElement : ConfigurationElement
	{
		protected const string XML_NAME_ATTRIBUTE = "name";

		public ForeignKeyElement()
		{
		}

		public ForeignKeyElement(string name)
		{
			Name = name;
		}

		[ConfigurationProperty(XML_NAME_ATTRIBUTE, IsRequired = true, IsKey = true)]
		public string Name
		{
			get
			{
				return (string)base[XML_NAME_ATTRIBUTE];
			}
			set
			{
				// The setter also rejects empty strings, not just null.
				if (string.IsNullOrEmpty(value))
				{
					throw new ArgumentNullException();
				}
				else
				{
					base[XML_NAME_ATTRIBUTE] = value;
				}
			}
		}
	}
}
