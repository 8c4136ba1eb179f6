namespace web
{
    /// <summary>
    /// 状态下拉列表的类型，传给 InitControl.InitStateDropDownList 的 type
    /// </summary>
    public static class STATETYPE
    {
        public const int Pass = 1;//审核
        public const int Recommand = 2;//推荐
        public const int Istop = 3;//置顶
    }

    /// <summary>
    /// 权限类型，传给 InitControl.InitStateDropDownList 的 type
    /// </summary>
    public static class PowerType
    {
        public const int 审核 = 1;
        public const int 信息锁定 = 3;
    }

    /// <summary>
    /// 新闻表 isImageNews 列的值
    /// </summary>
    public enum LinkTypeEnum
    {
        zcys = 0,//普通新闻
        tp = 1//图片新闻
    }

    /// <summary>
    /// 新闻表 isReview 列的值
    /// </summary>
    public enum isReviewEnum
    {
        no = 0
    }

    /// <summary>
    /// 频道（菜单）的 modeId
    /// </summary>
    public enum modeEnum
    {
        Zws = 1//新闻频道
    }

    public enum ModeType
    {
        News = 1
    }

    /// <summary>
    /// 版式模板的 layoutTemplateType
    /// </summary>
    public enum LayoutTemplateTypeEnum
    {
        NewsItemTemplate = 0//新闻内容页模板
    }

    public enum LayoutTemplateType
    {
        News = 0
    }

    /// <summary>
    /// 前台（moreInfo）统计用的状态
    /// </summary>
    public enum Status
    {
        Valid = 1,
        正在执行 = (int)DataAccess.Enum.TaskStatus.Passed,//课题：领导小组审核通过
        已完成 = (int)DataAccess.Enum.TaskStatus.Published//课题：已结题
    }

    public enum IsMedia
    {
        IsMedia = 1
    }

    /// <summary>
    /// ArtDesign.authorizationCommonUser 的返回值中允许访问的两种
    /// </summary>
    public enum authorizationType
    {
        online = 0,
        user = 1
    }

    /// <summary>
    /// sbwFunctionControle.validateCopyright 的返回值（其余页面直接与 -5、1、-2 比较）
    /// </summary>
    public enum SerialInfoError
    {
        Incorrect = -5,
        Correct = 1,
        OverTime = -2
    }
}
