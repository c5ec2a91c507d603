using UnityEngine;

namespace SyreVik.Util
{
    /// <summary>
    /// Reads the tables under Resources/Tables.
    /// </summary>
    public static class FileReader
    {
        /// <summary>
        /// The objects of table inTableName (see DataTable); none when the table is missing.
        /// </summary>
        public static T[] CreateDataObjectByTable<T>(string inTableName) where T : new()
        {
            TextAsset table = Resources.Load("Tables/" + inTableName) as TextAsset;
            if (table == null)
            {
                Debug.LogWarning("Tables/" + inTableName + " not found");
                return new T[0];
            }
            return new DataTable(table.text).CreateDataObjectByTable<T>();
        }
    }
}
