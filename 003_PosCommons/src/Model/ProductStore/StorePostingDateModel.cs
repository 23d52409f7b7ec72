using System;

namespace PosCommons.Model.ProductStore
{
    /// <summary>
    /// The store's posting (accounting) date.
    /// </summary>
    public class StorePostingDateModel
    {
        public DateTime? POSTING_DATE { get; set; }
    }
}
