/*
 * Holds one catalog entry that points to its parent by parentCatalogId; all stamps and flags stay
 * strings, and only sequence is an int.
 */
namespace Stocktaking {

 public  class StocktakingCatalog
    {
        public string catalogName { get; set; }//父级目录
        public string createdStamp { get; set; }
        public string createdTxStamp { get; set; }
        public string lastUpdatedStamp { get; set; }
        public string lastUpdatedTxStamp { get; set; }
        public string parentCatalogId { get; set; }//父级目录编码
        public string prodCatalogId { get; set; }//目录编码
        public string prodCatalogType { get; set; }//类别
        public string useQuickAdd { get; set; }
        public int sequence { get; set; }
    }
}
