/*
 * 数字键盘：共用一个实例，调用方先填 textBox1，确定(OK)后读回 textBox1。
 */
using System;
using System.Windows.Forms;

namespace ManualDistribute
{
    public partial class NumForm : Form
    {
        /// <summary>
        /// Shared instance returned by getInstance. It is replaced only after the previous form has
        /// been disposed.
        /// </summary>
        private static NumForm instance = null;

        /// <summary>
        /// Returns the one live keypad, so text left in textBox1 from an earlier use stays there
        /// unless the caller overwrites it. A disposed form is recreated.
        /// </summary>
        public static NumForm getInstance()
        {
            if (instance == null || instance.IsDisposed)
            {
                instance = new NumForm();
            }
            return instance;
        }

        public NumForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared by every digit button and by "00" and ".". It appends the clicked caption, so "."
        /// can be entered more than once.
        /// </summary>
        private void number_Click(object sender, EventArgs e)
        {
            textBox1.Text = textBox1.Text + ((DevExpress.XtraEditors.SimpleButton)sender).Text;
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            // An empty box is left unchanged.
            if (textBox1.Text.Length > 0)
            {
                textBox1.Text = textBox1.Text.Substring(0, textBox1.Text.Length - 1);
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            textBox1.Text = "";
        }
    }
}
