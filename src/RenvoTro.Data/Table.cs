using System;
using System.Collections.Generic;

namespace RenvoTro.Data
{
    /// <summary>
    /// A table of data.
    /// </summary>
    /// <typeparam name="TRowId">
    /// Type used for the row ids. It is used as key in a C# Dictionary so it must be unique.
    /// </typeparam>
    /// <typeparam name="TColumnId">
    /// Type used for the column ids. Because it's used in the Contains method of the
    /// List&lt;T&gt; class, its id must not be null and only contain unique values.
    /// </typeparam>
    /// <typeparam name="TData">
    /// Type used for the individual cells inside the table.
    /// </typeparam>
    public class Table<TRowId, TColumnId, TData>
    {
        /// <summary>
        /// Amount of rows in this table.
        /// </summary>
        public int RowCount { get { return rows.Count; } }
        
        /// <summary>
        /// Amount of columns in this table.
        /// </summary>
        public int ColumnCount { get { return columnIds.Count; } }

        /// <summary>
        /// List of column ids. Internal list to keep track of which columns have been added.
        /// </summary>
        private List<TColumnId> columnIds = new List<TColumnId>();

        /// <summary>
        /// A entry in this dictionary is as follows: key (row id) -> value (list of values of the
        /// cells.
        /// </summary>
        private Dictionary<TRowId, List<TData>> rows =
            new Dictionary<TRowId, List<TData>>();

        /// <summary>
        /// Add one or more columns to the table. This action will change all rows.
        /// </summary>
        /// <param name="columnIds">Array with the names of the columns.</param>
        public void AddColumns(params TColumnId[] columnIds)
        {
            if (columnIds == null) {
                throw new System.ArgumentNullException();
            }
            foreach (TColumnId colId in columnIds) {
                if (colId == null) {
                    throw new System.ArgumentNullException(
                        "None of the column ids must be null.");
                }
                // Ids are added one at a time, so a duplicate within the same array is also
                // caught. If a later id fails, the earlier ids of this call stay added.
                if (this.columnIds.Exists(x => x.Equals(colId))) {
                    throw new System.ArgumentException(
                        "A column with the same value already exists.");
                }
                // Add column to internal column list.
                this.columnIds.Add(colId);
                // This change should affect all rows. Add a new cell to every row.
                foreach (KeyValuePair<TRowId, List<TData>> pair in this.rows) {
                    // Appending keeps every row parallel to columnIds, so cell i always belongs to
                    // columnIds[i]. Existing cells keep their indexes because the new column goes
                    // at the end.
                    pair.Value.Add(default(TData));
                }
            }
        }

        /// <summary>
        /// Add a new row into the table with the given row id. All *columnCount* cells of the added
        /// row are going to be empty (default value).
        /// </summary>
        /// <param name="rowId">Unique identificator for the row.</param>
        public void AddRow(TRowId rowId)
        {
            // For a value-type row id this check is never true.
            if (rowId == null) {
                throw new System.ArgumentNullException("A row id must not be null.");
            }
            // Create new row at the specified row id.
            rows.Add(rowId, new List<TData>());
            // Add default value fields to create cells. Amount of cells must be *columnCount*.
            for (int i = 0; i < this.columnIds.Count; i++) {
                // With three columns, a new row of int gets three cells of 0. A row of a reference
                // type gets three nulls.
                rows[rowId].Add(default(TData));
            }
        }

        /// <summary>
        /// Add a new row into the table with the given row id. The added row is going to be filled
        /// with the *values*.
        /// </summary>
        /// <param name="rowId">Unique identificator for the row.</param>
        /// <param name="values">Values to be added as cells into the row.</param>
        public void AddRow(TRowId rowId, params TData[] values)
        {
            // The count is checked before the row is created, so a mismatch leaves the table
            // unchanged. A duplicate row id makes Dictionary.Add throw before any cells are added.
            if (values.Length != this.columnIds.Count) {
                throw new System.ArgumentException(
                    "The number of values to be added must match the number of table columns.");
            }
            // Create new row at the specified row id.
            rows.Add(rowId, new List<TData>());
            // Add the given values as cells to fill the new row.
            foreach (TData data in values) {
                rows[rowId].Add(data);
            }
        }

        /// <summary>
        /// Change the value of an existing cell at a given row and column id.
        /// </summary>
        /// <param name="rowId">The row index.</param>
        /// <param name="columnId">The column index.</param>
        /// <param name="value">The new value to be set.</param>
        public void SetValue(TRowId rowId, TColumnId columnId, TData value)
        {
            int index = this.columnIds.IndexOf(columnId);
            if (index == -1) {
                throw new System.ArgumentException("The column does not exist.");
            }
            // The column index is the same for every row because each row holds exactly
            // ColumnCount cells. An unknown row id throws KeyNotFoundException from the
            // dictionary.
            rows[rowId][index] = value;
        }

        /// <summary>
        /// Get the value of a cell at a given row and column id.
        /// </summary>
        /// <param name="rowId">The row index.</param>
        /// <param name="columnId">The column index.</param>
        /// <returns>The value of the cell at the specified index.</returns>
        public TData GetValue(TRowId rowId, TColumnId columnId)
        {
            int index = this.columnIds.IndexOf(columnId);
            if (index == -1) {
                throw new System.ArgumentException("The column does not exist.");
            }
            // The dictionary throws KeyNotFoundException for an unknown row id, as in SetValue.
            return rows[rowId][index];
        }
    }
}
