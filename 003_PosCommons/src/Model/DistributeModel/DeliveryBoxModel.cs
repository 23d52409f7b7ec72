using System;

namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A DELIVERY_BOX row: one basket of a delivery (each non-null property is a column of the insert).
    /// </summary>
    public class DeliveryBoxModel
    {
        public string DOC_ID { get; set; }
        public int? BOX_ID { get; set; }
        public decimal? WEIGHT { get; set; }
        public decimal? BOX_WEIGHT { get; set; }
        public string CARRY_BOX { get; set; }
        public string PRODUCT_STORE_ID { get; set; }
        public string IS_SYNC { get; set; }
        public DateTime? CREATED_STAMP { get; set; }
        public DateTime? UPDATED_STAMP { get; set; }
    }
}
