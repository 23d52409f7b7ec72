/*
 * Shows a borderless touch dialog where the operator picks one product for a delivery command. On
 * load it fetches the category list, fills four category buttons and selects the first one. Each
 * category click queries the products for that category, store, scale and command into proList.
 * productLoad copies one 34-item slice of proList onto the product buttons and keeps each product
 * id in the button's Tag. The page buttons move currentPage within 1..pageNumber, and the category
 * page buttons slide a four-wide window over categoryList. Clicking a filled product button looks
 * its id up in proList, sets pm and ends the dialog with OK, so the caller reads pm after
 * ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PosCommons.Model;
using PosCommons.Model.DistributeModel;
using ManualDistribute.BLL;
using PosCommons.UI;
using NLog;
using System.Diagnostics;
using PosCommons;
using PosCommons.OperateIniFile;
using DevExpress.XtraEditors;

namespace ManualDistribute
{
    public partial class ProductChoice : Form
    {
        /// <summary>
        /// 商品列表
        /// </summary>
        private List<ProductModel> proList = new List<ProductModel>();
        /// <summary>
        /// 日志
        /// </summary>
        private Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 商品列表当前显示页
        /// </summary>
        private int currentPage = 1;
        /// <summary>
        /// 一页显示商品数
        /// </summary>
        private int pageSize = 34;
        /// <summary>
        /// 总页数
        /// </summary>
        private int pageNumber = 0;
        /// <summary>
        /// 当前页显示商品数
        /// </summary>
        private int currentPageNumber = 0;
        /// <summary>
        /// 订货指令
        /// </summary>
        private StoreDeliveryCommandModel sdcModel = null;
        /// <summary>
        /// 选中的商品
        /// </summary>
        public ProductModel pm = null;
        /// <summary>
        /// 品类列表
        /// </summary>
        private List<ZdevParamContent> categoryList = null;
        /// <summary>
        /// 品类按钮列表
        /// </summary>
        private List<SoundButton> cbuttons = new List<SoundButton>();
        /// <summary>
        /// 当前品类显示页
        /// </summary>
        private int currentCategoryPage = 1;

        //电子秤ID
        private string scaleId =
    OperateIniFile.ReadIniData("System", "scaleId", "", ".\\pos.ini");

        /// <summary>
        /// 订货指令构造函数
        /// </summary>
        /// <param name="sdcModel">订货指令模型</param>
        public ProductChoice(StoreDeliveryCommandModel sdcModel)
        {
            // The command is stored before the controls are built, because every product query
            // later reads its store id and DOC_ID.
            this.sdcModel = sdcModel;
            InitializeComponent();
        }

        /// <summary>
        /// Closes without touching pm, so pm stays null unless a product was chosen earlier.
        /// </summary>
        private void btnReturn_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProductChoice_Load(object sender, EventArgs e)
        {
            // Times the whole load, including the first product query, for the debug log at the
            // end.
            Stopwatch sWatch1 = new Stopwatch();
            sWatch1.Start();

            //品类数据加载
            ReturnBaseModel rbModel1 = DbBLL.ProductCategoryData(ref categoryList);
            // A flag of "F" only shows a warning, and loading continues.
            if (rbModel1.flag == "F")
                MessageDialog.show("错误消息", MessageDialog.MessageDialogStyle.Warning, "品类获取失败!");


            // These four fixed buttons form the category window, and their order here is the index
            // order every paging method uses.
            cbuttons.Add(btncategory_0);
            cbuttons.Add(btncategory_1);
            cbuttons.Add(btncategory_2);
            cbuttons.Add(btncategory_3);

            // Fills only as many buttons as there are categories. With 2 categories, buttons 2 and
            // 3 keep a null Tag, so btnCategory_Click ignores them.
            if (categoryList.Count < cbuttons.Count)
            {
                for (int i = 0; i < categoryList.Count; i++)
                {
                    cbuttons[i].Text = categoryList[i].FX_NAME;
                    cbuttons[i].Tag = categoryList[i].FX_CODE;
                }
            }
            else
            {
                // With four or more categories the first four fill the window, and the rest are
                // reached through btnCategoryDown.
                for (int i = 0; i < cbuttons.Count; i++)
                {
                    cbuttons[i].Text = categoryList[i].FX_NAME;
                    cbuttons[i].Tag = categoryList[i].FX_CODE;
                }
            }
            foreach (SoundButton item in cbuttons)
            {
                // Handlers are attached here rather than in the designer, so all four buttons
                // share btnCategory_Click.
                item.Click += new EventHandler(btnCategory_Click);
            }

            // Selects the first category so products appear as soon as the dialog opens; null args
            // are harmless because the handler reads only sender.
            btnCategory_Click(btncategory_0, null);
            sWatch1.Stop();
            TimeSpan ts2 = sWatch1.Elapsed;
            logger.Debug("预置键数据加载耗时：{0}(毫秒)", ts2.TotalMilliseconds);
        }

        #region 品类按钮事件
        /// <summary>
        /// 品类按钮单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCategory_Click(object sender, EventArgs e)
        {
            // The category name comes from Text and its code from Tag, both written by the load or
            // paging methods.
            SoundButton btnCategory = (SoundButton)sender;
            string catName = btnCategory.Text;
            string catCode = (string)btnCategory.Tag;
            // A button missing either a name or a code is an empty slot and does nothing.
            if (!string.IsNullOrEmpty(catName) && !string.IsNullOrEmpty(catCode))
            {
                // Resets every button in panel_category to the unselected blue, then marks the
                // clicked one green. Parsing the name suffix requires every control in that panel
                // to be named like btncategory_N.
                IEnumerable<SimpleButton> sortedBtnCategory = from SimpleButton sb in panel_category.Controls
                                                                     let spString = sb.Name.Split('_')[1]
                                                                     orderby int.Parse(spString) ascending
                                                                     select sb;
                foreach (SimpleButton setBtn in sortedBtnCategory)
                {
                    setBtn.Appearance.BackColor = System.Drawing.Color.DeepSkyBlue;
                    setBtn.Appearance.BorderColor = System.Drawing.Color.DeepSkyBlue;
                }
                btnCategory.Appearance.BackColor = System.Drawing.Color.FromArgb(128, 255, 128);
                btnCategory.Appearance.BorderColor = System.Drawing.Color.FromArgb(128, 255, 128);

                // storeId and the command id stay empty when the dialog was opened without a command.
                string storeId = "";
                if (sdcModel != null)
                {
                    storeId = sdcModel.PRODUCT_STORE_ID;
                }

                // Always passes "2" as the productIsSale filter.
                string productIsSale = "2";
                //查找商品
                ReturnBaseModel rbModel1 = DbBLL.ProductData(catCode, storeId, productIsSale,scaleId,sdcModel == null ? "" : sdcModel.DOC_ID, ref proList);
                // Page state is reset before the result is checked, so a failed query leaves
                // pageNumber at 0 and does not redraw the product buttons.
                pageNumber = 0;
                currentPage = 1;

                if (rbModel1.flag == "S")
                {
                    if (proList != null && proList.Count > 0)
                    {
                        //商品页面分页处理
                        int productCount = proList.Count();
                        // Ceiling division: 70 products give 70/34 = 2 with remainder 2, so
                        // pageNumber becomes 3, while exactly 68 gives 2.
                        pageNumber = productCount / pageSize;
                        if ((proList.Count % pageSize) > 0)
                        {
                            pageNumber += 1;
                        }
                    }
                    // Also runs for an empty result, which blanks every product button.
                    productLoad(currentPage, pageSize);
                }
            }
        }
        #endregion



        /// <summary>
        /// 商品面板数据加载
        /// </summary>
        /// <param name="cPage">当前页</param>
        /// <param name="pSize">页大小</param>
        private void productLoad(int cPage, int pSize)
        {
            // Page cPage covers up to pSize items starting at (cPage-1)*pSize. Page 3 of 70 is
            // Skip(68).Take(34), the last 2 items.
            List<ProductModel> tempList = proList.Skip((cPage - 1) * pSize).Take(pSize).ToList<ProductModel>();//数据分页
            // Buttons are ordered by the number in their name (1 to 34), not by panel order,
            // because the designer adds them out of sequence.
            IEnumerable<SimpleButton> sortedBtnProduct = from SimpleButton sb in panel_productList.Controls
                                                                let spString = sb.Name.Split('_')[1]
                                                                orderby int.Parse(spString) ascending
                                                                select sb;

            // Blanks every button first, so slots past the end of a short page show nothing.
            foreach (SimpleButton btn in sortedBtnProduct)
            {
                btn.Text = string.Empty;
                btn.Tag = string.Empty;
            }

            if (tempList != null && tempList.Count > 0)
            {
                foreach (SimpleButton btn in sortedBtnProduct)
                {
                    // Button N shows item N-1 of the page. On the last page of 70, buttons 1 and 2
                    // are filled and 3 to 34 stay blank.
                    int i = Convert.ToInt32(btn.Name.Split('_')[1]);
                    if (i <= tempList.Count())
                    {
                        btn.Text = tempList[i - 1].PRODUCT_NAME;
                        btn.Tag = tempList[i - 1].PRODUCT_ID;
                        currentPageNumber++;
                    }
                }
            }
        }

        #region 商品翻页
        /// <summary>
        /// 向上翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnProductUp_Click(object sender, EventArgs e)
        {
            // The target page is loaded before currentPage changes, and page 1 is the lower bound.
            if (currentPage > 1)
            {
                productLoad(currentPage - 1, pageSize);
                currentPage--;
            }
        }

        /// <summary>
        /// 向下翻页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnProductDown_Click(object sender, EventArgs e)
        {
            // pageNumber is 0 when the category has no products, so downward paging never runs
            // then.
            if (currentPage < pageNumber)
            {
                productLoad(currentPage + 1, pageSize);
                currentPage++;
            }
        }

        /// <summary>
        /// 首页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFirstPage_Click(object sender, EventArgs e)
        {
            // Jumps to page 1 unconditionally; with no products this only blanks the buttons.
            productLoad(1, pageSize);
            currentPage = 1;
        }

        /// <summary>
        /// 末页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLastPage_Click(object sender, EventArgs e)
        {
            // Shows the last page counted by btnCategory_Click; with 70 products that is page 3.
            productLoad(pageNumber, pageSize);
            currentPage = pageNumber;
        }
        #endregion

        #region 选择商品
        /// <summary>
        /// 选择商品，退出本窗体，返回选中商品对象pm
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnProduct_Click(object sender, EventArgs e)
        {
            try
            {
                // The Tag holds the PRODUCT_ID written by productLoad. The try block turns any
                // exception from an unset Tag or the lookup into a message box.
                string productId = ((SimpleButton)sender).Tag.ToString();
                // Searches the whole product list of the current category, not only the visible
                // page.
                pm = proList.FirstOrDefault<ProductModel>(p => p.PRODUCT_ID.Equals(productId));
                // Setting DialogResult ends the modal dialog; if no product matches, the dialog
                // stays open.
                if (pm != null)
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageUtil.ShowMessageBox(ex.Message, "提示信息", 0);
            }
        }
        #endregion

        #region 品类翻页
        /// <summary>
        /// 品类翻页向上翻
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCategoryUp_Click(object sender, EventArgs e)
        {
            // Moving up always leaves a later page reachable, so the down button is re-enabled
            // first.
            btnCategoryDown.Enabled = true;
            int totalPage = (int)Math.Ceiling(Convert.ToDouble(categoryList.Count) / Convert.ToDouble(cbuttons.Count));
            if (currentCategoryPage > 1)
            {
                currentCategoryPage--;
                for (int i = 0; i < cbuttons.Count; i++)
                {
                    // Pages before the last are always full, so all four buttons get a category.
                    // Page 1 uses indices 0 to 3 and page 2 uses 4 to 7.
                    cbuttons[i].Text = categoryList[i + (currentCategoryPage - 1) * 4].FX_NAME;
                    cbuttons[i].Tag = categoryList[i + (currentCategoryPage - 1) * 4].FX_CODE;
                }
                // Reaching the first page disables further upward paging.
                if (currentCategoryPage == 1)
                {
                    btnCategoryUp.Enabled = false;
                }
            }
            else
            {
                btnCategoryUp.Enabled = false;
            }
        }

        /// <summary>
        /// 品类翻页向下翻
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCategoryDown_Click(object sender, EventArgs e)
        {
            btnCategoryUp.Enabled = true;
            // Ceiling of the count over four: 10 categories give 3 pages.
            int totalPage = (int)Math.Ceiling(Convert.ToDouble(categoryList.Count) / Convert.ToDouble(cbuttons.Count));
            if (currentCategoryPage < totalPage)
            {
                currentCategoryPage++;
                // A page before the last is full, so all four buttons are filled.
                if (currentCategoryPage < totalPage)
                {
                    for (int i = 0; i < cbuttons.Count; i++)
                    {
                        cbuttons[i].Text = categoryList[i + (currentCategoryPage - 1) * 4].FX_NAME;
                        cbuttons[i].Tag = categoryList[i + (currentCategoryPage - 1) * 4].FX_CODE;
                    }
                }
                else
                {
                    // The last page may be partial. With 10 categories, page 3 holds indices 8 and
                    // 9 (10 - 8 = 2 entries), and buttons 2 and 3 get empty text, which makes
                    // btnCategory_Click ignore them.
                    btnCategoryDown.Enabled = false;
                    for (int i = 0; i < cbuttons.Count; i++)
                    {
                        if (i < categoryList.Count - 4 * (currentCategoryPage - 1))
                        {
                            cbuttons[i].Text = categoryList[i + (currentCategoryPage - 1) * 4].FX_NAME;
                            cbuttons[i].Tag = categoryList[i + (currentCategoryPage - 1) * 4].FX_CODE;
                        }
                        else
                        {
                            cbuttons[i].Text = "";
                        }
                    }
                }
            }
            else
            {
                // Already on the last page, so this only disables the button.
                btnCategoryDown.Enabled = false;
            }
        }
        #endregion
    }
}
