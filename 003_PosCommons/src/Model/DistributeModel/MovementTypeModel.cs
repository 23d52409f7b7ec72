namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A movement type with its source and target facility.
    /// </summary>
    public class MovementTypeModel
    {
        public string MOVEMENT_TYPE_ID { get; set; }
        public string MOVEMENT_TYPE_ID_TO { get; set; }
        public string FACILITY_ID { get; set; }
        public string FACILITY_ID_TO { get; set; }
        public string FACILITY_NAME { get; set; }
        public string FACILITY_TYPE_ID { get; set; }
    }
}
