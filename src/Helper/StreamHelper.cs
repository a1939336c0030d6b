using System.IO;

namespace AlteLor.Modules.RalbeVik.Helper
{
    /// <summary>
    /// The stream a PDF is written into; GetBuffer gives its bytes, also after the writer closed it.
    /// </summary>
    public class StreamHelper : MemoryStream
    {
        public new byte[] GetBuffer()
        {
            return ToArray();
        }
    }
}
