/*
 * Supplies the binder that turns raw bytes into a given parameter's type.
 */
using System.Reflection;

namespace VelraTro.Security
{
    public interface IModelBinderFactory
    {
        ModelBinding.ComplexTypeModelBinder GetComplexTypeModelBinder(ParameterInfo parameterInfo);
    }
}
