/*
 * Adapts the provider's AI handle to the AIServiceBase contract. Realtime items and stats are
 * forwarded to IAIHandle.WriteAsync, and the model binder factory is resolved from the container.
 * The producer attribute carries the same name that AISubscriberService puts in
 * DeviceModel.ProducerCode.
 */
using VelraTro.Security.Hardware.JXSmart.Abstractions;
using VelraTro.Security.Model;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace VelraTro.Security.Hardware.JXSmart
{
    [HardwareProducer(Constant.ProviderName)]
    [HardwareVersion("1.0.1")]
    public class AIService : AIServiceBase
    {
        private readonly IAIHandle _handle;
        private readonly IServiceProvider _provider;
        private readonly ILogger _logger;

        public AIService(
            IAIHandle handle,
            ILoggerFactory loggerFactory,
            IServiceProvider provider) : base(loggerFactory)
        {
            _logger = loggerFactory.CreateLogger<AIService>();
            _provider = provider;
            _handle = handle;

            // Makes this service the handle's downstream target. Constructing another instance
            // replaces it.
            _handle.DownstreamService = this;
        }

        public override Task<bool> RealtimeAsync(AIListItem item)
        {
            return _handle.WriteAsync(item);
        }

        public override Task<bool> StatsAsync(AIStats item)
        {
            return _handle.WriteAsync(item);
        }

        protected override IModelBinderFactory GetModelBinderFactory()
        {
            // Resolves the interface that AddSZHJHardware maps to ModelBinderFactory. GetService
            // returns null when nothing is registered.
            return _provider.GetService<Abstractions.IModelBinderFactory>();
        }
    }
}
