/*
 * Base for AI device services: ExecuteAsync finds the public method named after the data type plus
 * "Async" by reflection, e.g. "Realtime" gives RealtimeAsync, turns a raw byte buffer into that
 * method's parameter type with the subclass's binder, then invokes and awaits it.
 */
using VelraTro.Model;
using VelraTro.Security.Model;
using Microsoft.Extensions.Logging;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace VelraTro.Security
{
    public abstract class AIServiceBase : IHardwareService, IDependency
    {
        protected AIServiceBase(ILoggerFactory loggerFactory)
        {
        }

        public abstract Task<bool> RealtimeAsync(AIListItem item);

        public abstract Task<bool> StatsAsync(AIStats item);

        protected abstract IModelBinderFactory GetModelBinderFactory();

        public async Task<object> ExecuteAsync(string dataType, object model)
        {
            // An unknown dataType gives null here, so the next line throws NullReferenceException;
            // an overloaded name throws AmbiguousMatchException.
            MethodInfo method = GetType().GetMethod(dataType + "Async");
            ParameterInfo parameter = method.GetParameters()[0];
            // Only a byte array aimed at a parameter that is not byte[] is bound, decoded as
            // UTF-8; any other model is passed through as it is.
            if (model is byte[] buffer && parameter.ParameterType != typeof(byte[]))
            {
                model = GetModelBinderFactory().GetComplexTypeModelBinder(parameter).Bind(buffer, Encoding.UTF8);
            }
            // Awaiting through dynamic turns the Task<bool> result into a boxed bool, e.g. true
            // from RealtimeAsync.
            return await (dynamic)method.Invoke(this, new[] { model });
        }
    }
}
