namespace DataAccess.Model
{
    /// <summary>
    /// 敏感词级别，与 SensitiveWordMonitorDataRecord.WordLevel 比较：
    /// SensitiveWords.Filter 对 2 级词以 * 替换，命中 3 级词时不接受所发信息
    /// </summary>
    public static class SensitiveWordLevel
    {
        public const int Unaccepted = 3;
    }
}
