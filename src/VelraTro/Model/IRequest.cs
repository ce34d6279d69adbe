/*
 * An inbound request that may carry snapshot details, which Convert copies onto image entities.
 */
using VelraTro.Security.Model;

namespace VelraTro.Model
{
    public interface IRequest
    {
        ImageInfo Image { get; set; }
    }
}
