/*
 * Builds SQL text from an entity type's public properties and runs it on a new provider connection
 * for each call. The table name is the type name in brackets. Id is left for the database to fill
 * on insert and is the key for lookup, update and delete. Every read goes through GetDataTable and
 * every statement through Execute.
 */
using SolvaNex.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;

namespace SolvaNex.Repository
{
    public class Repository<T> : IRepository<T> where T : class
    {
        private readonly string modelTableName = "[" + typeof(T).Name + "]";
        private readonly string[] fields = typeof(T).GetProperties().Select(property => property.Name).Where(name => name != "Id").ToArray();

        public T GetById(int id)
        {
            return Find("Id=@Id", "", new List<SqlParameter> { new SqlParameter("@Id", id) });
        }
        public T Find(string where, string orderColumn, List<SqlParameter> parameters)
        {
            // Only the first row is mapped, so orderColumn decides which of several matches comes
            // back.
            DataTable table = GetDataTable("", "*", where, orderColumn, parameters);
            if (table.Rows.Count == 0)
            {
                return null;
            }
            T model = Activator.CreateInstance<T>();
            foreach (PropertyInfo property in typeof(T).GetProperties())
            {
                if (table.Columns.Contains(property.Name) && !table.Rows[0].IsNull(property.Name))
                {
                    // ChangeType turns the column's runtime type into the property type, for
                    // example a long column value into the int Id.
                    property.SetValue(model, Convert.ChangeType(table.Rows[0][property.Name], property.PropertyType));
                }
            }
            return model;
        }
        public int Add(T model)
        {
            // Parameters binds every property, so @Id is supplied too, though this statement does
            // not use it.
            string sql = "INSERT INTO " + modelTableName + " (" + string.Join(", ", fields) + ") VALUES (@" + string.Join(", @", fields) + ")";
            return Execute(sql, Parameters(model), command => command.ExecuteNonQuery());
        }
        public int Delete(int id)
        {
            return Execute("DELETE" + From("", "Id=@Id", ""), new List<SqlParameter> { new SqlParameter("@Id", id) }, command => command.ExecuteNonQuery());
        }
        public int Update(T model)
        {
            string sql = "UPDATE " + modelTableName + " SET " + string.Join(", ", fields.Select(field => field + "=@" + field)) + " WHERE Id=@Id";
            return Execute(sql, Parameters(model), command => command.ExecuteNonQuery());
        }
        public DataTable GetDataTable(string tableName, string fieldNames, string where, string orderColumn, List<SqlParameter> parameters)
        {
            // where, fieldNames and orderColumn go into the SQL text as given; values reach the
            // query only through the parameter list.
            return Execute("SELECT " + fieldNames + From(tableName, where, orderColumn), parameters, command =>
            {
                DataTable table = new DataTable();
                table.Load(command.ExecuteReader());
                return table;
            });
        }
        public int GetPageCount(string tableName, string where, List<SqlParameter> parameters)
        {
            // COUNT(*) yields one row with one column, and Convert.ToInt32 accepts whichever
            // integer type the provider returns.
            return Convert.ToInt32(GetDataTable(tableName, "COUNT(*)", where, "", parameters).Rows[0][0]);
        }
        public DataTable GetPageList(string tableName, string fieldNames, string where, string orderColumn, int startRecordIndex, int endRecordIndex, List<SqlParameter> parameters)
        {
            string order = string.IsNullOrEmpty(orderColumn) ? "Id" : orderColumn;
            // Rows are numbered from 1 and the range is inclusive. Start 2 and end 3 give WHERE
            // RowNumber BETWEEN 2 AND 3 ORDER BY RowNumber. RowNumber is column 0 of the result,
            // so the requested fields start at column 1.
            return GetDataTable("(SELECT ROW_NUMBER() OVER (ORDER BY " + order + ") AS RowNumber, " + fieldNames + From(tableName, where, "") + ") AS PageTable", "*", "RowNumber BETWEEN " + startRecordIndex + " AND " + endRecordIndex, "RowNumber", parameters);
        }

        private string From(string tableName, string where, string orderColumn)
        {
            // Empty parts are dropped, and an empty tableName falls back to the entity table: ("",
            // "Id=@Id", "") gives " FROM [Book] WHERE Id=@Id".
            return " FROM " + (string.IsNullOrEmpty(tableName) ? modelTableName : tableName) + (string.IsNullOrEmpty(where) ? "" : " WHERE " + where) + (string.IsNullOrEmpty(orderColumn) ? "" : " ORDER BY " + orderColumn);
        }
        private List<SqlParameter> Parameters(T model)
        {
            // Null property values are sent as DBNull.Value, so the parameter carries a database
            // NULL.
            return typeof(T).GetProperties().Select(property => new SqlParameter("@" + property.Name, property.GetValue(model) ?? DBNull.Value)).ToList();
        }
        private TResult Execute<TResult>(string sql, List<SqlParameter> parameters, Func<DbCommand, TResult> run)
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["SolvaNex"];
            using (DbConnection connection = DbProviderFactories.GetFactory(settings.ProviderName).CreateConnection())
            {
                connection.ConnectionString = settings.ConnectionString;
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = sql;
                foreach (SqlParameter parameter in parameters ?? new List<SqlParameter>())
                {
                    // Each SqlParameter is copied by name and value into a parameter made by the
                    // configured provider. This lets the same list be reused across calls; other
                    // parameter settings are not carried over.
                    DbParameter copy = command.CreateParameter();
                    copy.ParameterName = parameter.ParameterName;
                    copy.Value = parameter.Value;
                    command.Parameters.Add(copy);
                }
                // run executes while the connection is open, so its result must be fully read, as
                // the DataTable load is, before the using block closes the connection.
                return run(command);
            }
        }
    }
}
