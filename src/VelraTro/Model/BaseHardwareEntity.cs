/*
 * Base for hardware records, holding only the channel the data came from.
 */
using VelraTro.Security.Model;

namespace VelraTro.Model
{
    public class BaseHardwareEntity : IHardwareEntity
    {
        public virtual string Channel { get; set; }
    }
}
