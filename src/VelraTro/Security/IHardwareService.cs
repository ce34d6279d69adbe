/*
 * Common entry for device services: run a named data type on a model.
 */
using System.Threading.Tasks;

namespace VelraTro.Security
{
    public interface IHardwareService
    {
        Task<object> ExecuteAsync(string dataType, object model);
    }
}
