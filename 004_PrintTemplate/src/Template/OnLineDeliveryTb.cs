/*
 * Label report whose one text field is set to the store name followed by the brand name in
 * parentheses, for example "X(Y)".
 */
using DevExpress.XtraReports.UI;

namespace PrintTemplate.Template
{
    public partial class OnLineDeliveryTb : XtraReport
    {
        public OnLineDeliveryTb(string no, string storeName, string printgeo, string brandname)
        {
            InitializeComponent();
            this.xr1.Text = storeName + "(" + brandname + ")";
        }
    }
}
