/*
 * Declares the data operations on one entity type. It covers single-row reads, and insert, update
 * and delete by Id. It also covers table, count and page queries, whose filter text and parameter
 * list come from the caller.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace SolvaNex.Repository.Interface
{
    public interface IRepository<T> where T : class
    {
        T GetById(int id);
        T Find(string where, string orderColumn, List<SqlParameter> parameters);
        int Add(T model);
        int Delete(int id);
        int Update(T model);
        DataTable GetDataTable(string tableName, string fieldNames, string where, string orderColumn, List<SqlParameter> parameters);
        int GetPageCount(string tableName, string where, List<SqlParameter> parameters);
        DataTable GetPageList(string tableName, string fieldNames, string where, string orderColumn, int startRecordIndex, int endRecordIndex, List<SqlParameter> parameters);
    }
}
