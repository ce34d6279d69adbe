/*
 * Keeps AI alarms in memory: realtime items go into a thread-safe queue and are logged, lookups
 * filter that queue by channel and image hash, and stats are only logged, never kept. Every method
 * completes synchronously and returns an already finished task.
 */
using VelraTro.Security.Model;
using Microsoft.Extensions.Logging;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace VelraTro.Security
{
    public class AIHandle : IAIHandle
    {
        /// <summary>
        /// Nothing dequeues, so items stay for the life of this instance; enumerating a
        /// ConcurrentQueue reads a snapshot and needs no lock alongside concurrent writers.
        /// </summary>
        private readonly ConcurrentQueue<AIListItem> _items = new ConcurrentQueue<AIListItem>();
        private readonly ILogger _logger;

        public AIHandle(ILogger<AIHandle> logger)
        {
            _logger = logger;
        }

        public AIServiceBase DownstreamService { get; set; }

        public Task<IEnumerable<AIListItem>> GetAsync(string channel, string imageMD5)
        {
            // Exact, case-sensitive match on both values; a null imageMD5 matches items whose hash
            // is null. ToList copies the matches, so later writes do not change the returned set.
            return Task.FromResult<IEnumerable<AIListItem>>(_items.Where(i => i.Channel == channel && i.ImageMD5 == imageMD5).ToList());
        }

        public Task<bool> WriteAsync(AIListItem item)
        {
            // The queue keeps duplicates as separate entries, and this always reports true.
            _items.Enqueue(item);
            _logger.LogInformation("AI alarm {Type} on {Channel}, image {Image}", item.Type, item.Channel, item.ImageUrl);
            return Task.FromResult(true);
        }

        public Task<bool> WriteAsync(AIStats stats)
        {
            // Stats go only to the log; GetAsync never returns them.
            _logger.LogInformation("AI stats on {Channel}: {NoHats} without hat, {NoVests} without vest, fire {IsFire}, smoke {IsSmoke}, image {Image}",
                stats.Channel, stats.NoHats, stats.NoVests, stats.IsFire, stats.IsSmoke, stats.ImageUrl);
            return Task.FromResult(true);
        }
    }
}
