/*
 * Passes calls from the business layer to DbDAL. Each public static method makes a new DbDAL,
 * hands it its arguments unchanged and returns that call's ReturnBaseModel as its own result.
 * Query results come back through ref parameters, so the caller owns the list or value variable
 * and reads it after the call. The outcome of the call is reported separately in the
 * ReturnBaseModel. The class keeps no fields, so calls share no state and need no set order,
 * although values from one call, such as a product store id or doc id, feed later ones.
 */
using ManualDistribute.DAL;
using PosCommons.Model;
using System.Collections.Generic;

namespace ManualDistribute.BLL
{
	/// <summary>
	/// Holds only static methods and no fields, so an instance adds nothing and each call stands
	/// alone.
	/// </summary>
	public class DbBLL
	{
		/// <summary>
		/// No filter is checked here, so a null or empty category, delivery type, scale id or doc
		/// id reaches DbDAL as given, and DbDAL decides what goes into list.
		/// </summary>
		public static ReturnBaseModel ProductData(string categoryId, string productStoreId, string deliveryType, string scaleId, string docId, ref List<PosCommons.Model.DistributeModel.ProductModel> list)
		{
			// A fresh DbDAL per call means no DAL object is shared between calls, and every method
			// below follows the same pattern.
			DbDAL dal = new DbDAL();
			return dal.ProductData(categoryId, productStoreId, deliveryType, scaleId, docId, ref list);
		}
		/// <summary>
		/// The caller's list variable is passed by ref so DbDAL can fill or replace it with the
		/// product stores.
		/// </summary>
		public static ReturnBaseModel ProductStoreData(ref List<PosCommons.Model.ProductStore.ProductStoreModel> list)
		{
			DbDAL dal = new DbDAL();
			return dal.ProductStoreData(ref list);
		}

		/// <summary>
		/// productStoreId is passed straight through and is the only filter this layer applies to
		/// the facility lookup.
		/// </summary>
		public static ReturnBaseModel FacilityDataByProductStoreId(string productStoreId, ref List<PosCommons.Model.ProductStore.FacilityModel> list)
		{
			DbDAL dal = new DbDAL();
			return dal.FacilityDataByProductStoreId(productStoreId, ref list);
		}

		public static ReturnBaseModel MovementTypeDeliveryData(string productStoreId, ref List<PosCommons.Model.DistributeModel.MovementTypeModel> list)
		{
			DbDAL dal = new DbDAL();
			return dal.MovementTypeDeliveryData(productStoreId, ref list);
		}

		/// <summary>
		/// Header, items and boxes go to DbDAL in one call, so a single ReturnBaseModel reports the
		/// insert for all three. Empty item or box lists are passed on without any check.
		/// </summary>
		public static ReturnBaseModel InsertDelivery(PosCommons.Model.DistributeModel.DeliveryHeaderModel header, List<PosCommons.Model.DistributeModel.DeliveryItemModel> items, List<PosCommons.Model.DistributeModel.DeliveryBoxModel> boxs)
		{
			DbDAL dal = new DbDAL();
			return dal.InsertDelivery(header, items, boxs);
		}
		/// <summary>
		/// 取得配貨指示檔
		/// </summary>
		public static ReturnBaseModel StoreDeliveryCommandData(string id, string scaleId, string prodCatalogId, string productPlanId, string startTime, string endTime, ref List<PosCommons.Model.DistributeModel.StoreDeliveryCommandModel> list)
		{
			// startTime and endTime stay strings here, so any format or parsing rule for them lies
			// in DbDAL.
			DbDAL dal = new DbDAL();
			return dal.StoreDeliveryCommandData(id, scaleId, prodCatalogId, productPlanId, startTime, endTime, ref list);
		}
		/// <summary>
		/// Message更新
		/// </summary>
		public static ReturnBaseModel UpdateDeliveryCommandPlan(string docId, string productId, string userId, ref string bj)
		{
			// bj is a ref string, so DbDAL can write a value back into the caller's variable.
			DbDAL dal = new DbDAL();
			return dal.UpdateDeliveryCommandPlan(docId, productId, userId, ref bj);
		}

