// Stand-in for Oracle's client: a reader over rows already read into memory.
using System.Collections;
using System.Data.Common;

namespace System.Data.OracleClient
{
	public sealed class OracleDataReader : DbDataReader
	{
		private readonly DataTable[] tables;
		private readonly int recordsAffected;
		private readonly OracleConnection closeWith;
		private int index;
		private DataTableReader inner;
		private bool closed;

		internal OracleDataReader(DataTable[] tables, int recordsAffected, OracleConnection closeWith)
		{
			this.tables = tables.Length > 0 ? tables : new DataTable[] { new DataTable() };
			this.recordsAffected = recordsAffected;
			this.closeWith = closeWith;
			inner = this.tables[0].CreateDataReader();
		}

		public OracleString GetOracleString(int i)
		{
			return new OracleString(IsDBNull(i) ? null : Convert.ToString(GetValue(i)));
		}

		public OracleDateTime GetOracleDateTime(int i)
		{
			return new OracleDateTime(IsDBNull(i) ? (DateTime?)null : GetDateTime(i));
		}

		// Oracle's client converts a NUMBER to the type asked for, and refuses a null.
		private object NotNull(int i)
		{
			object v = inner.GetValue(i);
			if (v == DBNull.Value)
				throw new InvalidCastException("Data is Null.");
			return v;
		}

		public override string GetString(int i) { return Convert.ToString(NotNull(i)); }
		public override int GetInt32(int i) { return Convert.ToInt32(NotNull(i)); }
		public override short GetInt16(int i) { return Convert.ToInt16(NotNull(i)); }
		public override long GetInt64(int i) { return Convert.ToInt64(NotNull(i)); }
		public override float GetFloat(int i) { return Convert.ToSingle(NotNull(i)); }
		public override double GetDouble(int i) { return Convert.ToDouble(NotNull(i)); }
		public override decimal GetDecimal(int i) { return Convert.ToDecimal(NotNull(i)); }
		public override DateTime GetDateTime(int i) { return Convert.ToDateTime(NotNull(i)); }
		public override bool GetBoolean(int i) { return Convert.ToBoolean(NotNull(i)); }
		public override byte GetByte(int i) { return Convert.ToByte(NotNull(i)); }
		public override char GetChar(int i) { return Convert.ToChar(NotNull(i)); }
		public override Guid GetGuid(int i) { return inner.GetGuid(i); }
		public override long GetBytes(int i, long offset, byte[] buffer, int bufferOffset, int length) { return inner.GetBytes(i, offset, buffer, bufferOffset, length); }
		public override long GetChars(int i, long offset, char[] buffer, int bufferOffset, int length) { return inner.GetChars(i, offset, buffer, bufferOffset, length); }
		public override object GetValue(int i) { return inner.GetValue(i); }
		public override int GetValues(object[] values) { return inner.GetValues(values); }
		public override bool IsDBNull(int i) { return inner.IsDBNull(i); }
		public override string GetName(int i) { return inner.GetName(i); }
		public override int GetOrdinal(string name) { return inner.GetOrdinal(name); }
		public override string GetDataTypeName(int i) { return inner.GetDataTypeName(i); }
		public override Type GetFieldType(int i) { return inner.GetFieldType(i); }
		public override DataTable GetSchemaTable() { return inner.GetSchemaTable(); }
		public override object this[int i] { get { return inner[i]; } }
		public override object this[string name] { get { return inner[name]; } }
		public override int FieldCount { get { return inner.FieldCount; } }
		public override bool HasRows { get { return tables[index].Rows.Count > 0; } }
		public override int Depth { get { return 0; } }
		public override bool IsClosed { get { return closed; } }
		public override int RecordsAffected { get { return recordsAffected; } }
		public override bool Read() { return inner.Read(); }
		public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }

		public override bool NextResult()
		{
			if (index + 1 >= tables.Length)
				return false;
			inner = tables[++index].CreateDataReader();
			return true;
		}

		public override void Close()
		{
			// Close only sets the flag here, so Read and the getters still work on the rows in
			// memory afterwards, unlike Oracle's client, whose reader throws
			// InvalidOperationException once closed.
			closed = true;
			if (closeWith != null)
				closeWith.Close();
		}
	}

	public struct OracleString
	{
		private readonly string value;

		internal OracleString(string value)
		{
			this.value = value;
		}

		public static explicit operator string(OracleString s)
		{
			if (s.value == null)
				throw new InvalidCastException("Data is Null.");
			return s.value;
		}
	}

	public struct OracleDateTime
	{
		private readonly DateTime? value;

		internal OracleDateTime(DateTime? value)
		{
			this.value = value;
		}

		public static explicit operator DateTime(OracleDateTime d)
		{
			if (d.value == null)
				throw new InvalidCastException("Data is Null.");
			return d.value.Value;
		}
	}
}
