/*
 * Turns HTML into plain text in two separate steps: StripTagsCharArray drops every character from
 * a '<' through the next '>', and ConvertSpecialCharacters decodes the character references that
 * remain through HttpUtility.HtmlDecode.
 */
using System.Web;

namespace AlteLor.Modules.RalbeVik.Helper
{
    public class HtmlRemoval
    {
        /// <summary>
        /// Removes HTML tags from the text.
        /// </summary>
        public static string StripTagsCharArray(string source)
        {
            // The result can never be longer than the input, so a buffer of source.Length is
            // enough; a null source throws here.
            var array = new char[source.Length];
            var arrayIndex = 0;
            var inside = false;

            foreach (var character in source)
            {
                if (character == '<')
                {
                    inside = true;
                    continue;
                }
                // A '>' is dropped even outside a tag, so "a > b" gives "a  b".
                if (character == '>')
                {
                    inside = false;
                    continue;
                }
                if (!inside)
                {
                    array[arrayIndex] = character;
                    arrayIndex++;
                }
            }
            return new string(array, 0, arrayIndex);
        }

        /// <summary>
        /// Turns the HTML character references left in the text into plain characters.
        /// </summary>
        public static string ConvertSpecialCharacters(string source)
        {
            return HttpUtility.HtmlDecode(source);
        }
    }
}
