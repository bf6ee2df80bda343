namespace common.lanvitia.net
{
    /// <summary>
    /// GB2312和Unicode编码之间的转换
    /// </summary>
    public class GB2312UnicodeConverter
    {
    }
}
