/*
 * Store-name label of the 80 layout (80 mm receipt paper): the store name followed by the brand name in
 * parentheses, as OnLineDeliveryTb prints it, then the area and the scale number.
 */
using DevExpress.XtraReports.UI;

namespace PrintTemplate.Template
{
    public partial class DeliveryStoreName80 : XtraReport
    {
        public DeliveryStoreName80(string no, string storeName, string printgeo, string brandname)
        {
            InitializeComponent();
            this.xr1.Text = storeName + "(" + brandname + ")";
            this.xr2.Text = "区域:" + printgeo;
            this.xr3.Text = "秤号:" + no;
        }
    }
}
