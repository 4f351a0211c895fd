/*
 * Supplies ADO.NET objects for one named connection: provider name, connection string, and
 * factory, connection, command and transaction accessors.
 */
using System.Data.Common;

namespace peldeNex.Data
{
	public interface IDataProvider
	{
		string ProviderName
		{
			get;
		}

		string ConnectionStringName
		{
			get;
		}

		string ConnectionString
		{
			get;
		}

		DbTransaction Transaction
		{
			get;
		}

		DbProviderFactory GetDbProviderFactory();

		DbConnection GetConnection();

		DbCommand GetCommand(string commandName);
	}
}
