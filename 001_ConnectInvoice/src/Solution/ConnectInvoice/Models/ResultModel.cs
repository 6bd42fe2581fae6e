using ConnectInvoice.Data;
using System.Collections.Generic;

namespace ConnectInvoice.Models
{
    public class ResultInvoiceViewModel
    {
        public string InvoiceId { set; get; }
        public string InvoiceNo { set; get; }
    }

    public class ResultViewModel<T>
    {
        public string Code { set; get; }
        public string Message { set; get; }
        public T Data { set; get; }
        public bool Ok { set; get; }
    }

    public class ResultListViewModel<T> : ResultViewModel<T>
    {
        public ResultListViewModel()
        {
            this.Data = new List<T>();
        }

        public new List<T> Data { set; get; }
    }
}
