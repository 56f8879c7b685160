using System;
using System.Text.RegularExpressions;

namespace RalleLia.BL
{
    public class EmailUtils
    {
        /// <summary>
        /// Specifies the pattern to match valid email addresses
        /// </summary>
        public const String MatchEmailPattern = @"[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?";

        /// <summary>
        /// Return true if the provided email address is valid
        /// </summary>
        /// <param name="email"></param>
        /// <returns></returns>
        public static bool IsEmail(string email)
        {
            return Regex.IsMatch(email, @"\A(?:" + MatchEmailPattern + @")\z", RegexOptions.IgnoreCase) && !email.EndsWith(".");
        }
    }
}
