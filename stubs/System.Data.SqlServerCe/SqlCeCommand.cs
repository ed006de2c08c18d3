// Stand-in for SqlCeCommand of Microsoft SQL Server Compact (a database engine that can't be had
// here): a command on the empty database of the SqlCeConnection stand-in. It runs and returns a
// result with no rows; its parameters are the framework's SqlClient parameters.
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace System.Data.SqlServerCe
{
    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqlCommand _parameters = new SqlCommand();

        public override string CommandText { get; set; }

        public override int CommandTimeout { get; set; }

        public override CommandType CommandType { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        public override bool DesignTimeVisible { get; set; }

        protected override DbConnection DbConnection { get; set; }

        protected override DbTransaction DbTransaction { get; set; }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return _parameters.Parameters; }
        }

        protected override DbParameter CreateDbParameter()
        {
            return new SqlParameter();
        }

        public override void Cancel()
        {
        }

        public override void Prepare()
        {
        }

        /// <summary>
        /// An empty database has no rows to give.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            return new SqlCeDataReader();
        }

        public override int ExecuteNonQuery()
        {
            return 0;
        }

        public override object ExecuteScalar()
        {
            return null;
        }
    }
}
