/*
 * Turns text into an object of a type chosen at runtime; model binders use it.
 */
using System;

namespace VelraTro.Security
{
    public interface IContentSerializer
    {
        object Deserialize(string value, Type type);
    }
}
