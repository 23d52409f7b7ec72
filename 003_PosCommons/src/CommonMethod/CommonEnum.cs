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
        NOTCALL = 10,//未叫货
        INIT = VALID,//新建单据(配送单)
        ORDERED = VALID,//已下单(手工配送单)
        Confirm = VALID,//已确认
        Cancel = INVALID,//已作废
    }

    public enum BusinessStatus
    {
        NOTCLEARED = 0,
        PARTCLEARED = 1,
        CLEARED = 2,
        NORMAL = NOTCLEARED,//正常
        ACTIVE = NOTCLEARED,//有效
        Open = NOTCLEARED,//未清
    }
}
