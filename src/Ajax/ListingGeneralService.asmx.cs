/*
 * Reads and writes a portal's general listing text for one language. Both methods look up the
 * ListingGeneral row by portal and language code; LanguageService.Save creates that row when a
 * language is added. Neither method checks that a row was found, so the language must already
 * exist with its row.
 */
using System;
using System.Web;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.ComponentModel;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;
using DotNetNuke.Entities.Users;

namespace AlteLor.Modules.RalbeVik.Ajax

{
    /// <summary>
    /// Summary description for ListingGeneralService
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class ListingGeneralService : System.Web.Services.WebService
    {

        [WebMethod]
        public void Save(string languageCode, string content, int currentPortalId)
        {
            UserInfo objUser = UserController.GetUserByName(User.Identity.Name);
            int userId = objUser.UserID;

            // Only GeneralValue and the modifier are changed; the portal, language key and creator
            // stay as they were when the row was created.
            var listingGeneral = ListingGeneralController.GetByLanguage(currentPortalId, languageCode);
            //replace back tilde `  to '
            listingGeneral.GeneralValue = content.Replace("`", "'");
            listingGeneral.LastModifiedByUserId = userId;
            GenericController<ListingGeneral>.Update(listingGeneral);
        }

        [WebMethod]
        public string GetData(string languageCode, int currentPortalId)
        {
            var listingGeneral = ListingGeneralController.GetByLanguage(currentPortalId, languageCode);
            // For a freshly created language this is the empty string seeded by
            // LanguageService.Save.
            return listingGeneral.GeneralValue;
        }
    }
}
