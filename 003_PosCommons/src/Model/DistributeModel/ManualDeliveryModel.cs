/*
 * Groups one manual-delivery session into a single object: the command header and its command
 * lines, delivery lines and boxes, the chosen store and facility, carry-box and tare settings, and
 * string fields for carrier, PS and brand values. Nothing is initialized here, so the lists and
 * references start null until a caller assigns them.
 */
using System;
using System.Collections.Generic;
using PosCommons.Model.ProductStore;

namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// The manual-delivery session saved to and read back from its JSON/temp record (keys are the property names).
    /// </summary>
    public class ManualDeliveryModel
    {
        public DeliveryCommandHeaderDtlModel commandHeader { get; set; }
        public List<DeliveryCommandItemDtlModel> commandItems { get; set; }
        public List<DeliveryItemDtlModel> items { get; set; }
        public List<DeliveryBoxModel> box { get; set; }
        public ProductStoreModel store { get; set; }
        public MovementTypeModel facility { get; set; }
        public bool IS_CARRY_BOX { get; set; }
        /// <summary>
        /// Null means no tare has been set, which differs from an explicit 0.
        /// </summary>
        public decimal? tareWeight { get; set; }
        public DateTime? posting_date { get; set; }
        public string ps_mode { get; set; }
        public string ps_code { get; set; }
        public string ps_group { get; set; }
        public string carrier_mode { get; set; }
        public string carrier_plan { get; set; }
        public string carrier_billing { get; set; }
        public string storeStatusId { get; set; }
        public string productStoreTypeId { get; set; }
        public string brandCode { get; set; }
        public string factoryName { get; set; }
        public string newDocId { get; set; }
        public DistributeHeaderModel orderHeaderModel { get; set; }
    }
}
