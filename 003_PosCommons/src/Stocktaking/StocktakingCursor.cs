/*
 * Holds one stocktaking row entirely as strings, including the dates, times and bag weight, so any
 * parsing into numbers or DateTime is left to the caller.
 */
namespace Stocktaking {

 public class StocktakingCursor
    {
        public string inventoryId { get; set; }
        public string postingDate { get; set; }
        public string productStore { get; set; }
        public string productId { get; set; }
        public string productName { get; set; }
        public string barcode { get; set; }
        public string facilityId { get; set; }
        public string bagWeight { get; set; }
        public string productDate { get; set; }
        public string createdTime { get; set; }
        public string updatedTime { get; set; }
    }
}
