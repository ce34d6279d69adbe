/*
 * Alarm store contract: record realtime items and stats, look items up by channel and image MD5,
 * and hold a settable downstream AI service.
 */
using VelraTro.Model;
using VelraTro.Security.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace VelraTro.Security
{
    public interface IAIHandle : IDependency
    {
        AIServiceBase DownstreamService { get; set; }

        Task<IEnumerable<AIListItem>> GetAsync(string channel, string imageMD5);

        Task<bool> WriteAsync(AIListItem item);

        Task<bool> WriteAsync(AIStats stats);
    }
}
