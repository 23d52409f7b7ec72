/*
 * A closed set of shared instances, each carrying only a WinForms MessageBoxIcon. The private
 * constructor means only the static fields below exist, and the many names are aliases of four
 * objects. Comparing by reference therefore works: OK == Tip is true and OK == Error is false.
 */
using DevExpress.XtraEditors;
using PosCommons.CommonMethod;
using System.Windows.Forms;

namespace PosCommons.UI
{
    /// <summary>
    /// 消息框类型：决定 MessageUtil 消息框的图标。各界面用的名字不同，都收在这里；
    /// 只有 MessageBoxButton 才带“取消”按钮，这里的类型都只有“确定”。
    /// 嵌套的 MessageBoxIconType / MessageBoxButtonType 供按图标、按钮分开传参的调用。
    /// </summary>
    public sealed class MsgBoxType
    {
        public enum MessageBoxIconType
        {
            None,
            Information,
            Warning,
            Error
        }

        public enum MessageBoxButtonType
        {
            OK,
            OKCancel
        }

        /// <summary>
        /// Set once by the private constructor, and the private setter stops outside code from
        /// changing a shared instance's icon.
        /// </summary>
        public MessageBoxIcon Icon { get; private set; }

        private MsgBoxType(MessageBoxIcon icon)
        {
            Icon = icon;
        }

        /// <summary>
        /// Static fields initialize in declaration order, so these source instances must stay above
        /// the aliases that copy them, or an alias would be null.
        /// </summary>
        public static readonly MsgBoxType info = new MsgBoxType(MessageBoxIcon.Information);
        public static readonly MsgBoxType error = new MsgBoxType(MessageBoxIcon.Error);
        /// <summary>
        /// Uses the Question icon; no alias below refers to this instance.
        /// </summary>
        public static readonly MsgBoxType confirm = new MsgBoxType(MessageBoxIcon.Question);

        // 提示
        public static readonly MsgBoxType OK = info;
        public static readonly MsgBoxType OKOnly = info;
        public static readonly MsgBoxType OkOnly = info;
        /// <summary>
        /// Despite its name, this is the Information instance and carries no button choice; the
        /// same holds for MSG_BOX_TYPE_OK_CANCEL.
        /// </summary>
        public static readonly MsgBoxType OKCancel = info;
        public static readonly MsgBoxType Info = info;
        public static readonly MsgBoxType Tip = info;
        public static readonly MsgBoxType Msg = info;
        public static readonly MsgBoxType MsgBoxBtnOK = info;
        public static readonly MsgBoxType MSG_BOX_TYPE_OK = info;
        public static readonly MsgBoxType MSG_BOX_TYPE_OK_ONLY = info;
        public static readonly MsgBoxType MSG_BOX_TYPE_OK_CANCEL = info;

        // 警告
        public static readonly MsgBoxType Warning = new MsgBoxType(MessageBoxIcon.Warning);
        /// <summary>
        /// Warning is created on the line above, so these aliases get the finished instance.
        /// </summary>
        public static readonly MsgBoxType Warming = Warning;
        public static readonly MsgBoxType MB_ICONWARNING = Warning;
        public static readonly MsgBoxType MSG_WARN = Warning;
        public static readonly MsgBoxType Alert = Warning;
        public static readonly MsgBoxType ABORTIGNORE = Warning;

        // 错误
        public static readonly MsgBoxType Error = error;
        public static readonly MsgBoxType ERROR = error;
        public static readonly MsgBoxType MsgError = error;
        public static readonly MsgBoxType MSG_ERROR = error;
        public static readonly MsgBoxType MSG_BOX_TYPE_STOP = error;
        public static readonly MsgBoxType InputPassWordError = error;
    }
}
