namespace DataAccess.Model
{
    /// <summary>
    /// 结束标识
    /// </summary>
    public enum CymeVoIsOver
    {
        /// <summary>
        /// 未结束
        /// </summary>
        未结束 = 1,
        /// <summary>
        /// 已结束
        /// </summary>
        已结束 = 2,
        // 英文名，与上面两项同值
        UnOver = 未结束,
        Over = 已结束
    }
}
