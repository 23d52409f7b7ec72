/*
 * Plain card record of six string properties: card id, holder name, mobile number, status, member
 * id and store id.
 */
using System;

namespace PosCommons.Card
{
    public class CardInfo
    {
        public String cardId { get; set; }
        public String userName { get; set; }
        public String phoneMobile { get; set; }
        public String status { get; set; }
        public String memberId { get; set; }
        public String productStoreId
        {
            get;
            set;
        }
    }
}
