/*
 * Replaces Polish letters one character at a time: a letter's index in Polskie picks the letter at
 * the same index in Lacinskie, so both strings must stay aligned; "Łódź" becomes "Lodz", other
 * characters stay and null returns null.
 */
using System.Text;

namespace Common.Functions
{
    public static class EncodingTools
    {
        private const string Polskie = "ąćęłńóśźżĄĆĘŁŃÓŚŹŻ";
        private const string Lacinskie = "acelnoszzACELNOSZZ";

        /// <summary>
        /// zamienia polskie litery na łacińskie (ą->a, ł->l, Ż->Z ...) dla usługi www
        /// </summary>
        public static string ToLatin(string s)
        {
            if (s == null)
                return null;
            StringBuilder sb = new StringBuilder(s);
            for (int i = 0; i < sb.Length; i++)
            {
                int idx = Polskie.IndexOf(sb[i]);
                if (idx >= 0)
                    sb[i] = Lacinskie[idx];
            }
            return sb.ToString();
        }
    }
}
