/*
 * Binds a raw push to one method parameter: a subclass splits the buffer into JSON text and image
 * bytes, and Bind deserializes the JSON into the parameter's declared type with the injected
 * serializer.
 */
using System.Reflection;
using System.Text;

namespace VelraTro.Security.ModelBinding
{
    public abstract class ComplexTypeModelBinder
    {
        private readonly ParameterInfo _parameterInfo;
        private readonly IContentSerializer _contentSerializer;

        protected ComplexTypeModelBinder(ParameterInfo parameterInfo, IContentSerializer contentSerializer)
        {
            _parameterInfo = parameterInfo;
            _contentSerializer = contentSerializer;
        }

        /// <summary>
        /// The split format is the subclass's own; the raw push test sends JSON, a NUL byte, then
        /// the image text.
        /// </summary>
        public abstract (string json, byte[] image) ConvertStream(byte[] buffer, Encoding encoding);

        public object Bind(byte[] buffer, Encoding encoding)
        {
            // Only the json half is used; this method drops the image bytes that ConvertStream
            // returns.
            return _contentSerializer.Deserialize(ConvertStream(buffer, encoding).json, _parameterInfo.ParameterType);
        }
    }
}
