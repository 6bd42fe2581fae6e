/*
 * Shapes the data for creating an invoice: InvoiceInput holds header, buyer and total fields plus
 * a list of Item lines. Amounts are nullable decimals, while dates, payment, exchange rate and
 * flags such as invAutoSign are strings whose format the caller chooses.
 */
using System.Collections.Generic;

namespace ConnectInvoice.Models.Win
{
    public class InvoiceInput
    {
        public string invName { get;set; }
        public string invSerial { get;set; }
        public string invNumber { get;set; }
        public string invDate { get;set; }
        public string invCustomer { get;set; }
        public string invRef { get;set; }
        public string invRefDate { get;set; }
        public string buyerTax { get;set; }
        public string buyerCode { get;set; }
        public string buyerName { get;set; }
        public string buyerCompany { get;set; }
        public string buyerAddress { get;set; }
        public string buyerAcc { get;set; }
        public string buyerBank { get;set; }
        public string buyerEmail { get;set; }
        public string buyerPhone { get;set; }
        public string buyerFax { get;set; }
        /// <summary>
        /// These totals are never cross-checked here. invSubTotal, invVatAmount, invDscnAmnt and
        /// invTotalAmount are set independently, so the caller must keep them consistent with
        /// items.
        /// </summary>
        public decimal? invSubTotal { get;set; }
        public decimal? invVatRate { get;set; }
        public decimal? invVatAmount { get;set; }
        public decimal? invDscnAmnt { get;set; }
        public decimal? invTotalAmount { get;set; }
        public string invPayment { get;set; }
        /// <summary>
        /// invExchangeRate is a string, unlike the decimal amounts, so its number format is up to
        /// the caller.
        /// </summary>
        public string invExchangeRate { get;set; }
        public string invCurrency { get;set; }
        public string note { get;set; }
        public string cusType { get;set; }
        public string invAutoSign { get;set; }
        /// <summary>
        /// items starts null because no list is created by default.
        /// </summary>
        public List<Item> items { get;set; }
        public string invSign { get;set; }
        public string invSample { get;set; }
        public string invCode { get;set; }
    }

    /// <summary>
    /// One line of an InvoiceInput. isDscnItem, itemPromo and adjustType are strings, so any flag
    /// values they hold are chosen by the caller.
    /// </summary>
    public class Item
    {
        public string itemNo { get;set; }
        public string itemCode { get;set; }
        public string itemName { get;set; }
        public string itemPack { get;set; }
        public string itemDate { get;set; }
        public string itemUnit { get;set; }
        /// <summary>
        /// Quantity, price, VAT and amount fields are nullable decimals. itemAmountNoVat is not
        /// derived here from itemQuantity times itemPrice.
        /// </summary>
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
