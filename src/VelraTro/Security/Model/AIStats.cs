/*
 * Per-snapshot summary: counts of detections without a hat or a vest, a yes/no flag for each other
 * alarm kind, and an overall alarm flag.
 */
using VelraTro.Model;

namespace VelraTro.Security.Model
{
    public class AIStats : BaseImageEntity
    {
        public int NoHats { get; set; }

        public int NoVests { get; set; }

        public bool IsInside { get; set; }

        public bool IsCross { get; set; }

        public bool IsFire { get; set; }

        public bool IsSmoke { get; set; }

        public bool IsOfficersDown { get; set; }

        public bool IsPeopleGathered { get; set; }

        public bool IsAlarm { get; set; }
    }
}
