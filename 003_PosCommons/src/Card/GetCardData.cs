/*
 * Sends value-card requests to the REST service whose base URL comes from the system parameters.
 * queryCardStatus posts a card query to valueCard/cards, and changeCardValue posts recharge or
 * spending lines to valueCard/current. Both send a form body shaped as jsonStr=<JSON> and
 * deserialize the reply. On any exception they show the message and return null.
 */
using Newtonsoft.Json;
using PosCommons.CommonMethod;
using PosCommons.NetWork;
using System;
using System.Windows.Forms;

namespace PosCommons.Card
{
    public static class GetCardData
    {
        /// <summary>
        /// Read once when the type initializes, so SystemCommon parameters must already be loaded;
        /// otherwise this stays an empty string and each request URL is only the path.
        /// </summary>
        private static String url = SystemCommon.getStringSystemParam("RESTFUL_URL");
        private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 查询卡余额
        /// </summary>
        /// <param name="cp"></param>
        /// <returns>返回对象</returns>
        public static ResponseModel queryCardStatus(CardsParam cp)
        {
            try
            {
                string ssurl = url + "valueCard/cards";
                string json = "jsonStr=" + JsonConvert.SerializeObject(cp);
                string jsonStr = RestClient.post(ssurl, json);
                ResponseModel mo = JsonConvert.DeserializeObject<ResponseModel>(jsonStr);
                return mo;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                return null;
            }
        }

        /// <summary>
        /// 充值或消费
        /// </summary>
        /// <param name="jsonStr">充值或消费明细，类型1充值，2消费</param>
        /// <returns></returns>
        public static CurrentResponseModel changeCardValue(JsonStr jsonStr)
        {
            try
            {
                string param = "jsonStr=" + JsonTools.SerializeObject(jsonStr);
                string sqMapped = url + "valueCard/current";
                 string res = RestClient.post(sqMapped, param);
                // The raw response is logged before it is parsed, so it is recorded even when
                // deserialization throws.
                logger.Info("预存卡核销充值返回信息" + res);
                CurrentResponseModel list = JsonTools.DeserializeObject<CurrentResponseModel>(res);
                return list;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message);
                return null;
            }
        }
    }
}
