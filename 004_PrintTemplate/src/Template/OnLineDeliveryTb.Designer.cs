namespace PrintTemplate.Template
{
    partial class OnLineDeliveryTb
    {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.xr1 = new DevExpress.XtraReports.UI.XRLabel();
            this.bottomMarginBand2 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.detailBand1 = new DevExpress.XtraReports.UI.DetailBand();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // TopMargin
            // 
            this.TopMargin.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xr1});
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 1852F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xr1
            // 
            this.xr1.Dpi = 254F;
            this.xr1.Font = new System.Drawing.Font("宋体", 25F, System.Drawing.FontStyle.Bold);
            this.xr1.LocationFloat = new DevExpress.Utils.PointFloat(25.00001F, 44.97921F);
            this.xr1.Multiline = true;
            this.xr1.Name = "xr1";
            this.xr1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xr1.SizeF = new System.Drawing.SizeF(636.0155F, 506.855F);
            this.xr1.StylePriority.UseFont = false;
            this.xr1.StylePriority.UsePadding = false;
            this.xr1.StylePriority.UseTextAlignment = false;
              this.xr1.Text = "示例门店（营业中，示例品牌）";
            this.xr1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // bottomMarginBand2
            // 
            this.bottomMarginBand2.Dpi = 254F;
            this.bottomMarginBand2.HeightF = 45F;
            this.bottomMarginBand2.Name = "bottomMarginBand2";
            // 
            // detailBand1
            // 
            this.detailBand1.Dpi = 254F;
            this.detailBand1.HeightF = 254F;
            this.detailBand1.Name = "detailBand1";
            // 
            // OnLineDeliveryTb
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.bottomMarginBand2,
            this.detailBand1});
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(24, 29, 1852, 45);
            this.PageHeight = 645;
            this.PageWidth = 739;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "14.1";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private static string productStoreName = PosCommons.Model.UserModel.UserLoginModel.STORE_NAME == null ? "" : PosCommons.Model.UserModel.UserLoginModel.STORE_NAME;

        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.XRLabel xr1;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand2;
        private DevExpress.XtraReports.UI.DetailBand detailBand1;
    }
}
