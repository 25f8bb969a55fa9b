// Stand-in for Microsoft.Owin.Host.SystemWeb (and Microsoft.Owin.Builder.AppBuilder): the IHttpModule that runs the [assembly: OwinStartup] class once,
// gives every request an owin context (HttpContextBase.GetOwinContext()) holding what CreatePerOwinContext
// registered, and - standing in for cookie authentication - signs the request in from HTTP Basic credentials.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Claims;
using System.Text;
using System.Threading.Tasks;
using System.Web;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin;
using Microsoft.Owin.Builder;
using Microsoft.Owin.Security.Cookies;
using Owin;

namespace Microsoft.Owin.Host.SystemWeb
{
    /// <summary>A step the per-request pipeline runs at the start of each request.</summary>
    internal interface IPerRequestStep
    {
        void Begin(OwinContext context);
    }

    internal sealed class PerOwinContextStep<T> : IPerRequestStep where T : class, IDisposable
    {
        private readonly Func<IdentityFactoryOptions<T>, IOwinContext, T> create;
        private readonly IdentityFactoryOptions<T> options;

        public PerOwinContextStep(Func<IdentityFactoryOptions<T>, IOwinContext, T> create, IdentityFactoryOptions<T> options)
        {
            this.create = create;
            this.options = options;
        }

        public void Begin(OwinContext context)
        {
            var value = create(options, context);
            context.Set<T>(value);
            context.DisposeAtEnd(value);
        }
    }

    /// <summary>
    /// Only the AuthenticationType of these options is read, in SignInFromBasic. No cookie is ever
    /// issued or read, so settings such as LoginPath, ExpireTimeSpan or the provider's
    /// OnValidateIdentity have no effect in this stub. The real cookie middleware acts on all of
    /// them.
    /// </summary>
    internal sealed class CookieAuthenticationStep
    {
        public CookieAuthenticationStep(CookieAuthenticationOptions options)
        {
            Options = options;
        }

        public CookieAuthenticationOptions Options { get; private set; }
    }

    public sealed class OwinHttpModule : IHttpModule
    {
        internal const string ContextKey = "owin.Context";
        private const string Realm = "Zenrino";

        private static readonly object StartLock = new object();
        private static AppBuilder app;

        public void Init(HttpApplication context)
        {
            EnsureStarted();
            context.BeginRequest += OnBeginRequest;
            context.AuthenticateRequest += OnAuthenticateRequest;
            context.EndRequest += OnEndRequest;
        }

        public void Dispose()
        {
        }

        /// <summary>Runs Configuration(IAppBuilder) of the class named by [assembly: OwinStartup] once per application.</summary>
        private static void EnsureStarted()
        {
            lock (StartLock)
            {
                if (app != null) return;
                var builder = new AppBuilder();
                var startupType = FindStartupType();
                // When no assembly carries [assembly: OwinStartup], this stub runs no start code
                // and carries on. The Microsoft.Owin host also looks for a Startup class by
                // convention, and fails to load the app if it finds neither.
                if (startupType != null)
                {
                    var method = startupType.GetMethod("Configuration", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static, null, new[] { typeof(IAppBuilder) }, null);
                    if (method == null) throw new InvalidOperationException("No Configuration(IAppBuilder) method on " + startupType.FullName + ".");
                    var instance = method.IsStatic ? null : Activator.CreateInstance(startupType);
                    try
                    {
                        method.Invoke(instance, new object[] { builder });
                    }
                    catch (TargetInvocationException ex)
                    {
                        throw ex.InnerException ?? ex;
                    }
                }
                app = builder;
            }
        }

