/*
 * Receives realtime detections posted anonymously to 9XSmart/Update and binds the body to
 * RealtimeItemRequest. It then publishes the request on the CAP topic that
 * AISubscriberService.ReceiveAIRealtimeAsync subscribes to. The caller gets 200 once the message
 * is published, so later download, storage or stats failures never reach it.
 */
using DotNetCore.CAP;
using VelraTro.Security.Hardware.JXSmart.Request;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;

namespace VelraTro.Security.Hardware.JXSmart.Controllers
{
    [Route("9XSmart")]
    [ApiController]
    [AllowAnonymous]
    public class JXSmartController : ControllerBase
    {
        private readonly ICapPublisher _capPublisher;
        private readonly IServiceProvider _provider;

        public JXSmartController(
            ICapPublisher capPublisher,
            IServiceProvider provider)
        {
            _provider = provider;
            _capPublisher = capPublisher;
        }

        /// <summary>实时消息</summary>
        [HttpPost("Update")]
        public async Task<IActionResult> UpdateAsync(RealtimeItemRequest request)
        {
            await _capPublisher.PublishAsync("ReceiveAIRealtimeBy" + Constant.ProviderName, request);
            return Ok();
        }
    }
}
