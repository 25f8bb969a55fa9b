// Stand-in for the members of Microsoft.AspNet.Identity.Owin (ASP.NET Identity 2) that the program uses:
// IdentityFactoryOptions<T>, OwinContextExtensions.Get<T>() / GetUserManager<T>(), SignInManager<TUser,TKey>;
// and the Microsoft.Owin.Security.DataProtection interfaces IdentityFactoryOptions names.
using System;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.Owin;
using Microsoft.Owin.Security;
using Microsoft.Owin.Security.DataProtection;

namespace Microsoft.AspNet.Identity.Owin
{
    /// <summary>Passed to the factories registered with CreatePerOwinContext.</summary>
    public class IdentityFactoryOptions<T> where T : IDisposable
    {
        /// <summary>Not provided by this host (null); ApplicationUserManager uses its own token provider.</summary>
        public IDataProtectionProvider DataProtectionProvider { get; set; }
    }

    public static class OwinContextExtensions
    {
        internal static string KeyOf(Type type)
        {
            return "AspNet.Identity.Owin:" + type.AssemblyQualifiedName;
        }

        /// <summary>The object of type T that CreatePerOwinContext made for this request.</summary>
        public static T Get<T>(this IOwinContext context)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));
            return context.Get<T>(KeyOf(typeof(T)));
        }

        public static IOwinContext Set<T>(this IOwinContext context, T value)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));
            return context.Set<T>(KeyOf(typeof(T)), value);
        }

        public static TManager GetUserManager<TManager>(this IOwinContext context)
        {
            return context.Get<TManager>();
        }
    }

    public class SignInManager<TUser, TKey> : IDisposable
        where TUser : class, IUser<TKey>
        where TKey : IEquatable<TKey>
    {
        public SignInManager(UserManager<TUser, TKey> userManager, IAuthenticationManager authenticationManager)
        {
            if (userManager == null) throw new ArgumentNullException(nameof(userManager));
            if (authenticationManager == null) throw new ArgumentNullException(nameof(authenticationManager));
            UserManager = userManager;
            AuthenticationManager = authenticationManager;
            AuthenticationType = DefaultAuthenticationTypes.ApplicationCookie;
        }

        public UserManager<TUser, TKey> UserManager { get; set; }
        public IAuthenticationManager AuthenticationManager { get; set; }
        public string AuthenticationType { get; set; }

        public virtual Task<ClaimsIdentity> CreateUserIdentityAsync(TUser user)
        {
            return UserManager.CreateIdentityAsync(user, AuthenticationType);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

namespace Microsoft.Owin.Security.DataProtection
{
    public interface IDataProtector
    {
        byte[] Protect(byte[] userData);
        byte[] Unprotect(byte[] protectedData);
    }

    public interface IDataProtectionProvider
    {
        IDataProtector Create(params string[] purposes);
    }
}
