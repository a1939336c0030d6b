/*
 * Static helpers that fill ASP.NET list controls with portal tabs, cultures, languages and the
 * module's lookup data: job types, categories, area codes and listings. Most read entities through
 * GenericController or a specific controller, filter by portal and language code, and sort. Each
 * item's value is the entity id as an invariant string. Methods that add items append to the
 * existing items rather than replacing them, so they suit an empty control filled once, as
 * CandidateList does on first load.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web.UI.WebControls;
using DotNetNuke.Entities.Portals;
using DotNetNuke.Entities.Tabs;
using DotNetNuke.Services.Localization;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Localizations;

namespace AlteLor.Modules.RalbeVik.Components
{
    public class ControlUtilities
    {
        #region Tab

        public static void FillTabs(DropDownList dropDownList, int currentTabId)
        {
            // Passes currentTabId and fixed flags to GetPortalTabs; each item shows the indented
            // tab name and carries the TabID as its value.
            dropDownList.DataSource = TabController.GetPortalTabs(PortalSettings.Current.PortalId, currentTabId,
                true, true, false, true);
            dropDownList.DataValueField = "TabID";
            dropDownList.DataTextField = "IndentedTabName";
            dropDownList.DataBind();
        }

        #endregion

        #region Language

        public static void FillLanguageInfo(DropDownList dropDownList)
        {
            // The key is the text shown and the value is the culture code, so each display text is
            // kept once.
            var items = new Dictionary<String, String>();

            foreach (CultureInfo item in CultureInfo.GetCultures(CultureTypes.SpecificCultures))
            {
                var region = new RegionInfo(item.LCID);
                // A culture is skipped when its display text or its language-region code is
                // already present, so both stay unique. For example, a culture with parent
                // language fr in region CA yields the value fr-CA.
                if (!items.ContainsKey(string.Format("{0} - {1}", region.NativeName, item.Parent.NativeName)) &&
                    !items.ContainsValue(string.Format("{0}-{1}", item.Parent.TwoLetterISOLanguageName,
                        region.TwoLetterISORegionName)))
                    items.Add(string.Format("{0} - {1}", region.NativeName, item.Parent.NativeName),
                        string.Format("{0}-{1}", item.Parent.TwoLetterISOLanguageName,
                            region.TwoLetterISORegionName));
            }

            // Sorting by key orders the list by display text; DataBind replaces the control's
            // items unless AppendDataBoundItems is set.
            dropDownList.DataSource = items.OrderBy(c => c.Key);
            dropDownList.DataValueField = "Value";
            dropDownList.DataTextField = "Key";
            dropDownList.DataBind();
        }

        public static void FillSelectedLanguageInfo(DropDownList dropDownList, bool firstItemIsEmpty)
        {
            var items = new Dictionary<String, String>();
            CultureInfo[] cultureInfos = CultureInfo.GetCultures(CultureTypes.SpecificCultures);

            // The optional blank entry has empty text and value -; the empty key sorts ahead of
            // all others, so it lands first.
            if (firstItemIsEmpty)
            {
                items.Add("", "-");
            }

            foreach (CultureInfo item in cultureInfos)
            {
                var region = new RegionInfo(item.LCID);

                // Only cultures whose language-region code matches a Language record are kept;
                // unlike FillLanguageInfo, codes are not checked for repeats.
                if (!items.ContainsKey(string.Format("{0} - {1}", region.NativeName, item.Parent.NativeName)) &&
                    LanguageController.GetByLocalizationValue(string.Format("{0}-{1}", item.Parent.TwoLetterISOLanguageName,
                    region.TwoLetterISORegionName)) != null)
                    items.Add(string.Format("{0} - {1}", region.NativeName, item.Parent.NativeName),
                        string.Format("{0}-{1}", item.Parent.TwoLetterISOLanguageName,
                            region.TwoLetterISORegionName));
            }

            dropDownList.DataSource = items.OrderBy(c => c.Key);
            dropDownList.DataValueField = "Value";
            dropDownList.DataTextField = "Key";
            dropDownList.DataBind();
        }


        public static void FillLanguages(DropDownList dropDownList, int currentPortalId)
        {
            // Languages of the given portal, ordered by name, each shown by name with its
            // localization code as value.
            IOrderedEnumerable<Language> data = GenericController<Language>.GetAll().Where(c => c.PortalId == currentPortalId).OrderBy(c => c.LanguageName);

            foreach (var result in data)
            {
                dropDownList.Items.Add(new ListItem(result.LanguageName, result.LocalizationValue));
            }
        }

        #endregion

        #region JobType

        public static void FillJobTypes(DropDownList dropDownList, bool firstItemIsEmpty, string languageCode, int currentPortalId)
        {
            // Only job types of the given portal in the given language code, ordered by their
            // text.
            IOrderedEnumerable<JobType> data = GenericController<JobType>.GetAll().Where(c => c.PortalId == currentPortalId && c.LocalizationValue == languageCode).OrderBy(c => c.JobTypeValue);

            if (firstItemIsEmpty)
            {
                // The optional first item has empty text and value 0.
                dropDownList.Items.Add(new ListItem("", "0"));
            }

            foreach (var result in data)
            {
                dropDownList.Items.Add(new ListItem(result.JobTypeValue, result.Id.ToString(CultureInfo.InvariantCulture)));
            }
        }

        #endregion

        #region JobCategory

        public static void FillJobCategories(DropDownList dropDownList, bool firstItemIsEmpty, string languageCode, int currentPortalId)
        {
            // Same pattern as FillJobTypes, for categories: portal and language filter, optional
            // blank item valued 0, then category text with id.
            IOrderedEnumerable<JobCategory> data = GenericController<JobCategory>.GetAll().Where(c => c.PortalId == currentPortalId && c.LocalizationValue == languageCode).OrderBy(c => c.Category);

            if (firstItemIsEmpty)
            {
                dropDownList.Items.Add(new ListItem("", "0"));
            }

            foreach (var result in data)
            {
                dropDownList.Items.Add(new ListItem(result.Category, result.Id.ToString(CultureInfo.InvariantCulture)));
            }
        }
        #endregion

        #region AreaCode

        public static void FillAreaCodes(DropDownList dropDownList, bool firstItemIsEmpty, string languageCode, int currentPortalId)
        {
            // Same pattern for area codes, ordered by the area code text.
            IOrderedEnumerable<AreaCode> data = GenericController<AreaCode>.GetAll().Where(c => c.PortalId == currentPortalId && c.LocalizationValue == languageCode).OrderBy(c => c.AreaCodeValue);

            if (firstItemIsEmpty)
            {
                dropDownList.Items.Add(new ListItem("", "0"));
            }

            foreach (var result in data)
            {
                dropDownList.Items.Add(new ListItem(result.AreaCodeValue, result.Id.ToString(CultureInfo.InvariantCulture)));
            }
        }
        #endregion

        #region ActiveStatus

        public static void FillActiveStatus(DropDownList dropDownList)
        {
            // The values True and False are strings that bool parsing accepts; only the shown text
            // is localized.
            dropDownList.Items.Add(new ListItem(Localization.GetString("Yes.Text", MiscLocalization.ResourceFile), "True"));
            dropDownList.Items.Add(new ListItem(Localization.GetString("No.Text", MiscLocalization.ResourceFile), "False"));
        }

        #endregion

        #region Rotator

        public static void FillRotatorSelectionMethod(DropDownList dropDownList)
        {
            // Values S and R go with the localized Selected and Random texts.
            dropDownList.Items.Add(new ListItem(Localization.GetString("Selected.Text", MiscLocalization.ResourceFile), "S"));
            dropDownList.Items.Add(new ListItem(Localization.GetString("Random.Text", MiscLocalization.ResourceFile), "R"));
        }

        #endregion

        #region Check boxes

        /// <summary>
        /// Overload for a CheckBoxList; JobCategoryController supplies the items already built as
        /// ListItems for the language code.
        /// </summary>
        public static void FillJobCategories(CheckBoxList checkBoxList, bool addChangeColorEvent, string languageCode)
        {
            var items = JobCategoryController.GetArrayList(languageCode);

            foreach (var item in items)
            {
                // With addChangeColorEvent, each checkbox gets an onclick that calls the client
                // function changeColor with itself.
                if (addChangeColorEvent)
                    ((ListItem)item).Attributes.Add("onclick", "changeColor(this);");

                checkBoxList.Items.Add((ListItem)item);
            }
        }

        public static void FillJobTypes(CheckBoxList checkBoxList, bool addChangeColorEvent, string languageCode)
        {
            // Same as the category overload, with items from JobTypeController.
            var items = JobTypeController.GetArrayList(languageCode);

            foreach (var item in items)
            {
                if (addChangeColorEvent)
                    ((ListItem)item).Attributes.Add("onclick", "changeColor(this);");

                checkBoxList.Items.Add((ListItem)item);
            }
        }

        public static void FillAreaCodes(CheckBoxList checkBoxList, bool addChangeColorEvent, string languageCode)
        {
            // Same as the category overload, with items from AreaCodeController.
            var items = AreaCodeController.GetArrayList(languageCode);

            foreach (var item in items)
            {
                if (addChangeColorEvent)
                    ((ListItem)item).Attributes.Add("onclick", "changeColor(this);");

                checkBoxList.Items.Add((ListItem)item);
            }
        }

        #endregion

        #region JobListing
        public static void FillJobListings(DropDownList dropDownList, string languageCode, int currentPortalId)
        {
            // Only active listings of the portal, ordered by listing number as text.
            IOrderedEnumerable<JobListing> data = GenericController<JobListing>.GetAll().Where(c => c.PortalId == currentPortalId && c.IsActive == true).OrderBy(c => c.JobListingNumber);
            // The All item, valued 0, always comes first; CandidateList's export treats 0 as every
            // candidate of the portal.
            dropDownList.Items.Add(new ListItem("All", "0"));
            foreach (var result in data)
            {
                // One position lookup per listing. The position text in languageCode is used, or
                // an empty string when that language has none, which gives text such as 12 ().
                var listingPositions = ListingPositionController.GetByJobListing(result.Id);
                var listingPosition = listingPositions.FirstOrDefault(c => c.LocalizationValue == languageCode);
                var position = listingPosition != null ? listingPosition.Position : "";

                dropDownList.Items.Add(new ListItem(result.JobListingNumber + " (" + position + ")", result.Id.ToString(CultureInfo.InvariantCulture)));

            }
        }
        #endregion
    }
}
