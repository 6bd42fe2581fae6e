/*
 * Generic response envelope pairing a status Code and Message with a typed Data payload and a bool
 * Ok.
 */
using ConnectInvoice.Data;
using System.Collections.Generic;

namespace ConnectInvoice.Models
{
    public class ResultViewModel<T>
    {
        public string Code { set; get; }
        public string Message { set; get; }
        public T Data { set; get; }
        public bool Ok { set; get; }
    }
}
