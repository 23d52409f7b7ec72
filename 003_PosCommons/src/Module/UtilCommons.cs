/*
 * Shared helpers of the screens: iniReadValue reads a value of the program's settings file
 * .\pos.ini ("" when it is not set).
 */
namespace PosCommons.Module
{
    public class UtilCommons
    {
        /// <summary>
        /// 配置文件
        /// </summary>
        public const string iniPath = ".\\pos.ini";

        /// <summary>
        /// 读取 pos.ini
        /// </summary>
        public static string iniReadValue(string section, string key)
        {
            return PosCommons.OperateIniFile.OperateIniFile.ReadIniData(section, key, "", iniPath);
        }
    }
}
