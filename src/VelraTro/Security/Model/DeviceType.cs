/*
 * Device kinds; Ai, the only value, is the kind GetHardwareService requires.
 */
namespace VelraTro.Security.Model
{
    public enum DeviceType
    {
        Ai
    }
}
