/*
 * Groups a file number and name, a datalist index and name, and an index as one value type, so
 * assignments copy all five together.
 */
using System;
using System.IO;
using System.Linq.Expressions;


namespace SAngler
{
    public struct stEigerList
    {
        public int FileNo;
        public string File;
        public int DatalistIndex;
        public string Datalist;
        public int Index;

        /// <summary>
        /// Sets every field from its matching argument; a default instance made without this
        /// constructor holds zero numbers and null strings instead.
        /// </summary>
        public stEigerList(int fileno, string file, int datalistIndex, string datalist, int index)
        {
            FileNo = fileno;
            File = file;
            DatalistIndex = datalistIndex;
            Datalist = datalist;
            Index = index;
        }
    }
}
