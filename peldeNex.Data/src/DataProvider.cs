using System.Configuration;
using System.Data;
using System.Data.Common;

namespace peldeNex.Data
{
	public class DataProvider : IDataProvider
	{
		private string _providerName;
		private string _connectionStringName;
		private string _connectionString;

		public DataProvider(string connectionStringName)
		{
			_connectionStringName = connectionStringName;
			Initialize();
		}

		/// <summary>
		/// Skips configuration entirely, so none of the three values is checked for null or empty
		/// here.
		/// </summary>
		public DataProvider(string connectionStringName, string connectionString, string providerName)
		{
			_connectionStringName = connectionStringName;
			_connectionString = connectionString;
			_providerName = providerName;
		}

		internal void Initialize()
		{
			// A name missing from configuration leaves both values null for the check below.
			ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[_connectionStringName];
			_connectionString = cs == null ? null : cs.ConnectionString;
			_providerName = cs == null ? null : cs.ProviderName;
			if (string.IsNullOrEmpty(_providerName) || string.IsNullOrEmpty(_connectionString))
				throw new ConfigurationErrorsException("Providername or connectionstring is null or empty!");
		}

		/// <summary>
		/// Gets the name of the connection string.
		/// </summary>
		/// <value>The name of the connection string.</value>
		public string ConnectionStringName
		{
			get
			{
				return _connectionStringName;
			}
		}

		/// <summary>
		/// Gets the name of the provider.
		/// </summary>
		/// <value>The name of the provider.</value>
		public string ProviderName
		{
			get
			{
				return _providerName;
			}
		}

		/// <summary>
		/// Gets the connection string.
		/// </summary>
		/// <value>The connection string.</value>
		public string ConnectionString
		{
			get
			{
				return _connectionString;
			}
		}

		/// <summary>
		/// Returns a <see cref="T:System.Data.Common.DbTransaction"/> of the underlying database
		/// </summary>
		public DbTransaction Transaction
		{
			get
			{
				// Each access opens a new connection and starts a new transaction on it; the
				// caller owns both and must reach the connection through the transaction to commit
				// and close it.
				DbConnection connection = GetConnection();
				if (connection.State == ConnectionState.Closed)
					connection.Open();
				DbTransaction transaction = connection.BeginTransaction();
				return transaction;
			}
		}

		/// <summary>
		/// Returns the <see cref="T:System.Data.Common.DbProviderFactory"/> of the underlying database.
		/// </summary>
		public virtual DbProviderFactory GetDbProviderFactory()
		{
			// Throws ArgumentException when the provider name is not registered in the
			// DbProviderFactories configuration.
			DbProviderFactory factory = DbProviderFactories.GetFactory(_providerName);
			return factory;
		}

		/// <summary>
		/// Returns a <see cref="T:System.Data.Common.DbConnection"/> of the underlying database.
		/// </summary>
		public virtual DbConnection GetConnection()
		{
			DbConnection conn = GetDbProviderFactory().CreateConnection();
			conn.ConnectionString = _connectionString;
			return conn;
		}

		/// <summary>
		/// Returns a new <see cref="T:System.Data.Common.DbCommand"/> of the underlying database.
		/// </summary>
		public virtual DbCommand GetCommand(string commandName)
		{
			// The command comes from a new, unopened connection; commandName is not used, so the
			// caller sets the command text.
			return GetConnection().CreateCommand();
		}
	}
}
