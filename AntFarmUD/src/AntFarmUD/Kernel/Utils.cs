using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using AntFarm.API;

namespace AntFarmUD.Kernel
{
    internal static class Utils
    {
        #region Internal Methods

        /// <summary>
        /// Cuts the values into consecutive pieces of the given size; the last may be shorter.
        /// </summary>
        internal static IEnumerable<string[]> Split(string[] values, int size)
        {
            return values.Chunk(size);
        }

        /// <summary>
        /// A record for the document object: each of the row's values, less the skipped column
        /// indexes (given in descending order), under the attribute of its column's name; an id
        /// column (any letter case) goes to GISID.
        /// </summary>
        internal static APIRecord GetRecord(Guid id, List<int> skip, List<APIAttribute> attributes, DataRow row)
        {
            List<DataColumn> columns = row.Table.Columns.Cast<DataColumn>().ToList();
            foreach (int index in skip)
            {
                columns.RemoveAt(index);
            }

            APIRecord record = new APIRecord(id);
            foreach (DataColumn column in columns)
            {
                string name = column.ColumnName.Equals("id", StringComparison.CurrentCultureIgnoreCase) ? "GISID" : column.ColumnName;
                APIAttribute attribute = attributes.FirstOrDefault(a => a.Name.Equals(name));
                if (attribute != null)
                {
                    record.Values[attribute] = row[column];
                }
            }

            return record;
        }

        #endregion
    }
}
