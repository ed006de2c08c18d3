// Stand-in for SqlCeDataReader of Microsoft SQL Server Compact (a database engine that can't be
// had here): the result of a command on the empty database of the SqlCeConnection stand-in, a
// result with no rows. LINQ to SQL reads SQL Server Compact results through this type.
using System.Collections;
using System.Data;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeDataReader : DbDataReader
    {
        /// <summary>
        /// This reader runs over a DataTable with no columns and no rows, so whatever the command,
        /// Read returns false at once and FieldCount is 0. The real SqlCeDataReader returns the
        /// rows and columns of the executed query.
        /// </summary>
        private readonly DbDataReader _rows = new DataTable().CreateDataReader();

        public override int Depth { get { return _rows.Depth; } }
        public override int FieldCount { get { return _rows.FieldCount; } }
        public override bool HasRows { get { return _rows.HasRows; } }
        public override bool IsClosed { get { return _rows.IsClosed; } }
        public override int RecordsAffected { get { return _rows.RecordsAffected; } }
        public override object this[int ordinal] { get { return _rows[ordinal]; } }
        public override object this[string name] { get { return _rows[name]; } }

        public override void Close() { _rows.Close(); }
        public override bool NextResult() { return _rows.NextResult(); }
        public override bool Read() { return _rows.Read(); }
        public override IEnumerator GetEnumerator() { return _rows.GetEnumerator(); }

        public override string GetName(int ordinal) { return _rows.GetName(ordinal); }
        public override int GetOrdinal(string name) { return _rows.GetOrdinal(name); }
        public override string GetDataTypeName(int ordinal) { return _rows.GetDataTypeName(ordinal); }
        public override Type GetFieldType(int ordinal) { return _rows.GetFieldType(ordinal); }
        public override bool IsDBNull(int ordinal) { return _rows.IsDBNull(ordinal); }
        public override object GetValue(int ordinal) { return _rows.GetValue(ordinal); }
        public override int GetValues(object[] values) { return _rows.GetValues(values); }
        public override bool GetBoolean(int ordinal) { return _rows.GetBoolean(ordinal); }
        public override byte GetByte(int ordinal) { return _rows.GetByte(ordinal); }
        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return _rows.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override char GetChar(int ordinal) { return _rows.GetChar(ordinal); }
        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return _rows.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
        public override DateTime GetDateTime(int ordinal) { return _rows.GetDateTime(ordinal); }
        public override decimal GetDecimal(int ordinal) { return _rows.GetDecimal(ordinal); }
        public override double GetDouble(int ordinal) { return _rows.GetDouble(ordinal); }
        public override float GetFloat(int ordinal) { return _rows.GetFloat(ordinal); }
        public override Guid GetGuid(int ordinal) { return _rows.GetGuid(ordinal); }
        public override short GetInt16(int ordinal) { return _rows.GetInt16(ordinal); }
        public override int GetInt32(int ordinal) { return _rows.GetInt32(ordinal); }
        public override long GetInt64(int ordinal) { return _rows.GetInt64(ordinal); }
        public override string GetString(int ordinal) { return _rows.GetString(ordinal); }
    }
}
