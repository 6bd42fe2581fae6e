namespace ConnectInvoice.Models.Win
{
    public class Item
    {
        public string itemNo { get;set; }
        public string itemCode { get;set; }
        public string itemName { get;set; }
        public string itemPack { get;set; }
        public string itemDate { get;set; }
        public string itemUnit { get;set; }
        public decimal? itemQuantity { get;set; }
        public decimal? itemPrice { get;set; }
        public decimal? itemVatRate { get;set; }
        public decimal? itemVatAmnt { get;set; }
        public decimal? itemAmountNoVat { get;set; }
        public decimal? itemDscnAmnt { get;set; }
        public string itemNote { get;set; }
        public string isDscnItem { get;set; }
        public string itemPromo { get;set; }
        public string adjustType { get;set; }
    }
}
