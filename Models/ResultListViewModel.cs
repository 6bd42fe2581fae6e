/*
 * Adds a Data list to ResultViewModel<T>. The constructor starts the list empty, so it is non-null
 * unless it is reassigned.
 */
using System.Collections.Generic;

namespace ConnectInvoice.Models
{
    /// <summary>
    /// Thông tin trả về.
    /// </summary>
    public class ResultListViewModel<T> : ResultViewModel<T>
    {
        public ResultListViewModel() : base()
        {
            Data = new List<T>();
        }

        public List<T> Data { get; set; }
    }
}
