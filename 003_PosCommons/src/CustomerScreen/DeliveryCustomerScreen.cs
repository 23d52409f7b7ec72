/*
 * The customer display the offline delivery screens use when their subScreen setting is "1"; it
 * shows the same things as SubScreenCustomerScreen.
 */
namespace PosCommons.CustomerScreen
{
    public class DeliveryCustomerScreen : SubScreenCustomerScreen
    {
    }
}
