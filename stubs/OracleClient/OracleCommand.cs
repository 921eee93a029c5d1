// Stand-in for Oracle's client: a command, run on MariaDB in Oracle mode as Oracle's client runs it.
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace System.Data.OracleClient
{
	public sealed class OracleCommand : IDisposable
	{
		// Words that MariaDB reserves and Oracle does not: quoted as names.
		private static readonly string[] Reserved = { "inout" };
		private static readonly Regex ProcedureName = new Regex(@"^\s*[A-Za-z_][\w$#]*(\s*\.\s*[A-Za-z_][\w$#]*)*\s*$");

		private string commandText;
		private OracleConnection connection;
		private OracleTransaction transaction;
		private CommandType commandType = CommandType.Text;
		private readonly OracleParameterCollection parameters = new OracleParameterCollection();

		public OracleCommand()
		{
		}

		public OracleCommand(string commandText, OracleConnection connection) : this(commandText, connection, null)
		{
		}

		public OracleCommand(string commandText, OracleConnection connection, OracleTransaction tx)
		{
			this.commandText = commandText;
			this.connection = connection;
			this.transaction = tx;
		}

		public string CommandText
		{
			get { return commandText; }
			set { commandText = value; }
		}

		public OracleConnection Connection
		{
			get { return connection; }
			set { connection = value; }
		}

		public OracleTransaction Transaction
		{
			get { return transaction; }
			set { transaction = value; }
		}

		public CommandType CommandType
		{
			get { return commandType; }
			set { commandType = value; }
		}

		public OracleParameterCollection Parameters
		{
			get { return parameters; }
		}

		public int ExecuteNonQuery()
		{
			int affected;
			Run(out affected);
			return affected;
		}

		public object ExecuteScalar()
		{
			int affected;
			DataTable[] tables = Run(out affected);
			if (tables.Length == 0 || tables[0].Rows.Count == 0)
				return null;
			return tables[0].Rows[0][0];
		}

		public OracleDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		public OracleDataReader ExecuteReader(CommandBehavior behavior)
		{
			int affected;
			DataTable[] tables = Run(out affected);
			// All rows are read into memory before this reader is returned, unlike Oracle's
			// client, whose reader fetches them from the server as Read moves on.
			return new OracleDataReader(tables, affected, (behavior & CommandBehavior.CloseConnection) != 0 ? connection : null);
		}

		/// <summary>
		/// An empty body in this stub, whereas the library's command is a Component whose Dispose
		/// also takes it out of its container and raises Disposed.
		/// </summary>
		public void Dispose()
		{
		}

		// Runs the command and reads every result set into memory, so that OUT values are set at once
		// and the connection is free again. A stored procedure runs as CALL name(...), its arguments in
		// the order the parameters were added; a Cursor parameter is left out, and the procedure's
		// result set stands in its place.
		internal DataTable[] Run(out int affected)
		{
			MySqlCommand cmd = connection.Inner.CreateCommand();
			ArrayList outs = new ArrayList();
			StringBuilder sql = new StringBuilder();
			bool call = commandType == CommandType.StoredProcedure && ProcedureName.IsMatch(commandText);
			for (int i = 0; i < parameters.Count; i++)
			{
				OracleParameter p = parameters[i];
				object value = p.Value == null ? DBNull.Value : p.Value;
				cmd.Parameters.AddWithValue("@p" + i, value);
				if (call && p.OracleType != OracleType.Cursor && p.Direction != ParameterDirection.Input)
				{
					outs.Add(p);
					sql.Append("SET @o" + i + " = " + (p.Direction == ParameterDirection.InputOutput ? "@p" + i : "NULL") + ";");
				}
			}
			if (call)
			{
				sql.Append("CALL " + commandText.Trim() + "(");
				string comma = "";
				for (int i = 0; i < parameters.Count; i++)
				{
					OracleParameter p = parameters[i];
					if (p.OracleType == OracleType.Cursor)
						continue;
					sql.Append(comma + (p.Direction == ParameterDirection.Input ? "@p" : "@o") + i);
					comma = ", ";
				}
				sql.Append(")");
				if (outs.Count > 0)
				{
					sql.Append(";SELECT ");
					for (int k = 0; k < outs.Count; k++)
						sql.Append((k > 0 ? ", " : "") + "@o" + IndexOf((OracleParameter)outs[k]));
				}
			}
			else
				sql.Append(Translate(commandText));
			cmd.CommandText = sql.ToString();

			ArrayList tables = new ArrayList();
			using (MySqlDataReader r = cmd.ExecuteReader())
			{
				do
				{
					if (r.FieldCount > 0)
						tables.Add(Load(r));
				} while (r.NextResult());
				affected = r.RecordsAffected;
			}
			if (outs.Count > 0)
			{
				DataRow row = ((DataTable)tables[tables.Count - 1]).Rows[0];
				tables.RemoveAt(tables.Count - 1);
				for (int k = 0; k < outs.Count; k++)
					Assign((OracleParameter)outs[k], row[k]);
			}
			int cursor = 0;
			foreach (OracleParameter p in parameters)
				if (p.OracleType == OracleType.Cursor && cursor < tables.Count)
					p.Value = new OracleDataReader(new DataTable[] { (DataTable)tables[cursor++] }, -1, null);
			return (DataTable[])tables.ToArray(typeof(DataTable));
		}

		private int IndexOf(OracleParameter p)
		{
			for (int i = 0; i < parameters.Count; i++)
				if (parameters[i] == p)
					return i;
			return -1;
		}

		// An OUT value as Oracle's client hands it back for the parameter's type.
		private static void Assign(OracleParameter p, object v)
		{
			if (v == DBNull.Value)
				p.Value = v;
			else if (p.OracleType == OracleType.Number)
				p.Value = Number(Convert.ToDecimal(v, CultureInfo.InvariantCulture));
			else if (p.OracleType == OracleType.Int32)
				p.Value = Convert.ToInt32(v, CultureInfo.InvariantCulture);
			else if (p.OracleType == OracleType.Float)
				p.Value = Convert.ToSingle(v, CultureInfo.InvariantCulture);
			else if (p.OracleType == OracleType.DateTime)
				p.Value = Convert.ToDateTime(v, CultureInfo.InvariantCulture);
			else
				p.Value = Convert.ToString(v, CultureInfo.InvariantCulture);
		}

		// Oracle's NUMBER comes back as a decimal with no trailing zeros: 1, not 1.00.
		internal static decimal Number(decimal d)
		{
			return d / 1.000000000000000000000000000000000m;
		}

		private static DataTable Load(MySqlDataReader r)
		{
			DataTable t = new DataTable();
			for (int i = 0; i < r.FieldCount; i++)
			{
				Type type = r.GetFieldType(i);
				if (type.IsPrimitive || type == typeof(decimal))
					type = typeof(decimal);
				string name = r.GetName(i);
				while (t.Columns.Contains(name))
					name += "1";
				t.Columns.Add(name, type);
			}
			object[] values = new object[r.FieldCount];
			while (r.Read())
			{
				r.GetValues(values);
				for (int i = 0; i < values.Length; i++)
					if (t.Columns[i].DataType == typeof(decimal) && values[i] != DBNull.Value)
						values[i] = Number(Convert.ToDecimal(values[i], CultureInfo.InvariantCulture));
				t.Rows.Add(values);
			}
			return t;
		}

		// :name binds become the driver's parameters (matched without regard to case), and words that
		// MariaDB reserves and Oracle does not are quoted as names; quoted text is left as it is.
		private string Translate(string text)
		{
			StringBuilder sb = new StringBuilder();
			int i = 0;
			while (i < text.Length)
			{
				char c = text[i];
				if (c == '\'' || c == '"')
				{
					int end = text.IndexOf(c, i + 1);
					end = end < 0 ? text.Length - 1 : end;
					sb.Append(text, i, end - i + 1);
					i = end + 1;
				}
				else if (c == ':' && i + 1 < text.Length && (char.IsLetter(text[i + 1]) || text[i + 1] == '_'))
				{
					int end = Word(text, i + 1);
					int index = parameters.IndexOf(text.Substring(i + 1, end - i - 1));
					sb.Append(index < 0 ? text.Substring(i, end - i) : "@p" + index);
					i = end;
				}
				else if (char.IsLetter(c) || c == '_')
				{
					int end = Word(text, i);
					string word = text.Substring(i, end - i);
					bool qualified = i > 0 && text[i - 1] == '.';
					sb.Append(!qualified && Array.IndexOf(Reserved, word.ToLowerInvariant()) >= 0 ? "\"" + word + "\"" : word);
					i = end;
				}
				else
				{
					sb.Append(c);
					i++;
				}
			}
			return sb.ToString();
		}

		private static int Word(string text, int i)
		{
			while (i < text.Length && (char.IsLetterOrDigit(text[i]) || text[i] == '_' || text[i] == '$' || text[i] == '#'))
				i++;
			return i;
		}
	}
}
