/*
 * Saves and soft-deletes listing categories. A category is tied to a portal and a language key and
 * has a numeric sort order. Save creates a category when the id is 0 or less and otherwise updates
 * the stored one, returning null on any exception. Delete never removes the row; it only sets
 * IsActive to false.
 */
using System;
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
    /// Summary description for ListingCategoryService
    /// </summary>
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    [System.Web.Script.Services.ScriptService]
    public class ListingCategoryService : System.Web.Services.WebService
    {
        /// <summary>
        /// sortOrderId arrives as text: "5" gives 5, and null or "" gives 0. A non-numeric value
        /// throws in Convert.ToInt32, which ends in the catch and returns null.
        /// </summary>
        [WebMethod]
        public ListingCategory Save(int listingCategoryId,
                       string category,
                       string languageKey,
                       string sortOrderId,string languageCode, int currentPortalId)
        {
            try
            {
                UserInfo objUser = UserController.GetUserByName(User.Identity.Name);
                int userId = objUser.UserID;

                var listingCategory = listingCategoryId > 0 ? GenericController<ListingCategory>.GetById(listingCategoryId) : new ListingCategory();
                listingCategory.PortalId = currentPortalId;
                //replace back tilde `  to '
                listingCategory.Category = category.Replace("`", "'");
                listingCategory.LocalizationValue = languageKey;
                listingCategory.SortOrderId = !string.IsNullOrEmpty(sortOrderId) ? Convert.ToInt32(sortOrderId) : 0;
                // Every save sets IsActive to true, so saving a category that Delete has
                // deactivated makes it active again.
                listingCategory.IsActive = true;
                listingCategory.CreatedByUserId = userId;
                listingCategory.LastModifiedByUserId = userId;

                if (listingCategoryId > 0)
                {
                    GenericController<ListingCategory>.Update(listingCategory);
                }
                else
                {
                    GenericController<ListingCategory>.Create(listingCategory);
                }

                // The localized edit title uses languageCode, which can differ from the category's
                // own languageKey.
                listingCategory.EditButton = listingCategory.EditButton.Replace("title='Edit'", "title='" + Localization.GetString("Edit.Text", MiscLocalization.ResourceFile, languageCode) + "'");

                return listingCategory;
                
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Soft delete: the row stays and only IsActive is cleared.
        /// </summary>
        [WebMethod]
        public void Delete(int listingCategoryId)
        {
            var listingCategory = GenericController<ListingCategory>.GetById(listingCategoryId);
            listingCategory.IsActive = false;
            GenericController<ListingCategory>.Update(listingCategory);
        }
    }
}
