using System;

namespace PosCommons.Model.ReceiveModel
{
    /// <summary>
    /// A RECEIVE_COMMAND_BOX row (each non-null property is a column of the insert).
    /// </summary>
    public class ReceiveCommandBoxModel
    {
        public string DOC_ID { get; set; }
        public string BASE_ENTRY { get; set; }
        public int? BOX_ID { get; set; }
        public int? BASE_BOX_ID { get; set; }
        public string CARRY_BOX { get; set; }
        public decimal? WEIGHT { get; set; }
        public decimal? BOX_WEIGHT { get; set; }
        public string PRODUCT_STORE_ID { get; set; }
        public string IS_SYNC { get; set; }
        public DateTime? CREATED_STAMP { get; set; }
        public DateTime? UPDATED_STAMP { get; set; }
    }
}
