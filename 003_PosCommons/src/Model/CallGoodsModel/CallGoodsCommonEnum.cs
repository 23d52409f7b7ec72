namespace PosCommons.Model.CallGoodsModel
{
    // Dtl业务状态
    public enum BusinessStatus
    {
        NOTCLEARED = 0,
        PARTCLEARED = 1,
        CLEARED = 2,
    };


    // 单据状态
    public enum DocStatus
    {
        DRAFT = 0,     // 草稿
        VALID = 1,  // 可用
        APPROVED = 2,   // 已审批
        CLEARED = 3,   // 已清算
        INVALID = 4,  // 已作废
        REFUSE = 5,       // 拒审
        REFUSEAPPROVED = 6,   // 已退审
        NOTCALL = 10//未叫货 需要端上来模拟点发送取一张新小票
    };
}
