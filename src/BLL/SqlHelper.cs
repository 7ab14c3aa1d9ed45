/*
 * Runs SQLite statements against the connection string named EvreTix, binding each argument to @p
 * plus its position and returning whatever a data adapter fills.
 */
using System;
using System.Configuration;
using System.Data;
using Mono.Data.Sqlite;

namespace EvreTix.BLL
{
    /// <summary>
    /// 执行带参数的查询,参数依次命名为 @p0、@p1 ...
    /// </summary>
    internal static class SqlHelper
    {
        public static DataSet ExecuteDataSet(string sql, params object[] args)
        {
            using (SqliteConnection conn = new SqliteConnection(ConfigurationManager.ConnectionStrings["EvreTix"].ConnectionString))
            {
                SqliteCommand cmd = new SqliteCommand(sql, conn);
                for (int i = 0; i < args.Length; i++)
                {
                    // A null argument is bound as DBNull so that SQL sees NULL, and the IS NULL
                    // filters in B_CallNote depend on this.
                    cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
                }
                DataSet ds = new DataSet();
                new SqliteDataAdapter(cmd).Fill(ds);
                return ds;
            }
        }

        public static DataTable ExecuteTable(string sql, params object[] args)
        {
            // Only the first result set is kept.
            return ExecuteDataSet(sql, args).Tables[0];
        }
    }
}
