/*
 * Store-name label of the BIG, SMALL and A5 layouts (58 mm wide, fits every order printer): the store name followed by the brand name in
 * parentheses, as OnLineDeliveryTb prints it, then the area and the scale number.
 */
using DevExpress.XtraReports.UI;

namespace PrintTemplate.Template
{
    public partial class DeliveryStoreName : XtraReport
    {
        public DeliveryStoreName(string no, string storeName, string printgeo, string brandname)
        {
            InitializeComponent();
            this.xr1.Text = storeName + "(" + brandname + ")";
            this.xr2.Text = "区域:" + printgeo;
            this.xr3.Text = "秤号:" + no;
        }
    }
}
