// Stand-in for DevExpress.Utils.PointFloat (DevExpress XtraReports): the float location that report
// controls are placed at, in report units.
namespace DevExpress.Utils
{
    public struct PointFloat
    {
        public PointFloat(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; }
        public float Y { get; }
    }
}
