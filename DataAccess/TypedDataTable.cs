using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace DataAccess
{
    /// <summary>
    /// Base of the hand-written typed tables: Count, an indexer returning typed rows, and
    /// enumeration of the rows. Subclasses add their columns and create their row type.
    /// </summary>
    public abstract class TypedDataTable<TRow> : DataTable, IEnumerable<TRow> where TRow : DataRow
    {
        protected TypedDataTable(string tableName) : base(tableName)
        {
        }

        /// <summary>
        /// Number of rows.
        /// </summary>
        public int Count
        {
            get { return Rows.Count; }
        }

        /// <summary>
        /// The row at index.
        /// </summary>
        public TRow this[int index]
        {
            get { return (TRow)Rows[index]; }
        }

        /// <summary>
        /// Adds a column of the given type.
        /// </summary>
        protected void AddColumn(string name, Type type)
        {
            Columns.Add(name, type);
        }

        protected abstract TRow CreateRow(DataRowBuilder builder);

        protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
        {
            return CreateRow(builder);
        }

        protected override Type GetRowType()
        {
            return typeof(TRow);
        }

        protected override DataTable CreateInstance()
        {
            return (DataTable)Activator.CreateInstance(GetType());
        }

        public IEnumerator<TRow> GetEnumerator()
        {
            foreach (DataRow row in Rows)
            {
                yield return (TRow)row;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Base of the typed rows: typed reads of a column. A string column that is DBNull reads as
    /// null; other DBNull columns throw StrongTypingException like generated typed data sets.
    /// </summary>
    public abstract class TypedDataRow : DataRow
    {
        protected TypedDataRow(DataRowBuilder builder) : base(builder)
        {
        }

        protected string GetString(string column)
        {
            object value = this[column];
            return value == DBNull.Value ? null : value.ToString();
        }

        protected int GetInt(string column)
        {
            return Convert.ToInt32(GetValue(column));
        }

        private object GetValue(string column)
        {
            object value = this[column];
            if (value == DBNull.Value)
            {
                throw new StrongTypingException("The value for column '" + column + "' in table '" + Table.TableName + "' is DBNull.", null);
            }
            return value;
        }
    }
}
