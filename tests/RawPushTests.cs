/*
 * Sends raw byte pushes straight to the AI service chosen by producer code and checks that each is
 * bound and stored as a fire alarm, both when the trailing image is valid base64 and when it is
 * not.
 */
using Microsoft.Extensions.DependencyInjection;
using VelraTro.Security;
using VelraTro.Security.Model;
using System;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace VelraTro.Hardware.SZHJ.Tests
{
    public class RawPushTests
    {
        [Fact]
        public async Task RawPushIsBoundAndRecordedWhateverItsImage()
        {
            ServiceProvider provider = new ServiceCollection().AddSZHJHardware().BuildServiceProvider();
            IHardwareService service = provider.GetHardwareService(new DeviceModel { DeviceType = DeviceType.Ai, ProducerCode = "9XSmart" });
            foreach (string image in new[] { Convert.ToBase64String(new byte[] { 1, 2, 3 }), "not base64!" })
            {
                string channel = "box-" + Guid.NewGuid().ToString("N");
                // The push is JSON, a NUL byte, then the image text; type code 2 is expected to
                // become Fire.
                byte[] push = Encoding.UTF8.GetBytes("{\"Channel\":\"" + channel + "\",\"Type\":2}\0" + image);
                Assert.True((bool)await service.ExecuteAsync("Realtime", push));
                // A null MD5 matches because the bound item carries no image hash.
                AIListItem item = Assert.Single(await provider.GetRequiredService<IAIHandle>().GetAsync(channel, null));
                Assert.Equal(AIType.Fire, item.Type);
            }
        }
    }
}
