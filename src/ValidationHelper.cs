namespace common.lanvitia.net 
{
    /// <summary>
    /// 验证辅助类
    /// </summary>
    public class ValidationHelper
    {
    }
}
