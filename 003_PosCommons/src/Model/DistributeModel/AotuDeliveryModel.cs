using System.Collections.Generic;

namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// The automatic-delivery session saved to and read back from its JSON/temp record (keys are the property names).
    /// </summary>
    public class AotuDeliveryModel
    {
        public List<DeliveryItemDtlModel> items { get; set; }
        public DeliveryCommandItemDtlModel currentDeliveryItem { get; set; }
        public List<DeliveryCommandItemDtlModel> deliveryCommItems { get; set; }
        public List<DeliveryBoxModel> box { get; set; }
        public List<StoreDeliveryCommandModel> storeCommList { get; set; }
        public decimal? tareWeight { get; set; }
    }
}
