/*
 * Compares two email strings, ignoring leading and trailing semicolons, line breaks, tabs and
 * spaces; two nulls count as equal, one null does not.
 */
using System;


namespace BELTARIA.Agent.Console.Utilities
{
    static class EmailUtility
    {
        public static bool EmailsAreEqual(string email1, string email2)
        {
            if(email1 == email2)
            {
                return true ;
            }

            if(email1 == null || email2 == null)
            {
                return false ;
            }

            char[] emailDelimiterChars = EmailDelimiter.ToCharArray() ;
            return email1.Trim(emailDelimiterChars) == email2.Trim(emailDelimiterChars) ;
        }

        private static string EmailDelimiter = ";\r\n\t " ;
    }
}
