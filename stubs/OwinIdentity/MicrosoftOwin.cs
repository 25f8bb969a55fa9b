// Stand-in for the members of Microsoft.Owin (IOwinContext, OwinStartupAttribute, PathString) and
// Microsoft.Owin.Security / Microsoft.Owin.Security.Cookies (IAuthenticationManager, CookieAuthenticationOptions)
// that the program uses.
using System;
using System.Collections.Generic;
using System.Security.Claims;
using System.Security.Principal;
using System.Web;
using Microsoft.Owin.Security;

namespace Microsoft.Owin
{
    /// <summary>Names the class whose Configuration(IAppBuilder) method sets the application up.</summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class OwinStartupAttribute : Attribute
    {
        public OwinStartupAttribute(Type startupType)
        {
            StartupType = startupType;
        }

        public Type StartupType { get; private set; }
    }

    public struct PathString
    {
        /// <summary>
        /// The library's PathString throws ArgumentException for a non-empty value that does not
        /// start with '/', and its ToString escapes the path. This stub stores and returns any
        /// string as given.
        /// </summary>
        public PathString(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }

        public bool HasValue { get { return !string.IsNullOrEmpty(Value); } }

        public override string ToString()
        {
            return Value ?? string.Empty;
        }
    }

    public interface IOwinRequest
    {
        string Method { get; }
        PathString Path { get; }
        IPrincipal User { get; set; }
    }

    public interface IOwinResponse
    {
        int StatusCode { get; set; }
    }

    public interface IOwinContext
    {
        IDictionary<string, object> Environment { get; }
        IOwinRequest Request { get; }
        IOwinResponse Response { get; }
        IAuthenticationManager Authentication { get; }
        T Get<T>(string key);
        IOwinContext Set<T>(string key, T value);
    }

    /// <summary>The per-request context; OwinHttpModule makes one for each ASP.NET request.</summary>
    public class OwinContext : IOwinContext
    {
        private readonly HttpContextBase httpContext;
        private readonly List<IDisposable> disposables = new List<IDisposable>();

        public OwinContext()
            : this(null)
        {
        }

        internal OwinContext(HttpContextBase httpContext)
        {
            this.httpContext = httpContext;
            Environment = new Dictionary<string, object>(StringComparer.Ordinal);
            Request = new OwinRequestPart(this);
            Response = new OwinResponsePart(this);
            Authentication = new AuthenticationManager(this);
        }

        internal HttpContextBase HttpContext { get { return httpContext; } }

        public IDictionary<string, object> Environment { get; private set; }
        public IOwinRequest Request { get; private set; }
        public IOwinResponse Response { get; private set; }
        public IAuthenticationManager Authentication { get; private set; }

        public T Get<T>(string key)
        {
            object value;
            // A stored value of another type yields default(T) here, whereas the library's
            // OwinContext casts it and throws InvalidCastException.
            return Environment.TryGetValue(key, out value) && value is T ? (T)value : default(T);
        }

        public IOwinContext Set<T>(string key, T value)
        {
            Environment[key] = value;
            return this;
        }

        /// <summary>Objects disposed when the request ends (last registered first).</summary>
        internal void DisposeAtEnd(IDisposable value)
        {
            if (value != null) disposables.Add(value);
        }

        internal void DisposeRegistered()
        {
            for (int i = disposables.Count - 1; i >= 0; i--)
            {
                try { disposables[i].Dispose(); } catch { }
            }
            disposables.Clear();
        }

        internal IPrincipal User
        {
            get { return httpContext != null ? httpContext.User : userWithoutHttp; }
            set
            {
                if (httpContext != null) httpContext.User = value; else userWithoutHttp = value;
                System.Threading.Thread.CurrentPrincipal = value;
            }
        }

        private IPrincipal userWithoutHttp;

        private sealed class OwinRequestPart : IOwinRequest
        {
            private readonly OwinContext owner;
            public OwinRequestPart(OwinContext owner) { this.owner = owner; }
            public string Method { get { return owner.httpContext != null ? owner.httpContext.Request.HttpMethod : null; } }
            public PathString Path { get { return new PathString(owner.httpContext != null ? owner.httpContext.Request.Path : null); } }
            public IPrincipal User { get { return owner.User; } set { owner.User = value; } }
        }

        private sealed class OwinResponsePart : IOwinResponse
        {
            private readonly OwinContext owner;
            private int statusCode = 200;
            public OwinResponsePart(OwinContext owner) { this.owner = owner; }
            public int StatusCode
            {
                get { return owner.httpContext != null ? owner.httpContext.Response.StatusCode : statusCode; }
                set { if (owner.httpContext != null) owner.httpContext.Response.StatusCode = value; else statusCode = value; }
            }
        }

        private sealed class AuthenticationManager : IAuthenticationManager
        {
            private readonly OwinContext owner;
            public AuthenticationManager(OwinContext owner) { this.owner = owner; }

            public ClaimsPrincipal User
            {
                get { return owner.User as ClaimsPrincipal; }
                set { owner.User = value; }
            }

            public void SignIn(params ClaimsIdentity[] identities)
            {
                // The library only records a grant for the cookie middleware to write on the
                // response and leaves the current request's user unchanged. This stub replaces the
                // request and thread principal at once.
                owner.User = new ClaimsPrincipal(identities);
            }

            public void SignOut(params string[] authenticationTypes)
            {
                // This stub ignores authenticationTypes and installs an unauthenticated principal
                // at once. The library instead records a revoke for the named types and leaves the
                // current user as is.
                owner.User = new ClaimsPrincipal(new ClaimsIdentity());
            }
        }
    }
}

namespace Microsoft.Owin.Security
{
    public interface IAuthenticationManager
    {
        ClaimsPrincipal User { get; set; }
        void SignIn(params ClaimsIdentity[] identities);
        void SignOut(params string[] authenticationTypes);
    }
}

namespace Microsoft.Owin.Security.Cookies
{
    public class CookieAuthenticationOptions
    {
        public CookieAuthenticationOptions()
        {
            AuthenticationType = "Cookies";
        }

        /// <summary>Authentication type given to the signed-in identity.</summary>
        public string AuthenticationType { get; set; }
    }
}
