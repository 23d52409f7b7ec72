/*
 * Holds one weighed stocktaking record in camel-case naming: dates as DateTime, the counted and
 * bag weights as float, and identifiers, unit, status, barcode, names and remarks as strings.
 */
using System;

namespace Stocktaking
{
 public class ProductStocktakingWeigh
    {
        public DateTime stocktakingDate { get; set; }//盘点日期
        public DateTime createDate { get; set; }//创建日期
        /// <summary>
        /// Stored as float, so weights carry only about seven significant digits.
        /// </summary>
        public float weightNumber { get; set; }//实际称重数
        public string stocktakingWeighId { get; set; }//盘点ID
        public string productStoreId { get; set; }//门店ID
        public string productId { get; set; }//商品ID
        public string unit { get; set; }//单位
        public string operatePartyId { get; set; }//员工ID
        public string description { get; set; }//备注
        public string stocktakingStatus { get; set; }//状态
        public float bagWeight { get; set; }//称重重量
        public string barcode { get; set; }//码重条码
        public string remarks { get; set; }//预留
        public string productName { get; set; }//商品名称
        public string prescription { get; set; }//配方名称
    }
}
