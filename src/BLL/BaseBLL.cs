/*
 * Gives business-layer classes a generic set of lookup, add, delete, update, listing, count and
 * paging calls for an entity type T, each forwarding straight to a Repository<T> built in the
 * constructor. The many overloads differ only in which arguments they fill with fixed defaults
 * before the call: an empty string for table name, order column or where clause, "*" for the field
 * list and null for the parameter list. No result is changed on the way back, so return values and
 * exceptions come straight from the repository.
 */
using SolvaNex.Repository;
using SolvaNex.Repository.Interface;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace SolvaNex.BLL
{
    public class BaseBLL<T> where T : class
    {
        /// <summary>
        /// Created once per instance in the constructor and exposed only to derived classes;
        /// nothing in this class locks on it.
        /// </summary>
        protected readonly object lockHelper;
        /// <summary>
        /// Set in the constructor and never reassigned, so every call on an instance goes through
        /// the same repository object.
        /// </summary>
        private IRepository<T> repository;
        public T GetById(int id)
        {
            return repository.GetById(id);
        }

        /// <summary>
        /// Passes an empty order column and null parameters, so the where text is sent with no
        /// bound SqlParameter values.
        /// </summary>
        public T Find(string where)
        {
            return repository.Find(where, "", null);
        }
        public T Find(string where, List<SqlParameter> parameters)
        {
            return repository.Find(where, "", parameters);
        }
        public T Find(string where, string orderColumn, List<SqlParameter> parameters)
        {
            return repository.Find(where, orderColumn, parameters);
        }
        public int Add(T model)
        {
            return repository.Add(model);
        }
        public int Delete(int id)
        {
            return repository.Delete(id);
        }
        public int Update(T model)
        {
            return repository.Update(model);
        }
        /// <summary>
        /// Virtual so derived classes can override it, but the shorter overloads below call the
        /// repository directly rather than this method, so overriding it alone does not change
        /// them.
        /// </summary>
        public virtual DataTable GetDataTable(string tableName, string fieldNames, string where, string orderColumn, List<SqlParameter> parameters)
        {
            return repository.GetDataTable(tableName, fieldNames, where, orderColumn, parameters);
        }
        public virtual DataTable GetDataTable(string fieldNames, string where, string orderColumn, List<SqlParameter> parameters)
        {
            return repository.GetDataTable("", fieldNames, where, orderColumn, parameters);
        }
        public virtual DataTable GetDataTable(string fieldNames, string where, List<SqlParameter> parameters)
        {
            return repository.GetDataTable("", fieldNames, where, "", parameters);
        }
        public virtual DataTable GetDataTable(string where, List<SqlParameter> parameters)
        {
            return repository.GetDataTable("", "*", where, "", parameters);
        }
        public virtual DataTable GetDataTable(string where)
        {
            return repository.GetDataTable("", "*", where, "", null);
        }
        public virtual DataTable GetDataTable()
        {
            return repository.GetDataTable("", "*", "", "", null);
        }

        /// <summary>
        /// The overloads drop arguments from the left: the two-argument form passes an empty table
        /// name, the one-argument form also passes null parameters, and the parameterless form also
        /// passes an empty where.
        /// </summary>
        public virtual int GetPageCount(string tableName, string where, List<SqlParameter> parameters)
        {
            return repository.GetPageCount(tableName, where, parameters);
        }
        public virtual int GetPageCount(string where, List<SqlParameter> parameters)
        {
            return repository.GetPageCount("", where, parameters);
        }
        public virtual int GetPageCount(string where)
        {
            return repository.GetPageCount("", where, null);
        }
        public virtual int GetPageCount()
        {
            return repository.GetPageCount("", "", null);
        }
        /// <summary>
        /// startRecordIndex and endRecordIndex go to the repository unchanged; this class neither
        /// checks their order nor that they are non-negative.
        /// </summary>
        public virtual DataTable GetPageList(string tableName, string fieldNames, string where, string orderColumn, int startRecordIndex, int endRecordIndex, List<SqlParameter> parameters)
        {
            return repository.GetPageList(tableName, fieldNames, where, orderColumn, startRecordIndex, endRecordIndex, parameters);
        }
        public virtual DataTable GetPageList(string tableName, string fieldNames, string where, int startRecordIndex, int endRecordIndex, List<SqlParameter> parameters)
        {
            return repository.GetPageList(tableName, fieldNames, where, "", startRecordIndex, endRecordIndex, parameters);
        }
        public virtual DataTable GetPageList(string fieldNames, string where, int startRecordIndex, int endRecordIndex, List<SqlParameter> parameters)
        {
            return repository.GetPageList("", fieldNames, where, "", startRecordIndex, endRecordIndex, parameters);
        }
        public virtual DataTable GetPageList(string where, int startRecordIndex, int endRecordIndex, List<SqlParameter> parameters)
        {
            return repository.GetPageList("", "*", where, "", startRecordIndex, endRecordIndex, parameters);
        }
        public virtual DataTable GetPageList(string where, int startRecordIndex, int endRecordIndex)
        {
            return repository.GetPageList("", "*", where, "", startRecordIndex, endRecordIndex, null);
        }
        public virtual DataTable GetPageList(int startRecordIndex, int endRecordIndex)
        {
            return repository.GetPageList("", "*", "", "", startRecordIndex, endRecordIndex, null);
        }
        
        /// <summary>
        /// Builds the repository directly instead of receiving one, so each BaseBLL&lt;T&gt;
        /// instance holds its own Repository&lt;T&gt;.
        /// </summary>
        public BaseBLL()
        {
            repository = new Repository<T>();
            lockHelper = new object();
        }
    }
}
