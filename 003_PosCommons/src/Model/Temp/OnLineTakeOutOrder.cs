namespace PosCommons.Model.Temp
{
    /// <summary>
    /// An online take-out order header as printed on take-out tickets.
    /// </summary>
    public class OnLineTakeOutOrder
    {
        public string id { get; set; }
        public string platformType { get; set; }
        public string orderIndex { get; set; }
        public string ptime { get; set; }
        public string ctime { get; set; }
        public string remark { get; set; }
        public string userName { get; set; }
        public string userMobil { get; set; }
        public string userTelephone { get; set; }
        public string userAddress { get; set; }
        public string invoiceTitle { get; set; }
        public string invoiceTaxpayerId { get; set; }
        public string tableNum { get; set; }
    }
}
