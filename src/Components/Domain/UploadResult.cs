/*
 * Plain result holder that pairs a file id with its file name; it is not mapped to a table.
 */
namespace AlteLor.Modules.RalbeVik.Components.Domain
{
    public class UploadResult
    {
        public int FileId { get; set; }

        public string FileName { get; set; }
    }
}
