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
        /// A record for the document object: the row's values, less the skipped column indexes
        /// (given in descending order), paired with the attributes in order.
        /// </summary>
        internal static APIRecord GetRecord(Guid id, List<int> skip, List<APIAttribute> attributes, DataRow row)
        {
            List<object> values = row.ItemArray.ToList();
            foreach (int index in skip)
            {
                values.RemoveAt(index);
            }

            APIRecord record = new APIRecord(id);
            for (int i = 0; i < attributes.Count && i < values.Count; i++)
            {
                record.Values[attributes[i]] = values[i];
            }

            return record;
        }

        #endregion
    }
}
