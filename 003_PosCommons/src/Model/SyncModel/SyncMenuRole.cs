using System;

namespace PosCommons.Model.SyncModel
{
    /// <summary>
    /// A MENU_ROLE row downloaded by SyncData (each property is a column).
    /// </summary>
    public class SyncMenuRole
    {
        public string MENU_ID { get; set; }
        public string ROLE_TYPE_ID { get; set; }
        public string IS_VISBLE { get; set; }
        public DateTime CREATED_STAMP { get; set; }
        public DateTime UPDATED_STAMP { get; set; }
    }
}
