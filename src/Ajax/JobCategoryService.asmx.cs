/*
 * Exposes script-callable web methods that save and delete a portal's job categories through the
 * generic repository. Save loads the category or creates a new one, depending on whether the id is
 * positive. It stamps the category with the current user, persists it, and then localizes the
 * title in its edit-button markup before returning it. Delete refuses to remove a category while
 * any active job listing still uses it.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Web;
using System.Web.Services;
using DotNetNuke.Entities.Users;
using DotNetNuke.Services.Localization;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;
using AlteLor.Modules.RalbeVik.Localizations;

namespace AlteLor.Modules.RalbeVik.Ajax
{
	[WebService(Namespace = "http://tempuri.org/")]
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
	[ToolboxItem(false)]
	[System.Web.Script.Services.ScriptService]
	public class JobCategoryService : WebService
	{
		#region Publics

		[WebMethod]
		public JobCategory Save(int jobCategoryId, string category, string languageKey, string languageCode, int currentPortalId)
		{
			try
			{
				var currentUser = UserController.GetUserByName(User.Identity.Name);
				var userId = currentUser.UserID;
				// An id of zero or below means a new category. For example, jobCategoryId 0
				// creates one, while 3 loads category 3 for update.
				var jobCategory = jobCategoryId > 0 ? GenericController<JobCategory>.GetById(jobCategoryId) : new JobCategory();

				jobCategory.PortalId = currentPortalId;
				// Backticks in the category name are stored as single quotes.
				jobCategory.Category = category.Replace("`", "'");
				jobCategory.LocalizationValue = languageKey;
				jobCategory.CreatedByUserId = userId;
				jobCategory.LastModifiedByUserId = userId;

				if (jobCategoryId > 0)
					GenericController<JobCategory>.Update(jobCategory);
				else
					GenericController<JobCategory>.Create(jobCategory);

				// Runs after Create or Update and swaps the literal title='Edit' for the Edit.Text
				// resource in languageCode, so the returned button markup matches the caller's
				// language.
				jobCategory.EditButton = jobCategory.EditButton.Replace("title='Edit'", "title='" + Localization.GetString("Edit.Text", MiscLocalization.ResourceFile, languageCode) + "'");

				return jobCategory;
			}
			catch (Exception)
			{
				// Any failure, such as a missing user or a failed load or save, reaches the caller
				// as null instead of an exception.
				return null;
			}
		}

		[WebMethod]
		public bool Delete(int jobCategoryId)
		{
			// Only active listings block deletion. Inactive listings in this category do not.
			var items = GenericController<JobListing>.GetAll().Where(c => c.JobCategoryId == jobCategoryId && c.IsActive);
			if (!items.Any())
			{
				var jobCategory = GenericController<JobCategory>.GetById(jobCategoryId);
				GenericController<JobCategory>.Delete(jobCategory);
				return true;
			}
			return false;
		}

		#endregion
	}
}
