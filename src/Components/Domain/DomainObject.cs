/*
 * Base for every mapped entity: the Id primary key plus creation and modification times and user
 * ids.
 */
using System;

namespace AlteLor.Modules.RalbeVik.Components.Domain
{
    public class DomainObject
    {
        #region Properties

        public int Id { get; set; }
        public DateTime Created { get; set; }
        public DateTime LastModified { get; set; }
        public int CreatedByUserId { get; set; }
        public int LastModifiedByUserId { get; set; }

        #endregion
    }
}
