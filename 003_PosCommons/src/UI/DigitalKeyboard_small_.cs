/*
 * Sizes the keypad from dimensions the host supplies. Each setter resizes the inner table panel
 * and the user control to the same value, then gives each of the sixteen keys a quarter of it, so
 * the four-by-four grid fills the area. The getters read the table panel, not the control itself.
 * Height and width are set separately, so a host resizing both must assign both properties.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PosCommons.UI
{
    public partial class DigitalKeyboard_small_ : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first because it creates the buttons and the table panel
        /// that the properties below write to.
        /// </summary>
        public DigitalKeyboard_small_()
        {
            InitializeComponent();
        }

        public int BtnPanHeight
        {
            get
            {
                return this.tableLayoutPanel1.Height;
            }
            set
            {
                this.tableLayoutPanel1.Height = value;
                this.Height = value;
                // Each key gets a quarter of the height, truncated. For example, 301 gives
                // (int)75.25 = 75, so up to three pixels of the total are left over.
                this.Num7.Height = (int)(value * 0.25);
                this.Num8.Height = (int)(value * 0.25); ;
                this.Num9.Height = (int)(value * 0.25); ;
                this.Num4.Height = (int)(value * 0.25); ;
                this.Num5.Height = (int)(value * 0.25); ;
                this.Num6.Height = (int)(value * 0.25); ;
                this.Num1.Height = (int)(value * 0.25); ;
                this.Num2.Height = (int)(value * 0.25); ;
                this.Num3.Height = (int)(value * 0.25); ;
                this.Num0.Height = (int)(value * 0.25); ;
                this.Num00.Height = (int)(value * 0.25); ;
                this.Point.Height = (int)(value * 0.25); ;
                this.Backspace.Height = (int)(value * 0.25); ;
                this.Empty.Height = (int)(value * 0.25);
                this.cancelBtn.Height = (int)(value * 0.25);
                this.Confirm.Height = (int)(value * 0.25);
            }
        }

        public int BtnPanWidth
        {
            get
            {
                return this.tableLayoutPanel1.Width;
            }
            set
            {
                this.tableLayoutPanel1.Width = value;
                this.Width = value;
                // Integer division truncates toward zero, just like the (int) cast of value * 0.25
                // below. All sixteen keys therefore get the same width; for example, 300 gives 75.
                this.Num7.Width = value / 4;
                this.Num8.Width = value / 4; ;
                this.Num9.Width = (int)(value * 0.25); ;
                this.Num4.Width = (int)(value * 0.25); ;
                this.Num5.Width = (int)(value * 0.25); ;
                this.Num6.Width = (int)(value * 0.25); ;
                this.Num1.Width = (int)(value * 0.25); ;
                this.Num2.Width = (int)(value * 0.25); ;
                this.Num3.Width = (int)(value * 0.25); ;
                this.Num0.Width = (int)(value * 0.25); ;
                this.Num00.Width = (int)(value * 0.25); ;
                this.Point.Width = (int)(value * 0.25); ;
                this.Backspace.Width = (int)(value * 0.25); ;
                this.Empty.Width = (int)(value * 0.25);
                this.cancelBtn.Width = (int)(value * 0.25);
                this.Confirm.Width = (int)(value * 0.25);
            }
        }
    }
}
