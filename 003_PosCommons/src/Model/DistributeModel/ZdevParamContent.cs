namespace PosCommons.Model.DistributeModel
{
    /// <summary>
    /// A ZDEV_PARAM_CONTENT row: a code and its name within a category.
    /// </summary>
    public class ZdevParamContent
    {
        public string FL_CODE { get; set; }
        public string FX_CODE { get; set; }
        public string FX_NAME { get; set; }
    }
}
