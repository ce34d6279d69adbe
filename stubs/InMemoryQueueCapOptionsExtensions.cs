// Part of the stand-in for a CAP message broker (see InMemoryQueue): registers it on CAP's options.
using DotNetCore.CAP;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class InMemoryQueueCapOptionsExtensions
    {
        public static CapOptions UseInMemoryQueue(this CapOptions options)
        {
            options.RegisterExtension(new InMemoryQueue());
            return options;
        }
    }
}
