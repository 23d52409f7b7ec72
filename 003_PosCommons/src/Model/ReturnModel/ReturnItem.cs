namespace PosCommons.Model.ReturnModel
{
    /// <summary>
    /// A returned line of a sale as printed on the return receipt.
    /// </summary>
    public class ReturnItem
    {
        public string orderLineNo { get; set; }
        public string productId { get; set; }
        public string productName { get; set; }
        public string unit { get; set; }
        public decimal? price { get; set; }
        public decimal? saleNum { get; set; }
        public decimal? originalSaleNum { get; set; }
        public decimal? realPay { get; set; }
        public decimal? proTare { get; set; }
    }
}
