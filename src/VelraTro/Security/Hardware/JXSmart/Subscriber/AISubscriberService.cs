/*
 * Handles realtime detections that arrive over CAP. It downloads the referenced image, maps the
 * request to an AIListItem and drops it if an equivalent record already exists for that picture.
 * Otherwise it stores the item through the provider's hardware service and republishes rebuilt
 * per-image statistics. A second handler stores those statistics, so one detection passes through
 * two topics in order. A storage failure throws FailException and fails that CAP message.
 */
using DotNetCore.CAP;
using VelraTro.CAP;
using VelraTro.Security.Hardware.JXSmart.Request;
using VelraTro.Security.Model;
using VelraTro.Services;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace VelraTro.Security.Hardware.JXSmart.Subscriber
{
    public class AISubscriberService : BaseSubscriberService, IAISubscriberService
    {
        private readonly ILogger _logger;
        private readonly IServiceProvider _provider;
        private readonly VelraTro.CAP.ICapPublisher _capPublisher;
        private readonly IAIHandle _handle;
        private readonly IHttpClientFactory _httpClientFactory;

        public AISubscriberService(ILogger<AISubscriberService> logger,
            IAIHandle handle,
            VelraTro.CAP.ICapPublisher capPublisher,
            IHttpClientFactory httpClientFactory,
            IServiceProvider provider) : base(provider)
        {
            _logger = logger;
            _handle = handle;
            _provider = provider;
            _capPublisher = capPublisher;
            _httpClientFactory = httpClientFactory;
        }

        [CapSubscribe("ReceiveAIRealtimeBy" + Constant.ProviderName)]
        public async Task ReceiveAIRealtimeAsync(RealtimeItemRequest request)
        {
            if (request.HasVal())
            {
                // Download and image storage happen first. A disallowed host or an undecodable
                // image throws here, before anything is recorded.
                request.Image = await GetNetImageAsync(request);

                AIListItem item = request.Convert<AIListItem>();
                // Earlier records are looked up by channel and image MD5, so only detections on
                // the same picture are compared.
                IEnumerable<AIListItem> enumerable = await _handle.GetAsync(item.Channel, item.ImageMD5);
                List<AIListItem> list = enumerable?.ToList();
                // A detection is dropped when an earlier record at the same Location already has
                // every bit of its Type set. For example, a stored Hat|Vest covers a new Hat.
                if (list.HasVal() && list.Exists(a => (a.Type & item.Type) == item.Type && a.Location == item.Location))
                {
                    return;
                }

                // A false result throws, so no stats are published for an item that was not
                // recorded.
                if (!await ExecuteAsync("Realtime", item))
                {
                    throw new FailException("记录失败");
                }

                // GetAsync may return null, and the null-conditional ToList keeps it null, so a
                // new list is needed to hold the item.
                if (list == null)
                {
                    list = new List<AIListItem>();
                }

                // 刚入库的并未出现在列表中.
                list.Add(item);

                // Stats cover every record for this image. Hats and vests are counted, while the
                // other types are only flagged. For example, Hat, Hat and Vest records give NoHats
                // 2, NoVests 1 and IsFire false. The list always holds the new item, so Max over
                // Time has at least one element.
                AIStats stats = new AIStats()
                {
                    Channel = item.Channel,
                    ImageUrl = item.ImageUrl,
                    ImageMD5 = item.ImageMD5,
                    ImageWidth = item.ImageWidth,
                    ImageHeight = item.ImageHeight,

                    NoHats = Count(list, AIType.Hat),
                    NoVests = Count(list, AIType.Vest),
                    IsInside = Exists(list, AIType.Inside),
                    IsCross = Exists(list, AIType.Cross),
                    IsFire = Exists(list, AIType.Fire),
                    IsSmoke = Exists(list, AIType.Smoke),
                    IsOfficersDown = Exists(list, AIType.OfficersDown),
                    IsPeopleGathered = Exists(list, AIType.PeopleGathered),

                    IsAlarm = true,
                    Time = list.Max(a => a.Time)
                };

                // Stats are published rather than stored here, so ReceiveAIStatsAsync stores them
                // as a separate CAP message.
                await _capPublisher.PublishAsync("ReceiveAIStatsBy" + Constant.ProviderName, stats);
            }
        }

        [CapSubscribe("ReceiveAIStatsBy" + Constant.ProviderName)]
        public async Task ReceiveAIStatsAsync(AIStats stats)
        {
            if (stats.HasVal())
            {
                // A false result throws FailException, as on the realtime path.
                if (!await ExecuteAsync("Stats", stats))
                {
                    throw new FailException("记录失败");
                }
            }
        }

        /// <summary>
        /// Looks up the AI hardware service for this provider's producer code and runs the named
        /// data type on it. It then converts the service's result to bool.
        /// </summary>
        private async Task<bool> ExecuteAsync<TModel>(string dataType, TModel model) where TModel : IHardwareEntity
        {
            return (await _provider.GetHardwareService(new DeviceModel
            {
                DeviceType = DeviceType.Ai,
                ProducerCode = Constant.ProviderName
            }).ExecuteAsync(dataType, model)).ChangeType<bool>();
        }

        private async Task<ImageInfo> GetNetImageAsync(RealtimeItemRequest request)
        {
            // When there is no URL, nothing is downloaded and null is returned.
            if (request.HasVal() && request.ImageUrl.HasVal())
            {
                // 只从配置的盒子主机(9XSmart:ImageHosts)下载图片.
                string[] hosts = _provider.GetRequiredService<IConfiguration>().GetSection(Constant.ProviderName + ":ImageHosts").Get<string[]>();
                // The URL must be absolute and its host must be listed, compared
                // case-insensitively. A missing section counts as no allowed hosts and throws.
                if (!Uri.TryCreate(request.ImageUrl, UriKind.Absolute, out Uri uri) || hosts == null || !hosts.Contains(uri.Host, StringComparer.OrdinalIgnoreCase))
                {
                    throw new FailException("图片地址不在允许的主机中");
                }

                ImageInfo info = new ImageInfo();
                info.Url = request.ImageUrl;
                // This named client carries the retry policy set up in AddSZHJHardware.
                using (HttpClient client = _httpClientFactory.CreateClient(Constant.ProviderName))
                {
                    using (Stream response = await client.GetStreamAsync(info.Url))
                    using (MemoryStream stream = new MemoryStream())
                    {
                        // Buffering the download in memory lets the hash, length and decode steps
                        // read the same bytes, each after rewinding to the start.
                        await response.CopyToAsync(stream);
                        stream.Seek(0, SeekOrigin.Begin);

                        info.Md5 = stream.GetFileMD5Hash();

                        // 因为算出md5后记得重置.
                        stream.Seek(0, SeekOrigin.Begin);

                        info.Length = (int)stream.Length;

                        // 同样去要设置成原来的大小,不然会丢失图片信息.
                        stream.Seek(0, SeekOrigin.Begin);

                        // https://docs.microsoft.com/zh-cn/dotnet/api/system.drawing.image.save?view=dotnet-plat-ext-3.1#System_Drawing_Image_Save_System_IO_Stream_System_Drawing_Imaging_ImageFormat_
                        // 从流保存图片后，流将失去查找特性并完全遇到ArgumentException的任何后续使用图像的保存操作。

                        string path = Path.Combine("images", "device", "ai", $"{info.Md5}.jpg");
                        FileInfo fileInfo = new FileInfo(Path.Combine(Environment.CurrentDirectory, path));
                        if (!fileInfo.Directory.Exists)
                        {
                            fileInfo.Directory.Create();
                        }
                        using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream))
                        {
                            info.Width = image.Width;
                            info.Height = image.Height;
                            // Path is set only when SaveToFile reports success. Width and height
                            // are kept either way.
                            if (image.SaveToFile(fileInfo.FullName, 98))
                            {
                                info.Path = path;
                            }
                        }
                    }
                }

                return info;
            }
            return null;
        }

        private int Count(IEnumerable<AIListItem> list, AIType type)
        {
            // Counts items whose Type contains all bits of the given type, so a combined type
            // counts toward each of its parts.
            return list.Count(a => (a.Type & type) == type);
        }

        private bool Exists(IEnumerable<AIListItem> list, AIType type)
        {
            // Uses the same bitwise test as Count and is true once any item matches.
            return list.Any(a => (a.Type & type) == type);
        }
    }
}
