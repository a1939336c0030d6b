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
            var array = new char[source.Length];
            var arrayIndex = 0;
            var inside = false;

            foreach (var let in source)
            {
                if (let == '<')
                {
                    inside = true;
                    continue;
                }
                if (let == '>')
                {
                    inside = false;
                    continue;
                }
                if (!inside)
                {
                    array[arrayIndex] = let;
                    arrayIndex++;
                }
            }
            return new string(array, 0, arrayIndex);
        }

        /// <summary>
        /// Turns the HTML character references left in the text into plain characters.
        /// </summary>
        public static string ConvertSpecialCharaters(string source)
        {
            return HttpUtility.HtmlDecode(source);
        }
    }
}
