/*
 * Checks request-to-alarm mapping for type codes 0 through 9: the code becomes an AIType, the box
 * corners become position and size, and the image fields come from ImageInfo rather than from the
 * request's ImageUrl.
 */
using Microsoft.Extensions.DependencyInjection;
using VelraTro.Security;
using VelraTro.Security.Hardware.JXSmart.Request;
using VelraTro.Security.Model;
using Xunit;

namespace VelraTro.Hardware.SZHJ.Tests
{
    public class MappingTests
    {
        [Fact]
        public void CodesMapToAlarmTypesWithBoxAndImage()
        {
            // The built collection is discarded; the call runs only so that its registration has
            // happened before Convert maps through the static AutoMapperConfiguration.Mapper.
            new ServiceCollection().AddSZHJHardware();
            // The index is the code: codes 1 to 8 follow the flags in order, so code n gives 1 <<
            // (n - 1), while 0 and the out-of-range 9 give None.
            AIType[] types =
            {
                AIType.None, AIType.Smoke, AIType.Fire, AIType.OfficersDown, AIType.Hat,
                AIType.Inside, AIType.Cross, AIType.PeopleGathered, AIType.Vest, AIType.None
            };
            for (int code = 0; code < types.Length; code++)
            {
                RealtimeItemRequest request = new RealtimeItemRequest
                {
                    Channel = "box",
                    Type = code,
                    ImageUrl = "http://127.0.0.1/a.png",
                    LeftTopX = 10,
                    LeftTopY = 20,
                    RightBottomX = 50,
                    RightBottomY = 80,
                    Image = new ImageInfo { Path = "images/device/ai/abc.jpg", Md5 = "abc", Width = 640, Height = 480 }
                };
                AIListItem item = request.Convert<AIListItem>();
                Assert.Equal(types[code], item.Type);
                // Width 50 − 10 = 40 and height 80 − 20 = 60.
                Assert.Equal((10, 20, 40, 60), (item.PositionX, item.PositionY, item.Width, item.Height));
                Assert.Equal(("box", "images/device/ai/abc.jpg", "abc", 640, 480), (item.Channel, item.ImageUrl, item.ImageMD5, item.ImageWidth, item.ImageHeight));
            }
        }
    }
}
