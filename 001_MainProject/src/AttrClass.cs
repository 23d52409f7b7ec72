using System;
using PosCommons.OperateIniFile;

namespace ManualDistribute
{
    public class AttrClass
    {
        public AttrClass()
        {
        }

        /// <summary>
        /// Shared mutable flag for the whole process, starting true.
        /// </summary>
        public static Boolean isNotOpen = true;

        /// <summary>
        /// Read once, at type initialization, from pos.ini relative to the current working
        /// directory.
        /// </summary>
        public readonly static String controllerIp = OperateIniFile.ReadIniData("Config", "ControllIp", "", ".\\pos.ini");
    }
}
