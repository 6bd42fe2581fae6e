/*
 * Generic result whose Data list is created empty in the constructor, so it starts non-null.
 */
using ConnectInvoice.Models;
using System.Collections.Generic;

namespace ConnectInvoice.Data
{
    public class ResultList<T> : Result<T>
    {
        public ResultList()
        {
            Data = new List<T>();
        }
        public List<T> Data { get; set; }
    }
}
