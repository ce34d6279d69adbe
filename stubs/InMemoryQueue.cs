// Stand-in for a CAP message broker (RabbitMQ, Kafka and the like, none of whose CAP transports is served here):
// an in-process queue that hands each sent message to every consumer group subscribed to its name.
using DotNetCore.CAP;
using DotNetCore.CAP.Messages;
using DotNetCore.CAP.Transport;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.Extensions.DependencyInjection
{
    public class InMemoryQueue : ITransport, IConsumerClientFactory, ICapOptionsExtension
    {
        private readonly ConcurrentQueue<InMemoryQueueClient> _clients = new ConcurrentQueue<InMemoryQueueClient>();

        public BrokerAddress BrokerAddress => new BrokerAddress("InMemory", null);

        public void AddServices(IServiceCollection services)
        {
            services.AddSingleton(new CapMessageQueueMakerService("InMemory"));
            services.AddSingleton<ITransport>(this);
            services.AddSingleton<IConsumerClientFactory>(this);
        }

        public Task<IConsumerClient> CreateAsync(string groupName, byte groupConcurrent)
        {
            InMemoryQueueClient client = new InMemoryQueueClient(groupName);
            _clients.Enqueue(client);
            return Task.FromResult<IConsumerClient>(client);
        }

        public Task<OperateResult> SendAsync(TransportMessage message)
        {
            foreach (InMemoryQueueClient client in _clients.Where(c => c.Topics.Contains(message.GetName())))
            {
                Dictionary<string, string> headers = new Dictionary<string, string>(message.Headers);
                headers[Headers.Group] = client.GroupName;
                client.Post(new TransportMessage(headers, message.Body));
            }
            return Task.FromResult(OperateResult.Success);
        }
    }
}
