namespace PosCommons.Model.Temp
{
    /// <summary>
    /// A line of an online take-out order; details holds the JSON array of a set meal's sub-items.
    /// </summary>
    public class OnLineTakeOutOrderItemInfo
    {
        public string itemName { get; set; }
        public string unit { get; set; }
        public string foodProperty { get; set; }
        public string quantity { get; set; }
        public string price { get; set; }
        public string itemType { get; set; }
        public string details { get; set; }
    }
}
