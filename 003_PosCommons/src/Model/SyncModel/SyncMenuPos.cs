/*
 * Holds one downloaded menu entry: id, class, DLL, method, name, picture and shortcut strings,
 * integer level and sort values, a parent menu id and timestamps.
 */
using System;

namespace PosCommons.Model.SyncModel
{
    /// <summary>
    /// A MENU_POS row downloaded by SyncData (each property is a column).
    /// </summary>
    public class SyncMenuPos
    {
        public string MENU_ID { get; set; }
        public string MENU_CLASS { get; set; }
        public string MENU_DLL { get; set; }
        /// <summary>
        /// MENU_LEVEL and MENU_SORT are ints, so an unassigned one reads as 0.
        /// </summary>
        public int MENU_LEVEL { get; set; }
        public string MENU_METHOD { get; set; }
        public string MENU_NAME { get; set; }
        public string MENU_PIC { get; set; }
        public string MENU_SHORTCUTS { get; set; }
        public int MENU_SORT { get; set; }
        public string PARENT_MENU_ID { get; set; }
        public DateTime CREATED_STAMP { get; set; }
        public DateTime UPDATED_STAMP { get; set; }
    }
}
