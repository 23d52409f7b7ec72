/*
 * The local database helper: SQL Server through System.Data.SqlClient. The connection string comes from
 * .\pos.ini ([Server] Name, [DB] Name, [User] Name, [PassWord] Value), read as SystemCommon reads it.
 * GetSqlConnection hands out this helper's connection, already open, for the caller's transaction; Close
 * closes it. Every other method without a connection argument opens and closes its own. Errors are thrown.
 * Dictionary keys name parameters without the '@'.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Reflection;

namespace PosCommons.Database
{
    public class DataBase
    {
        private SqlConnection conn;

        /// <summary>
        /// The four pos.ini values are read on every call, so edits to the file apply to the next
        /// connection opened. A missing key comes back as the empty default. The builder escapes
        /// each value, so a password containing a semicolon or quote stays intact.
        /// </summary>
        private static string ConnectionString()
        {
            string serverName = OperateIniFile.OperateIniFile.ReadIniData("Server", "Name", "", ".\\pos.ini");
            string dbName = OperateIniFile.OperateIniFile.ReadIniData("DB", "Name", "", ".\\pos.ini");
            string userName = OperateIniFile.OperateIniFile.ReadIniData("User", "Name", "", ".\\pos.ini");
            string pswValue = OperateIniFile.OperateIniFile.ReadIniData("PassWord", "Value", "", ".\\pos.ini");
            SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
            builder.DataSource = serverName;
            builder.InitialCatalog = dbName;
            builder.UserID = userName;
            builder.Password = pswValue;
            return builder.ConnectionString;
        }

        /// <summary>
        /// Opens a fresh connection for a single call; callers wrap it in using so it is closed
        /// again when they finish.
        /// </summary>
        private static SqlConnection Open()
        {
            SqlConnection c = new SqlConnection(ConnectionString());
            c.Open();
            return c;
        }

        /// <summary>
        /// 获取数据库连接(已打开)
        /// </summary>
        public SqlConnection GetSqlConnection()
        {
            // The connection is created lazily and kept across calls. Close resets it to null, so
            // the next call builds a new one.
            if (conn == null)
            {
                conn = new SqlConnection(ConnectionString());
            }
            // A connection that the caller closed itself is reopened here rather than replaced.
            if (conn.State != ConnectionState.Open)
            {
                conn.Open();
            }
            return conn;
        }

        /// <summary>
        /// 关闭数据库连接
        /// </summary>
        public void Close()
        {
            // Calling Close twice, or before GetSqlConnection, does nothing.
            if (conn != null)
            {
                conn.Close();
                conn = null;
            }
        }

        /// <summary>
        /// tran is null for the overloads that open their own connection; when it is not null, it
        /// must belong to c.
        /// </summary>
        private static SqlCommand Command(string sql, SqlConnection c, SqlTransaction tran, SqlParameter[] paras)
        {
            SqlCommand cmd = new SqlCommand(sql, c, tran);
            if (paras != null)
            {
                cmd.Parameters.AddRange(paras);
            }
            return cmd;
        }

        private static SqlParameter[] Parameters(Dictionary<string, object> kv)
        {
            List<SqlParameter> list = new List<SqlParameter>();
            if (kv != null)
            {
                foreach (KeyValuePair<string, object> p in kv)
                {
                    list.Add(new SqlParameter("@" + p.Key, p.Value ?? DBNull.Value));
                }
            }
            return list.ToArray();
        }

        /// <summary>
        /// 执行增删改(在调用方的连接和事务中), 返回影响行数
        /// </summary>
        public int updateData(string sql, SqlParameter[] paras, SqlConnection conn, SqlTransaction tran)
        {
            // Runs on the caller's connection and transaction and neither opens nor closes the
            // connection, so committing or rolling back is left to the caller.
            using (SqlCommand cmd = Command(sql, conn, tran, paras))
            {
                try
                {
                    return cmd.ExecuteNonQuery();
                }
                finally
                {
                    // Detaching the parameters in finally, even when the statement throws, lets
                    // the same SqlParameter objects be passed to another command, since a
                    // parameter can belong to only one collection at a time.
                    cmd.Parameters.Clear();
                }
            }
        }

        /// <summary>
        /// 执行增删改, 返回影响行数
        /// </summary>
        public int updateData(string sql, SqlParameter[] paras)
        {
            // Opens its own connection with no transaction, so each call stands on its own.
            using (SqlConnection c = Open())
            {
                return updateData(sql, paras, c, null);
            }
        }

        public int update(string sql)
        {
            return updateData(sql, null);
        }

        public int update(string sql, Dictionary<string, object> kv)
        {
            return updateData(sql, Parameters(kv));
        }

        /// <summary>
        /// 查询第一行第一列(在调用方的连接和事务中), 无结果返回null
        /// </summary>
        public object ExecuteScalar(string sql, SqlParameter[] paras, SqlConnection conn, SqlTransaction tran)
        {
            using (SqlCommand cmd = Command(sql, conn, tran, paras))
            {
                try
                {
                    object obj = cmd.ExecuteScalar();
                    // No row at all (ExecuteScalar returns null) and a NULL first cell both come
                    // back as null, so callers cannot tell the two cases apart.
                    return obj is DBNull ? null : obj;
                }
                finally
                {
                    cmd.Parameters.Clear();
                }
            }
        }

        public object ExecuteScalar(string sql, SqlParameter[] paras)
        {
            using (SqlConnection c = Open())
            {
                return ExecuteScalar(sql, paras, c, null);
            }
        }

        /// <summary>
        /// Each result set of the batch becomes one table of the DataSet, in order. The adapter
        /// uses the connection that is already open.
        /// </summary>
        private static DataSet Fill(string sql, SqlParameter[] paras)
        {
            using (SqlConnection c = Open())
            using (SqlCommand cmd = Command(sql, c, null, paras))
            {
                try
                {
                    DataSet ds = new DataSet();
                    new SqlDataAdapter(cmd).Fill(ds);
                    return ds;
                }
                finally
                {
                    cmd.Parameters.Clear();
                }
            }
        }

        public DataSet GetDataSet(string sql)
        {
            return Fill(sql, null);
        }

        public DataTable GetDataTable(string sql)
        {
            return GetDataTable(sql, null);
        }

        public DataTable GetDataTable(string sql, Dictionary<string, object> kv)
        {
            DataSet ds = Fill(sql, Parameters(kv));
            // A statement that returns no result set, such as a plain UPDATE, leaves the DataSet
            // empty, so an empty table is returned instead of null.
            if (ds.Tables.Count == 0)
            {
                return new DataTable();
            }
            DataTable table = ds.Tables[0];
            // The table is detached from its DataSet so the caller can add it to another DataSet,
            // which a table still owned by one cannot join.
            ds.Tables.Remove(table);
            return table;
        }

        /// <summary>
        /// 查询第一行, 无结果返回null
        /// </summary>
        public DataRow GetDataRow(string sql)
        {
            return GetDataRow(sql, null);
        }

        public DataRow GetDataRow(string sql, Dictionary<string, object> kv)
        {
            DataTable dt = GetDataTable(sql, kv);
            // Every matching row is loaded, but only the first is returned.
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        /// <summary>
        /// 每行一个字典, 键为列名
        /// </summary>
        public List<Dictionary<string, object>> getDictionaryList(string sql)
        {
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
            foreach (DataRow row in GetDataTable(sql).Rows)
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                foreach (DataColumn col in row.Table.Columns)
                {
                    // DBNull becomes null; when two columns share a name, the later one wins.
                    dic[col.ColumnName] = row.IsNull(col) ? null : row[col];
                }
                list.Add(dic);
            }
            return list;
        }

        /// <summary>
        /// 查询结果转为实体列表, 列名对应属性名
        /// </summary>
        public List<T> GetDataSql<T>(string sql, SqlParameter[] paras)
        {
            return ToList<T>(Fill(sql, paras));
        }

        public List<T> getModelList<T>(string sql)
        {
            return getModelList<T>(sql, null);
        }

        public List<T> getModelList<T>(string sql, Dictionary<string, object> kv)
        {
            return ToList<T>(Fill(sql, Parameters(kv)));
        }

        /// <summary>
        /// Only the first table is read. Each row creates a T through its parameterless
        /// constructor, which T must have, and fills it column by column. Columns that match no
        /// member are ignored, and members with no column keep their default.
        /// </summary>
        private static List<T> ToList<T>(DataSet ds)
        {
            List<T> list = new List<T>();
            if (ds.Tables.Count == 0)
            {
                return list;
            }
            DataTable dt = ds.Tables[0];
            Type type = typeof(T);
            foreach (DataRow row in dt.Rows)
            {
                T item = Activator.CreateInstance<T>();
                // A T that is a string-to-string dictionary receives every column as an
                // invariant-culture string keyed by column name, and the property lookup is
                // skipped.
                IDictionary<string, string> dic = item as IDictionary<string, string>;
                foreach (DataColumn col in dt.Columns)
                {
                    object value = row.IsNull(col) ? null : row[col];
                    if (dic != null)
                    {
                        dic[col.ColumnName] = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
                        continue;
                    }
                    // The lookup is case-insensitive, so column doc_id fills property DOC_ID. A
                    // read-only property falls through to the field lookup.
                    PropertyInfo prop = type.GetProperty(col.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (prop != null && prop.CanWrite)
                    {
                        prop.SetValue(item, ChangeType(value, prop.PropertyType), null);
                        continue;
                    }
                    FieldInfo field = type.GetField(col.ColumnName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                    if (field != null)
                    {
                        field.SetValue(item, ChangeType(value, field.FieldType));
                    }
                }
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// 列值转为属性类型; 空值或转不了的值给默认值
        /// </summary>
        private static object ChangeType(object value, Type type)
        {
            // For int?, target is int and nullable is true; for string, target stays string and
            // nullable is true; for int, target is int and nullable is false.
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            bool nullable = !type.IsValueType || target != type;
            // An empty string going into a non-string type counts as missing: "" gives null for
            // int?, 0 for int and false for bool.
            if (value == null || (value is string && ((string)value).Length == 0 && target != typeof(string)))
            {
                return nullable ? null : Activator.CreateInstance(type);
            }
            // A value that is already the target type, such as a database int going into int?, is
            // returned unchanged.
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            try
            {
                if (target == typeof(string))
                {
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                }
                if (target.IsEnum)
                {
                    // Enum names match case-insensitively, and numeric text such as "2" also
                    // parses to the member with that value.
                    return Enum.Parse(target, value.ToString(), true);
                }
                // Numbers convert with rounding to the nearest even value: a decimal 2.5 going
                // into an int gives 2, and 3.5 gives 4.
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                // A value that cannot be converted, such as "abc" going into decimal, yields null
                // or the type's default instead of an exception, so the member is simply left
                // empty.
                return nullable ? null : Activator.CreateInstance(type);
            }
        }
    }
}
