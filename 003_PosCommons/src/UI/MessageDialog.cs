/*
 * The styled message dialog the screens call. It is the checkout dialog (CheckoutMessageDialoger)
 * under the name the callers use: each style the screens pass is mapped onto one of the checkout
 * dialog's three styles (information, question with a cancel button, error), and the checkout
 * dialog shows it and returns its DialogResult.
 */
using System.Windows.Forms;

namespace PosCommons.UI
{
    public static class MessageDialog
    {
        public enum MessageDialogStyle
        {
            OK,
            PASS,
            Warning,
            ActiveDesktop,
            OnlyOneFuncStyle,
            OkCancel,
            MSG_BOX_TYPE_OK_CANCEL,
            error,
            ErrorConfirm,
            Red_OK
        }

        public static DialogResult show(string title, MessageDialogStyle style, string message)
        {
            return CheckoutMessageDialoger.show(title, ToCheckoutStyle(style), message);
        }

        public static DialogResult showDialog(string title, MessageDialogStyle style, string message)
        {
            return CheckoutMessageDialoger.showDialog(title, ToCheckoutStyle(style), message);
        }

        public static DialogResult showDialog(string title, string message)
        {
            return CheckoutMessageDialoger.showDialog(title, message);
        }

        private static CheckoutMessageDialoger.MessageDialogStyle ToCheckoutStyle(MessageDialogStyle style)
        {
            switch (style)
            {
                case MessageDialogStyle.OkCancel:
                case MessageDialogStyle.MSG_BOX_TYPE_OK_CANCEL:
                    return CheckoutMessageDialoger.MessageDialogStyle.QUESTION;
                case MessageDialogStyle.error:
                case MessageDialogStyle.ErrorConfirm:
                case MessageDialogStyle.Red_OK:
                    return CheckoutMessageDialoger.MessageDialogStyle.ERROR;
                default:
                    return CheckoutMessageDialoger.MessageDialogStyle.INFO;
            }
        }
    }
}
