/*
 * Provides the JXSmart complex-type binder to the shared Security.ModelBinderFactory. Each
 * GetComplexTypeModelBinder call resolves IContentSerializer from the container again. It then
 * builds a new binder for the given parameter with that serializer and the logger factory. If no
 * serializer is registered, the binder receives null.
 */
using VelraTro.Security.Hardware.JXSmart.Abstractions;
using VelraTro.Security.ModelBinding;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Reflection;

namespace VelraTro.Security.Hardware.JXSmart
{
    internal class ModelBinderFactory : Security.ModelBinderFactory, Abstractions.IModelBinderFactory
    {
        private readonly IServiceProvider _provider;
        private readonly ILoggerFactory _loggerFactory;

        public ModelBinderFactory(
            IServiceProvider provider,
            ILoggerFactory loggerFactory)
        {
            _provider = provider;
            _loggerFactory = loggerFactory;
        }

        public override ComplexTypeModelBinder GetComplexTypeModelBinder(ParameterInfo parameterInfo)
        {
            Abstractions.IContentSerializer contentSerializer = _provider.GetService<Abstractions.IContentSerializer>();
            return new ModelBinding.ComplexTypeModelBinder(parameterInfo, contentSerializer, _loggerFactory);
        }
    }
}
