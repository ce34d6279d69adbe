/*
 * Abstract base for IModelBinderFactory; subclasses build the complex-type binder for each
 * parameter.
 */
using System.Reflection;

namespace VelraTro.Security
{
    public abstract class ModelBinderFactory : IModelBinderFactory
    {
        public abstract ModelBinding.ComplexTypeModelBinder GetComplexTypeModelBinder(ParameterInfo parameterInfo);
    }
}
