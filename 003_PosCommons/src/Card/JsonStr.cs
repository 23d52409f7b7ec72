/*
 * Request shapes for the card service. JsonStr wraps a list of DTL lines for recharge or spending,
 * CardsParam carries one card id for a balance query, and DetailParms holds filters for a detail
 * query.
 */
using System.Collections.Generic;
using System.Linq;

namespace PosCommons.Card
{
    public class JsonStr
    {
        public List<DTL> dtl;
    }

    /// <summary>
    /// Every DTL value, including amounts, counts and true/false flags, is a string, so callers
    /// format numbers and booleans themselves.
    /// </summary>
    public class DTL
    {
        public string cardId { get; set; }//卡号
        public string productStoreId { get; set; }//管理店Id 即维护此信息店Id
        public string createId { get; set; }//	创建人ID
        public string prePaid { get; set; }//是否充几送几，允许充几送几传true，默认传false
        public string preNumber { get; set; }//充一百送50或者买一送一等送几， 允许充几送几传实际送几，不允许传0
        public string type { get; set; }//类型，1充值，2消费
        public string amount { get; set; }//充值或消费金额
        public string orderId { get; set; }//订单号
    }

    /// <summary>
    /// 请求结构，对应json请求字符串
    /// </summary>
    public class CardsParam
    {
        public string cardId { get; set; }//卡号
    }


    public class DetailParms
    {
        public string cardId { get; set; }

        public string name { get; set; }

        public string mobileNo { get; set; }

        public List<string> storeList;

        public string from { get; set; }//起始时间

        public string to { get; set; }//结束时间
    }
}
