/*
 * Binds request bodies made of JSON text, a zero byte and a base64 image, and splits the two parts
 * in ConvertStream.
 */
using VelraTro.Security;
using VelraTro.Security.ModelBinding;
using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Reflection;
using System.Text;

namespace VelraTro.Security.Hardware.JXSmart.ModelBinding
{
    public class ComplexTypeModelBinder : Security.ModelBinding.ComplexTypeModelBinder
    {
        private readonly ILogger _logger;

        public ComplexTypeModelBinder(
            ParameterInfo parameterInfo,
            IContentSerializer contentSerializer,
            ILoggerFactory loggerFactory) : base(parameterInfo, contentSerializer)
        {
            _logger = loggerFactory.CreateLogger<ComplexTypeModelBinder>();
        }

        /// <summary>强制类型转换流</summary>
        public override (string json, byte[] image) ConvertStream(byte[] buffer, Encoding encoding)
        {
            // The first zero byte ends the JSON. For example, the bytes of {"a":1}, then 0, then
            // QUJD give the json {"a":1} and an image decoded from QUJD. With no zero byte, the
            // whole buffer is JSON and the image part is empty.
            int len = Array.IndexOf(buffer, (byte)0);
            if (len < 0)
            {
                len = buffer.Length;
            }
            // Content
            string json = encoding.GetString(buffer, 0, len);

            // Image
            byte[] image = buffer.Skip(len + 1).ToArray();
            try
            {
                // Invalid base64 is logged and not rethrown, which leaves image as the raw bytes
                // after the separator.
                image = Convert.FromBase64String(encoding.GetString(image));
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, ex.Message);
            }
            return (json, image);
        }
    }
}
