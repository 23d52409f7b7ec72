/*
 * Holds one product stocktaking line: DateTime stamps, string identifiers and names, and nullable
 * decimals for counted stock, cost price and inventory.
 */
using System;

namespace Stocktaking
{
    public class ProductStocktaking
    {
        public DateTime stocktakingDate { get; set; }//盘点日期
        public DateTime createDate { get; set; }//创建日期
        /// <summary>
        /// Nullable, so a missing count stays distinct from a zero count.
        /// </summary>
        public decimal? stocktakingNumber { get; set; }//实际库存
        public decimal? productPrice { get; set; }//成本价
        public string stocktakingId { get; set; }
        public string productStoreId { get; set; }
        public string productId { get; set; }
        public string productName { get; set; }
        public string unit { get; set; }
        public string operatePartyId { get; set; }
        public string categoryType { get; set; }
        public decimal? inventory { get; set; }

    }
}
