/*
 * Checks the set-up and navigation screens against pos.ini. The first test enters values, saves
 * them and compares the System keys written. It then reopens the screen to see them shown again,
 * and the original ini bytes are restored in a finally block. The second test sets the paper
 * style, logs in and reads the navigation labels after calling its Load handler directly.
 */
using MainProject;
using PosCommons.OperateIniFile;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class SetUpNavigationTests
    {
        /// <summary>
        /// The order of these keys matches the expected values in the comparison after saving.
        /// </summary>
        static readonly string[] keys = { "marketid", "scaleId", "maxDiffTime", "maxWcWeight", "PSscaleType", "PSworkMode", "PSprintStyle", "PSsingleChoose" };

        [Fact]
        public void SetUpSavesTheKeysItShowsAndShowsThemAgainWithTheBackEndsLists()
        {
            RunFolder.Enter();
            byte[] ini = File.ReadAllBytes("pos.ini");
            try
            {
                using (var dialogs = new Dialogs())
                {
                    var form = new OnLineSetUp();
                    form.Show();
                    Ui.Get<Control>(form, "factoryId").Text = "8001";
                    Ui.Get<Control>(form, "scaleId").Text = "2";
                    // "030" is stored as "30", and the 250 typed into WcWeight is stored as
                    // "0.25".
                    Ui.Get<Control>(form, "Maxtime").Text = "030";
                    Ui.Get<Control>(form, "WcWeight").Text = "250";
                    // values only the back end's lists hold
                    Ui.Get<ComboBox>(form, "comboBox1").SelectedValue = "IND880";
                    Ui.Get<ComboBox>(form, "comboBox2").SelectedValue = "2";
                    Ui.Get<ComboBox>(form, "comboBox3").SelectedValue = "A5";
                    Ui.Get<ComboBox>(form, "comboBox4").SelectedValue = "2";
                    Ui.Call(form, "btnLogin_Click");
                    form.Close();
                    // Exactly one dialog may appear, and it must carry the success text.
                    Assert.Contains("配置成功", Assert.Single(dialogs.Shown));
                    Assert.Equal(new[] { "8001", "2", "30", "0.25", "IND880", "2", "A5", "2" },
                        keys.Select(k => OperateIniFile.ReadIniData("System", k, "", @".\pos.ini")));

                    var again = new OnLineSetUp();
                    again.Show();
                    // On reopening, the stored 0.25 is shown again as 250.
                    Assert.Equal(new[] { "8001", "2", "30", "250" }, new[] { "factoryId", "scaleId", "Maxtime", "WcWeight" }.Select(c => Ui.Get<Control>(again, c).Text));
                    Assert.Equal(new object[] { "IND880", "2", "A5", "2" }, new[] { "comboBox1", "comboBox2", "comboBox3", "comboBox4" }.Select(c => Ui.Get<ComboBox>(again, c).SelectedValue));
                    again.Close();
                }
            }
            finally
            {
                File.WriteAllBytes("pos.ini", ini);
            }
        }

        [Fact]
        public void NavigationShowsStoreScaleUserPaperAndVersion()
        {
            // PSprintStyle BIG is expected to appear in label2 as its paper description.
            RunFolder.SetIni("System", "PSprintStyle", "BIG");
            Assert.True(new OnLineLogin().Login("1001", "123456"));
            using (var dialogs = new Dialogs())
            using (var navigation = new OnLineNavigation())
            {
                // The Load handler is called directly because the navigation form is never shown.
                Ui.Call(navigation, "OnLineNavigation_Load");
                Assert.Equal(new[] { "9001-示例配送中心", "1号秤", "张三", "三联打印纸", "1.0.0" },
                    new[] { "lable_storeID", "label_scaleNumber", "label_userName", "label2", "label_pos_version" }.Select(l => Ui.Get<Control>(navigation, l).Text));
                Assert.Empty(dialogs.Shown);
            }
        }
    }
}
