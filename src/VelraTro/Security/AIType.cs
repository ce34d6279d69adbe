/*
 * Bit-flag alarm kinds that can be combined, e.g. Smoke | Fire equals 3.
 */
using System;

namespace VelraTro.Security
{
    [Flags]
    public enum AIType
    {
        None = 0,
        Smoke = 1,
        Fire = 2,
        OfficersDown = 4,
        Hat = 8,
        Inside = 16,
        Cross = 32,
        PeopleGathered = 64,
        Vest = 128
    }
}
