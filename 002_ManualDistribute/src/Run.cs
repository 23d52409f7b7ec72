/*
 * Opens the distribution screens as modal forms and returns true once they close; only
 * AutoDeliveryShow can return false, when its plan dialog is not confirmed. The online variants
 * close the navigation's message before showing the form. The local variants hide the navigation,
 * show the form, then re-enable the navigation.
 */
using MainProject;
using PosCommons.Model.DistributeModel;
using PosCommons.Moudule;
using System.Windows.Forms;

namespace ManualDistribute
{
    /// <summary>
    /// 配送插件入口：MainProject 的导航界面通过 DllInvoke 按名称调用
    /// </summary>
    public class Run
    {
        /// <summary>
        /// 手动配送(线上)
        /// </summary>
        /// <param name="nav">导航界面</param>
        /// <param name="url">后台地址</param>
        /// <param name="storeLabel">出库仓库(门店号-门店名)</param>
        public bool OnLineProductOrderShow(OnLineNavigation nav, string url, string storeLabel)
        {
            // The form is built before the navigation message is closed, so the message stays up
            // while the constructor runs.
            OnLineManualDeliveryForm form = new OnLineManualDeliveryForm(nav, url, storeLabel);
            nav.CloseMessage();
            form.ShowDialog();
            return true;
        }

        /// <summary>
        /// 自动配送(线上)
        /// </summary>
        /// <param name="nav">导航界面</param>
        /// <param name="dpm">配送线路</param>
        /// <param name="pdpm">商品配送计划</param>
        /// <param name="url">后台地址</param>
        public bool AutoDeliveryShow3(OnLineNavigation nav, DeliveryPlanModel dpm, ProductDeliveryPlanModel pdpm, string url)
        {
            OnLineAutoDelivery form = new OnLineAutoDelivery(nav, null, url);
            // Both plans are assigned before ShowDialog, so they are already set when the form's
            // load handling runs.
            form.dpm = dpm;
            form.pdpm = pdpm;
            nav.CloseMessage();
            form.ShowDialog();
            return true;
        }

        /// <summary>
        /// 自动配送(本地数据库)：先选配送计划与商品计划
        /// </summary>
        /// <param name="nav">导航界面(本地)</param>
        public bool AutoDeliveryShow(BaseMainForm nav)
        {
            // Passing true shows the delivery plan grid and requires both a delivery plan and a
            // product plan before OK.
            ProductPlan plan = new ProductPlan(true);
            plan.ShowIcon = false;
            plan.ShowInTaskbar = false;
            // Any result other than OK returns false without hiding the navigation or opening the
            // delivery form.
            if (DialogResult.OK != plan.ShowDialog())
            {
                return false;
            }
            AutoDeliveryForm form = new AutoDeliveryForm(nav, null);
            form.dpm = plan.dpm;
            form.pdpm = plan.pdpm;
            nav.Hide();
            form.ShowDialog();
            // 界面的退出按钮 Dispose 自己并显示导航；Mono 此时不恢复导航的可用状态
            nav.Enabled = true;
            return true;
        }

        /// <summary>
        /// 手动配送(本地数据库)
        /// </summary>
        /// <param name="nav">导航界面(本地)</param>
        public bool ProductOrderShow(BaseMainForm nav)
        {
            ManualDelivery form = new ManualDelivery(nav, null);
            nav.Hide();
            form.ShowDialog();
            // 界面的退出按钮 Dispose 自己并显示导航；Mono 此时不恢复导航的可用状态
            nav.Enabled = true;
            return true;
        }
    }
}
