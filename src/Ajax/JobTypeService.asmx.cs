/*
 * Saves and deletes job types for the admin pages. Save creates a type when the id is 0 or less
 * and otherwise updates the stored one; it returns the entity with a localized edit-button title,
 * or null if any step throws. Delete refuses while an active job listing still uses the type.
 */
using System;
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
    /// Summary description for JobTypeService
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class JobTypeService : System.Web.Services.WebService
    {

        /// <summary>
        /// Any exception, including a current user that cannot be resolved, is swallowed and
        /// reported to the caller as null.
        /// </summary>
        [WebMethod]
        public JobType Save(int jobTypeId, string jobTypeValue, string languageKey, string languageCode, int currentPortalId)
        {
            try
            {
                UserInfo objUser = UserController.GetUserByName(User.Identity.Name);
                int userId = objUser.UserID;

                var jobType = jobTypeId > 0 ? GenericController<JobType>.GetById(jobTypeId) : new JobType();

                jobType.PortalId = currentPortalId;
                //replace back tilde `  to '
                jobType.JobTypeValue = jobTypeValue.Replace("`", "'");
                jobType.LocalizationValue = languageKey;
                // Both creator and modifier are set to the current user, on update as well as on
                // create.
                jobType.CreatedByUserId = userId;
                jobType.LastModifiedByUserId = userId;

                if (jobTypeId > 0)
                {
                    GenericController<JobType>.Update(jobType);
                }
                else
                {
                    GenericController<JobType>.Create(jobType);
                }

                jobType.EditButton = jobType.EditButton.Replace("title='Edit'", "title='" + Localization.GetString("Edit.Text", MiscLocalization.ResourceFile, languageCode) + "'");
                return jobType;
            }
            catch (Exception)
            {
                return null;
            }
        }

        [WebMethod]
        public bool Delete(int jobTypeId)
        {
            // Only active listings block deletion; a type used only by inactive listings is still
            // deleted, and the method returns true.
            var items = GenericController<JobListing>.GetAll().Where(j => j.JobTypeId == jobTypeId && j.IsActive);
            if (!items.Any())
            {
                var jobType = GenericController<JobType>.GetById(jobTypeId);
                GenericController<JobType>.Delete(jobType);
                return true;
            }
            return false;
        }
    }
}
