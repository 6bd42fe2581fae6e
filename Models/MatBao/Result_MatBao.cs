/*
 * Generic response wrapper with a success flag, a typed payload, an error code, a message and
 * optional raw file bytes, built on LogViewModel.
 */
using System;

namespace ConnectInvoice.Models.MatBao
{
    public class Result_MatBao<T>: LogViewModel
    {
        public Boolean Success { get; set; }
        public T Data { get; set; }
        public int ErrorCode { get; set; }
        public string Message { get; set; }
        public byte[] FileData { get; set; }
    }
}
