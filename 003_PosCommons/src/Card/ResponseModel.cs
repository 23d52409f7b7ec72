using System.Collections.Generic;

namespace PosCommons.Card
{
    /// <summary>
    /// 卡默认查询卡恶心信息
    /// </summary>
    public class ResponseModel
    {
        public string status { get; set; }//响应状态1正常返回,其他为异常

        public JsonOut jsonOut { get; set; }//响应实体
    }

    public class JsonOut
    {
        //卡余额查询
        public List<Data> data { get; set; }//返回数据集

        public string flag { get; set; } //响应代码男 10000 正常

        public string msg { get; set; } //响应信息
    }

    public class Data
    {
        public string storeName { get; set; }//店名
        public string lastUpdatedStamp { get; set; }//更新时间
        public string createdStamp { get; set; }//创建时间
        public string description { get; set; }//卡描述
        public string firstName { get; set; }//名
        public string phoneMobile { get; set; }//手机号
        public string valueCardId { get; set; }//卡ID
        public string extValueCardId { get; set; }//卡号
        public string cardTypeId { get; set; }//	卡类型
        public string cashAmount { get; set; }//总现金余额
        public string rebateAmount { get; set; }//总返利余额
        public string password { get; set; }//密码
        public string partyId { get; set; }//会员Id
        public string statusId { get; set; }//状态 1--正常，2--锁定, 3--冻结, 4--冻结, 5--禁用, 6--丢失, 7--休眠,8--过期
        public string productStoreId { get; set; }//	OSM执行店ID
        public string name { get; set; }//姓名
        public string mobileNo { get; set; }//手机号
        public string attrName { get; set; }//	卡类型属性1
        public string attrName1 { get; set; }//卡类型属性2
        public string attrName2 { get; set; }//三级分类
        public string attrName3 { get; set; }//供应商
        public string attrName4 { get; set; }//品牌
        public string currency { get; set; }//币种
    }



    /// <summary>
    /// 卡历史查询
    /// </summary>
    public class ResponseModel1
    {
        public string status { get; set; }//响应状态1正常返回,其他为异常

        public JsonOut1 jsonOut { get; set; }//响应实体
    }

    public class JsonOut1
    {
        //卡余额查询
        public List<Data1> data { get; set; }//返回数据集

        public string flag { get; set; } //响应代码男 10000 正常

        public string msg { get; set; } //响应信息
    }

    public class Data1
    {
        public string prePaid { get; set; }//	充几赠几
        public string preNumber { get; set; }//	充几赠几
        public string lastUpdatedStamp { get; set; }//更新时间
        public string createId { get; set; }//	创建人ID
        public string docId { get; set; }//	单据Id
        public string storeName { get; set; }//店名
        public string firstName1 { get; set; }//名
        public string createdStamp { get; set; }//创建时间
        public string name { get; set; }//姓名
        public string description { get; set; }//卡描述
        public string firstName { get; set; }//名
        public string phoneMobile { get; set; }//手机号
        public string valueCardId { get; set; }//卡ID
        public string extValueCardId { get; set; }//卡号
        public string cardTypeId { get; set; }//	卡类型
        public string cashAmount { get; set; }//总现金余额
        public string rebateAmount { get; set; }//总返利余额
        public string cashAmount1 { get; set; }//总现金余额
        public string rebateAmount1 { get; set; }//总返利余额
        public string password { get; set; }//密码
        public string partyId { get; set; }//会员Id
        public string statusId { get; set; }//状态 1--正常，2--锁定, 3--冻结, 4--冻结, 5--禁用, 6--丢失, 7--休眠,8--过期
        public string productStoreId { get; set; }//	OSM执行店ID
        public string mobileNo { get; set; }//手机号
        public string attrName { get; set; }//	卡类型属性1
        public string attrName1 { get; set; }//卡类型属性2
        public string attrName2 { get; set; }//三级分类
        public string attrName3 { get; set; }//供应商
        public string attrName4 { get; set; }//品牌
        public string amount { get; set; }//总金额
    }


    /// <summary>
    /// 卡内现金变更历史查询
    /// </summary>
    public class CurrentResponseModel
    {
        public string status { get; set; }//响应状态1正常返回,其他为异常

        public CurrentJsonOut jsonOut { get; set; }//响应实体
    }

    public class CurrentJsonOut
    {
        //卡余额变更历史查询
        public CurrentData data { get; set; }//返回数据集

        public string flag { get; set; } //响应代码男 10000 正常

        public string msg { get; set; } //响应信息
    }

    public class CurrentData
    {
        public string docId { get; set; }//单据ID
        public string valueCardId { get; set; }//卡ID
        public string productStoreId { get; set; }//店ID
        public string createId { get; set; }//创建人ID
        public string cashAmount { get; set; }//现金
        public string rebateAmount { get; set; }//返利
        public string cashAmount1 { get; set; }//之前现金
        public string rebateAmount1 { get; set; }//之前返利
        public string prePaid { get; set; }//充几赠几
        public string preNumber { get; set; }//充几
        public string lastUpdatedTxStamp { get; set; }//最后更新时间TX
        public string createdTxStamp { get; set; }//创建时间TX
        public string lastUpdatedStamp { get; set; }//最后更新时间
        public string createdStamp { get; set; }//创建时间
    }
}
