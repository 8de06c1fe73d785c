using System;

namespace ERPManager.Common.Utility
{
    public static class DateHelper
    {
        /// <summary>
        /// 오늘 날짜 (yyyyMMdd)
        /// </summary>
        public static string CurrentDate()
        {
            return DateTime.Now.ToString("yyyyMMdd");
        }

        /// <summary>
        /// 현재 시간 (HHmmss)
        /// </summary>
        public static string CurrentTime()
        {
            return DateTime.Now.ToString("HHmmss");
        }
    }
}
