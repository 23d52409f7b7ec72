/*
 * Exercises the prepaid card calls and the card reader. One test pays twice from card 88885678 and
 * rereads the card with queryCardStatus after each payment, so the stored balance is checked and
 * not only the reply; the other reads a card number from the file named by CARD_FILE.
 */
using PosCommons.Card;
using PosCommons.CommonMethod;
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Prepaid cards through GetCardData against the back-end stand-in (RESTFUL_URL from SYSTEM_PARAM):
    /// a payment lowers the balance, a payment beyond it is refused.
    /// </summary>
    public class CardTests
    {
        /// <summary>
        /// Builds a one-line payment request for the given card and amount; every other field is
        /// fixed, so both payments share the same store, creator, type and order id.
        /// </summary>
        static JsonStr Pay(string cardId, string amount)
        {
            return new JsonStr { dtl = new List<DTL> { new DTL { cardId = cardId, productStoreId = "1102", createId = "1001", prePaid = "false", preNumber = "0", type = "2", amount = amount, orderId = "SA-CARD-1" } } };
        }

        [Fact]
        public void PaymentLowersTheBalanceAndOneBeyondItIsRefused()
        {
            RunFolder.Enter();
            SystemCommon.getInstance();
            using (var boxes = new Boxes())
            {
                Data card = GetCardData.queryCardStatus(new CardsParam { cardId = "88885678" }).jsonOut.data[0];
                Assert.Equal(new[] { "VC0002", "50.00", "10.00", "1" }, new[] { card.valueCardId, card.cashAmount, card.rebateAmount, card.statusId });

                // Paying 20 from 50.00 cash leaves 30.00: cashAmount1 carries the balance before
                // the payment and cashAmount the balance after it.
                CurrentResponseModel paid = GetCardData.changeCardValue(Pay("88885678", "20"));
                Assert.Equal(new[] { "1", "10000" }, new[] { paid.status, paid.jsonOut.flag });
                Assert.Equal(new[] { "VC0002", "50.00", "30.00" }, new[] { paid.jsonOut.data.valueCardId, paid.jsonOut.data.cashAmount1, paid.jsonOut.data.cashAmount });
                Assert.Equal("30.00", GetCardData.queryCardStatus(new CardsParam { cardId = "88885678" }).jsonOut.data[0].cashAmount);

                // 41 exceeds the 30.00 cash left and also 30.00 plus the 10.00 rebate, so the
                // refusal does not hinge on the rebate; the reread balance must still be 30.00.
                CurrentResponseModel refused = GetCardData.changeCardValue(Pay("88885678", "41"));
                Assert.NotEqual("10000", refused.jsonOut.flag);
                Assert.Contains("余额不足", refused.jsonOut.msg);
                Assert.Equal("30.00", GetCardData.queryCardStatus(new CardsParam { cardId = "88885678" }).jsonOut.data[0].cashAmount);
                Assert.Empty(boxes.Shown);
            }
        }

        [Fact]
        public void ReaderReadsTheCardOnItAndFindsNoneWithoutOne()
        {
            string file = Path.Combine(Path.GetTempPath(), "card-" + Guid.NewGuid().ToString("N"));
            // Set before ConnReader so the reader works on this fresh file; the trailing newline
            // written into it must not appear in what ReadCard returns.
            Environment.SetEnvironmentVariable("CARD_FILE", file);
            File.WriteAllText(file, "8888567800001234\n");
            Assert.True(CardOperation.ConnReader() > 0);
            Assert.Equal("8888567800001234", CardOperation.ReadCard());
            File.Delete(file);
            Assert.Equal("寻卡失败", CardOperation.ReadCard());
            Assert.Equal(1, CardOperation.StopConn());
        }
    }
}
