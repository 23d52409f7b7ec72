/*
 * The touch-screen button of the keypads and delivery screens: a DevExpress SimpleButton under the
 * name the designers use.
 */
using DevExpress.XtraEditors;

namespace PosCommons.UI
{
    public class SoundButton : SimpleButton
    {
    }
}
