/*
 * Holds a delivery line in the shape of a DELIVERY_ITEM row. It shares the document, line,
 * product, unit, batch, box, price, quantity and weight members of DeliveryItemDtlModel, but in
 * place of PRODUCT_NAME, CREATED_DATETIME, PRODUCT_STORE_ID_TO, FAULT_TYPE_MEMO and ATTNAME2 it
 * carries facility, sync and timestamp members.
 */
using System;

namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A DELIVERY_ITEM row (each non-null property is a column of the insert).
    /// </summary>
    public class DeliveryItemModel
    {
        public string DOC_ID { get; set; }
        public int? LINE_NO { get; set; }
        public string BASE_ENTRY { get; set; }
        public int? BASE_LINE_NO { get; set; }
        public string PRODUCT_ID { get; set; }
        public string FACILITY_ID { get; set; }
        public string FACILITY_ID_TO { get; set; }
        public string PRIMARY_UNIT { get; set; }
        public string MINOR_UNIT { get; set; }
        public string MEMO { get; set; }
        public string BATCH_ID { get; set; }
        public string RETURN_STATUS_ID { get; set; }
        /// <summary>
        /// Same int? type as BOX_ID in DeliveryBoxModel and DeliveryItemDtlModel.
        /// </summary>
        public int? BOX_ID { get; set; }
        public decimal? PRICE { get; set; }
        public decimal? PRICE1 { get; set; }
        public decimal? QUANTITY { get; set; }
        public decimal? MINOR_QUANTITY { get; set; }
        public decimal? DELIVERY_QUANTITY { get; set; }
        public decimal? RETURN_QUANTITY { get; set; }
        public decimal? WEIGHT { get; set; }
        public decimal? YH_QUANTITY { get; set; }
        public string IS_SYNC { get; set; }
        /// <summary>
        /// The timestamps are DateTime? here, while DeliveryItemDtlModel keeps its creation time as
        /// a string.
        /// </summary>
        public DateTime? CREATED_STAMP { get; set; }
        public DateTime? UPDATED_STAMP { get; set; }
    }
}
