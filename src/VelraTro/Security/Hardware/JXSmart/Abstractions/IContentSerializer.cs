/*
 * Vendor-scoped serializer contract: the base Deserialize plus the IDependency marker, nothing
 * more.
 */
using VelraTro.Model;

namespace VelraTro.Security.Hardware.JXSmart.Abstractions
{
    public interface IContentSerializer : Security.IContentSerializer, IDependency
    {
    }
}
