/*
 * Holds one card balance figure, carried as a string.
 */
namespace PosCommons {
   public class CardAmountInfo
    {
        public string BALANCETOTAL { get; set; }
    }
}
