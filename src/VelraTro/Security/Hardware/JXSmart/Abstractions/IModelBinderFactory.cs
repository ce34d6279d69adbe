/*
 * Vendor-scoped name for the base binder factory contract; it adds no members.
 */
namespace VelraTro.Security.Hardware.JXSmart.Abstractions
{
    public interface IModelBinderFactory : Security.IModelBinderFactory
    {
    }
}
