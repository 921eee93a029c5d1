// Stand-in for Oracle's client: fills a DataSet or DataTable from a command's rows.
using System.Data.Common;

namespace System.Data.OracleClient
{
	public sealed class OracleDataAdapter : IDisposable
	{
		private OracleCommand selectCommand;

		public OracleDataAdapter(OracleCommand selectCommand)
		{
			this.selectCommand = selectCommand;
		}

		public OracleDataAdapter(string selectCommandText, OracleConnection selectConnection)
		{
			selectCommand = new OracleCommand(selectCommandText, selectConnection);
		}

		public OracleCommand SelectCommand
		{
			get { return selectCommand; }
			set { selectCommand = value; }
		}

		public int Fill(DataSet dataSet)
		{
			return Fill(dataSet, "Table");
		}

		// As a data adapter does: opens the connection if it is closed and closes it again, and adds
		// the rows to the table of that name (the second result set to name1, and so on).
		public int Fill(DataSet dataSet, string srcTable)
		{
			DataTable[] tables = Read();
			for (int i = 0; i < tables.Length; i++)
			{
				string name = i == 0 ? srcTable : srcTable + i;
				if (dataSet.Tables.Contains(name))
					dataSet.Tables[name].Merge(tables[i]);
				else
				{
					tables[i].TableName = name;
					dataSet.Tables.Add(tables[i]);
				}
			}
			return tables.Length > 0 ? tables[0].Rows.Count : 0;
		}

		public int Fill(DataTable dataTable)
		{
			DataTable[] tables = Read();
			if (tables.Length == 0)
				return 0;
			dataTable.Merge(tables[0]);
			return tables[0].Rows.Count;
		}

		private DataTable[] Read()
		{
			OracleConnection conn = selectCommand.Connection;
			bool open = conn.State == ConnectionState.Open;
			if (!open)
				conn.Open();
			try
			{
				int affected;
				return selectCommand.Run(out affected);
			}
			finally
			{
				if (!open)
					conn.Close();
			}
		}

		public void Dispose()
		{
		}
	}
}
