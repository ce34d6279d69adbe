/*
 * Empty marker type whose assembly is located for type scanning.
 */
namespace VelraTro.Hardware.SZHJ
{
    internal class ThisAssembly
    {
    }
}
