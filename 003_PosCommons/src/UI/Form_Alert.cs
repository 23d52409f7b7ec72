/*
 * Shows coloured notices that slide in at the lower right of the primary screen, stay for a while,
 * then fade and slide out. A show method, called on any existing instance, builds a fresh form and
 * takes the first free stacking slot by form name. It then sets the colour and icon from the type
 * and starts that form's timer. From then on timer1_Tick drives everything through action: start
 * fades in and slides left to x, wait holds for five seconds, and close fades out and closes the
 * form. Clicking the cancel picture jumps straight to close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PosCommons.UI
{
    public partial class Form_Alert : Form
    {
        /// <summary>
        /// enmType picks the colour and icon in the show methods; enmAction is the step the timer
        /// runs on its next tick.
        /// </summary>
        public enum enmType { Success, Warning, Error, Info }
        public enum enmAction { wait, start, close }
        public enmAction action;
        /// <summary>
        /// x is the left position at which sliding in stops, compared against Location.X on every
        /// start tick; y is only recorded.
        /// </summary>
        public int x, y;

        public Form_Alert()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// Each tick runs one step of the state machine held in action, so changing action or the
        /// interval from elsewhere takes effect on the next tick.
        /// </summary>
        public void timer1_Tick(object sender, EventArgs e)
        {
            switch (action)
            {
                // The wait step does not pause by itself: it sets a 5000 ms interval and switches
                // to close, so the fade-out begins on the following tick, five seconds later.
                case enmAction.wait:
                    timer1.Interval = 5000;
                    action = enmAction.close;
                    break;
                case enmAction.start:
                    timer1.Interval = 1;
                    this.Opacity += 0.1;
                    // While the form is still right of x it moves one pixel per tick. Once it
                    // reaches x it switches to wait only when opacity has reached 1, so slide and
                    // fade must both finish.
                    if (x<this.Location.X)
                        this.Left --;
                    else
                    {
                        if (this.Opacity == 1)
                            action = enmAction.wait;
                    }

                    break;
                // Each close tick removes 0.1 opacity and moves 3 pixels left, and the form closes
                // when opacity reaches 0, which takes about ten ticks from full opacity.
                case enmAction.close:
                    this.timer1.Interval = 1;
                    this.Opacity -= 0.1;
                    this.Left -= 3;
                    if (this.Opacity == 0)
                    {
                        this.timer1.Stop();
                        this.Close();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Lets the user cut the wait short; the fade-out starts on the next 1 ms tick.
        /// </summary>
        public void pictureBox2_Click(object sender, EventArgs e)
        {
            this.timer1.Interval = 1;
            action = enmAction.close;
        }

        Form_Alert getInstance()
        {
            return new Form_Alert();
        }

        public void showAlert(string msg, enmType type)
        {
            Form_Alert frm = getInstance();

            frm.Opacity = 0;
            frm.StartPosition = FormStartPosition.Manual;

            string fname = "";
            // Slots alert1 to alert9 are tried in order, and the first name not among the open
            // forms is claimed, so notices stack upward. If all nine are open, the new form keeps
            // its designer name and default location.
            for (int i = 1; i < 10; i++)
            {
                fname = "alert" + i.ToString();
                Form_Alert frmc = (Form_Alert)Application.OpenForms[fname];
                if (frmc == null)
                {
                    frm.Name = fname;
                    frm.x = Screen.PrimaryScreen.WorkingArea.Width - frm.Width + 15;
                    // Slot i sits i form heights plus 5i pixels above the bottom of the working
                    // area: with height 1040 and form height 114, slot 2 gives 1040 - 228 - 10 =
                    // 802.
                    frm.y = Screen.PrimaryScreen.WorkingArea.Height - frm.Height *i - 5 * i;
                    frm.Location = new Point(frm.x, frm.y);
                    break;
                }
            }
            // Replaces the slide target using the calling form's width. With both forms 400 wide
            // on a 1920-wide area, the start left is 1535 and the target is 1515, so the notice
            // slides 20 pixels in.
            frm.x = Screen.PrimaryScreen.WorkingArea.Width - this.Width - 5;

            switch (type)
            {
                case enmType.Success:
                    frm.pictureBox1.Image = global::PosCommons.Properties.Resources.tosuccess;
                    frm.BackColor = Color.Green;
                    break;
                case enmType.Error:
                    frm.pictureBox1.Image = global::PosCommons.Properties.Resources.toerror;
                    frm.BackColor = Color.Red;
                    break;
                case enmType.Info:
                    frm.pictureBox1.Image = global::PosCommons.Properties.Resources.toinfo;
                    frm.BackColor = Color.Blue;
                    break;
                case enmType.Warning:
                    frm.pictureBox1.Image = global::PosCommons.Properties.Resources.towarning;
                    frm.BackColor = Color.Orange;
                    break;
                default:
                    break;
            }
            frm.lblMsg.Text = msg;
            // Show returns at once, so the timer started after it still animates the visible form.
            frm.Show();
            frm.action = enmAction.start;
            frm.timer1.Interval = 1;
            frm.timer1.Start();
        }

        /// <summary>
        /// Works like showAlert but modally. The timer must start before ShowDialog, because
        /// ShowDialog blocks the caller until the notice closes itself at zero opacity or is
        /// clicked away.
        /// </summary>
        public void showAlertDialog(string msg, enmType type)
        {
            Form_Alert frm = getInstance();

            frm.Opacity = 0;
            frm.StartPosition = FormStartPosition.Manual;

            string fname = "";
            for (int i = 1; i < 10; i++)
            {
                fname = "alert" + i.ToString();
                Form_Alert frmc = (Form_Alert)Application.OpenForms[fname];
                if (frmc == null)
                {
                    frm.Name = fname;
                    frm.x = Screen.PrimaryScreen.WorkingArea.Width - frm.Width + 15;
                    frm.y = Screen.PrimaryScreen.WorkingArea.Height - frm.Height * i - 5 * i;
                    frm.Location = new Point(frm.x, frm.y);
                    break;
                }
            }
            frm.x = Screen.PrimaryScreen.WorkingArea.Width - this.Width - 5;

            switch (type)
            {
                case enmType.Success:
                    frm.pictureBox1.Image = global::PosCommons.Properties.Resources.tosuccess;
                    frm.BackColor = Color.Green;
                    break;
                case enmType.Error:
                    frm.pictureBox1.Image = global::PosCommons.Properties.Resources.toerror;
                    frm.BackColor = Color.Red;
                    break;
                case enmType.Info:
                    frm.pictureBox1.Image = global::PosCommons.Properties.Resources.toinfo;
                    frm.BackColor = Color.Blue;
                    break;
                case enmType.Warning:
                    frm.pictureBox1.Image = global::PosCommons.Properties.Resources.towarning;
                    frm.BackColor = Color.Orange;
                    break;
                default:
                    break;
            }
            frm.lblMsg.Text = msg;
            frm.action = enmAction.start;
            frm.timer1.Interval = 1;
            frm.timer1.Start();
            frm.ShowDialog();
            frm.Dispose();
        }
    }
}
