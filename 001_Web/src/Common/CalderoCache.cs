namespace Common
{
    /// <summary>
    /// 同 SbwCache（另一名称）
    /// </summary>
    public class CalderoCache : SbwCache
    {
    }
}
