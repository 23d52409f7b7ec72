using System;

namespace PosCommons.Model.ReceiveModel
{
    /// <summary>
    /// A RECEIVE_HEADER row (each non-null property is a column of the insert).
    /// </summary>
    public class ReceiveHeaderModel
    {
        public string DOC_ID { get; set; }
        public string IS_SYNC { get; set; }
        public DateTime? UPDATED_STAMP { get; set; }
    }
}
