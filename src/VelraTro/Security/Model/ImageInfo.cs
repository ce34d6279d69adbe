/*
 * Snapshot details; Convert copies Path, Md5, Width and Height onto entities, and does not copy
 * Url or Length.
 */
namespace VelraTro.Security.Model
{
    public class ImageInfo
    {
        public string Url { get; set; }

        public string Md5 { get; set; }

        public int Length { get; set; }

        public int Width { get; set; }

        public int Height { get; set; }

        public string Path { get; set; }
    }
}
