/*
 * Registers the provider's services in one call. It registers public concrete types from the
 * assembly that holds ThisAssembly as singletons and adds the subscriber and the model binder
 * factory. It then gives a named HttpClient a retry policy and builds the process-wide AutoMapper
 * instance.
 */
using AutoMapper;
using VelraTro.AutoMapper;
using VelraTro.Hardware.SZHJ;
using VelraTro.Model;
using VelraTro.Security;
using VelraTro.Security.Hardware.JXSmart;
using VelraTro.Security.Hardware.JXSmart.Subscriber;
using VelraTro.Security.Model;
using Microsoft.Extensions.Http;
using Polly;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddSZHJHardware(this IServiceCollection services)
        {
            foreach (Type type in ThisTypes())
            {
                // A type is registered once for each interface that itself satisfies
                // Implemented<IDependency>(), not counting IDependency itself. One class can
                // therefore serve several such interfaces.
                foreach (Type service in type.GetInterfaces().Where(i => i != typeof(IDependency) && i.Implemented<IDependency>()))
                {
                    services.AddSingleton(service, type);
                }

                // Hardware services are also registered under IHardwareService. Several matching
                // types produce several registrations under that one interface.
                if (HardwareServiceType.IsAssignableFrom(type))
                {
                    services.AddSingleton(HardwareServiceType, type);
                }
            }

            services.AddSingleton<IAISubscriberService, AISubscriberService>();
            services.AddSingleton<VelraTro.Security.Hardware.JXSmart.Abstractions.IModelBinderFactory,
                VelraTro.Security.Hardware.JXSmart.ModelBinderFactory>();
            // Requests on this named client are retried up to three times, one second apart, on
            // HttpRequestException or any listed status code. A single call can therefore take
            // four attempts.
            services.AddHttpClient(Constant.ProviderName)
                .AddPolicyHandler(Policy<HttpResponseMessage>
                    .Handle<HttpRequestException>()
                    .OrResult(r => httpStatusCodesWorthRetrying.Contains(r.StatusCode))
                    .WaitAndRetryAsync(3, attempt => TimeSpan.FromSeconds(1)));

            // Mapper is static, so each call rebuilds it and replaces the instance used across the
            // whole process.
            AutoMapperConfiguration.Mapper = new MapperConfiguration(c => c.AddProfile<AutoMapperConfigure>()).CreateMapper();
            return services;
        }

        private static Assembly _thisAssembly;

        /// <summary>
        /// Lazily caches the assembly found through the ThisAssembly marker type.
        /// </summary>
        private static Assembly ThisAssembly
        {
            get
            {
                if (_thisAssembly == null)
                {
                    _thisAssembly = typeof(ThisAssembly).Assembly;
                }

                return _thisAssembly;
            }
        }

        private static System.Collections.Generic.IEnumerable<Type> ThisTypes()
        {
            return ThisAssembly.ExportedTypes
                .Where(t => t.IsClass
                    && !t.IsAbstract
                    && t.Implemented<IDependency>());
        }

        private static readonly Type HardwareServiceType = typeof(IHardwareService);

        private static readonly HttpStatusCode[] httpStatusCodesWorthRetrying = {
            HttpStatusCode.NotFound, // 404
            HttpStatusCode.RequestTimeout, // 408
            HttpStatusCode.InternalServerError, // 500
            HttpStatusCode.BadGateway, // 502
            HttpStatusCode.ServiceUnavailable, // 503
            HttpStatusCode.GatewayTimeout // 504
        };
    }
}
