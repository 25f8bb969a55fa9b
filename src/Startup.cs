using Microsoft.Owin;
using Owin;

[assembly: OwinStartup(typeof(Vendor_Zenrino.Startup))]
namespace Vendor_Zenrino
{
    /// <summary>
    /// OWIN start class named by the assembly attribute; the host module runs Configuration once
    /// when the application starts.
    /// </summary>
    public partial class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            ConfigureAuth(app);
        }
    }
}
