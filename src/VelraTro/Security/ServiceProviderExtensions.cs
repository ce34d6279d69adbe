/*
 * Picks a device's service: the first registered IHardwareService whose HardwareProducer name
 * equals the device's producer code, provided the device is Ai and the service derives from
 * AIServiceBase; null when none fits.
 */
using VelraTro.Security.Model;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Linq;
using System.Reflection;

namespace VelraTro.Security
{
    public static class ServiceProviderExtensions
    {
        public static IHardwareService GetHardwareService(this IServiceProvider provider, DeviceModel device)
        {
            // A class without the attribute yields a null name, so it matches only a device whose
            // ProducerCode is null.
            return provider.GetServices<IHardwareService>().FirstOrDefault(s =>
                s.GetType().GetCustomAttribute<HardwareProducerAttribute>()?.Name == device.ProducerCode
                && device.DeviceType == DeviceType.Ai && s is AIServiceBase);
        }
    }
}
