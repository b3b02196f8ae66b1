using System;







namespace Ralralin
{
    public static class DateTimeExtensions
    {
        public static int Age(this DateTime birthDate)
        {
            DateTime currentDate = DateTime.Today;

            int age = currentDate.Year - birthDate.Year;

            // Steps back a year if this year's birthday has not come yet: born 2000-06-10, on
            // 2024-06-09 gives 23.
            if (birthDate.Date > currentDate.AddYears(-age))
            { --age; }

            return age;
        }

        /// <summary>
        /// The program's time of a date: milliseconds from the origin of dates (the recordings' time 0 when they
        /// have no date).
        /// </summary>
        public static double ToMy_DateTime(this DateTime dateTime)
        {
            return (dateTime - DateTime.MinValue).TotalMilliseconds;
        }

        public static string ToMoviaString(this DateTime dateTime)
        {
            // Hours are not padded while the other fields are, e.g. 9:05:03.007.
            return
                $"{dateTime.Hour}:" +
                $"{dateTime.Minute:00}:" +
                $"{dateTime.Second:00}." +
                $"{dateTime.Millisecond:000}";
        }
    }
}
