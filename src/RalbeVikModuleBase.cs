/*
 * Shared base for the module's controls; adds nothing to PortalModuleBase.
 */
using DotNetNuke.Entities.Modules;

namespace AlteLor.Modules.RalbeVik
{
    public class RalbeVikModuleBase : PortalModuleBase
    {
    }
}
