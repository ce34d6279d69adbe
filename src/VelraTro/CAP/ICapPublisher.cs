/*
 * Publishing contract: send any object under a message name; carries the IDependency marker.
 */
using VelraTro.Model;
using System.Threading.Tasks;

namespace VelraTro.CAP
{
    public interface ICapPublisher : IDependency
    {
        Task PublishAsync<T>(string name, T contentObj);
    }
}
