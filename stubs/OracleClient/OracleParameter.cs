// Stand-in for Oracle's client: command parameters and their collection.
using System.Collections;

namespace System.Data.OracleClient
{
	/// <summary>
	/// Only six types are here and their numbers differ from the library's enum, which also has
	/// types such as Blob, Clob, Char and NVarChar; code casting these values to int gets other
	/// numbers.
	/// </summary>
	public enum OracleType
	{
		Cursor,
		DateTime,
		Float,
		Int32,
		Number,
		VarChar
	}

	public sealed class OracleParameter : ICloneable
	{
		private string name;
		private OracleType type;
		private int size;
		private string sourceColumn;
		private object value;
		private ParameterDirection direction = ParameterDirection.Input;

		public OracleParameter(string name, OracleType oracleType) : this(name, oracleType, 0, null)
		{
		}

		public OracleParameter(string name, OracleType oracleType, int size) : this(name, oracleType, size, null)
		{
		}

		public OracleParameter(string name, OracleType oracleType, int size, string srcColumn)
		{
			this.name = name;
			this.type = oracleType;
			this.size = size;
			this.sourceColumn = srcColumn;
		}

		public string ParameterName
		{
			get { return name; }
			set { name = value; }
		}

		public OracleType OracleType
		{
			get { return type; }
			set { type = value; }
		}

		public ParameterDirection Direction
		{
			get { return direction; }
			set { direction = value; }
		}

		public object Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public object Clone()
		{
			OracleParameter p = new OracleParameter(name, type, size, sourceColumn);
			p.direction = direction;
			p.value = value;
			return p;
		}
	}

	public sealed class OracleParameterCollection : IEnumerable
	{
		private readonly ArrayList list = new ArrayList();

		public OracleParameter this[int index]
		{
			get { return (OracleParameter)list[index]; }
		}

		public OracleParameter this[string name]
		{
			get { return (OracleParameter)list[IndexOf(name)]; }
		}

		public int Count
		{
			get { return list.Count; }
		}

		public OracleParameter Add(OracleParameter value)
		{
			list.Add(value);
			return value;
		}

		public OracleParameter Add(string name, OracleType oracleType)
		{
			return Add(new OracleParameter(name, oracleType));
		}

		public OracleParameter Add(string name, OracleType oracleType, int size)
		{
			return Add(new OracleParameter(name, oracleType, size));
		}

		public OracleParameter Add(string name, OracleType oracleType, int size, string srcColumn)
		{
			return Add(new OracleParameter(name, oracleType, size, srcColumn));
		}

		public OracleParameter AddWithValue(string name, object value)
		{
			// The type is fixed to VarChar here, whereas Oracle's client infers it from the
			// value's type.
			OracleParameter p = Add(new OracleParameter(name, OracleType.VarChar));
			p.Value = value;
			return p;
		}

		public void Remove(object value)
		{
			list.Remove(value);
		}

		public void Clear()
		{
			list.Clear();
		}

		// Oracle's client matches a bind to its parameter by name, with or without the colon, in any case.
		public int IndexOf(string name)
		{
			name = name.TrimStart(':');
			for (int i = 0; i < list.Count; i++)
				if (string.Compare(this[i].ParameterName.TrimStart(':'), name, StringComparison.OrdinalIgnoreCase) == 0)
					return i;
			return -1;
		}

		public IEnumerator GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}
}
