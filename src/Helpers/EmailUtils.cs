/*
 * Validates an email address with a case-insensitive pattern anchored to the whole string, also
 * rejecting an address that ends in a dot.
 */
using System.Text.RegularExpressions;

namespace RalleLia.Helpers
{
    public class EmailUtils
    {
        public const string MatchEmailPattern =
            @"[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*" +
            @"@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?";

        public static bool IsEmail(string email)
        {
            // A null email makes Regex.IsMatch throw.
            return (Regex.IsMatch(email, "^(?:" + MatchEmailPattern + @")\z", RegexOptions.IgnoreCase) && !email.EndsWith("."));
        }
    }
}
