/*
 * Repository for candidate file records that adds nothing to the generic controller.
 */
using AlteLor.Modules.RalbeVik.Components.Domain;

namespace AlteLor.Modules.RalbeVik.Components.Repository
{
    public class CandidateFileController : GenericController<CandidateFile>
    {
    }
}
