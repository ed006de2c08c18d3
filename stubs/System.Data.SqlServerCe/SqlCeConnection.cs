// Stand-in for SqlCeConnection of Microsoft SQL Server Compact, a database engine that can't be
// had here. It keeps its connection string and refuses to open, so every query fails with a
// plain message instead of reaching a database.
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

        public override ConnectionState State
        {
            get { return ConnectionState.Closed; }
        }

        public override void Open()
        {
            throw new NotSupportedException("SQL Server Compact is not available, so " + DataSource + " cannot be opened.");
        }

        public override void Close()
        {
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
            throw new NotSupportedException();
        }
    }
}
