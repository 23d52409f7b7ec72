/*
 * Checks two shared helpers. The first test times two message boxes that close themselves. The
 * second saves an unfinished auto delivery as JSON and reads each part back separately from the
 * parsed object. The values in the round trip cover decimals, a flag, an integer box id and a
 * posting date, so any field that fails to survive serialization shows up as a mismatch.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PosCommons.Model.DistributeModel;
using PosCommons.UI;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    public class PosCommonsTests
    {
        [Fact]
        public void MessageBoxClosesItselfAfterItsSecondsWithoutConfirmingAQuestion()
        {
            // One watch spans both boxes, so the elapsed time adds up their two one-second
            // timeouts.
            var watch = Stopwatch.StartNew();
            Assert.Equal(DialogResult.OK, MessageUtil.ShowMessageBox("配置成功.", "信息提示", 1));
            // A Yes/No box that times out returns Cancel rather than Yes, so nothing is confirmed
            // without a click.
            Assert.Equal(DialogResult.Cancel, MessageUtil.ShowMessageBox("是否作废?", "信息提示", MessageBoxButton.YesNo, 1));
            // Two one-second boxes give about 2 s; the lower bound of 1.8 allows for timer slack,
            // and 10 caps a box that never closes.
            Assert.InRange(watch.Elapsed.TotalSeconds, 1.8, 10);
        }

        /// <summary>
        /// An unfinished auto delivery is saved as OnLineAutoDelivery.saveProduct writes it and read back key by
        /// key as its ObtainTemporaryTable does.
        /// </summary>
        [Fact]
        public void UnfinishedAutoDeliveryComesBackFromItsJson()
        {
            var saved = new AotuDeliveryModel
            {
                items = new List<DeliveryItemDtlModel> { new DeliveryItemDtlModel { DOC_ID = "PS01", LINE_NO = 1, PRODUCT_ID = "10001", WEIGHT = 2.345m, BOX_ID = 1 } },
                currentDeliveryItem = new DeliveryCommandItemDtlModel { PRODUCT_ID = "10002", QUANTITY = 10m, TARE = 0.01m, SIGN = true },
                deliveryCommItems = new List<DeliveryCommandItemDtlModel> { new DeliveryCommandItemDtlModel { PRODUCT_ID = "10001", LINE_NO = 1, DELIVERY_QUANTITY = 2.345m } },
                box = new List<DeliveryBoxModel> { new DeliveryBoxModel { BOX_ID = 1, WEIGHT = 2.845m, BOX_WEIGHT = 0.5m } },
                storeCommList = new List<StoreDeliveryCommandModel> { new StoreDeliveryCommandModel { DOC_ID = "YH00000001", STORE_NAME = "人民路店", POSTING_DATE = new DateTime(2024, 5, 6) } },
                tareWeight = 0.5m
            };
            // Parsing into a JObject rather than the model lets each key be read on its own.
            JObject jo = (JObject)JsonConvert.DeserializeObject(JsonConvert.SerializeObject(saved));

            // Each JToken is turned back into JSON text with ToString and then deserialized to its
            // own type.
            var current = JsonConvert.DeserializeObject<DeliveryCommandItemDtlModel>(jo["currentDeliveryItem"].ToString());
            var commands = JsonConvert.DeserializeObject<List<DeliveryCommandItemDtlModel>>(jo["deliveryCommItems"].ToString());
            var boxes = JsonConvert.DeserializeObject<List<DeliveryBoxModel>>(jo["box"].ToString());
            var stores = JsonConvert.DeserializeObject<List<StoreDeliveryCommandModel>>(jo["storeCommList"].ToString());
            var items = JsonConvert.DeserializeObject<List<DeliveryItemDtlModel>>(jo["items"].ToString());
            Assert.Equal(new object[] { "10002", 10m, true }, new object[] { current.PRODUCT_ID, current.QUANTITY, current.SIGN });
            Assert.Equal(2.345m, commands[0].DELIVERY_QUANTITY);
            // Compared as decimal? because the box weights are read as nullable values.
            Assert.Equal(new decimal?[] { 2.845m, 0.5m }, new[] { boxes[0].WEIGHT, boxes[0].BOX_WEIGHT });
            Assert.Equal(new DateTime(2024, 5, 6), stores[0].POSTING_DATE);
            // The boxed 1 only equals BOX_ID when BOX_ID boxes as an int, so this also checks the
            // id's type.
            Assert.Equal(new object[] { 1, 2.345m }, new object[] { items[0].BOX_ID, items[0].WEIGHT });
            Assert.Equal(0.5m, Convert.ToDecimal(jo["tareWeight"].ToString()));
        }
    }
}
