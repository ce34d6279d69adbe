/*
 * Body of a realtime detection. JSON names follow the property names, except deviceId binds to
 * Channel and datetime binds to Time. The corner coordinates feed the bounding box in the mapper.
 * Image is excluded from JSON and filled by the subscriber after the download.
 */
using VelraTro.Model;
using VelraTro.Security.Model;
using Newtonsoft.Json;
using System;

namespace VelraTro.Security.Hardware.JXSmart.Request
{
    public class RealtimeItemRequest : BaseHardwareEntity, IRequest
    {
        [JsonProperty("deviceId")]
        public override string Channel { get => base.Channel; set => base.Channel = value; }

        public int Type { get; set; }

        public string ImageUrl { get; set; }

        public int LeftTopX { get; set; }

        public int LeftTopY { get; set; }

        public int RightBottomX { get; set; }

        public int RightBottomY { get; set; }

        [JsonProperty("datetime")]
        public DateTime Time { get; set; }

        public int CompareRs { get; set; }

        [JsonIgnore]
        public ImageInfo Image { get; set; }
    }
}
