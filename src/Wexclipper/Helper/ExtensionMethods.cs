using System.Collections.Specialized;
using System.Linq;

namespace Wexclipper.Helper
{
    static class ExtensionMethods
    {
        public static string[] AsStringArray(this StringCollection sc)
        {
            string[] arr = new string[sc.Count];
            int i = 0;
            foreach (string s in sc)
            {
                arr[i++] = s;
            }
            return arr;
        }

        public static bool ContainsInTheMiddle(this string subject, char c)
        {
            return subject.Length > 2 && subject.Substring(1, subject.Length - 2).Contains(c);
        }
    }
}
