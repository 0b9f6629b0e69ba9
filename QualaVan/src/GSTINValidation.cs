using System;
using System.Text.RegularExpressions;

namespace QualaVan
{
    public static class GSTINValidation
    {
        const string CodeChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// A GSTIN is a two-digit state code, a PAN (five letters, four digits, a letter), an
        /// entity character, 'Z' and a check character computed from the first 14 characters.
        /// </summary>
        public static bool IsGSTINValid(string gstin)
        {
            if (string.IsNullOrWhiteSpace(gstin) || !Regex.IsMatch(gstin, "^[0-9]{2}[A-Z]{5}[0-9]{4}[A-Z][1-9A-Z]Z[0-9A-Z]$"))
                return false;
            return gstin[14] == CheckCharacter(gstin.Substring(0, 14));
        }

        // Each character's code is weighted 1 and 2 in turn; the product's base-36 digits are
        // summed, and the check character brings the sum to a multiple of 36.
        static char CheckCharacter(string first14)
        {
            int sum = 0;
            for (int i = 0; i < first14.Length; i++)
            {
                int product = CodeChars.IndexOf(first14[i]) * (i % 2 == 0 ? 1 : 2);
                sum += product / 36 + product % 36;
            }
            return CodeChars[(36 - sum % 36) % 36];
        }
    }
}
