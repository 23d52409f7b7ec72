/*
 * Holds two public enums: one for the border shape and one for the button sets a message box
 * offers.
 */
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraEditors;
using PosCommons.CommonMethod;

namespace PosCommons.UI
{
    public enum BorderType
    {
        Fillet,
        Rectangle,
        None
    }

    public enum MessageBoxButton 
    {
        OK,
        OKCancel,
        YesNo
    }
}
