using System;
using PosCommons.Database;

namespace PosCommons.NetWork
{
    public class Common
    {
        /// <summary>
        /// 服务器时间(数据库服务器的当前时间)
        /// </summary>
        public static DateTime getServerTime()
        {
            DataBase db = new DataBase();
            return Convert.ToDateTime(db.ExecuteScalar("SELECT GETDATE()", null));
        }
    }
}
