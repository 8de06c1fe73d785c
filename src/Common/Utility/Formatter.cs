namespace ERPManager.Common.Utility
{
    public static class Formatter
    {
        /// <summary>
        /// yyyyMMdd 를 구분자로 나눕니다. 예) Date("20261213", ".") = 2026.12.13
        /// </summary>
        public static string Date(string szDate, string szSeparator)
        {
            return szDate.Substring(0, 4) + szSeparator + szDate.Substring(4, 2) + szSeparator + szDate.Substring(6, 2);
        }

        /// <summary>
        /// HHmmss 를 HH:mm:ss 로 나눕니다. 예) Time("164337") = 16:43:37
        /// </summary>
        public static string Time(string szTime)
        {
            return szTime.Substring(0, 2) + ":" + szTime.Substring(2, 2) + ":" + szTime.Substring(4, 2);
        }
    }
}
