/*
 * Empty marker for hardware records; BaseHardwareEntity implements it.
 */
namespace VelraTro.Security.Model
{
    public interface IHardwareEntity
    {
    }
}
