// Stand-in for System.Data.DataSetExtensions (Mono's AsDataView throws PlatformNotSupportedException):
// only the members that form_Search calls.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.Data
{
    /// <summary>
    /// Rows of one table, as AsEnumerable and Where hand them on.
    /// </summary>
    public class EnumerableRowCollection<TRow> : IEnumerable<TRow> where TRow : DataRow
    {
        internal DataTable Table { get; }
        private readonly IEnumerable<TRow> rows;

        internal EnumerableRowCollection(DataTable table, IEnumerable<TRow> rows)
        {
            Table = table;
            this.rows = rows;
        }

        public IEnumerator<TRow> GetEnumerator() => rows.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class DataTableExtensions
    {
        public static EnumerableRowCollection<DataRow> AsEnumerable(this DataTable source)
            => new EnumerableRowCollection<DataRow>(source, source.Rows.Cast<DataRow>());

        public static DataView AsDataView(this DataTable table) => new DataView(table);

        /// <summary>
        /// The view is over a copy of the table's columns that holds only the rows that passed.
        /// </summary>
        public static DataView AsDataView<T>(this EnumerableRowCollection<T> source) where T : DataRow
        {
            DataTable copy = source.Table.Clone();
            foreach (T row in source)
            {
                copy.ImportRow(row);
            }
            return new DataView(copy);
        }
    }

    public static class EnumerableRowCollectionExtensions
    {
        public static EnumerableRowCollection<TRow> Where<TRow>(this EnumerableRowCollection<TRow> source, Func<TRow, bool> predicate) where TRow : DataRow
            => new EnumerableRowCollection<TRow>(source.Table, Enumerable.Where(source, predicate));
    }

    public static class DataRowExtensions
    {
        /// <summary>
        /// A DBNull value reads as default(T).
        /// </summary>
        public static T Field<T>(this DataRow row, string columnName)
        {
            object value = row[columnName];
            return value == DBNull.Value ? default(T) : (T)value;
        }
    }
}
