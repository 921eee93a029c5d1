// Stand-in for Oracle's client: a connection, opened on the MariaDB database named by the user.
using System.Data.Common;
using MySqlConnector;

namespace System.Data.OracleClient
{
	public sealed class OracleConnection : IDisposable
	{
		internal readonly MySqlConnection Inner;

		// "Data Source=host:port;User ID=u;Password=p" opens database u as user u on host and port.
		public OracleConnection(string connectionString)
		{
			DbConnectionStringBuilder oracle = new DbConnectionStringBuilder();
			oracle.ConnectionString = connectionString;
			string[] source = Convert.ToString(oracle["Data Source"]).Split(':', '/');
			string user = Convert.ToString(oracle["User ID"]);
			MySqlConnectionStringBuilder b = new MySqlConnectionStringBuilder();
			b.Server = source[0];
			b.Port = source.Length > 1 ? uint.Parse(source[1]) : 3306;
			b.UserID = user;
			b.Password = Convert.ToString(oracle["Password"]);
			// This stub names a database taken from the lowercased User ID, whereas Oracle
			// connection strings have no database and the session works in the user's own schema.
			b.Database = user.ToLowerInvariant();
			b.CharacterSet = "utf8mb4";
			b.AllowUserVariables = true;
			b.TreatTinyAsBoolean = false;
			b.IgnoreCommandTransaction = true;
			b.NoBackslashEscapes = true;
			Inner = new MySqlConnection(b.ConnectionString);
		}

		public ConnectionState State
		{
			get { return Inner.State; }
		}

		public void Open()
		{
			Inner.Open();
		}

		public void Close()
		{
			Inner.Close();
		}

		public void Dispose()
		{
			Inner.Dispose();
		}
	}

	public sealed class OracleTransaction
	{
		private OracleTransaction()
		{
		}

		public OracleConnection Connection
		{
			// This stub always returns null, whereas Oracle's OracleTransaction.Connection gives
			// the connection the transaction belongs to.
			get { return null; }
		}
	}
}
