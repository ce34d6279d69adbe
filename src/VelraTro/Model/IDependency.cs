/*
 * Empty marker interface; publishers, alarm handles, serializers and AI services implement it.
 */
namespace VelraTro.Model
{
    public interface IDependency
    {
    }
}
