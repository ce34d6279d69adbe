/*
 * Contract for the two CAP handlers: realtime detections, and the aggregated stats.
 */
using VelraTro.Security.Hardware.JXSmart.Request;
using VelraTro.Security.Model;
using System.Threading.Tasks;

namespace VelraTro.Security.Hardware.JXSmart
{
    public interface IAISubscriberService
    {
        Task ReceiveAIRealtimeAsync(RealtimeItemRequest request);

        Task ReceiveAIStatsAsync(AIStats stats);
    }
}
