// Stand-in for the DevExpress WinForms wait-form manager the project uses (DevExpress.XtraSplashScreen):
// shows an instance of the given WaitForm type over the parent form without blocking the caller.
using System;
using System.Windows.Forms;

namespace DevExpress.XtraSplashScreen
{
    /// <summary>Base of the project's wait forms.</summary>
    public class WaitForm : Form
    {
        public virtual void SetCaption(string caption)
        {
            Text = caption;
        }
    }

    public class SplashScreenManager
    {
        private readonly Form parentForm;
        private readonly Type waitFormType;
        private WaitForm waitForm;

        public SplashScreenManager(Form parentForm, Type waitFormType, bool useFadeIn, bool useFadeOut)
        {
            this.parentForm = parentForm;
            this.waitFormType = waitFormType;
        }

        public bool IsSplashFormVisible
        {
            get { return waitForm != null; }
        }

        /// <summary>Shows the wait form (modeless) and paints it at once, then returns.</summary>
        public void ShowWaitForm()
        {
            if (waitForm != null)
            {
                return;
            }
            waitForm = (WaitForm)Activator.CreateInstance(waitFormType);
            if (parentForm != null && !parentForm.IsDisposed && parentForm.Visible)
            {
                waitForm.Show(parentForm);
            }
            else
            {
                waitForm.Show();
            }
            waitForm.Refresh();
        }

        public void SetWaitFormCaption(string caption)
        {
            waitForm?.SetCaption(caption);
        }

        public void CloseWaitForm()
        {
            if (waitForm == null)
            {
                return;
            }
            waitForm.Close();
            waitForm.Dispose();
            waitForm = null;
        }
    }
}
