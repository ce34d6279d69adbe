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
        private static Assembly _thisAssembly;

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
