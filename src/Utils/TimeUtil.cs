using System;

namespace Utils
{
    public static class TimeUtil
    {
        public static int GetCurentUnixTimeStamp()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        public static DateTime UnixTimeStampToDateTime(int timeStamp)
        {
            return DateTimeOffset.FromUnixTimeSeconds(timeStamp).LocalDateTime;
        }

        // true when time falls on a later calendar day than prevTime (daily resets)
        public static bool IsLater(int time, int prevTime)
        {
            return UnixTimeStampToDateTime(time).Date > UnixTimeStampToDateTime(prevTime).Date;
        }
    }
}
