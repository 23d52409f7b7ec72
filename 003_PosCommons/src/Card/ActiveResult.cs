/*
 * Plain data holder that pairs a status string with a message string.
 */
namespace PosCommons.Card
{
    public class ActiveResult
    {
        public string status { get; set; }
        public string msg { get; set; }
    }
}
