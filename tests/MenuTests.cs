/*
 * Drives each menu's delivery buttons through their private click handlers and checks which
 * delivery screen comes up, with what labels, plans and owner. The constructor points the weight
 * file, light log and print folder at a fresh temp folder, selects the SG scale, empties both
 * store files and logs in, so each test starts from the same state. The click blocks in a modal
 * loop, so Open starts a UI timer before invoking it. The timer's ticks answer plan dialogs,
 * capture the screen once its scale thread is set, then stop that thread and hide everything so
 * the click returns. Pick and Focus choose list or grid rows inside the plan dialogs.
 */
using MainProject;
using ManualDistribute;
using PosCommons.Moudule;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The menus' delivery buttons open the delivery screens by name (DllInvoke -> ManualDistribute.Run) with what the
    /// menu and its plan dialog hand over. The screens are only opened, looked at and hidden.
    /// </summary>
    public class MenuTests
    {
        public MenuTests()
        {
            // A GUID-named folder per test instance keeps one test's weight, log and print files
            // apart from another's.
            string dir = Path.Combine(Path.GetTempPath(), "menu-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The pan starts at 0, so a screen's scale reader sees an empty load when it starts.
            File.WriteAllText(Path.Combine(dir, "weight"), "0");
            Environment.SetEnvironmentVariable("SCALE_WEIGHT_FILE", Path.Combine(dir, "weight"));
            Environment.SetEnvironmentVariable("PTL_LOG_FILE", Path.Combine(dir, "ptl.log"));
            Environment.SetEnvironmentVariable("DX_PRINT_DIR", Path.Combine(dir, "print"));
            // The scale type goes into the ini before any menu or screen is created.
            RunFolder.SetIni("System", "PSscaleType", "SG");
            // no unfinished store kept from another test's screen
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "data.txt", "");
            // SDdata.txt is emptied the same way as data.txt.
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory + "SDdata.txt", "");
            // Every test depends on this login; a failure stops the test here rather than later
            // inside a screen.
            Assert.True(new OnLineLogin().Login("1001", "123456"));
        }

        [Fact]
        public void OnLineMenuOpensTheManualScreenForItsStoreAndTheAutoScreenForThePlanPicked()
        {
            // dialogs.Shown must still be empty at the end, so a box shown during either opening
            // fails the test.
            using (var dialogs = new Dialogs())
            {
                var nav = new OnLineNavigation();
                // The menu is shown before its button is clicked, so Open can check afterwards
                // whether it is still visible.
                nav.Show();
                // There is no answer callback: nothing between this click and the manual screen is
                // answered.
                var (manual, navShown, waiting) = Open<OnLineManualDeliveryForm>(nav, "btnManualDelivery_Click", "onLineSubCustomerScreen");
                Assert.Equal("9001-示例配送中心", Ui.Get<Label>(manual, "lblFacilityName").Text);
                Assert.Same(nav, Ui.Get<OnLineNavigation>(manual, "formBase"));
                // Neither the menu nor a wait form may still be visible once the screen is ready.
                Assert.False(navShown || waiting);

                // A new menu for the second button keeps the first opening from affecting this
                // visibility check.
                nav = new OnLineNavigation();
                nav.Show();
                // The callback runs on each tick for every visible form until the auto screen is
                // found, so it returns early for anything that is not the plan dialog.
                var (auto, navShown2, waiting2) = Open<OnLineAutoDelivery>(nav, "btnAutoDelivery_Click", "onLineSubCustomerScreen", f =>
                {
                    if (!(f is OnLinePlanForm plan)) return;
                    // Pick matches items by prefix, and the trailing space keeps "DP01" from also
                    // matching an id such as "DP010".
                    Pick(Ui.Get<ListBox>(plan, "lstStorePlan"), "DP01 ");
                    Pick(Ui.Get<ListBox>(plan, "lstProductPlan"), "PP01 ");
                    // The following asserts read the picked plans back from the screen's dpm and
                    // pdpm.
                    Ui.Call(plan, "btnOk_Click");
                });
                // the plan's facility name gives way to the loaded order's factory name (the screen's data load)
                Assert.Equal("[早班线路]", Ui.Get<Label>(auto, "lblPlanName").Text);
                Assert.Equal(("DP01", "PP01"), (auto.dpm.DELIVERY_PLAN_ID, auto.pdpm.PLAN_ID));
                Assert.Same(nav, Ui.Get<OnLineNavigation>(auto, "formBase"));
                Assert.False(navShown2 || waiting2);
                Assert.Empty(dialogs.Shown);
            }
        }

        [Fact]
        public void OffLineMenuHidesItselfForTheManualScreenAndOpensTheAutoScreenForThePlansChosen()
        {
            using (var dialogs = new Dialogs())
            {
                var menu = new Navigation();
                menu.Show();
                // The wait-form flag is discarded for the offline menu.
                var (manual, shown, _) = Open<ManualDelivery>(menu, "btnManualDelivery_Click", "subCustomerScreen");
                Assert.Equal("常温仓", Ui.Get<Label>(manual, "lblFacilityName").Text);
                Assert.Same(menu, Ui.Get<BaseMainForm>(manual, "formBase"));
                Assert.False(shown);

                // the second plans of each list, so a plan left at its first row would show
                var (auto, shown2, _) = Open<AutoDeliveryForm>(menu, "btnAutoDelivery_Click", "subCustomerScreen", f =>
                {
                    if (!(f is ProductPlan plan)) return;
                    // If no row holds DP02, Focus falls back to row 0, which is the first plan,
                    // and the label asserts would then fail.
                    Focus(Ui.Get<DevExpress.XtraGrid.Views.Grid.GridView>(plan, "gvDeliveryPlan"), "DELIVERY_PLAN_ID", "DP02");
                    Focus(Ui.Get<DevExpress.XtraGrid.Views.Grid.GridView>(plan, "gvData"), "PLAN_ID", "PP02");
                    Ui.Call(plan, "btnConfirm_Click");
                });
                // On this screen the plan label shows the picked delivery plan id in brackets.
                Assert.Equal(new[] { "常温仓", "[DP02]" }, new[] { "lblFacilityName", "lblPlanName" }.Select(l => Ui.Get<Label>(auto, l).Text));
                Assert.Equal("PP02", auto.pdpm.PLAN_ID);
                // DP02 delivers to store 1102 only
                Assert.StartsWith("解放路店", Ui.Get<Label>(auto, "lblStoreName").Text);
                Assert.Same(menu, Ui.Get<BaseMainForm>(auto, "formBase"));
                Assert.False(shown2);
                Assert.Empty(dialogs.Shown);
                menu.Hide();
            }
        }

        /// <summary>
        /// Clicks the menu's button; while it runs, answers its dialogs, and once the screen is up with its scale reader
        /// running notes whether the menu or its wait form still show, stops the reader and hides the screen (closing it
        /// ends the process), which ends ShowDialog and the click.
        /// </summary>
        static (T, bool, bool) Open<T>(Form menu, string button, string customerScreen, Action<Form> answer = null) where T : Form
        {
            // screen stays null until a tick sees the wanted form with its scale thread set, so a
            // timeout ends in the NotNull assert below.
            T screen = null;
            bool menuShown = false, waiting = false;
            // After 15 seconds the timer stops and hides whatever is open, so the click returns
            // even if the screen never appears.
            DateTime end = DateTime.Now.AddSeconds(15);
            // This is a WinForms timer, so its ticks run on the UI thread inside the modal loop
            // the click enters.
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += delegate
                {
                    // The menu is excluded, so the callback and the hiding never touch it.
                    var open = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f != menu).ToList();
                    var found = open.OfType<T>().FirstOrDefault();
                    if (found == null)
                    {
                        // Until the screen appears, every visible form is passed to the callback,
                        // which must ignore forms it does not handle.
                        open.ForEach(f => answer?.Invoke(f));
                    }
                    else if (Ui.Get<Thread>(found, "threadScale") != null && !open.Any(f => f.GetType().FullName == "PosCommons.UI.MessageUtil+MessageForm"))
                    {
                        // The screen counts as ready only once no message form is visible. The
                        // menu and wait-form states are sampled at that moment, before anything is
                        // hidden.
                        screen = found;
                        menuShown = !menu.IsDisposed && menu.Visible;
                        waiting = open.OfType<WForm>().Any();
                    }
                    if (screen != null || DateTime.Now > end)
                    {
                        timer.Stop();
                        if (found != null)
                        {
                            // The scale thread is stopped through the private killWeightThread
                            // before hiding, so it does not keep running after the test. On a
                            // timeout the thread is stopped too.
                            found.GetType().GetMethod("killWeightThread", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(found, null);
                            Ui.Get<Form>(found, customerScreen)?.Hide();
                        }
                        // Hiding the open forms, the screen among them, ends its ShowDialog, so
                        // Ui.Call below returns.
                        open.ForEach(f => f.Hide());
                    }
                };
                timer.Start();
                // This call blocks until the screen is hidden; the timer does all the work in the
                // meantime.
                Ui.Call(menu, button);
            }
            Assert.NotNull(screen);
            return (screen, menuShown, waiting);
        }

        static void Pick(ListBox list, string start)
        {
            // If no item matches, FindIndex gives -1, and setting SelectedIndex to -1 clears the
            // selection.
            list.SelectedIndex = list.Items.Cast<object>().ToList().FindIndex(i => i.ToString().StartsWith(start));
        }

        static void Focus(DevExpress.XtraGrid.Views.Grid.GridView view, string field, string value)
        {
            // With no rows or no match, FirstOrDefault gives 0, so the first row is focused.
            view.FocusedRowHandle = Enumerable.Range(0, view.RowCount).FirstOrDefault(i => (string)view.GetRowCellValue(i, field) == value);
        }
    }
}
