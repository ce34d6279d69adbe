// Part of the stand-in for a CAP message broker (see InMemoryQueue): one consumer group's client.
using DotNetCore.CAP.Messages;
using DotNetCore.CAP.Transport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;

namespace Microsoft.Extensions.DependencyInjection
{
    public class InMemoryQueueClient : IConsumerClient
    {
        private readonly Channel<TransportMessage> _messages = Channel.CreateUnbounded<TransportMessage>();

        public InMemoryQueueClient(string groupName)
        {
            GroupName = groupName;
        }

        public string GroupName { get; }

        public ICollection<string> Topics { get; private set; } = new List<string>();

        public BrokerAddress BrokerAddress => new BrokerAddress("InMemory", null);

        public Func<TransportMessage, object, Task> OnMessageCallback { get; set; }

        public Action<LogMessageEventArgs> OnLogCallback { get; set; }

        public void Post(TransportMessage message)
        {
            _messages.Writer.TryWrite(message);
        }

        public Task<ICollection<string>> FetchTopicsAsync(IEnumerable<string> topicNames)
        {
            return Task.FromResult<ICollection<string>>(topicNames.ToList());
        }

        public Task SubscribeAsync(IEnumerable<string> topics)
        {
            Topics = topics.ToList();
            return Task.CompletedTask;
        }

        public async Task ListeningAsync(TimeSpan timeout, CancellationToken cancellationToken)
        {
            await foreach (TransportMessage message in _messages.Reader.ReadAllAsync(cancellationToken))
            {
                await OnMessageCallback(message, null);
            }
        }

        /// <summary>
        /// Commit and reject do nothing in this stub, so messages are neither acknowledged nor
        /// requeued, unlike CAP's broker clients such as RabbitMQ's, which ack or reject each
        /// delivery.
        /// </summary>
        public Task CommitAsync(object sender)
        {
            return Task.CompletedTask;
        }

        public Task RejectAsync(object sender)
        {
            return Task.CompletedTask;
        }

        public ValueTask DisposeAsync()
        {
            _messages.Writer.TryComplete();
            return ValueTask.CompletedTask;
        }
    }
}