		/// <summary>
		/// 根據配貨指示單源號帶出配送單信息和品項信息
		/// </summary>
		public static ReturnBaseModel DeliveryCommandItemDataById(string docId, string scaleId, string planId, ref List<PosCommons.Model.DistributeModel.DeliveryCommandItemDtlModel> items)
		{
			DbDAL dal = new DbDAL();
			return dal.DeliveryCommandItemDataById(docId, scaleId, planId, ref items);
		}
		/// <summary>
		/// Takes the same arguments and gives the same result type as DeliveryCommandItemDataById,
		/// but goes to DbDAL.DeliveryCommandItemDataById2, so only the DAL method that runs
		/// differs.
		/// </summary>
		public static ReturnBaseModel DeliveryCommandItemDataById2(string docId, string scaleId, string planId, ref List<PosCommons.Model.DistributeModel.DeliveryCommandItemDtlModel> items)
		{
			DbDAL dal = new DbDAL();
			return dal.DeliveryCommandItemDataById2(docId, scaleId, planId, ref items);
		}

		/// <summary>
		/// 调用空籃存儲過程
		/// </summary>
		public static ReturnBaseModel TareWeightData(string productStoreId, string orderType, ref PosCommons.Model.DistributeModel.TareWeightModel model)
		{
			DbDAL dal = new DbDAL();
			// model is a single object passed by ref rather than a list, so one tare weight record
			// comes back per product store and order type.
			return dal.TareWeightData(productStoreId, orderType, ref model);
		}
		public static ReturnBaseModel ProductCategoryData(ref List<PosCommons.Model.DistributeModel.ZdevParamContent> list)
		{
			DbDAL dal = new DbDAL();
			return dal.ProductCategoryData(ref list);
		}

		public static ReturnBaseModel DeliveryCommandData(string productStoreId, string startTime, string endTime, ref List<PosCommons.Model.DistributeModel.DeliveryCommandHeaderDtlModel> heasders)
		{
			DbDAL dal = new DbDAL();
			return dal.DeliveryCommandData(productStoreId, startTime, endTime, ref heasders);
		}
		/// <summary>
		/// Overload picked by argument count: three strings plus the list reach the method above,
		/// and four strings reach this one, which adds productStoreIdTo as a second store filter.
		/// </summary>
		public static ReturnBaseModel DeliveryCommandData(string productStoreId, string productStoreIdTo, string startTime, string endTime, ref List<PosCommons.Model.DistributeModel.DeliveryCommandHeaderDtlModel> heasders)
		{
			DbDAL dal = new DbDAL();
			return dal.DeliveryCommandData(productStoreId, productStoreIdTo, startTime, endTime, ref heasders);
		}

		/// <summary>
		/// 根据门店编号单据类型获取标签打印用的配货单号
		/// </summary>
		/// <param name="productStoreId">门店编号</param>
		/// <param name="orderType">类型</param>
		/// <param name="docId">占用的配货单单号</param>
		public static ReturnBaseModel PrintDocId(string productStoreId, string orderType, string scaleId, ref string docId)
		{
			DbDAL dal = new DbDAL();
			// docId is ref, so the number DbDAL hands back replaces whatever the caller's variable
			// held.
			return dal.PrintDocId(productStoreId, orderType, scaleId, ref docId);
		}

		/// <summary>
		/// 根据门店单号，门店编号获取DC编号
		/// </summary>
		/// <param name="docId">门店单号</param>
		/// <param name="productStoreId">门店编号</param>
		/// <param name="facilityId">dc编号</param>
		public static ReturnBaseModel DeliveryFacilityByCommandDocId(string docId, string productStoreId, ref string facilityId)
		{
			DbDAL dal = new DbDAL();
			// facilityId is filled by DbDAL through ref, and the DC number is read from that
			// variable after the call.
			return dal.DeliveryFacilityByCommandDocId(docId, productStoreId, ref facilityId);
		}

