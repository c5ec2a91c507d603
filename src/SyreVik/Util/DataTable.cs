using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace SyreVik.Util
{
    /// <summary>
    /// A tab-separated table: the first row names public fields, each further row is one object.
    /// Blank lines are skipped.
    /// </summary>
    public class DataTable
    {
        // The header's field names.
        private string[] mFieldNames;
        // The cells of each data row.
        private List<string[]> mRows = new List<string[]>();

        /// <summary>
        /// Reads the table's text.
        /// </summary>
        public DataTable(string inText)
        {
            foreach (string line in inText.TrimStart('\uFEFF').Split('\n'))
            {
                string row = line.TrimEnd('\r');
                if (row.Trim().Length == 0)
                {
                    continue;
                }
                string[] cells = row.Split('\t');
                if (mFieldNames == null)
                {
                    mFieldNames = cells;
                }
                else
                {
                    mRows.Add(cells);
                }
            }
        }

        /// <summary>
        /// Makes one T a row, setting the public fields that the header names from the row's
        /// cells converted to the fields' types (bool from "1" or "true"); empty cells and
        /// unknown names leave the field's initial value.
        /// </summary>
        public T[] CreateDataObjectByTable<T>() where T : new()
        {
            T[] objects = new T[mRows.Count];
            for (int n = 0; n < mRows.Count; n++)
            {
                object item = new T();
                string[] cells = mRows[n];
                for (int column = 0; column < cells.Length && column < mFieldNames.Length; column++)
                {
                    FieldInfo field = typeof(T).GetField(mFieldNames[column].Trim(), BindingFlags.Public | BindingFlags.Instance);
                    string value = cells[column].Trim();
                    if (field != null && value.Length > 0)
                    {
                        field.SetValue(item, ConvertCell(value, field.FieldType));
                    }
                }
                objects[n] = (T)item;
            }
            return objects;
        }

        /// <summary>
        /// inValue as inType: a bool is "1" or "true" (any case), anything else as Convert reads it.
        /// </summary>
        private static object ConvertCell(string inValue, Type inType)
        {
            if (inType == typeof(bool))
            {
                return inValue == "1" || inValue.Equals("true", StringComparison.OrdinalIgnoreCase);
            }
            return Convert.ChangeType(inValue, inType, CultureInfo.InvariantCulture);
        }
    }
}
