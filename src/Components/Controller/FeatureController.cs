/*
 * Declares a public class with no fields, properties or methods.
 */
using System.Web.UI.WebControls;
using DotNetNuke.Common;
using DotNetNuke.Entities.Modules;
using AlteLor.Modules.RalbeVik.Components.Domain;
using AlteLor.Modules.RalbeVik.Components.Repository;

namespace AlteLor.Modules.RalbeVik.Components.Controller
{
    public class FeatureController
    {
    }
}
