/*
 * Static entry points that each create a new DbDAL, pass the call straight through and return its
 * result. The out parameters are set to null first because C# requires an out parameter to be
 * assigned before it can be passed on by ref.
 */
namespace PosCommons.Database.BLL
{
    using System.Data.SqlClient;
    using PosCommons.Database.DAL;
    using PosCommons.Model;

    public class DbBLL
    {
        //实体类转换为Insert语句
        public static bool DataConvert<T>(T t, out string sql, out SqlParameter[] paras, string tableName)
        {
            DbDAL dbDAL = new DbDAL();
            // Whatever DbDAL leaves in sql and paras is what the caller receives.
            sql = null;
            paras = null;
            return dbDAL.DataConvert<T>(t, ref sql, ref paras, tableName);
        }
        //实体类转换为Update语句并执行
        public static bool DataUpdate<T>(T t, out string sql, string tableName, string condition)
        {
            DbDAL dbDAL = new DbDAL();
            sql = null;
            return dbDAL.DataUpdate<T>(t, ref sql, tableName, condition);
        }
        //获取小票广告和标题
        public static ReturnBaseModel getPrintMessage(string storeId, ref string message, ref string title, ref string message1)
        {
            DbDAL dbDAL = new DbDAL();
            // message, title and message1 are passed by ref, so any values DbDAL writes into them
            // reach the caller.
            return dbDAL.getPrintMessage(storeId, ref message, ref title, ref message1);
        }
        //获取门店品牌
        public static ReturnBaseModel getStoreBrand(string storeId, ref string message)
        {
            DbDAL dbDAL = new DbDAL();
            return dbDAL.getStoreBrand(storeId, ref message);
        }
    }
}
