// Stand-in for the OWIN pieces the program uses: the `Owin` namespace of the Owin package (IAppBuilder) and the
// app-builder extension methods that Microsoft.AspNet.Identity.Owin (CreatePerOwinContext) and
// Microsoft.Owin.Security.Cookies (UseCookieAuthentication) put into that namespace.
using System;
using System.Collections.Generic;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin;
using Microsoft.Owin.Host.SystemWeb;
using Microsoft.Owin.Security.Cookies;

namespace Owin
{
    /// <summary>What the start code configures; the steps are run per request by OwinHttpModule.</summary>
    public interface IAppBuilder
    {
        IDictionary<string, object> Properties { get; }

        /// <summary>Adds a step: an object made by this stand-in (or its type plus constructor arguments).</summary>
        IAppBuilder Use(object middleware, params object[] args);
    }

    public static class AppBuilderExtensions
    {
        /// <summary>Registers a factory whose object is made once per request, kept in the request's owin context
        /// under the key of T and disposed when the request ends.</summary>
        public static IAppBuilder CreatePerOwinContext<T>(this IAppBuilder app, Func<T> createCallback) where T : class, IDisposable
        {
            if (createCallback == null) throw new ArgumentNullException(nameof(createCallback));
            return app.CreatePerOwinContext<T>((options, context) => createCallback());
        }

        public static IAppBuilder CreatePerOwinContext<T>(this IAppBuilder app, Func<IdentityFactoryOptions<T>, IOwinContext, T> createCallback) where T : class, IDisposable
        {
            if (app == null) throw new ArgumentNullException(nameof(app));
            if (createCallback == null) throw new ArgumentNullException(nameof(createCallback));
            return app.Use(new PerOwinContextStep<T>(createCallback, new IdentityFactoryOptions<T>()));
        }
    }

    public static class CookieAuthenticationExtensions
    {
        /// <summary>Turns on request authentication (the stand-in checks HTTP Basic credentials, see OwinHttpModule).</summary>
        public static IAppBuilder UseCookieAuthentication(this IAppBuilder app, CookieAuthenticationOptions options)
        {
            if (app == null) throw new ArgumentNullException(nameof(app));
            if (options == null) throw new ArgumentNullException(nameof(options));
            return app.Use(new CookieAuthenticationStep(options));
        }
    }
}
