/*
 * Builds and runs the web host: MVC controllers with Newtonsoft JSON, CAP messaging that stores
 * its message tables in PostgreSQL under the "Cap" connection string and moves messages over an
 * in-memory queue, and the services added by AddSZHJHardware.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;

namespace VelraTro.Hardware.SZHJ
{
    public class Program
    {
        public static void Main(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.Services.AddControllers().AddNewtonsoftJson();
            builder.Services.AddCap(options =>
            {
                options.UsePostgreSql(builder.Configuration.GetConnectionString("Cap"));
                options.UseInMemoryQueue();
            });
            builder.Services.AddSZHJHardware();

            WebApplication app = builder.Build();
            app.MapControllers();
            app.Run();
        }
    }
}
