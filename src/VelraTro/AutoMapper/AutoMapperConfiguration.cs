/*
 * Base for mapping profiles: each subclass's Configure runs from this constructor, and the static
 * Mapper must be assigned before Convert uses it.
 */
namespace VelraTro.AutoMapper
{
    public abstract class AutoMapperConfiguration : global::AutoMapper.Profile
    {
        public static global::AutoMapper.IMapper Mapper { get; set; }

        protected AutoMapperConfiguration()
        {
            Configure();
        }

        public abstract void Configure();
    }
}
