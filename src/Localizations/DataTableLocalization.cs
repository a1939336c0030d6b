/*
 * Localized paging, count and empty-state texts for data tables, each read through DNN's
 * Localization.GetString from one shared resource file. Nothing is cached, so every property
 * access does a fresh lookup in the culture DNN resolves for the current request.
 */
using DotNetNuke.Services.Localization;

namespace AlteLor.Modules.RalbeVik.Localizations
{
    public class DataTableLocalization
    {
        /// <summary>
        /// Portal-relative resource path given without the ".resx" extension; every property below
        /// reads from it, so changing it moves every lookup at once.
        /// </summary>
        static string ResourceFile
        {
            get
            {
                return "DesktopModules/RalbeVik/App_LocalResources/DataTable";
            }
        }

        public static string Entries
        {
            get
            {
                // Each key follows the "lbl<Name>.Text" pattern and must exist in the DataTable
                // resource file for a translated text to come back.
                return Localization.GetString("lblEntries.Text", ResourceFile);
            }
        }

        public static string Records
        {
            get
            {
                return Localization.GetString("lblRecords.Text", ResourceFile);
            }
        }

        public static string To
        {
            get
            {
                return Localization.GetString("lblTo.Text", ResourceFile);
            }
        }

        public static string Of
        {
            get
            {
                return Localization.GetString("lblOf.Text", ResourceFile);
            }
        }

        public static string NoRecordsFound
        {
            get
            {
                return Localization.GetString("lblNoRecordsFound.Text", ResourceFile);
            }
        }

        public static string First
        {
            get
            {
                return Localization.GetString("lblFirst.Text", ResourceFile);
            }
        }

        public static string Previous
        {
            get
            {
                return Localization.GetString("lblPrevious.Text", ResourceFile);
            }
        }

        public static string Next
        {
            get
            {
                return Localization.GetString("lblNext.Text", ResourceFile);
            }
        }
        
        public static string Last
        {
            get
            {
                return Localization.GetString("lblLast.Text", ResourceFile);
            }
        }

        public static string Show
        {
            get
            {
                return Localization.GetString("lblShow.Text", ResourceFile);
            }
        }

        public static string NoData
        {
            get
            {
                return Localization.GetString("lblNoData.Text", ResourceFile);
            }
        }

        /// <summary>
        /// NoCandidates and NoFiles use the same resource file as the paging texts.
        /// </summary>
        public static string NoCandidates
        {
            get
            {
                return Localization.GetString("lblNoCandidates.Text", ResourceFile);
            }
        }

        public static string NoFiles
        {
            get
            {
                return Localization.GetString("lblNoFiles.Text", ResourceFile);
            }
        }

    }
}
