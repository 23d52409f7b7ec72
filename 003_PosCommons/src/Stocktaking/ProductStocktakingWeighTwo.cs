/*
 * Holds one weighed stocktaking record: dates as DateTime, both weights as float, and identifiers,
 * unit, status, barcode and names as strings.
 */
using System;

namespace Stocktaking
{
 /// <summary>
 /// Same fields and types as ProductStocktakingWeigh, differing only in naming, so values copy
 /// across one to one.
 /// </summary>
 public  class ProductStocktakingWeighTwo
    {
        public DateTime STOCKTAKING_DATE { get; set; }//盘点日期
        public DateTime CREATE_DATE { get; set; }//创建日期
        public float WEIGHT_NUMBER { get; set; }//实际称重数
        public string STOCKTAKING_WEIGH_ID { get; set; }//盘点ID
        public string PRODUCT_STORE_ID { get; set; }//门店ID
        public string PRODUCT_ID { get; set; }//商品ID
        public string UNIT { get; set; }//单位
        public string OPERATE_PARTY_ID { get; set; }//员工ID
        public string DESCRIPTION { get; set; }//备注
        public string STOCKTAKING_STATUS { get; set; }//状态
        public float BAG_WEIGHT { get; set; }//称重重量
        public string BARCODE { get; set; }//码重条码
        public string REMARKS { get; set; }//预留
        public string PRODUCT_NAME { get; set; }//商品名称
        public string PRESCRIPTION { get; set; }//配方名称
    }
}
