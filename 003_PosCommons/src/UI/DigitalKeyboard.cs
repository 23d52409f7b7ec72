/*
 * Keys type by simulating keystrokes into whichever control holds focus, since the buttons never
 * take focus themselves. Clear writes to NumberDisplay directly instead, and the properties expose
 * layout of the title label and entry box.
 */
using System;
using System.Windows.Forms;

namespace PosCommons.UI
{
    public partial class DigitalKeyboard : UserControl
    {
        public DigitalKeyboard()
        {
            InitializeComponent();
        }

        private void NumberInput_Click(object sender, EventArgs e)
        {
            // The caption is sent as keystrokes, so "00" types two zeros; a caption containing
            // SendKeys special characters such as + ^ % ~ or braces would be read as a command.
            SendKeys.Send(((DevExpress.XtraEditors.SimpleButton)sender).Text);
        }

        private void Backspace_Click(object sender, EventArgs e)
        {
            SendKeys.Send("{BACKSPACE}");
        }

        private void Empty_Click(object sender, EventArgs e)
        {
            // Unlike backspace, this clears NumberDisplay even when another field has focus.
            NumberDisplay.Text = "";
        }

        public string TitleText {
            get
            {
                return HeadTitle.Text ;
            }
            set
            {
                HeadTitle.Text = value; 
            }
        }

        public int TitleHeight {
            get
            {
                return HeadTitle.Height;
            }
            set
            {
                HeadTitle.Height = value;
            }
        }

        public int TitleWidth {
            get
            {
                return HeadTitle.Width; 
            }
            set
            {
                HeadTitle.Width = value;
            }
        }

        public int NumLeft {
            get
            {
                return NumberDisplay.Left;
            }
            set
            {
                NumberDisplay.Left = value;
            }
        }
    }
}
