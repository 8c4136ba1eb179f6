namespace DataAccess.Model.Task.Enum
{
    /// <summary>
    /// Values start at 1, so a stored 0 matches no named member; the same holds for the other
    /// profile lists here.
    /// </summary>
    public enum Education
    {
        博士后 = 1,
        博士 = 2,
        研究生 = 3,
        本科 = 4,
        大专 = 5,
        中专 = 6,
        中师 = 7,
        高中 = 8,
        初中 = 9,
        小学 = 10,
        其他 = 11,
        无学历 = 12
    }

    /// <summary>
    /// Values are powers of two so several expected results can be combined into one integer, e.g.
    /// 专著 plus 研究报告 is 1 + 8 = 9.
    /// </summary>
    public enum FinalResultsExpected
    {
        专著 = 1, 
        译著 = 2, 
        论文集 = 4, 
        研究报告 = 8, 
        工具书 = 16, 
        电脑软件 = 32, 
        其它 = 64
    }

    public enum National
    {
        汉族 = 1, 
        蒙古族 = 2, 
        回族 = 3, 
        藏族 = 4, 
        维吾尔族 = 5, 
        苗族 = 6, 
        彝族 = 7, 
        壮族 = 8, 
        布依族 = 9, 
        朝鲜族 = 10, 
        满族 = 11, 
        侗族 = 12, 
        哈尼族 = 13, 
        哈萨克族 = 14, 
        傣族 = 15, 
        黎族 = 16, 
        傈僳族 = 17, 
        佤族 = 18, 
        畲族 = 19, 
        高山族 = 20, 
        拉祜族 = 21, 
        水族 = 22, 
        东乡族 = 23, 
        纳西族 = 24, 
        景颇族 = 25, 
        柯尔克孜族 = 26, 
        土族 = 27, 
        达斡尔族 = 28, 
        仫佬族 = 29, 
        羌族 = 30, 
        布朗族 = 31, 
        撒拉族 = 32, 
        毛难族 = 33, 
        仡佬族 = 34, 
        锡伯族 = 35, 
        阿昌族 = 36, 
        普米族 = 37, 
        塔吉克族 = 38, 
        怒族 = 39, 
        乌孜别克族 = 40, 
        俄罗斯族 = 41, 
        鄂温克族 = 42, 
        德昂族 = 43, 
        保安族 = 44, 
        裕固族 = 45, 
        京族 = 46, 
        塔塔尔族 = 47, 
        独龙族 = 48, 
        鄂伦春族 = 49, 
        赫哲族 = 50, 
        门巴族 = 51, 
        珞巴族 = 52, 
        基诺族 = 53, 
        外国血统 = 54, 
        其他 = 55
    }

    public enum Positions
    {
        厅长 = 1,
        副厅长 = 2,
        局长 = 3,
        副局长 = 4,
        处长 = 5,
        副处长 = 6,
        科长 = 7,
        副科长 = 8,
        科员 = 9,
        主任科员 = 10,
        副主任科员 = 11,
        股长 = 12,
        副股长 = 13,
        校长 = 14,
        党支部书记 = 15,
        副校长 = 16,
        教务主任 = 17,
        教务员 = 18,
        学生处处长 = 19,
        教研组长 = 20,
        备课组长 = 21,
        专职教师 = 22,
        教学处处长 = 23,
        教务副主任 = 24,
        教师 = 25,
        教研室主任组长 = 26,
        教师兼行政 = 27
    }

    public enum Sex
    {
        男 = 1, 
        女 = 2,
        保密 = 3
    }

    /// <summary>
    /// Unlike the profile lists this one starts at 0, so a default or unset status reads as 申报中.
    /// </summary>
    public enum TaskStatus
    {
        申报中 = 0,
        待审核 = 1,
        总课题组评审通过 = 2,
        全教工作领导小组审核通过 = 3,
        总课题组评审未通过 = 4,
        全教工作领导小组审核未通过 = 5,
        已结题 = 6
    }

    public enum Title
    {
        无见习 = 1, 
        幼一 = 2, 
        幼二 = 3, 
        幼三 = 4, 
        幼高 = 5,
        特级 = 6, 
        小学三级 = 7, 
        小学二级 = 8, 
        小学一级 = 9, 
        小学特级 = 10, 
        中学三级 = 11, 
        中学二级 = 12, 
        中学特级 = 13, 
        讲员 = 14, 
        助理讲师 = 15, 
        教员 = 16, 
        小学高级 = 17, 
        中学一级 = 18, 
        讲师 = 19, 
        中学高级 = 20, 
        高级讲师 = 21,
        其他职称 = 22
    }
}
