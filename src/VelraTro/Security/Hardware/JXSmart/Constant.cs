/*
 * Provider name that keys CAP topics, the HTTP client and configuration.
 */
using VelraTro.Security.Hardware.JXSmart.Subscriber;

namespace VelraTro.Security.Hardware.JXSmart
{
    internal static class Constant
    {
        internal const string ProviderName = "9XSmart";
    }
}
