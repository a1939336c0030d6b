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

            var jobListingGeneral = ListingGeneralController.GetByLanguage(currentPortalId, languageCode);
            //replace back tilde `  to '
            jobListingGeneral.GeneralValue = content.Replace("`", "'");
            jobListingGeneral.LastModifiedByUserId = userId;
            GenericController<ListingGeneral>.Update(jobListingGeneral);
        }

        [WebMethod]
        public string GetData(string languageCode, int currentPortalId)
        {
            var jobListingGeneral = ListingGeneralController.GetByLanguage(currentPortalId, languageCode);
            return jobListingGeneral.GeneralValue;
        }
    }
}
