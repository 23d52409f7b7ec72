/*
 * Holds the shared plumbing for the point-of-sale client. It declares native card reader entry
 * points, along with constant and static-field classes for order, delivery, weight and print
 * settings. DevMethod routes most back-office traffic through one pattern: serialize the input to
 * JSON, look up the URL and method by node and attribute names, make a SOAP call, then unwrap or
 * return the JSON reply. It also has binary file save/load, combo box filling from tables or
 * objects, date checks, a posting-date query and a network check. JYScaleHelper wraps one
 * SerialPort built from pos.ini settings. It sends single-letter commands, opening the port on
 * demand, and subscribes a caller-supplied data handler whenever it opens the port.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using System.Collections;
using Newtonsoft.Json;
using System.Runtime.Serialization.Formatters.Binary;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using PosCommons.Model.ProductStore;
using PosCommons.Model;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors;
using Newtonsoft.Json.Converters;
using PosCommons.Database;
using System.IO.Ports;
using System.Data.SqlClient;
using System.Diagnostics;

namespace PosCommons.CommonMethod
{
    /// <summary>
    /// 读卡器操作帮助类
    /// </summary>
	public class CardHelper
	{
		/// <summary>
		/// Each declaration binds an export of the native reader library by name with StdCall;
		/// SetLastError lets a caller read the native error code through Marshal.GetLastWin32Error
		/// right after a call.
		/// </summary>
		[DllImport("mwhrf_bj.dll", CharSet=CharSet.Auto, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
		public static  extern int rf_usbopen();

		[DllImport("mwhrf_bj.dll", CharSet=CharSet.Auto, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
		public static extern short rf_usbclose(int icdev);

		[DllImport("mwhrf_bj.dll", CharSet=CharSet.Auto, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
		public static  extern short rf_beep(int icdev, int msec);

		/// <summary>
		/// The byte array is passed as a pointer to its first element and the native side writes
		/// into the caller's buffer, so the caller must allocate an array large enough before the
		/// call.
		/// </summary>
		[DllImport("mwhrf_bj.dll", CharSet=CharSet.Auto, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
		public static extern short rf_card(int icdev, int mode, [MarshalAs(UnmanagedType.LPArray)]byte[] snr);

		[DllImport("mwhrf_bj.dll", CharSet=CharSet.Auto, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
		public static extern short rf_authentication(int icdev, int mode, int secnr);

		[DllImport("mwhrf_bj.dll", CharSet=CharSet.Auto, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
		public static extern short rf_authentication_2(int icdev, int mode, int keynr, int blocknr);

		/// <summary>
		/// As with rf_card, the native read fills databuff in place, so the array has to be
		/// allocated by the caller at the needed size.
		/// </summary>
		[DllImport("mwhrf_bj.dll", CharSet=CharSet.Auto, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
		public static extern short rf_read(int icdev, int blocknr, [MarshalAs(UnmanagedType.LPArray)]byte[] databuff);

		/// <summary>
		/// The native write reads its data from databuff in place.
		/// </summary>
		[DllImport("mwhrf_bj.dll", CharSet=CharSet.Auto, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
		public static extern short rf_write(int icdev, int blocknr, [MarshalAs(UnmanagedType.LPArray)]byte[] databuff);

		[DllImport("mwhrf_bj.dll", CharSet=CharSet.Auto, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
		public static extern short rf_halt(int icdev);

		/// <summary>
		/// Both arrays go over as pointers; msgLen tells the native side how many source bytes to
		/// process, and ptrDest must already be large enough to receive the output.
		/// </summary>
		[DllImport("mwhrf_bj.dll", CharSet=CharSet.Auto, CallingConvention=CallingConvention.StdCall, SetLastError=true)]
		public static extern short rf_decrypt(byte[] key, byte[] ptrSource, int msgLen, byte[] ptrDest);
    }

    /// <summary>
    /// 订单状态
    /// </summary>
    public class OrderStatus
    {
        /// <summary>
        /// OK
        /// </summary>
        public const string OK = "S";

        /// <summary>
        /// NG
        /// </summary>
        public const string NG = "F";
    }   

    /// <summary>
    /// 单位
    /// </summary>
    public class Unit
    {   
        /// <summary>
        /// 公斤
        /// </summary>
        public const string Weight = "WT_kg";
    }

    /// <summary>
    /// 未同步0是未同步
    /// </summary>
    public class Sync
    {
        /// <summary>
        /// 未同步
        /// </summary>
        public const string S = "0";
    }

    /// <summary>
    /// 保存重量下限
    /// </summary>
    public class BoxWeight
    {
        /// <summary>
        /// 空箱重量
        /// </summary>
        public static decimal tare_weight;

        /// <summary>
        /// 超重，浮动
        /// </summary>
        public static decimal box_deviation;
    }
  
    /// <summary>
    /// 误差类型
    /// </summary>
    public class BoxWeightType
    {
        /// <summary>
        /// 空箱重量
        /// </summary>
        public const string tare_weight = "FIXEC_TARE";

        /// <summary>
        /// 误差
        /// </summary>
        public const string box_deviation = "BOX_DEVIATION";
    }


    /// <summary>
    /// 订单类型
    /// </summary>
    public class MoveType
    {
        /// <summary>
        /// 配送出库
        /// </summary>
        public const string so = "DSO";

        /// <summary>
        /// 配送入库
        /// </summary>
        public const string si = "RSI";
    }

    /// <summary>
    /// 订单类型
    /// </summary>
	public class OrderType
	{
        /// <summary>
		/// 自动订货
        /// </summary>
		public const string auto = "AUTO";

        /// <summary>
        /// 手动订货
        /// </summary>
		public const string manual = "MANUAL";

        /// <summary>
        /// 废弃
        /// </summary>
        public const string waste = "WASTE";

        /// <summary>
        /// 门店调拨
        /// </summary>
        public const string storeTransfer = "STORETRANSFER";

        /// <summary>
        /// 门店配送
        /// </summary>
        public const string storeDelivery ="STOREDELIVERY"; 

        /// <summary>
        /// 配送申请
        /// </summary>
        public const string deliveryRequest ="REQUEST";

        /// <summary>
        /// 门店调拨
        /// </summary>
        public const string movementTypeId ="ZGD"; 
	}

    /// <summary>
    /// 默认模板
    /// </summary>
	public class PrintTemplateType
	{
        /// <summary>
        /// 大模板
        /// </summary>
		public const string big = "BIG";

        /// <summary>
        /// 小模板
        /// </summary>
		public const string small = "SMALL";
	}

    /// <summary>
    /// 模板打印方式
    /// </summary>
	public class TemplatePrint
	{
        /// <summary>
        /// 模板打印方式
        /// </summary>
		public static string template = "";
	}

    /// <summary>
    /// 订货单抬头
    /// </summary>
	public class PrintTital
	{
        /// <summary>
        /// 订货
        /// </summary>
        public static string delivery = "";

        /// <summary>
        /// 废弃
        /// </summary>
		public static string waster = "";
	}

    /// <summary>
    /// DESCRIPTION:打印抬头
    /// </summary>
	public class PrintTitalType
	{
        /// <summary>
        /// 订货
        /// </summary>
		public const string delivery = "PRINT_TITAL_DELIVERY";

        /// <summary>
        /// 废弃
        /// </summary>
		public const string waster = "PRINT_TITAL_WASTE";
	}  

    /// <summary>
    /// 配送控制
    /// </summary>
	public class DeliveryControlType
	{
        /// <summary>
        /// 全配
        /// </summary>
        public static string wholeDelivery = "";

        /// <summary>
        /// 部分配送
        /// </summary>
		public static string partialDelivery = "";

        /// <summary>
        /// 追加品种
        /// </summary>
		public static string appendProduct = "";
	}

    /// <summary>
    /// 调拨模式
    /// </summary>
	public class DeliveryType
	{
        /// <summary>
        /// 调拨模式
        /// </summary>
        public const string type = "STORE_DELIVERY_TYPE";

        /// <summary>
        /// 调拨类型
        /// </summary>
        public static string deliveryType = "";    
	}

    /// <summary>
    /// 配送库房类型
    /// </summary>
    public class FacilityTypeData
    {
        /// <summary>
        /// 仓库
        /// </summary>
        public const string warehouse = "WAREHOUSE";

        /// <summary>
        /// 封闭仓库
        /// </summary>
        public const string f_warehouse = "F-WAREHOUSE";
    }   

    /// <summary>
    /// 配送时间
    /// </summary>
    public class DeliveryHour
    {
        /// <summary>
        /// 配送时间类型
        /// </summary>
        public const string deliveryHourType = "DELIVERYHOUR";

        /// <summary>
        /// 小时
        /// </summary>
        public static int? hour;
    }

    /// <summary>
    /// 同用通用
    /// </summary>
	public class DevMethod
	{
        /// <summary>
        /// 检查网络是否连接
        /// </summary>
        /// <param name="Description"></param>
        /// <param name="ReservedValue"></param>
        /// <returns></returns>
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(int Description, int ReservedValue);


        /// <summary>
        /// 保存文件 到二进制
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        /// <param name="t"></param>
        /// <returns></returns>
		public static bool SaveFile<T>(string path, T t)
		{
			// BinaryFormatter writes the whole object graph, so T and every type it references
			// must be marked serializable or Serialize throws a SerializationException.
			try
			{
				IFormatter formatter = new BinaryFormatter();
				// FileMode.Create truncates an existing file and FileShare.None keeps other opens
				// out while the graph is written.
				using (Stream stream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
				{
					formatter.Serialize(stream, t);
					stream.Close();
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			// Success is the only way to reach this line, so callers never see false; every
			// failure arrives as an exception instead.
			return true;
		}

        /// <summary>
        /// 二进制到文件
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="path"></param>
        /// <param name="t"></param>
        /// <returns></returns>
		public static bool ReadFile<T>(string path, ref T t)
		{
			try
			{
				// A missing file is not treated as an error: t keeps whatever value the caller
				// passed in and the method still returns true, so callers should pre-initialise t
				// to tell the two cases apart.
				if (File.Exists(path))
				{
					IFormatter formatter = new BinaryFormatter();
					// FileShare.Read lets other readers open the file at the same time but blocks
					// writers while it is being read.
					using (Stream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						// The cast throws InvalidCastException if the file holds a graph of a
						// different type than T.
						t = (T)formatter.Deserialize(stream);
						stream.Close();
					}
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return true;
		}

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
		public static bool DeleteFile(string path)
		{
			try
			{
                // The method returns true both when the file was removed and when there was
                // nothing to remove.
                if (File.Exists(path))
				{
					File.Delete(path);
				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return true;
		}

        /// <summary>
        /// 图片下拉框赋值
        /// </summary>
        /// <param name="cmb">     端比下拉框</param>
        /// <param name="dt">      数据</param>
        /// <param name="key">     键</param>
        /// <param name="value">   值</param>
        /// <param name="isNeedNull"> 必选项</param>
		public static void initCmb(ImageComboBoxEdit cmb, DataTable dt, string key, string value, bool isNeedNull)
		{
            // The array is sized rows plus one only when the optional blank entry at index 0 is
            // needed.
            ImageComboBoxItem[] ic = new ImageComboBoxItem[dt.Rows.Count + (isNeedNull ? 1 : 0)];
			int num = 0;
			if (isNeedNull)
			{
                // The blank entry stores an empty string rather than null as its value, and
                // ImageIndex -1 shows no image.
                ic[num] = new ImageComboBoxItem();
                ic[num].Description = "";
                ic[num].Value = "";
                ic[num].ImageIndex = -1;
				num++;
			}
			foreach (DataRow i in dt.Rows)
			{
                ic[num] = new ImageComboBoxItem();
                // Display text comes from the value column and the stored value from the key
                // column. For example, key "ID" and value "NAME" with a row (3, "Store A") shows
                // "Store A" and stores 3, with the value kept as the row's own object type.
                ic[num].Description = i[value].ToString();
                ic[num].Value = i[key];
                ic[num].ImageIndex = -1;
				num++;
			}
			// Clearing first means calling the method again replaces the list instead of appending
			// to it.
			cmb.Properties.Items.Clear();
			cmb.Properties.Items.AddRange(ic);
            // The editor starts on the first item, which is the blank entry when isNeedNull is
            // true and otherwise the first table row.
            cmb.EditValue = ic.Length > 0 ? ic[0].Value : null;
		}

        /// <summary>
        /// 图片下拉列表赋值
        /// </summary>
        /// <param name="cmb">    端比下拉框</param>
        /// <param name="dt">     数据</param>
        /// <param name="value">  值</param>
        /// <param name="text">   值</param>
        /// <param name="isNeedNull">必选项</param>
        public static void initCmb(DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox cmb, DataTable dt, string value, string text, bool isNeedNull)
        {
            // This overload fills a repository item with the same layout as the editor version,
            // but here the value parameter is the stored column and text is the displayed column.
            ImageComboBoxItem[] ic = new ImageComboBoxItem[dt.Rows.Count + (isNeedNull ? 1 : 0)];
            int num = 0;
            if (isNeedNull)
            {
                ic[num] = new ImageComboBoxItem();
                ic[num].Description = "";
                ic[num].Value = "";
                ic[num].ImageIndex = -1;
                num++;
            }
            foreach (DataRow i in dt.Rows)
            {
                ic[num] = new ImageComboBoxItem();
                ic[num].Description = i[text].ToString();
                ic[num].Value = i[value];
                ic[num].ImageIndex = -1;
                num++;
            }
            // There is no Clear here, so repeated calls append to existing items, and no EditValue
            // is set.
            cmb.Properties.Items.AddRange(ic);
        }

        /// <summary>
        /// 进程
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
		public static int GetPidByProcessName(string processName)
		{
            // GetProcessesByName expects the name without the .exe extension and returns an empty
            // array when nothing matches.
            Process[] processes = Process.GetProcessesByName(processName);

            // The loop returns the Id of whichever process the array lists first, so with several
            // instances any one of them may come back; 0 means no match.
            foreach (Process p in processes)
            {
                int id = p.Id;
                return id;
            }
            return 0;
		}   

        /// <summary>
        /// WebService调用方法改进版返回json
        /// </summary>
        /// <typeparam name="TI"></typeparam>
        /// <typeparam name="TO"></typeparam>
        /// <param name="nodeIpAddress"></param>
        /// <param name="attributeIpAddress"></param>
        /// <param name="inObj"></param>
        /// <param name="outObj"></param>
        /// <returns></returns>
        public static RetCode getDataByWebService<TI, TO>(string nodeIpAddress, string attributeIpAddress, TI inObj, ref TO outObj)
        {
            // The flow is to serialize the input, resolve URL and method from the node and
            // attribute names, call the SOAP service with one hashtable entry, then unwrap the
            // BaseReturnResultModel envelope.
            try
            {
                string strUrl = null;
                string strMoth = null;
                string strSerialNo = null;
                Hashtable hashtable = new Hashtable();

                // With a null inObj the hashtable stays empty, so the service is called with no
                // jsonStr parameter at all.
                if (inObj != null)
                {
                    IsoDateTimeConverter isoDateTimeConvert = new IsoDateTimeConverter();
                    // DateTime values go out as year-month-day hour:minute:second.milliseconds
                    // text instead of Json.NET's default ISO form with a T separator.
                    isoDateTimeConvert.DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
                    string jsonStr = JsonConvert.SerializeObject(inObj, isoDateTimeConvert);
                    // The whole payload travels as one string under the key jsonStr.
                    hashtable.Add("jsonStr", jsonStr);
                }

                //根据文件获取链接
                XML.GetData.GetUrl(nodeIpAddress, attributeIpAddress, out strUrl, out strMoth, out strSerialNo);

                //调用WebService返回结果
                string result = WebServices.WebService.QuerySoapWebService(hashtable, strUrl, strMoth);

                // The reply must be an envelope with flag, msg and data fields; data is
                // deserialized directly as TO.
                BaseReturnResultModel<TO> pm = JsonConvert.DeserializeObject<BaseReturnResultModel<TO>>(result);

                // A failure flag is turned into an exception carrying the service's msg, so
                // service-side errors reach callers the same way as network or parse errors.
                if (pm.flag == Convert.ToChar(PosCommons.CommonMethod.RetCode.NG).ToString())
                {
                    throw new Exception(pm.msg);
                }

                // Only the success flag copies data out. Any other flag, including empty, leaves
                // outObj as the caller passed it while still returning OK.
                if (pm.flag == Convert.ToChar(PosCommons.CommonMethod.RetCode.OK).ToString())
                {
                    outObj = pm.data;
                }

                return RetCode.OK;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// WebService调用方法改进版返回json
        /// </summary>
        /// <typeparam name="TI"></typeparam>
        /// <typeparam name="TO"></typeparam>
        /// <param name="nodeIpAddress"></param>
        /// <param name="attributeIpAddress"></param>
        /// <param name="inObj"></param>
        /// <param name="outObj"></param>
        /// <returns></returns>
        public static RetCode getDataByService<TI, TO>(string nodeIpAddress, string attributeIpAddress, TI inObj, ref TO outObj)
        {
            // Unlike getDataByWebService, this reads no envelope and checks no flag: the entire
            // reply is deserialized as TO, so TO must match the raw reply shape.
            try
            {
                string strUrl = null;
                string strMoth = null;
                string strSerialNo = null;
                Hashtable hashtable = new Hashtable();

                if (inObj != null)
                {
                    IsoDateTimeConverter isoDateTimeConvert = new IsoDateTimeConverter();
                    isoDateTimeConvert.DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
                    string jsonStr = JsonConvert.SerializeObject(inObj, isoDateTimeConvert);
                    hashtable.Add("jsonStr", jsonStr);
                }

                //根据文件获取链接
                XML.GetData.GetUrl(nodeIpAddress, attributeIpAddress, out strUrl, out strMoth, out strSerialNo);

                //调用WebService返回结果
                string result = WebServices.WebService.QuerySoapWebService(hashtable, strUrl, strMoth);

                outObj = JsonConvert.DeserializeObject<TO>(result);

                return RetCode.OK;
            }
            catch (Exception ex)
            {
                   throw ex;
            }
        }

        /// <summary>
        /// 返回DataForm
        /// </summary>
        /// <typeparam name="TI"></typeparam>
        /// <typeparam name="TO"></typeparam>
        /// <param name="nodeIpAddress"></param>
        /// <param name="attributeIpAddress"></param>
        /// <param name="inObj"></param>
        /// <param name="outObj"></param>
        /// <returns></returns>
        public static BasePosModel getDataByWebServiceN<TI, TO>(string nodeIpAddress, string attributeIpAddress, TI inObj, ref TO outObj)
        {
            // Service-side failures come back inside the returned BasePosModel instead of being
            // thrown; only transport, lookup and parse errors still throw.
            try
            {
                BasePosModel basePosModel = new BasePosModel();

                string strUrl = null;
                string strMoth = null;
                string strSerialNo = null;

                IsoDateTimeConverter isoDateTimeConvert = new IsoDateTimeConverter();
                isoDateTimeConvert.DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
                // There is no null check here, so a null inObj is serialized as the JSON text null
                // and still sent.
                string jsonStr = JsonConvert.SerializeObject(inObj, isoDateTimeConvert);

                Hashtable hashtable = new Hashtable();
                hashtable.Add("jsonStr", jsonStr);

                //根据文件获取链接
                XML.GetData.GetUrl(nodeIpAddress, attributeIpAddress, out strUrl, out strMoth, out strSerialNo);

                //调用WebService返回结果
                string result = WebServices.WebService.QuerySoapWebService(hashtable, strUrl, strMoth);

                BaseReturnResultModel<TO> pm = JsonConvert.DeserializeObject<BaseReturnResultModel<TO>>(result);

                // Any flag other than the OK character, including an empty one, is reported back
                // through flag and msg without touching outObj.
                if (pm.flag != Convert.ToChar(PosCommons.CommonMethod.RetCode.OK).ToString())
                {
                    basePosModel.flag = pm.flag;
                    basePosModel.msg = pm.msg;
                }
                else
                {
                    // On success the data is copied out and the flag and msg are passed through as
                    // well, so callers can test basePosModel.flag in every case.
                    outObj = pm.data;
                    basePosModel.flag = pm.flag;
                    basePosModel.msg = pm.msg;
                }

                return basePosModel;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// WebService调用方法改进版返回json
        /// </summary>
        /// <typeparam name="TI"></typeparam>
        /// <param name="nodeIpAddress"></param>
        /// <param name="attributeIpAddress"></param>
        /// <param name="inObj"></param>
        /// <returns></returns>
        public static string getDataByWebServiceN<TI>(string nodeIpAddress, string attributeIpAddress, TI inObj)
        {
            // No parsing is done; the raw reply string is returned and the caller must deserialize
            // it.
            try
            {
                BasePosModel basePosModel = new BasePosModel();
                string strUrl = null;
                string strMoth = null;
                string strSerialNo = null;

                IsoDateTimeConverter isoDateTimeConvert = new IsoDateTimeConverter();
                isoDateTimeConvert.DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
                string jsonStr = JsonConvert.SerializeObject(inObj, isoDateTimeConvert);

                Hashtable hashtable = new Hashtable();
                hashtable.Add("jsonStr", jsonStr);

                //根据文件获取链接
                XML.GetData.GetUrl(nodeIpAddress, attributeIpAddress, out strUrl, out strMoth, out strSerialNo);

                //调用WebService返回结果
                string result = WebServices.WebService.QuerySoapWebService(hashtable, strUrl, strMoth);
                return result;                
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 返回json
        /// </summary>
        /// <typeparam name="TI"></typeparam>
        /// <typeparam name="TO"></typeparam>
        /// <param name="jsonName"></param>
        /// <param name="nodeIpAddress"></param>
        /// <param name="attributeIpAddress"></param>
        /// <param name="inObj"></param>
        /// <param name="outObj"></param>
        /// <returns></returns>
        public static RetCode getDataByWebService<TI, TO>(string jsonName, string nodeIpAddress, string attributeIpAddress, TI inObj, ref TO outObj)
        {
            // This overload lets the caller name the SOAP parameter through jsonName instead of
            // the fixed jsonStr key.
            try
            {
                string strUrl = null;
                string strMoth = null;
                string strSerialNo = null;

                IsoDateTimeConverter isoDateTimeConvert = new IsoDateTimeConverter();
                isoDateTimeConvert.DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
                string jsonStr = JsonConvert.SerializeObject(inObj, isoDateTimeConvert);

                Hashtable hashtable = new Hashtable();
                hashtable.Add(jsonName, jsonStr);

                //根据文件获取链接
                XML.GetData.GetUrl(nodeIpAddress, attributeIpAddress, out strUrl, out strMoth, out strSerialNo);

                //调用WebService返回结果
                string result = WebServices.WebService.QuerySoapWebService(hashtable, strUrl, strMoth);

                BaseReturnResultModel<TO> pm = JsonConvert.DeserializeObject<BaseReturnResultModel<TO>>(result);

                // The flags are compared against the literals F and S, the same letters
                // OrderStatus uses, rather than against RetCode.
                if (pm.flag == "F")
                {
                    throw new Exception(pm.msg);
                }

                if (pm.flag == "S")
                {
                    outObj = pm.data;
                }
                else if (string.IsNullOrEmpty(pm.flag))
                {
                    // A missing or empty flag is treated like success and the data is copied. Any
                    // flag other than F, S or empty leaves outObj unchanged.
                    outObj = pm.data;
                }

                return RetCode.OK;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 判断时间大小
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool ValidateDate(DateTime startDate, DateTime endDate, ref string message)
        {
            // The MinValue checks run first so an unset date gets its own message before the year
            // rule is applied.
            if (startDate == DateTime.MinValue)
            {
                message = "开始时间不能为空.";
                return false;
            }
            if (endDate == DateTime.MinValue)
            {
                message = "结束时间不能为空.";
                return false;
            }
            // Any year of 1753 or earlier is rejected, so a start year of 1753 fails while 1754
            // passes.
            if (startDate.Year <= 1753 || endDate.Year <= 1753)
            {
                message = "开始时间或结束时间不能小于1753年.";
                return false;
            }
            // Equal start and end dates pass; only a start later than the end fails.
            if (startDate > endDate)
            {
                message = "开始时间不能大于结束时间.";
                return false;
            }
            // The message is cleared on success so text from an earlier failed check does not
            // linger in the caller's variable.
            message = "";
            return true;
        }

        /// <summary>
        /// 判断时间大小
        /// </summary>
        /// <param name="date"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public static bool ValidateDate(DateTime date, ref string message)
        {
            // This single-date version applies the same empty and year-1753 rules as the range
            // check.
            if (date == DateTime.MinValue)
            {
                message = "时间不能为空.";
                return false;
            }
            if (date.Year <= 1753)
            {
                message = "时间不能小于1753年.";
                return false;
            }           
            message = "";
            return true;
        }

        /// <summary>
        /// 获取店下面的POSTING_DATE数据
        /// </summary>
        /// <param name="storeId"></param>
        /// <param name="list"></param>
        /// <returns></returns>
        public static ReturnBaseModel PostingDate(string storeId, ref List<StorePostingDateModel> list)
        {
            // The DataBase object is created outside the try, so a failure there propagates, while
            // query failures inside the try come back as flag F.
            DataBase db = new DataBase();
            ReturnBaseModel d = new ReturnBaseModel();
            try
            {
                StringBuilder sb = new StringBuilder();
                // The store id is bound as a parameter rather than spliced into the SQL text.
                sb.Append(" SELECT * FROM POSTING_DATE WHERE PRODUCT_STORE_ID =@PRODUCT_STORE_ID ");
                SqlParameter[] p ={ new SqlParameter("@PRODUCT_STORE_ID", storeId) };
                list = db.GetDataSql<StorePostingDateModel>(sb.ToString(), p);
                // The S/F flags match the letters in OrderStatus.OK and OrderStatus.NG.
                d.flag = "S";
                return d;
            }
            catch (Exception ex)
            {
                // On failure the list keeps the value the caller passed in, and msg carries the
                // exception text.
                d.flag = "F";
                d.msg = ex.Message;
                return d;
            }
        }

        /// <summary>
        /// 检查网络是否连接
        /// </summary>
        /// <returns></returns>
        public static bool IsConnectInternet()
        {
            // The flags argument is passed by value, so whatever connection flags the API reports
            // are not read back; only the boolean result is used.
            int description = 0;
            return InternetGetConnectedState(description, 0);
        }
     
        /// <summary>
        /// 下拉框赋值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cbe"></param>
        /// <param name="data"></param>
        /// <param name="display"></param>
        /// <param name="type"></param>
        /// <param name="isNeedNull"></param>
        /// <param name="isNeedDisplay"></param>
        public static void CombBoxEdit<T>(DevExpress.XtraEditors.ComboBoxEdit cbe, IEnumerable<T> data, string display, string type, bool isNeedNull = false, bool isNeedDisplay = false)
        {
            // A null or empty sequence returns at once and leaves the editor's existing items
            // untouched.
            if (data == null || data.Count() == 0)
            {
                return;
            }

            foreach (T v in data)
            {
                // Reflection picks the first public property of each item's runtime type as its
                // entry. For example, items with properties Code and Name add their Code values.
                PropertyInfo[] pis = v.GetType().GetProperties();
                object obj = pis.First().GetValue(v, null);
                cbe.Properties.Items.Add(obj);
            }

            if (isNeedNull)
            {
                // The blank is inserted after filling so that it ends up at index 0.
                cbe.Properties.Items.Insert(0, "");
            }
            if (isNeedDisplay)
            {
                // Existing items are never cleared, so on repeated calls index 0 may be an item
                // left from an earlier fill rather than one from this data.
                cbe.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 下拉框赋值
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="cbe"></param>
        /// <param name="data"></param>
        /// <param name="display"></param>
        /// <param name="key"></param>
        /// <param name="type"></param> 
        /// <param name="isNeedNull"></param>
        /// <param name="isNeedDisplay"></param>

        public static void CombBox<T>(ComboBox cbe, IEnumerable<T> data, string display, string key, string type, bool isNeedNull = false, bool isNeedDisplay = false)
        {
            try
            {
                // The sequence is enumerated by Count(), by the binding and by First(), so a lazy
                // query runs several times.
                if (data == null || data.Count() == 0)
                {
                    return;
                }
                // When both member names are given, the combo binds by those property names, so
                // SelectedValue returns the key property.
                if (!string.IsNullOrEmpty(display) && !string.IsNullOrEmpty(key))
                {
                    cbe.DataSource = data;
                    cbe.DisplayMember = display;
                    cbe.ValueMember = key;
                }
                else
                {
                    // Type "0" binds display and value to the first property. For example, items
                    // with Code then Name show Code and return Code as SelectedValue.
                    if (!string.IsNullOrEmpty(type) && type.Equals("0"))
                    {
                        cbe.DataSource = data;
                        string name = data.First().GetType().GetProperties().First().Name;
                        cbe.DisplayMember = data.First().GetType().GetProperties().First().Name;
                        cbe.ValueMember = data.First().GetType().GetProperties().First().Name;
                    }
                    else
                    {
                        // With empty member names the combo shows each item's ToString() and
                        // SelectedValue returns the item itself.
                        cbe.DataSource = data;
                        cbe.DisplayMember = "";
                        cbe.ValueMember = "";
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

    /// <summary>
    /// 电子吊秤封装
    /// </summary>
    public class JYScaleHelper
	{
        /// <summary>
        /// 串口数据接收方法委托
        /// </summary>
        public SerialDataReceivedEventHandler SerialDataReceivedEventHandler { get; set; }

        /// <summary>
        /// 串口对象
        /// </summary>
		public SerialPort sp = null;

        /// <summary>
        /// 构造函数
        /// 初始化串口参数
        /// </summary>
		public JYScaleHelper()
		{
			// The constructor only builds the port from configuration and does not open it; an
			// invalid baud rate setting throws out of the constructor.
			try
			{
				//初始化串口
				InitSerialPort();
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// 去皮
        /// </summary> 
        /// <param name="msg"></param>
        /// <returns></returns>
		public bool TareScale(ref string msg)
		{
			try
			{
				// A null sp is reached after Close() and before Open() or InitSerialPort() has run
				// again.
				if (sp != null)
				{
					if (sp.IsOpen)
					{
						// The command is a single character written with the port's Encoding.
						sp.Write("T");
					}
					else
					{
						// Opening here also subscribes SerialDataReceivedEventHandler so the
						// scale's replies are delivered when the port was opened this way.
						sp.Open();
						sp.DataReceived += this.SerialDataReceivedEventHandler;
						sp.Write("T");
					}
				}
				else
				{
					msg = "没有初始化串口,请检查配置";
					return false;
				}
			}
			catch (System.Exception ex)
			{
				// Port errors such as a busy or absent COM port are reported through msg and false
				// rather than thrown.
				msg = ex.Message;
				return false;
			}
			return true;
		}

        /// <summary>
        /// 清零(清皮)
        /// </summary> 
        /// <param name="msg"></param>
        /// <returns></returns>
		public bool ClearScale(ref string msg)
		{
			try
			{
				if (sp != null)
				{
					if (sp.IsOpen)
					{
						// Same flow as TareScale, but the command character sent is C.
						sp.Write("C");
					}
					else
					{
						sp.Open();
						sp.DataReceived += this.SerialDataReceivedEventHandler;
						sp.Write("C");
					}
				}
				else
				{
					msg = "没有初始化串口,请检查配置";
					return false;
				}
			}
			catch (System.Exception ex)
			{
				msg = ex.Message;
				return false;
			}
			return true;
		}

        /// <summary>
        /// 归零
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
		public bool ZeroScale(ref string msg)
		{
			try
			{
				if (sp != null)
				{
					if (sp.IsOpen)
					{
						// Same flow as TareScale, but the command character sent is Z.
						sp.Write("Z");
					}
					else
					{
						sp.Open();
						sp.DataReceived += this.SerialDataReceivedEventHandler;
						sp.Write("Z");
					}
				}
				else
				{
					msg = "没有初始化串口,请检查配置";
					return false;
				}
			}
			catch (System.Exception ex)
			{
				msg = ex.Message;
				return false;
			}
			return true;
		}

        /// <summary>
        /// 初始化串口模块
        /// </summary>
		public void InitSerialPort()
		{
			try
			{
				// The relative path .\pos.ini resolves against the process's current working
				// directory, not necessarily the executable's folder; a missing key reads as
				// empty.
				string portName = OperateIniFile.OperateIniFile.ReadIniData("Config", "ScalePortName", "", ".\\pos.ini");
				string baudRate = OperateIniFile.OperateIniFile.ReadIniData("Config", "ScaleBaudRate", "", ".\\pos.ini");
                // The defaults are COM2 and 19200 baud, always with 8 data bits, no parity and one
                // stop bit. For example, ScaleBaudRate=9600 gives 9600 baud, while a non-numeric
                // value throws FormatException. Constructing the SerialPort does not open it.
                sp = new SerialPort(string.IsNullOrEmpty(portName) ? "COM2" : portName, string.IsNullOrEmpty(baudRate) ? 19200 : System.Convert.ToInt32(baudRate), Parity.None, 8, StopBits.One);
			}
			catch (System.Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// 打开串口
        /// </summary>
        public void Open()
        {
            // SerialDataReceivedEventHandler must be assigned before calling, because its current
            // delegate is what gets subscribed. Exceptions are swallowed, so callers should check
            // sp.IsOpen afterwards.
            try
            {
                if (sp != null)
                {
                    if (!sp.IsOpen)
                    {
                        sp.Open();
                        sp.DataReceived += this.SerialDataReceivedEventHandler;
                    }
                    
                }
                else
                {
                    // When sp is null this call recreates the port, then opens it and
                    // subscribes the handler.
                    InitSerialPort();
                    sp.Open();
                    sp.DataReceived += this.SerialDataReceivedEventHandler;
                }
            }
            catch (System.Exception)
            {
                
            }
        }

        /// <summary>
        /// 关闭串口
        /// </summary>
        public void Close()
        {
            try
            {
                // A port that exists but is already closed is left as it is and sp is not set to
                // null.
                if (sp != null)
                {
                    if (sp.IsOpen)
                    {
                        // The delegate is removed using the property's current value, so if it was
                        // reassigned after Open() the originally subscribed handler stays
                        // attached.
                        sp.DataReceived -= this.SerialDataReceivedEventHandler;
                        sp.Close();
                        // Setting sp to null makes the Tare, Clear and Zero calls report an
                        // uninitialised port until Open() or InitSerialPort() recreates it.
                        sp = null;
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }
		
	}
}
