/*
 * Hosts a keypad whose unfocusable keys send keystrokes into the focused text box.
 */
namespace PosCommons.UI
{
    public partial class DigitalKeyboardPromotion : System.Windows.Forms.UserControl
    {
        public DigitalKeyboardPromotion()
        {
            // Builds the keys and wires their Click handlers.
            InitializeComponent();
        }
    }
}
