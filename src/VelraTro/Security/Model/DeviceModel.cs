/*
 * Identifies a device by kind and producer code, the two values GetHardwareService matches.
 */
namespace VelraTro.Security.Model
{
    public class DeviceModel
    {
        public DeviceType DeviceType { get; set; }

        public string ProducerCode { get; set; }
    }
}
