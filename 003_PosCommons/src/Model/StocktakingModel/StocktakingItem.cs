namespace PosCommons.Model.StocktakingModel
{
    /// <summary>
    /// A stocktaking line as printed on the stocktaking ticket.
    /// </summary>
    public class StocktakingItem
    {
        public string commodityCode { get; set; }
        public string commodityName { get; set; }
        public decimal? piecemeal { get; set; }
        public decimal? firmOfferMoney { get; set; }
    }
}
