/*
 * General helpers: a has-value test, type conversion, a lowercase hex MD5 of a stream, JPEG saving
 * at a chosen quality, and request-to-model mapping through the shared static AutoMapper instance,
 * followed by copying the request's image details onto image entities.
 */
using VelraTro.AutoMapper;
using VelraTro.Model;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace VelraTro
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// Null, empty or whitespace-only strings and empty collections count as having no value;
        /// any other object, including 0 or false, counts as having one.
        /// </summary>
        public static bool HasVal(this object value)
        {
            return value switch
            {
                null => false,
                string text => !string.IsNullOrWhiteSpace(text),
                ICollection collection => collection.Count > 0,
                _ => true
            };
        }

        public static T ChangeType<T>(this object value)
        {
            // e.g. "42".ChangeType<int>() gives 42; null with a value-type T throws
            // InvalidCastException.
            return (T)System.Convert.ChangeType(value, typeof(T));
        }

        public static string GetFileMD5Hash(this Stream stream)
        {
            // Hashes from the stream's current position to its end; e.g. the bytes of "abc" give
            // 900150983cd24fb0d6963f7d28e17f72.
            return System.Convert.ToHexStringLower(MD5.HashData(stream));
        }

        public static bool SaveToFile(this Image image, string fileName, long quality)
        {
            // First throws if no JPEG encoder is installed; the file is JPEG whatever its
            // extension.
            ImageCodecInfo codec = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
            using (EncoderParameters parameters = new EncoderParameters(1))
            {
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, quality);
                image.Save(fileName, codec, parameters);
            }
            return File.Exists(fileName);
        }

        public static T Convert<T>(this IRequest request)
        {
            T model = AutoMapperConfiguration.Mapper.Map<T>(request);
            // These fields come from request.Image and overwrite what the mapper set; Path, not
            // Url, becomes ImageUrl. Models that are not image entities, or a request with a null
            // Image, skip this step.
            if (request.Image != null && model is BaseImageEntity entity)
            {
                entity.ImageUrl = request.Image.Path;
                entity.ImageMD5 = request.Image.Md5;
                entity.ImageWidth = request.Image.Width;
                entity.ImageHeight = request.Image.Height;
            }
            return model;
        }
    }
}
