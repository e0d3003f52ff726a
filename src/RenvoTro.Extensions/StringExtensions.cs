using System;

namespace RenvoTro.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Returns the string that comes after the target string, only if the target string
        /// occurs at the start of the input string. Returns null if otherwise.
        /// </summary>
        /// <param name="subject">The input string.</param>
        /// <param name="startingWith">The string to look for at the start of the input string.</param>
        public static string GetStringAfter(this String subject, String startingWith)
        {
            // An empty startingWith always matches, so the whole subject comes back; a null
            // startingWith throws instead of returning null.
            if (subject.StartsWith(startingWith))
            {
                return subject.Substring(startingWith.Length);
            }
            return null;
        }

        /// <summary>
        /// Returns the string that comes before the target string, only if the target string
        /// occurs at the end of the input string. Returns null if otherwise.
        /// </summary>
        /// <param name="subject">The input string.</param>
        /// <param name="endingWith">The string to look for at the end of the input string.</param>
        public static string GetStringBefore(this String subject, String endingWith)
        {
            if (subject.EndsWith(endingWith))
            {
                // For example, "file.txt" ending with ".txt" keeps the first 8 - 4 = 4 characters,
                // "file".
                return subject.Substring(0, subject.Length - endingWith.Length);
            }
            return null;
        }

        /// <summary>
        /// Returns the string that comes between the start and end target strings, only if the target
        /// strings occur at the start and end of the input string, respectively. Returns null if otherwise.
        /// </summary>
        /// <param name="subject">The input string.</param>
        /// <param name="startingWith">The string to look for at the start of the input string.</param>
        /// <param name="endingWith">The string to look for at the end of the input string.</param>
        public static string GetStringBetween(this String subject, String startingWith, String endingWith)
        {
            String afterStart = GetStringAfter(subject, startingWith);
            if (afterStart != null)
            {
                // The end is matched only in the text left after the start, so the two never
                // overlap: "abc" between "ab" and "bc" gives null.
                return GetStringBefore(afterStart, endingWith);
            }
            return null;
        }
    }
}
