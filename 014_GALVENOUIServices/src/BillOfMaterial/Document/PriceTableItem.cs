/*
 * One price-table row: quantity is text, prices are doubles, and TotalPrice is set rather than
 * computed.
 */
namespace GALVENO.UI.Services.BillOfMaterial.Document
{
    public class PriceTableItem
    {
        public string ItemName { get; set; }
        public string Quantity { get; set; }
        public string Unit { get; set; }
        public double UnitPrice { get; set; }
        public double TotalPrice { get; set; }
    }
}
