/*
 * Shared UI strings such as button captions, prompts and validation messages, read from the
 * module's Global resource file, plus two helpers that turn booleans into localized Yes/No text
 * and back. Each property access does a fresh lookup.
 */
using DotNetNuke.Services.Localization;
using System;

namespace AlteLor.Modules.RalbeVik.Localizations
{
    public class MiscLocalization
    {
        /// <summary>
        /// Public, unlike the data-table path, so callers can pass it to Localization.GetString for
        /// keys not wrapped here.
        /// </summary>
        public static string ResourceFile
        {
            get
            {
                return "DesktopModules/RalbeVik/App_LocalResources/Global";
            }
        }

        public static string TellAFriend { get { return Localization.GetString("TellAFriend.Text", ResourceFile); } }
        public static string SelectFile { get { return Localization.GetString("SelectFile.Text", ResourceFile); } }
        public static string All { get { return Localization.GetString("All.Text", ResourceFile); } }
        public static string Filter { get { return Localization.GetString("Filter.Text", ResourceFile); } }
        public static string SendEmail { get { return Localization.GetString("SendEmail.Text", ResourceFile); } }
        public static string NoItemsFound { get { return Localization.GetString("NoItemsFound.Text", ResourceFile); } }
        public static string Edit { get { return Localization.GetString("Edit.Text", ResourceFile); } }
        public static string Add { get { return Localization.GetString("Add.Text", ResourceFile); } }
        public static string Update { get { return Localization.GetString("Update.Text", ResourceFile); } }
        public static string Warning { get { return Localization.GetString("Warning.Text", ResourceFile); } }
        public static string Ok { get { return Localization.GetString("Ok.Text", ResourceFile); } }
        public static string Yes { get { return Localization.GetString("Yes.Text", ResourceFile); } }
        public static string No { get { return Localization.GetString("No.Text", ResourceFile); } }
        public static string Cancel { get { return Localization.GetString("Cancel.Text", ResourceFile); } }
        public static string Required { get { return Localization.GetString("Required.Text", ResourceFile); } }
        public static string CantDelete { get { return Localization.GetString("CantDelete.Text", ResourceFile); } }
        public static string WrongEmailFormat { get { return Localization.GetString("WrongEmailFormat.Text", ResourceFile); } }
        public static string WantDelete { get { return Localization.GetString("WantDelete.Text", ResourceFile); } }
        public static string Message { get { return Localization.GetString("Message.Text", ResourceFile); } }
        public static string Files { get { return Localization.GetString("Files.Text", ResourceFile); } }

        /// <summary>
        /// Uses the same Yes.Text and No.Text keys as the Yes and No properties, so display and
        /// parsing agree.
        /// </summary>
        public static string ShowYesNoText(bool value)
        {
            if (value)
                return Localization.GetString("Yes.Text", ResourceFile);

            return Localization.GetString("No.Text", ResourceFile);
        }
        /// <summary>
        /// Parsing rule: "true" or "false" in any letter case parse directly; any other text is
        /// true only when it matches the localized Yes text, ignoring case. Example: "TRUE" gives
        /// true; if Yes.Text resolves to "Oui", then "oui" gives true and "Non" gives false. A null
        /// value throws NullReferenceException at ToLower.
        /// </summary>
        public static bool GetBoolFromString(string value)
        {
            // Boolean.Parse also ignores case, so every value that passes this lowercase check
            // parses without error.
            if(value.ToLower() == "true" || value.ToLower() == "false")
                return Boolean.Parse(value);

            return value.ToLower() == Localization.GetString("Yes.Text", ResourceFile).ToLower();
        }
    }
}
