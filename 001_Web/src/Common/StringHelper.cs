using System;

namespace Common
{
    /// <summary>
    /// 字符串辅助方法
    /// </summary>
    public class StringHelper
    {
        /// <summary>
        /// 十进制数转为二进制位，高位在前，如 5 -> {'1','0','1'}（多选项的选中位）
        /// </summary>
        public static char[] DecimalToBinary(int number)
        {
            return Convert.ToString(number, 2).ToCharArray();
        }

        /// <summary>
        /// 字符串的字节长度：汉字等非 ASCII 字符算 2，其余算 1
        /// </summary>
        public static int SubStringLength(string str)
        {
            int length = 0;
            foreach (char c in str)
            {
                length += c > 127 ? 2 : 1;
            }
            return length;
        }
    }
}
