/*
 * Plain data holders for printing deliveries: header, item and box rows are filled by the DbDAL
 * queries whose column aliases match these property names, and a small container groups a box with
 * a list of items. Nullable types let database nulls come through as null, and AMOUNT is the only
 * computed member.
 */
namespace PrintTemplate.Model
{
    using System;
   public class DeliveryHeaderPModel
    {
        public string DOC_ID { get; set; }
        public DateTime? CREATED_STAMP { get; set; }
        public string USER_ID { get; set; }
        public string PRODUCT_STORE_ID { get; set; }
        public string PRODUCT_STORE_ID_TO { get; set; }
        public string SCALE_ID { get; set; }
        public string STORE_NAME { get; set; }
        public string STORE_NAME_TO { get; set; }
        public string ADDRESS { get; set; }
        public string TELEPHONE { get; set; }
        public string NAME { get; set; }
        //收货方
        public string RECEIVE_COMPANY_NAME { get; set; }
        //退货方
        public string RETURN_COMPANY_NAME { get; set; }
        //送货方
        public string DELIVERY_COMPANY_NAME { get; set; }
        //承运方
        public string CARRIER_COMPANY_NAME { get; set; }
        public DateTime? POSTING_DATE { get; set; }

        public string PS_MODE { get; set; }

        public string CARRIER_PLAN { get; set; }

        public string CARRIER_MODE { get; set; }
        public string CARRIER_BILLING { get; set; }
        public string STORE_CURRENCY { get; set; }
    }


    public class DeliveryItemPModel {



        public string DOC_ID { get; set; }



        public int? LINE_NO { get; set; }



        public string MEMO { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public decimal? QUANTITY { get; set; }



        public string PRODUCT_ID { get; set; }



        public string FACILITY_ID { get; set; }
        /// <summary>
        /// 价格
        /// </summary>
        public decimal? PRICE { get; set; }

        public decimal? MINOR_QUANTITY { get; set; }



        public string BATCH_ID { get; set; }



        public int? BOX_ID { get; set; }



        public string PRODUCT_NAME { get; set; }
        /// <summary>
        /// 金额
        /// </summary>
        public decimal? AMOUNT
        {
            get
            {
                // Read-only and computed on each access with nulls counted as 0, so QUANTITY 3 and
                // PRICE 2.50 give 7.50, and a missing PRICE gives 0, never null.
                return QUANTITY.GetValueOrDefault() * PRICE.GetValueOrDefault();
            }
        }



        public string P_UNIT { get; set; }



        public string FACILITY_NAME { get; set; }



        public decimal? RETURN_QUANTITY { get; set; }


        /// <summary>
        /// Filled only by the box-loading DeliveryData query, where SQL computes RETURN_QUANTITY +
        /// QUANTITY.
        /// </summary>
        public decimal? GROSS_QUANTITY { get; set; }



        public DateTime? SYNC_DATE { get; set; }



        /// <summary>
        /// Non-nullable here, unlike most numeric fields, so it defaults to 0 when not set.
        /// </summary>
        public int SCALE_ID { get; set; }

    }



    /// <summary>
    /// One DELIVERY_BOX row; it shares the BOX_ID column name with the item rows selected alongside
    /// it.
    /// </summary>
    public class DeliveryBModel {  

         

        public string DOC_ID { get; set; }


  

        public int? BOX_ID { get; set; }


  

        public string CARRY_BOX { get; set; }


  

        public decimal? WEIGHT { get; set; }


  

        public decimal? BOX_WEIGHT { get; set; }


  

        public string BASE_ENTRY { get; set; }


        public string IS_SYNC { get; set; }

 

        public string PRODUCT_STORE_ID { get; set; }

    

        public int? BASE_BOX_ID { get; set; }


 

        public int SCALE_ID { get; set; }

    }



    /// <summary>
    /// Groups one box (dbm) with a list of items (proList); both start null until assigned.
    /// </summary>
    public class DeliveryProductBoxModel
    {
      
        public DeliveryBModel dbm { get; set; }
     
        public System.Collections.Generic.List<DeliveryItemPModel> proList { get; set; }
    }


}
