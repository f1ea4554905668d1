using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace TALVITOR.LuceneDesktop.Index.SqlServer
{
    /// <summary>
    /// The procedures, views, functions and triggers of a SQL Server's databases, one a call of Next,
    /// each with its definition as its text.
    /// </summary>
    public class SqlServerProvider : Provider
    {
        const string DatabasesQuery = "SELECT name FROM sys.databases WHERE database_id > 4 AND state = 0 ORDER BY name";
        const string ModulesQuery = "SELECT s.name, o.name, m.definition, o.modify_date FROM sys.sql_modules m"
            + " JOIN sys.objects o ON o.object_id = m.object_id JOIN sys.schemas s ON s.schema_id = o.schema_id"
            + " WHERE o.type IN ('P', 'V', 'FN', 'IF', 'TF', 'TR') ORDER BY s.name, o.name";

        readonly SqlConnectionStringBuilder connection;
        readonly string server;
        readonly string database;
        Queue<string> databases;
        readonly Queue<DocumentItem> modules = new Queue<DocumentItem>();

        /// <summary>Every user database, with the Windows login.</summary>
        public SqlServerProvider(string server)
            : this(new SqlConnectionStringBuilder { DataSource = server, IntegratedSecurity = true }, server, "")
        {
        }

        /// <summary>The database, or every user database where it is empty, with a SQL Server login.</summary>
        public SqlServerProvider(string server, string user, string password, string database)
            : this(new SqlConnectionStringBuilder { DataSource = server, UserID = user, Password = password }, server, database)
        {
        }

        SqlServerProvider(SqlConnectionStringBuilder connection, string server, string database)
        {
            this.connection = connection;
            this.server = server;
            this.database = database;
        }

        public override string Type
        {
            get { return "SQL Server"; }
        }

        public override bool Next()
        {
            if (databases == null)
                databases = new Queue<string>(database.Length > 0 ? new List<string> { database } : Read("master", DatabasesQuery, reader => reader.GetString(0)));
            while (modules.Count == 0)
            {
                if (databases.Count == 0)
                    return false;
                string name = databases.Dequeue();
                foreach (DocumentItem module in Read(name, ModulesQuery, reader => ToItem(name, reader)))
                    modules.Enqueue(module);
            }
            // The module leaves the queue only once it is handled, so that an interrupted run takes it again.
            DocumentItem item = modules.Peek();
            AddIfChanged(item.Path, item.LastWriteTime, () => item);
            modules.Dequeue();
            return true;
        }

        DocumentItem ToItem(string databaseName, SqlDataReader reader)
        {
            string name = reader.GetString(0) + "." + reader.GetString(1);
            string definition = reader[2] as string ?? "";
            return new DocumentItem
            {
                Path = String.Format("sqlserver://{0}/{1}/{2}", server, databaseName, name),
                Title = name,
                Text = definition,
                Length = definition.Length,
                LastWriteTime = reader.GetDateTime(3)
            };
        }

        /// <summary>The rows of a query in a database, each through a connection of its own.</summary>
        List<T> Read<T>(string databaseName, string query, Func<SqlDataReader, T> row)
        {
            connection.InitialCatalog = databaseName;
            List<T> rows = new List<T>();
            using (SqlConnection sql = new SqlConnection(connection.ConnectionString))
            {
                sql.Open();
                using (SqlDataReader reader = new SqlCommand(query, sql).ExecuteReader())
                    while (reader.Read())
                        rows.Add(row(reader));
            }
            return rows;
        }
    }
}
