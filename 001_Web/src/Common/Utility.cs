using System;

namespace Common
{
    /// <summary>
    /// 每天一次的任务（每天第一次访问首页时调用）和内网判断
    /// </summary>
    public class Utility
    {
        /// <summary>
        /// 弹出窗口的弹出天数（popDay）减一天，减到 0 不再弹出
        /// </summary>
        public static void oneDay()
        {
            new DataAccess.ModifyDataBase().RunProc("UpDatePopWindowPopDay");
        }

        /// <summary>
        /// 信息自动有效性验证：有效天数（validDays）大于 0 的信息减一天，减到 0 即过期；-1 为永久有效
        /// </summary>
        public static void InfoValidUpdate()
        {
            new DataAccess.ModifyDataBase().RunProc("UpDateNewsValidDays");
        }

        /// <summary>
        /// 访问地址在内网 IP 地址段（内网IP地址管理，lockIp）内返回 1，否则返回 2
        /// </summary>
        public static int internalNetwork(string ip)
        {
            long ipValue;
            try
            {
                // An address that cannot be converted counts as outside (2).
                ipValue = Convert.ToInt64(webBase.ConvertString.stringToIp(ip));
            }
            catch
            {
                return 2;
            }
            // Any matching lockIp row means inside (1).
            return new DataAccess.GetData().LockIpByIp(ipValue).Tables[0].Rows.Count > 0 ? 1 : 2;
        }
    }
}