		/// <summary>
		/// 根据DC编号跟门店编号获取调货价里表的价格
		/// </summary>
		/// <param name="productStoreIdFrom">dc编号</param>
		/// <param name="productStoreIdTo">门店编号</param>
		/// <param name="productId">品项编号</param>
		/// <param name="list">结果集合</param>
		public static ReturnBaseModel DeliveryPrice(string productStoreIdFrom, string productStoreIdTo, string productId, ref List<PosCommons.Model.DistributeModel.StoreDeliveryPriceModel> list)
		{
			DbDAL dal = new DbDAL();
			// The three ids keep their order (from, to, product) when forwarded, so swapping the
			// DC and store arguments at the call site would swap them in the lookup too.
			return dal.DeliveryPrice(productStoreIdFrom,productStoreIdTo, productId, ref list);
		}

		/// <summary>
		/// 在往来门店中可用的品项获取
		/// </summary>
		/// <param name="productStoreId">门店编号</param>
		public static ReturnBaseModel ProductIsEnableData(string productStoreId, string productId, ref List<PosCommons.Model.DistributeModel.ProductStoreIsEnableModel> list)
		{
			DbDAL dal = new DbDAL();
			return dal.ProductIsEnableData(productStoreId, productId, ref list);
		}
		/// <summary>
		/// 查询门店是否启用过账
		/// </summary>
		public static ReturnBaseModel DllControl(string productStoreId, string type, ref List<PosCommons.Model.DllConstantModel> list)
		{
			DbDAL dal = new DbDAL();
			return dal.DllControl(productStoreId, type, ref list);
		}

		/// <summary>
		/// 調用存儲過程獲取DD
		/// </summary>
		public static ReturnBaseModel GetDD(decimal? weight, string PRODUCT_ID, string PRODUCT_STORE_ID, string GEO_ID, ref List<PosCommons.Model.DistributeModel.ZdevDeliveryTare> returnList)
		{
			DbDAL dal = new DbDAL();
			// weight is decimal?, so a null weight is forwarded as null rather than as zero.
			return dal.GetDD(weight, PRODUCT_ID, PRODUCT_STORE_ID, GEO_ID, ref  returnList);
		}
		public static ReturnBaseModel getProductShipmentBoxType(string PRODUCT_ID, string PRODUCT_STORE_ID, ref List<PosCommons.Model.DistributeModel.FactoryPackedNetWeight> returnList)
		{
			DbDAL dal = new DbDAL();
			return dal.getProductShipmentBoxType(PRODUCT_ID, PRODUCT_STORE_ID, ref returnList);
		}

		public static ReturnBaseModel getQuantity(string docId, string productId, ref List<PosCommons.Model.DistributeModel.DeliveryItemModel> returnList)
		{
			DbDAL dal = new DbDAL();
			return dal.getQuantity(docId, productId, ref returnList);
		}

		public static ReturnBaseModel DeliveryProductPlanData(string productStoreId, ref List<PosCommons.Model.DistributeModel.ProductDeliveryPlanModel> productPlanList)
		{
			DbDAL dal = new DbDAL();
			return dal.DeliveryProductPlanData(productStoreId, ref productPlanList);
		}
        /// <summary>
        /// 計算空籃KG和採購量或重量轉換比
        /// </summary>
        /// <param name="productStoreId">門店編號</param>
        /// <param name="scaleId">組件景別</param>
        /// <param name="deliveryWindows">取得採購量或重量轉換比集合</param>
        public static ReturnBaseModel getKGConver(string productStoreId, string scaleId, ref List<PosCommons.Model.DistributeModel.PSDeliveryWindow> deliveryWindows)
        {
            DbDAL dal = new DbDAL();
            // Returns the PSDeliveryWindow rows through the caller's ref list, filtered by store
            // and scale id as given.
            return dal.getKGConver(productStoreId, scaleId, ref deliveryWindows);
        }
	}
}
