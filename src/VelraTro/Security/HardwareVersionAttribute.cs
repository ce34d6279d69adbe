/*
 * Marks a hardware service class with a version string; at most one per class, and subclasses
 * inherit it.
 */
using System;

namespace VelraTro.Security
{
    [AttributeUsage(AttributeTargets.Class)]
    public class HardwareVersionAttribute : Attribute
    {
        public HardwareVersionAttribute(string version)
        {
            Version = version;
        }

        public string Version { get; }
    }
}
