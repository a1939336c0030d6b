/*
 * Appends a DNN-styled message box to a placeholder. The text is HTML-encoded, so any markup in a
 * message shows as plain text. Each method wraps the text in a div with DNN's form message classes
 * for its kind.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AlteLor.Modules.RalbeVik.Helper
{
    public class Messages
    {
        /// <summary>
        /// Placed hidden: the page's script shows it after a successful call.
        /// </summary>
        public static void ShowSuccessMessage(PlaceHolder placeHolder, string message)
        {
            placeHolder.Controls.Add(new LiteralControl("<div class='dnnFormMessage dnnFormSuccess' style='display: none'>" + HttpUtility.HtmlEncode(message) + "</div>"));
        }

        public static void ShowWarning(PlaceHolder placeHolder, string message)
        {
            // Each call adds another box, so several calls on one placeholder stack their messages
            // in call order.
            placeHolder.Controls.Add(new LiteralControl("<div class='dnnFormMessage dnnFormWarning'>" + HttpUtility.HtmlEncode(message) + "</div>"));
        }

        public static void ShowErrorMessage(PlaceHolder placeHolder, string message)
        {
            placeHolder.Controls.Add(new LiteralControl("<div class='dnnFormMessage dnnFormError'>" + HttpUtility.HtmlEncode(message) + "</div>"));
        }
    }
}
