/*
 * Builds a DataTable named after T, with one column per public instance property and one row per
 * list item. Each row's values are read by reflection in the same property order used for the
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace Program_Software
{
    public static class ListtoDataTableConverter
    {
        public static DataTable ToDataTable<T>(List<T> items)
        {
            DataTable dataTable = new DataTable(typeof(T).Name);
            PropertyInfo[] props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);

            foreach (PropertyInfo prop in props)
                dataTable.Columns.Add(prop.Name, Nullable.GetUnderlyingType(prop.PropertyType) ?? prop.PropertyType);

            foreach (T item in items)
            {
                object[] values = new object[props.Length];
                for (int i = 0; i < props.Length; i++)
                    values[i] = props[i].GetValue(item, null);
                dataTable.Rows.Add(values);
            }

            return dataTable;
        }
    }
}
