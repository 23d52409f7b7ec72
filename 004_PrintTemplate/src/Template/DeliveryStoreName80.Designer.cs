namespace PrintTemplate.Template
{
    partial class DeliveryStoreName80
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
            this.bottomMarginBand1 = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.detailBand1 = new DevExpress.XtraReports.UI.DetailBand();
            this.xr1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xr2 = new DevExpress.XtraReports.UI.XRLabel();
            this.xr3 = new DevExpress.XtraReports.UI.XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 20F;
            this.TopMargin.Name = "TopMargin";
            // 
            // bottomMarginBand1
            // 
            this.bottomMarginBand1.Dpi = 254F;
            this.bottomMarginBand1.HeightF = 20F;
            this.bottomMarginBand1.Name = "bottomMarginBand1";
            // 
            // detailBand1
            // 
            this.detailBand1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xr1,
            this.xr2,
            this.xr3});
            this.detailBand1.Dpi = 254F;
            this.detailBand1.HeightF = 430F;
            this.detailBand1.Name = "detailBand1";
            // 
            // xr1
            // 
            this.xr1.Dpi = 254F;
            this.xr1.Font = new System.Drawing.Font("宋体", 25F, System.Drawing.FontStyle.Bold);
            this.xr1.LocationFloat = new DevExpress.Utils.PointFloat(25F, 0F);
            this.xr1.Multiline = true;
            this.xr1.Name = "xr1";
            this.xr1.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xr1.SizeF = new System.Drawing.SizeF(670F, 300F);
            this.xr1.StylePriority.UseFont = false;
            this.xr1.StylePriority.UsePadding = false;
            this.xr1.StylePriority.UseTextAlignment = false;
            this.xr1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xr2
            // 
            this.xr2.Dpi = 254F;
            this.xr2.Font = new System.Drawing.Font("宋体", 12F);
            this.xr2.LocationFloat = new DevExpress.Utils.PointFloat(25F, 310F);
            this.xr2.Multiline = true;
            this.xr2.Name = "xr2";
            this.xr2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xr2.SizeF = new System.Drawing.SizeF(670F, 60F);
            this.xr2.StylePriority.UseFont = false;
            this.xr2.StylePriority.UsePadding = false;
            this.xr2.StylePriority.UseTextAlignment = false;
            this.xr2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xr3
            // 
            this.xr3.Dpi = 254F;
            this.xr3.Font = new System.Drawing.Font("宋体", 12F);
            this.xr3.LocationFloat = new DevExpress.Utils.PointFloat(25F, 370F);
            this.xr3.Multiline = true;
            this.xr3.Name = "xr3";
            this.xr3.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.xr3.SizeF = new System.Drawing.SizeF(670F, 60F);
            this.xr3.StylePriority.UseFont = false;
            this.xr3.StylePriority.UsePadding = false;
            this.xr3.StylePriority.UseTextAlignment = false;
            this.xr3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // DeliveryStoreName80
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.TopMargin,
            this.bottomMarginBand1,
            this.detailBand1});
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(24, 29, 20, 20);
            this.PageHeight = 500;
            this.PageWidth = 751;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "14.1";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand bottomMarginBand1;
        private DevExpress.XtraReports.UI.DetailBand detailBand1;
        private DevExpress.XtraReports.UI.XRLabel xr1;
        private DevExpress.XtraReports.UI.XRLabel xr2;
        private DevExpress.XtraReports.UI.XRLabel xr3;
    }
}
