/*
 * The customer display of the online delivery screens; it shows the same things as
 * SubScreenCustomerScreen.
 */
namespace PosCommons.CustomerScreen
{
    public class OnLineSubScreenCustomerScreen : SubScreenCustomerScreen
    {
    }
}
