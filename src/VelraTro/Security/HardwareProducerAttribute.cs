/*
 * Marks a service class with its producer code, which GetHardwareService compares with
 * DeviceModel.ProducerCode.
 */
using System;

namespace VelraTro.Security
{
    [AttributeUsage(AttributeTargets.Class)]
    public class HardwareProducerAttribute : Attribute
    {
        public HardwareProducerAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
