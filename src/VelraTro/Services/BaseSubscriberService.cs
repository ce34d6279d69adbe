/*
 * Base for CAP subscribers; implementing ICapSubscribe lets CAP find the subscription methods of
 * subclasses.
 */
using DotNetCore.CAP;
using System;

namespace VelraTro.Services
{
    public abstract class BaseSubscriberService : ICapSubscribe
    {
        protected BaseSubscriberService(IServiceProvider provider)
        {
        }
    }
}
