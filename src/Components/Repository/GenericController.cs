/*
 * Wraps the DotNetNuke DataContext repository for any DomainObject type with static create, read,
 * update and delete calls. Each call opens its own DataContext and disposes it before returning,
 * so no context is shared between calls. Create and Update stamp the audit fields before writing.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Web;
using DotNetNuke.Data;
using DotNetNuke.Entities.Portals;
using AlteLor.Modules.RalbeVik.Components.Domain;

#endregion

namespace AlteLor.Modules.RalbeVik.Components.Repository {
    public class GenericController<T> where T : DomainObject {
        public static void Create(T t) {
            var context = DataContext.Instance();
            try {
                // Created is set only while it is still DateTime.MinValue, so a creation time
                // supplied by the caller is kept.
                if (t.Created.CompareTo(DateTime.MinValue) == 0) {
                    t.Created = DateTime.Now;
                }
                t.LastModified = DateTime.Now;
                // If reading PortalSettings.Current.UserId throws, user id 1 is used instead.
                int userId;
                try {
                    userId = PortalSettings.Current.UserId;
                }
                catch (Exception) {
                    userId = 1;
                }
                // Only user ids that are still zero are filled in, so ids the caller already set
                // are kept.
                if (t.CreatedByUserId == 0) {
                    t.CreatedByUserId = userId;
                }
                if (t.LastModifiedByUserId == 0) {
                    t.LastModifiedByUserId = userId;
                }
                var rep = context.GetRepository<T>();
                rep.Insert(t);
            }
            finally {
                if (context != null) {
                    context.Dispose();
                }
            }
        }

        public static void Delete(int itemId) {
            // Looks the row up by id first, then deletes that entity.
            var t = GetById(itemId);
            Delete(t);
        }

        public static void Delete(T t) {
            using (var context = DataContext.Instance()) {
                var rep = context.GetRepository<T>();
                rep.Delete(t);
            }
        }

        public static IEnumerable<T> GetAll() {
            IEnumerable<T> results;
            using (var context = DataContext.Instance()) {
                var rep = context.GetRepository<T>();
                results = rep.Get();
            }
            return results;
        }

        public static T GetById(int itemId) {
            T result;
            using (var context = DataContext.Instance()) {
                var rep = context.GetRepository<T>();
                result = rep.GetById(itemId);
            }
            return result;
        }

        public static void Update(T t) {
            var context = DataContext.Instance();
            try {
                // LastModified is always refreshed, but LastModifiedByUserId is filled in only
                // when it is zero. An id kept from an earlier save is therefore not replaced by
                // the current user.
                t.LastModified = DateTime.Now;
                int userId;
                try {
                    userId = PortalSettings.Current.UserId;
                }
                catch (Exception) {
                    userId = 1;
                }
                if (t.LastModifiedByUserId == 0) {
                    t.LastModifiedByUserId = userId;
                }
                var rep = context.GetRepository<T>();
                rep.Update(t);
            }
            finally {
                if (context != null) {
                    context.Dispose();
                }
            }
        }
    }
}
