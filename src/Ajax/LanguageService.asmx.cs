/*
 * Manages the languages a portal offers. Creating a language also creates its ListingGeneral row
 * with empty content for that language key; ListingGeneralService later reads and updates that row
 * by portal and key. Delete removes the language only when no listing category, job type, job
 * category or area code uses its key. Save returns null on any exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ComponentModel;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Localizations;
using DotNetNuke.Entities.Users;
using DotNetNuke.Services.Localization;

namespace AlteLor.Modules.RalbeVik.Ajax
{
    /// <summary>
    /// Summary description for LanguageService
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class LanguageService : System.Web.Services.WebService
    {
        [WebMethod]
        public Language Save(int languageId, string languageName, string languageKey,string languageCode, int currentPortalId)
        {
            try
            {
                UserInfo objUser = UserController.GetUserByName(User.Identity.Name);
                int userId = objUser.UserID;

                var language = languageId > 0 ? GenericController<Language>.GetById(languageId) : new Language();
                language.PortalId = currentPortalId;
                //replace back tilde ` to '
                language.LanguageName = languageName.Replace("`", "'");
                language.LocalizationValue = languageKey;
                language.CreatedByUserId = userId;
                language.LastModifiedByUserId = userId;

                // Runs only when languageId is exactly 0. It seeds the one ListingGeneral row per
                // portal and language key that ListingGeneralService.Save and GetData expect to
                // find.
                if (languageId == 0)
                {
                    var listingGeneral = new ListingGeneral()
                    {
                        PortalId = language.PortalId,
                        GeneralValue = "",
                        LocalizationValue = languageKey,
                        CreatedByUserId = userId,
                        LastModifiedByUserId = userId
                    };
                    GenericController<ListingGeneral>.Create(listingGeneral);
                }

                // A positive id updates the loaded language; any other id inserts the new one.
                if (languageId > 0)
                {
                    GenericController<Language>.Update(language);
                }
                else
                {
                    GenericController<Language>.Create(language);
                    
                }

                // The edit-button title is localized in languageCode, the UI language, not in the
                // language being saved.
                language.EditButton = language.EditButton.Replace("title='Edit'", "title='" + Localization.GetString("Edit.Text", MiscLocalization.ResourceFile, languageCode) + "'");
                return language;
            }
            catch (Exception)
            {
                return null;
            }
        }

        [WebMethod]
        public List<Language> GetAll(int currentPortalId)
        {
            // Only languages of the given portal are returned.
            return GenericController<Language>.GetAll().Where(c=>c.PortalId == currentPortalId).ToList();
        }

        [WebMethod]
        public bool Delete(int languageId,int currentPortalId)
        {
            var language = GenericController<Language>.GetById(languageId);
            // The ListingGeneral row is fetched up front so it can be removed together with the
            // language.
            var listingGeneral = ListingGeneralController.GetByLanguage(currentPortalId, language.LocalizationValue);
            //check is language been used anywhere
            var languageUsedInListingCategory = ListingCategoryController.IsActive(language.LocalizationValue, currentPortalId);
            var languageUsedInType = JobTypeController.Exist(language.LocalizationValue, currentPortalId);
            var languageUsedInCategory = JobCategoryController.Exist(language.LocalizationValue, currentPortalId);
            var languageUsedInAreaCode = AreaCodeController.Exist(language.LocalizationValue, currentPortalId);

            // All four usage checks must be false. A single use anywhere leaves both rows in place
            // and returns false.
            if (languageUsedInListingCategory == false && languageUsedInType == false && languageUsedInCategory == false && languageUsedInAreaCode == false)
            {
                if (listingGeneral != null)
                {
                    GenericController<ListingGeneral>.Delete(listingGeneral);
                }
                GenericController<Language>.Delete(language);
                return true;
            }
            return false;

        }
    }
}
