/*
 * Forwards each publish unchanged to CAP's own publisher, so callers depend only on the project's
 * single-method ICapPublisher.
 */
using System.Threading.Tasks;

namespace VelraTro.CAP
{
    public class CapPublisher : ICapPublisher
    {
        private readonly DotNetCore.CAP.ICapPublisher _publisher;

        public CapPublisher(DotNetCore.CAP.ICapPublisher publisher)
        {
            _publisher = publisher;
        }

        public Task PublishAsync<T>(string name, T contentObj)
        {
            return _publisher.PublishAsync(name, contentObj);
        }
    }
}
