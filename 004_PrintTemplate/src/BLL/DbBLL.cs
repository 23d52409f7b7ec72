/*
 * Static entry points for the print module: each method creates a fresh DbDAL and forwards its
 * arguments, so the ref lists and strings filled by the data layer reach the caller, and the
 * returned status model passes straight through. No state is kept between calls.
 */
namespace PrintTemplate.BLL
{
    using System.Collections.Generic;
    using PosCommons.Model;
    using PrintTemplate.DAL;
    using PrintTemplate.Model;

    public class DbBLL
    {
        //获取送货数据
        public static ReturnBaseModel DeliveryData(string docId,ref List<DeliveryHeaderPModel> headers, ref List<DeliveryItemPModel> items,
            ref List<DeliveryBModel> boxItems)
        {
            DbDAL dbDAL = new DbDAL();
            return dbDAL.DeliveryData(docId, ref headers, ref items,ref boxItems);
        }
         public static ReturnBaseModel PrintTemplate(string productStoreId, ref string template)
        {
            DbDAL dbDAL = new DbDAL();
            return dbDAL.PrintTemplate(productStoreId, ref template);
        }
        public static ReturnBaseModel DeliveryData(string docId, ref List<DeliveryHeaderPModel> headers, ref List<DeliveryItemPModel> items)
        {
            DbDAL dbDAL = new DbDAL();
            return dbDAL.DeliveryData(docId, ref headers, ref items);
        }
         public static ReturnBaseModel PrintTital(string productStoreId,string titalType, ref string tital)
        {
            DbDAL dbDAL = new DbDAL();
            return dbDAL.PrintTital(productStoreId,titalType, ref tital);
        }
        /// <summary>
        /// SelectFxName gives no status back; fxName keeps whatever the caller passed when no row
        /// matches.
        /// </summary>
        public static void SelectFxName(string flCode, string fxCode, ref string fxName)
        {
            DbDAL dbDAL = new DbDAL();
            dbDAL.SelectFxName(flCode,fxCode, ref fxName);
        }
    }
}
