/*
 * Turns an incoming realtime detection into an AIListItem. The numeric type code becomes an
 * AIType, and the corner coordinates become a position plus a size. The four image fields are
 * marked Ignore, so this mapping never fills them. Other members map by matching names.
 * ServiceCollectionExtensions builds the shared mapper with this class as its only profile.
 */
using AutoMapper;
using VelraTro.AutoMapper;
using VelraTro.Security;
using VelraTro.Security.Hardware.JXSmart.Request;
using VelraTro.Security.Model;

namespace Microsoft.Extensions.DependencyInjection
{
    internal class AutoMapperConfigure : AutoMapperConfiguration
    {
        public override void Configure()
        {
            CreateMap<RealtimeItemRequest, AIListItem>()
                .ForMember(d => d.Type, opt => opt.MapFrom(s => GetAIType(s.Type)))
                .ForMember(d => d.ImageUrl, opt => opt.Ignore())
                .ForMember(d => d.ImageMD5, opt => opt.Ignore())
                .ForMember(d => d.ImageWidth, opt => opt.Ignore())
                .ForMember(d => d.ImageHeight, opt => opt.Ignore())
                .ForMember(d => d.PositionX, opt => opt.MapFrom(s => s.LeftTopX))
                .ForMember(d => d.PositionY, opt => opt.MapFrom(s => s.LeftTopY))
                .ForMember(d => d.Width, opt => opt.MapFrom(s => s.RightBottomX - s.LeftTopX))
                .ForMember(d => d.Height, opt => opt.MapFrom(s => s.RightBottomY - s.LeftTopY));
        }

        /// <summary>
        /// Codes 1 to 8 each pick one AIType. Any other code, including 0 or a negative one, falls
        /// through and returns None.
        /// </summary>
        private AIType GetAIType(int type)
        {
            AIType t = AIType.None;
            switch (type)
            {
                case 1:
                    t = AIType.Smoke;
                    break;
                case 2:
                    t = AIType.Fire;
                    break;
                case 3:
                    t = AIType.OfficersDown;
                    break;
                case 4:
                    t = AIType.Hat;
                    break;
                case 5:
                    t = AIType.Inside;
                    break;
                case 6:
                    t = AIType.Cross;
                    break;
                case 7:
                    t = AIType.PeopleGathered;
                    break;
                case 8:
                    t = AIType.Vest;
                    break;
            }
            return t;
        }
    }
}
