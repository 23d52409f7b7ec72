namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A DELIVERY_COMMAND_HEADER row as read for its status.
    /// </summary>
    public class DeliveryCommandHeaderModel
    {
        public string DOC_STATUS { get; set; }
        public string STATUS { get; set; }
    }
}
