namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A DIS_VERSION row: the delivery program's version.
    /// </summary>
    public class DisVersion
    {
        public string CUR_VERSION { get; set; }
    }
}
