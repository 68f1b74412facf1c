using PrireLin.Net.Protocol;

namespace NetProtocol
{
    /// <summary>
    /// 邮件列表
    /// </summary>
    [Cmd(44000, typeof(MailListResp), typeof(MailListReq), "邮件列表")]
    class MailListRespCommand : Command
    {

    }

    /// <summary>
    /// 邮件读取
    /// </summary>
    [Cmd(44001, typeof(MailReadResp), typeof(MailReadReq), "邮件读取")]
    class MailReadRespCommand : Command
    {

    }

    /// <summary>
    /// 邮件删除
    /// </summary>
    [Cmd(44002, typeof(MailDeleteResp), typeof(MailDeleteReq), "邮件删除")]
    class MailDeleteRespCommand : Command
    {

    }

    /// <summary>
    /// 邮件取附件
    /// </summary>
    [Cmd(44003, typeof(MailGetattachmentResp), typeof(MailGetattachmentReq), "邮件取附件")]
    class MailGetattachmentRespCommand : Command
    {

    }

    /// <summary>
    /// 邮件取附件
    /// </summary>
    [Cmd(44005, typeof(NotExistResponse), typeof(BatchMailGetattachmentReq), "邮件取附件")]
    class BatchMailGetattachmentReqCommand : Command
    {

    }

    /// <summary>
    /// 邮件新邮件
    /// </summary>
    [Cmd(44004, typeof(MailInfromNewResp), typeof(NotExistRequest), "邮件新邮件")]
    class MailInfromNewRespCommand : Command
    {

    }


}
