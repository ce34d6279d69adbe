/*
 * Implemented<T> tests assignability, e.g. typeof(AIStats).Implemented<BaseImageEntity>() is true.
 */
using System;

namespace VelraTro.Model
{
    public static class TypeExtensions
    {
        public static bool Implemented<T>(this Type type)
        {
            return typeof(T).IsAssignableFrom(type);
        }
    }
}