        private static Type FindStartupType()
        {
            var assemblies = new List<Assembly>();
            try
            {
                assemblies.AddRange(System.Web.Compilation.BuildManager.GetReferencedAssemblies().Cast<Assembly>());
            }
            catch (Exception)
            {
            }
            assemblies.AddRange(AppDomain.CurrentDomain.GetAssemblies());
            foreach (var assembly in assemblies.Distinct())
            {
                object[] attributes;
                try
                {
                    attributes = assembly.GetCustomAttributes(typeof(OwinStartupAttribute), false);
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (OwinStartupAttribute attribute in attributes)
                {
                    if (attribute.StartupType != null) return attribute.StartupType;
                }
            }
            return null;
        }

        private static void OnBeginRequest(object sender, EventArgs e)
        {
            var application = (HttpApplication)sender;
            var httpContext = new HttpContextWrapper(application.Context);
            var owinContext = new OwinContext(httpContext);
            application.Context.Items[ContextKey] = owinContext;
            foreach (var step in app.Steps.OfType<IPerRequestStep>())
                step.Begin(owinContext);
        }

        private static void OnAuthenticateRequest(object sender, EventArgs e)
        {
            var application = (HttpApplication)sender;
            var cookieStep = app.Steps.OfType<CookieAuthenticationStep>().FirstOrDefault();
            if (cookieStep == null) return;

            var owinContext = application.Context.Items[ContextKey] as OwinContext;
            var identity = owinContext != null ? SignInFromBasic(application.Context.Request, owinContext, cookieStep.Options) : null;
            if (identity != null)
            {
                var principal = new ClaimsPrincipal(identity);
                application.Context.User = principal;
                System.Threading.Thread.CurrentPrincipal = principal;
                return;
            }

            // No credentials: the request goes on anonymously and the program's [Authorize] filter answers 401,
            // which OnEndRequest turns into a Basic challenge. Wrong credentials are refused here.
            if (string.IsNullOrEmpty(application.Context.Request.Headers["Authorization"])) return;

            var response = application.Context.Response;
            response.Clear();
            response.StatusCode = 401;
            response.StatusDescription = "Unauthorized";
            response.AddHeader("WWW-Authenticate", "Basic realm=\"" + Realm + "\"");
            application.Context.Items["BasicChallenge"] = true;
            response.ContentType = "text/plain";
            response.Write("401 Unauthorized");
            application.CompleteRequest();
        }

        private static void OnEndRequest(object sender, EventArgs e)
        {
            var application = (HttpApplication)sender;
            var response = application.Context.Response;
            // The real cookie middleware, when a LoginPath is set, turns a 401 into a redirect to
            // that path. This stub keeps the 401 and only adds a Basic challenge.
            if (response.StatusCode == 401 && application.Context.Items["BasicChallenge"] == null)
                response.AddHeader("WWW-Authenticate", "Basic realm=\"" + Realm + "\"");
            var owinContext = application.Context.Items[ContextKey] as OwinContext;
            if (owinContext != null) owinContext.DisposeRegistered();
        }

        /// <summary>
        /// Checks "Authorization: Basic ..." through the user manager registered in the owin context; the identity
        /// comes from the user's GenerateUserIdentityAsync(manager) when the user type has one.
        /// </summary>
        private static ClaimsIdentity SignInFromBasic(HttpRequest request, OwinContext owinContext, CookieAuthenticationOptions options)
        {
            var header = request.Headers["Authorization"];
            if (string.IsNullOrEmpty(header) || !header.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return null;
            string decoded;
            try
            {
                decoded = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6).Trim()));
            }
            catch (FormatException)
            {
                return null;
            }
            var colon = decoded.IndexOf(':');
            if (colon <= 0) return null;
            var userName = decoded.Substring(0, colon);
            var password = decoded.Substring(colon + 1);

            var manager = owinContext.Environment.Values.OfType<IBasicCredentialsCheck>().FirstOrDefault();
            if (manager == null) return null;
            var user = manager.FindByPassword(userName, password);
            if (user == null) return null;

            var generate = user.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(m => m.Name == "GenerateUserIdentityAsync"
                    && m.GetParameters().Length == 1
                    && m.GetParameters()[0].ParameterType.IsInstanceOfType(manager)
                    && typeof(Task<ClaimsIdentity>).IsAssignableFrom(m.ReturnType));
            if (generate != null)
            {
                try
                {
                    return ((Task<ClaimsIdentity>)generate.Invoke(user, new object[] { manager })).GetAwaiter().GetResult();
                }
                catch (TargetInvocationException ex)
                {
                    throw ex.InnerException ?? ex;
                }
            }
            return manager.CreateIdentity(user, options.AuthenticationType);
        }
    }
}

namespace Microsoft.Owin.Builder
{
    using Microsoft.Owin.Host.SystemWeb;

    /// <summary>Collects the steps of the start code; OwinHttpModule runs them per request.</summary>
    public sealed class AppBuilder : IAppBuilder
    {
        public AppBuilder()
        {
            Properties = new Dictionary<string, object>(StringComparer.Ordinal);
            Steps = new List<object>();
        }

        public IDictionary<string, object> Properties { get; private set; }
        internal List<object> Steps { get; private set; }

        public IAppBuilder Use(object middleware, params object[] args)
        {
            if (middleware == null) throw new ArgumentNullException(nameof(middleware));
            var type = middleware as Type;
            var step = type != null ? Activator.CreateInstance(type, args) : middleware;
            // The Microsoft.Owin AppBuilder accepts delegates, middleware types and objects and
            // chains them into a pipeline. This stub only records its own step types, throws for
            // anything else, and builds no chain.
            if (!(step is IPerRequestStep) && !(step is CookieAuthenticationStep))
                throw new NotSupportedException("This OWIN stand-in runs only its own steps, not " + step.GetType().FullName + ".");
            Steps.Add(step);
            return this;
        }
    }
}

namespace System.Web
{
    public static class HttpContextBaseExtensions
    {
        /// <summary>The request's owin context made by OwinHttpModule.</summary>
        public static IOwinContext GetOwinContext(this HttpContextBase context)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));
            var owinContext = context.Items[Microsoft.Owin.Host.SystemWeb.OwinHttpModule.ContextKey] as IOwinContext;
            if (owinContext == null)
                throw new InvalidOperationException("No owin context for this request; register Microsoft.Owin.Host.SystemWeb.OwinHttpModule in Web.config.");
            return owinContext;
        }
    }
}
