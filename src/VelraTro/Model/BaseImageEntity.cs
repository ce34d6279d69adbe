/*
 * A hardware record with a snapshot: its location, MD5, pixel size and a timestamp.
 */
using System;

namespace VelraTro.Model
{
    public class BaseImageEntity : BaseHardwareEntity
    {
        public string ImageUrl { get; set; }

        public string ImageMD5 { get; set; }

        public int ImageWidth { get; set; }

        public int ImageHeight { get; set; }

        public DateTime Time { get; set; }
    }
}
