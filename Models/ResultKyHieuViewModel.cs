using System.Collections.Generic;
using ConnectInvoice.Models;
using ServiceStack;

namespace ConnectInvoice.Models
{
    /// <summary>
    /// Adds a Data list to ResultViewModel&lt;T&gt;; the constructor creates it empty, so it starts
    /// non-null.
    /// </summary>
    public class ResultKyHieuViewModel<T> : ResultViewModel<T>
    {
        public ResultKyHieuViewModel()
        {
            Data = new List<T>();
        }
        public List<T> Data { get; set; }
    }
}
