namespace PosCommons.CommonMethod
{
    // 上传返回码
    public enum RetCode
    {
        OK = 'S',//83
        NG = 'F',//70
        UNKOWN = 'U'//85
    }

    public enum DocStatus
    {
        DRAFT = 0,//草稿
        VALID = 1,//有效
        APPROVED = 2,//审批
        CLEARED = 3,//清算
        INVALID = 4,//作废
        REFUSE = 5,//退审/拒审
        REFUSEAPPROVED = 6,//已退审
    }

    public enum BusinessStatus
    {
        NOTCLEARED = 0,
        PARTCLEARED = 1,
        CLEARED = 2,
    }
}
