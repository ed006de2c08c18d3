// Stand-in for SqlCeConnection of Microsoft SQL Server Compact, a database engine that can't be
// had here (nor can the database files it would open). It behaves as an empty database: it opens,
// and every command it makes runs and returns no rows (SqlCeCommand).
using System.Data;
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeConnection : DbConnection
    {
        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get; set; }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string DataSource
        {
            get { return new DbConnectionStringBuilder { ConnectionString = ConnectionString }["Data Source"] as string; }
        }

        public override string ServerVersion
        {
            get { return string.Empty; }
        }

        private ConnectionState _state = ConnectionState.Closed;

        public override ConnectionState State
        {
            get { return _state; }
        }

        public override void Open()
        {
            _state = ConnectionState.Open;
        }

        public override void Close()
        {
            _state = ConnectionState.Closed;
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new NotSupportedException();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCeCommand { Connection = this };
        }
    }
}
