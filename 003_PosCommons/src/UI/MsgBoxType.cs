using DevExpress.XtraEditors;
using PosCommons.CommonMethod;

namespace PosCommons.UI
{
    public enum MsgBoxType
    {
        info = 1,
        error = 2,
        confirm = 3
    }
}
