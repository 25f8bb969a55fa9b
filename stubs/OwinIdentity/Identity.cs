// Stand-in for the members of Microsoft.AspNet.Identity.Core (ASP.NET Identity 2) that the program uses:
// UserManager with hashed passwords, validators, roles, e-mail tokens and the message service, IdentityResult,
// DefaultAuthenticationTypes, GetUserId(). Written from the program's callers; store work is done synchronously
// and handed back as completed tasks.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;

namespace Microsoft.AspNet.Identity
{
    public interface IUser<out TKey>
    {
        TKey Id { get; }
        string UserName { get; set; }
    }

    public interface IUser : IUser<string>
    {
    }

    public interface IUserStore<TUser, in TKey> : IDisposable where TUser : class, IUser<TKey>
    {
        Task CreateAsync(TUser user);
        Task UpdateAsync(TUser user);
        Task DeleteAsync(TUser user);
        Task<TUser> FindByIdAsync(TKey userId);
        Task<TUser> FindByNameAsync(string userName);
    }

    public interface IUserStore<TUser> : IUserStore<TUser, string> where TUser : class, IUser<string>
    {
    }

    public interface IUserPasswordStore<TUser, in TKey> : IUserStore<TUser, TKey> where TUser : class, IUser<TKey>
    {
        Task SetPasswordHashAsync(TUser user, string passwordHash);
        Task<string> GetPasswordHashAsync(TUser user);
    }

    public interface IUserSecurityStampStore<TUser, in TKey> : IUserStore<TUser, TKey> where TUser : class, IUser<TKey>
    {
        Task SetSecurityStampAsync(TUser user, string stamp);
        Task<string> GetSecurityStampAsync(TUser user);
    }

    public interface IUserEmailStore<TUser, in TKey> : IUserStore<TUser, TKey> where TUser : class, IUser<TKey>
    {
        Task<string> GetEmailAsync(TUser user);
        Task<TUser> FindByEmailAsync(string email);
    }

    public interface IUserRoleStore<TUser, in TKey> : IUserStore<TUser, TKey> where TUser : class, IUser<TKey>
    {
        Task AddToRoleAsync(TUser user, string roleName);
        Task<IList<string>> GetRolesAsync(TUser user);
        Task<bool> IsInRoleAsync(TUser user, string roleName);
    }

    public class IdentityResult
    {
        private static readonly IdentityResult success = new IdentityResult(true);

        public IdentityResult(params string[] errors)
            : this((IEnumerable<string>)errors)
        {
        }

        public IdentityResult(IEnumerable<string> errors)
        {
            var list = (errors ?? Enumerable.Empty<string>()).ToList();
            if (list.Count == 0) list.Add("An unknown failure has occurred.");
            Succeeded = false;
            Errors = list;
        }

        protected IdentityResult(bool success)
        {
            Succeeded = success;
            Errors = new string[0];
        }

        public bool Succeeded { get; private set; }
        public IEnumerable<string> Errors { get; private set; }

        public static IdentityResult Success { get { return success; } }

        public static IdentityResult Failed(params string[] errors)
        {
            return new IdentityResult(errors);
        }
    }

    public static class DefaultAuthenticationTypes
    {
        public const string ApplicationCookie = "ApplicationCookie";
    }

    public class IdentityMessage
    {
        public virtual string Destination { get; set; }
        public virtual string Subject { get; set; }
        public virtual string Body { get; set; }
    }

    public interface IIdentityMessageService
    {
        Task SendAsync(IdentityMessage message);
    }

    public interface IIdentityValidator<in T>
    {
        Task<IdentityResult> ValidateAsync(T item);
    }

    public class PasswordValidator : IIdentityValidator<string>
    {
        public int RequiredLength { get; set; }
        public bool RequireNonLetterOrDigit { get; set; }
        public bool RequireDigit { get; set; }
        public bool RequireLowercase { get; set; }
        public bool RequireUppercase { get; set; }

        public virtual Task<IdentityResult> ValidateAsync(string item)
        {
            // Identity 2 throws ArgumentNullException for a null password. This stub treats null
            // as an empty string, which then fails the length rule.
            var password = item ?? string.Empty;
            var errors = new List<string>();
            if (password.Length < RequiredLength)
                errors.Add(string.Format(CultureInfo.InvariantCulture, "Passwords must be at least {0} characters.", RequiredLength));
            // char.IsLetterOrDigit, IsDigit, IsLower and IsUpper also accept non-ASCII characters,
            // so 'é' counts as a lowercase letter here. Identity 2 counts only ASCII 'a'-'z',
            // 'A'-'Z' and '0'-'9', so a password can pass here and fail there.
            if (RequireNonLetterOrDigit && password.All(char.IsLetterOrDigit))
                errors.Add("Passwords must have at least one non letter or digit character.");
            if (RequireDigit && !password.Any(char.IsDigit))
                errors.Add("Passwords must have at least one digit ('0'-'9').");
            if (RequireLowercase && !password.Any(char.IsLower))
                errors.Add("Passwords must have at least one lowercase ('a'-'z').");
            if (RequireUppercase && !password.Any(char.IsUpper))
                errors.Add("Passwords must have at least one uppercase ('A'-'Z').");
            return Task.FromResult(errors.Count == 0 ? IdentityResult.Success : new IdentityResult(string.Join(" ", errors)));
        }
    }

    public class UserValidator<TUser, TKey> : IIdentityValidator<TUser>
        where TUser : class, IUser<TKey>
        where TKey : IEquatable<TKey>
    {
        public UserValidator(UserManager<TUser, TKey> manager)
        {
            if (manager == null) throw new ArgumentNullException(nameof(manager));
            Manager = manager;
            AllowOnlyAlphanumericUserNames = true;
        }

        public bool AllowOnlyAlphanumericUserNames { get; set; }
        public bool RequireUniqueEmail { get; set; }
        private UserManager<TUser, TKey> Manager { get; set; }

        public virtual async Task<IdentityResult> ValidateAsync(TUser item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));
            var errors = new List<string>();

            if (string.IsNullOrWhiteSpace(item.UserName))
            {
                errors.Add("Name cannot be null or empty.");
            }
            else if (AllowOnlyAlphanumericUserNames && !item.UserName.All(c => char.IsLetterOrDigit(c) || c == '@' || c == '_' || c == '.'))
            {
                errors.Add(string.Format(CultureInfo.InvariantCulture, "User name {0} is invalid, can only contain letters or digits.", item.UserName));
            }
            else
            {
                var owner = await Manager.FindByNameAsync(item.UserName);
                if (owner != null && !owner.Id.Equals(item.Id))
                    errors.Add(string.Format(CultureInfo.InvariantCulture, "Name {0} is already taken.", item.UserName));
            }

            if (RequireUniqueEmail)
            {
                var email = await Manager.GetEmailStore().GetEmailAsync(item);
                if (string.IsNullOrWhiteSpace(email))
                {
                    errors.Add("Email cannot be null or empty.");
                }
                else
                {
                    try
                    {
                        new System.Net.Mail.MailAddress(email);
                        var owner = await Manager.FindByEmailAsync(email);
                        if (owner != null && !owner.Id.Equals(item.Id))
                            errors.Add(string.Format(CultureInfo.InvariantCulture, "Email '{0}' is already taken.", email));
                    }
                    catch (FormatException)
                    {
                        errors.Add(string.Format(CultureInfo.InvariantCulture, "Email '{0}' is invalid.", email));
                    }
                }
            }

            return errors.Count == 0 ? IdentityResult.Success : new IdentityResult(errors);
        }
    }

    public class UserValidator<TUser> : UserValidator<TUser, string> where TUser : class, IUser<string>
    {
        public UserValidator(UserManager<TUser, string> manager)
            : base(manager)
        {
        }
    }

    public enum PasswordVerificationResult
    {
        Failed = 0,
        Success = 1,
        SuccessRehashNeeded = 2
    }

    public interface IPasswordHasher
    {
        string HashPassword(string password);
        PasswordVerificationResult VerifyHashedPassword(string hashedPassword, string providedPassword);
    }

    /// <summary>
    /// Salted PBKDF2 (Rfc2898DeriveBytes, HMAC-SHA1). Stored form: "PBKDF2$&lt;iterations&gt;$&lt;salt base64&gt;$&lt;key base64&gt;".
    /// </summary>
    public class PasswordHasher : IPasswordHasher
    {
        private const string Prefix = "PBKDF2";
        private const int Iterations = 1000; // Identity 2 used the same count; higher costs every Basic-auth request noticeably under mono
        private const int SaltSize = 16;
        private const int KeySize = 32;

        public virtual string HashPassword(string password)
        {
            if (password == null) throw new ArgumentNullException(nameof(password));
            var salt = new byte[SaltSize];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(salt);
            }
            byte[] key;
            using (var kdf = new Rfc2898DeriveBytes(password, salt, Iterations))
            {
                key = kdf.GetBytes(KeySize);
            }
            // Identity 2 stores a single base64 blob made of a zero format byte, a 16-byte salt
            // and a 32-byte key. This "PBKDF2$1000$salt$key" text differs, so a hash written by
            // one fails VerifyHashedPassword in the other.
            return string.Join("$", Prefix, Iterations.ToString(CultureInfo.InvariantCulture), Convert.ToBase64String(salt), Convert.ToBase64String(key));
        }

        public virtual PasswordVerificationResult VerifyHashedPassword(string hashedPassword, string providedPassword)
        {
            if (string.IsNullOrEmpty(hashedPassword) || providedPassword == null) return PasswordVerificationResult.Failed;
            var parts = hashedPassword.Split('$');
            int iterations;
            if (parts.Length != 4 || parts[0] != Prefix || !int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out iterations) || iterations <= 0)
                return PasswordVerificationResult.Failed;
            byte[] salt, expected;
            try
            {
                salt = Convert.FromBase64String(parts[2]);
                expected = Convert.FromBase64String(parts[3]);
            }
            catch (FormatException)
            {
                return PasswordVerificationResult.Failed;
            }
            byte[] actual;
            using (var kdf = new Rfc2898DeriveBytes(providedPassword, salt, iterations))
            {
                actual = kdf.GetBytes(expected.Length);
            }
            int diff = 0;
            for (int i = 0; i < expected.Length; i++) diff |= expected[i] ^ actual[i];
            return diff == 0 ? PasswordVerificationResult.Success : PasswordVerificationResult.Failed;
        }
    }

    public interface IUserTokenProvider<TUser, TKey> where TUser : class, IUser<TKey> where TKey : IEquatable<TKey>
    {
        Task<string> GenerateAsync(string purpose, UserManager<TUser, TKey> manager, TUser user);
        Task<bool> ValidateAsync(string purpose, string token, UserManager<TUser, TKey> manager, TUser user);
    }

    /// <summary>
    /// Tokens bound to the user's security stamp: issue time plus an HMAC-SHA256 (keyed by the stamp) of
    /// purpose, user id and time. A password change renews the stamp and so voids older tokens.
    /// </summary>
    public class EmailTokenProvider<TUser, TKey> : IUserTokenProvider<TUser, TKey> where TUser : class, IUser<TKey> where TKey : IEquatable<TKey>
    {
        public EmailTokenProvider()
        {
            TokenLifespan = TimeSpan.FromDays(1);
        }

        public TimeSpan TokenLifespan { get; set; }

        /// <summary>
        /// Identity 2's EmailTokenProvider issues a six-digit time-based code derived from the
        /// security stamp, valid for a few minutes. This one returns base64 of 8 tick bytes plus a
        /// 32-byte HMAC-SHA256, 40 bytes giving 56 characters, accepted for TokenLifespan, which is
        /// one day by default.
        /// </summary>
        public virtual async Task<string> GenerateAsync(string purpose, UserManager<TUser, TKey> manager, TUser user)
        {
            var stamp = await manager.GetSecurityStampAsync(user.Id);
            var ticks = DateTime.UtcNow.Ticks;
            var mac = Sign(stamp, purpose, user.Id, ticks);
            var data = new byte[8 + mac.Length];
            Buffer.BlockCopy(BitConverter.GetBytes(ticks), 0, data, 0, 8);
            Buffer.BlockCopy(mac, 0, data, 8, mac.Length);
            return Convert.ToBase64String(data);
        }

        public virtual async Task<bool> ValidateAsync(string purpose, string token, UserManager<TUser, TKey> manager, TUser user)
        {
            byte[] data;
            try { data = Convert.FromBase64String(token ?? string.Empty); }
            catch (FormatException) { return false; }
            if (data.Length < 9) return false;
            var ticks = BitConverter.ToInt64(data, 0);
            if (ticks <= 0 || ticks > DateTime.MaxValue.Ticks) return false;
            var age = DateTime.UtcNow - new DateTime(ticks, DateTimeKind.Utc);
            if (age < TimeSpan.Zero || age > TokenLifespan) return false;
            var stamp = await manager.GetSecurityStampAsync(user.Id);
            var mac = Sign(stamp, purpose, user.Id, ticks);
            if (mac.Length != data.Length - 8) return false;
            int diff = 0;
            for (int i = 0; i < mac.Length; i++) diff |= mac[i] ^ data[8 + i];
            return diff == 0;
        }

        private static byte[] Sign(string stamp, string purpose, TKey userId, long ticks)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(stamp ?? string.Empty)))
            {
                return hmac.ComputeHash(Encoding.UTF8.GetBytes((purpose ?? string.Empty) + "|" + Convert.ToString(userId, CultureInfo.InvariantCulture) + "|" + ticks.ToString(CultureInfo.InvariantCulture)));
            }
        }
    }

    public class EmailTokenProvider<TUser> : EmailTokenProvider<TUser, string> where TUser : class, IUser<string>
    {
    }

    /// <summary>Lets the stand-in host check Basic credentials without knowing the user type.</summary>
    internal interface IBasicCredentialsCheck
    {
        object FindByPassword(string userName, string password);
        ClaimsIdentity CreateIdentity(object user, string authenticationType);
    }

    public class UserManager<TUser, TKey> : IDisposable, IBasicCredentialsCheck
        where TUser : class, IUser<TKey>
        where TKey : IEquatable<TKey>
    {
        private const string EmailConfirmationPurpose = "Confirmation";
        private const string ResetPasswordPurpose = "ResetPassword";
        private bool disposed;

        public UserManager(IUserStore<TUser, TKey> store)
        {
            if (store == null) throw new ArgumentNullException(nameof(store));
            Store = store;
            UserValidator = new UserValidator<TUser, TKey>(this);
            PasswordValidator = new PasswordValidator { RequiredLength = 6 };
            PasswordHasher = new PasswordHasher();
        }

        protected internal IUserStore<TUser, TKey> Store { get; set; }
        public IPasswordHasher PasswordHasher { get; set; }
        public IIdentityValidator<TUser> UserValidator { get; set; }
        public IIdentityValidator<string> PasswordValidator { get; set; }
        public IIdentityMessageService EmailService { get; set; }
        public IUserTokenProvider<TUser, TKey> UserTokenProvider { get; set; }

        // ---- users ----

        public virtual async Task<IdentityResult> CreateAsync(TUser user)
        {
            ThrowIfDisposed();
            if (user == null) throw new ArgumentNullException(nameof(user));
            // Identity 2 sets the stamp only when the store supports security stamps. Here a store
            // without IUserSecurityStampStore makes every create throw NotSupportedException, and
            // the same holds for setting or removing a password.
            await GetStampStore().SetSecurityStampAsync(user, NewSecurityStamp());
            var result = await UserValidator.ValidateAsync(user);
            if (!result.Succeeded) return result;
            await Store.CreateAsync(user);
            return IdentityResult.Success;
        }

        public virtual async Task<IdentityResult> CreateAsync(TUser user, string password)
        {
            ThrowIfDisposed();
            if (user == null) throw new ArgumentNullException(nameof(user));
            if (password == null) throw new ArgumentNullException(nameof(password));
            var result = await PasswordValidator.ValidateAsync(password);
            if (!result.Succeeded) return result;
            await GetPasswordStore().SetPasswordHashAsync(user, PasswordHasher.HashPassword(password));
            return await CreateAsync(user);
        }

        public virtual async Task<IdentityResult> UpdateAsync(TUser user)
        {
            ThrowIfDisposed();
            if (user == null) throw new ArgumentNullException(nameof(user));
            var result = await UserValidator.ValidateAsync(user);
            if (!result.Succeeded) return result;
            await Store.UpdateAsync(user);
            return IdentityResult.Success;
        }

        public virtual async Task<IdentityResult> DeleteAsync(TUser user)
        {
            ThrowIfDisposed();
            if (user == null) throw new ArgumentNullException(nameof(user));
            await Store.DeleteAsync(user);
            return IdentityResult.Success;
        }

        public virtual Task<TUser> FindByIdAsync(TKey userId)
        {
            ThrowIfDisposed();
            return Store.FindByIdAsync(userId);
        }

        public virtual Task<TUser> FindByNameAsync(string userName)
        {
            ThrowIfDisposed();
            if (userName == null) throw new ArgumentNullException(nameof(userName));
            return Store.FindByNameAsync(userName);
        }

        public virtual Task<TUser> FindByEmailAsync(string email)
        {
            ThrowIfDisposed();
            if (email == null) throw new ArgumentNullException(nameof(email));
            return GetEmailStore().FindByEmailAsync(email);
        }

        // ---- passwords ----

        public virtual async Task<TUser> FindAsync(string userName, string password)
        {
            ThrowIfDisposed();
            var user = await FindByNameAsync(userName);
            return user != null && await CheckPasswordAsync(user, password) ? user : null;
        }

        public virtual async Task<bool> CheckPasswordAsync(TUser user, string password)
        {
            ThrowIfDisposed();
            if (user == null || password == null) return false;
            var hash = await GetPasswordStore().GetPasswordHashAsync(user);
            return PasswordHasher.VerifyHashedPassword(hash, password) != PasswordVerificationResult.Failed;
        }

        public virtual async Task<IdentityResult> RemovePasswordAsync(TKey userId)
        {
            ThrowIfDisposed();
            var user = await FindUserOrThrow(userId);
            await GetPasswordStore().SetPasswordHashAsync(user, null);
            await GetStampStore().SetSecurityStampAsync(user, NewSecurityStamp());
            return await UpdateAsync(user);
        }

        public virtual async Task<IdentityResult> AddPasswordAsync(TKey userId, string password)
        {
            ThrowIfDisposed();
            var user = await FindUserOrThrow(userId);
            if (!string.IsNullOrEmpty(await GetPasswordStore().GetPasswordHashAsync(user)))
                return IdentityResult.Failed("User already has a password set.");
            return await SetPassword(user, password);
        }

        public virtual Task<string> GeneratePasswordResetTokenAsync(TKey userId)
        {
            return GenerateUserTokenAsync(ResetPasswordPurpose, userId);
        }

        public virtual async Task<IdentityResult> ResetPasswordAsync(TKey userId, string token, string newPassword)
        {
            ThrowIfDisposed();
            var user = await FindUserOrThrow(userId);
            if (!await VerifyUserTokenAsync(userId, ResetPasswordPurpose, token))
                return IdentityResult.Failed("Invalid token.");
            return await SetPassword(user, newPassword);
        }

        private async Task<IdentityResult> SetPassword(TUser user, string password)
        {
            if (password == null) throw new ArgumentNullException(nameof(password));
            var result = await PasswordValidator.ValidateAsync(password);
            if (!result.Succeeded) return result;
            await GetPasswordStore().SetPasswordHashAsync(user, PasswordHasher.HashPassword(password));
            await GetStampStore().SetSecurityStampAsync(user, NewSecurityStamp());
            return await UpdateAsync(user);
        }

        // ---- security stamp, tokens, e-mail ----

        public virtual async Task<string> GetSecurityStampAsync(TKey userId)
        {
            ThrowIfDisposed();
            var user = await FindUserOrThrow(userId);
            return await GetStampStore().GetSecurityStampAsync(user);
        }

        public virtual async Task<string> GenerateUserTokenAsync(string purpose, TKey userId)
        {
            ThrowIfDisposed();
            if (UserTokenProvider == null) throw new NotSupportedException("No IUserTokenProvider is registered.");
            var user = await FindUserOrThrow(userId);
            return await UserTokenProvider.GenerateAsync(purpose, this, user);
        }

        public virtual async Task<bool> VerifyUserTokenAsync(TKey userId, string purpose, string token)
        {
            ThrowIfDisposed();
            if (UserTokenProvider == null) throw new NotSupportedException("No IUserTokenProvider is registered.");
            var user = await FindUserOrThrow(userId);
            return await UserTokenProvider.ValidateAsync(purpose, token, this, user);
        }

        public virtual Task<string> GenerateEmailConfirmationTokenAsync(TKey userId)
        {
            return GenerateUserTokenAsync(EmailConfirmationPurpose, userId);
        }

        public virtual async Task SendEmailAsync(TKey userId, string subject, string body)
        {
            ThrowIfDisposed();
            if (EmailService == null) return;
            var user = await FindUserOrThrow(userId);
            var message = new IdentityMessage
            {
                Destination = await GetEmailStore().GetEmailAsync(user),
                Subject = subject,
                Body = body
            };
            await EmailService.SendAsync(message);
        }

        // ---- roles ----

        public virtual async Task<IdentityResult> AddToRolesAsync(TKey userId, params string[] roles)
        {
            ThrowIfDisposed();
            if (roles == null) throw new ArgumentNullException(nameof(roles));
            var store = GetRoleStore();
            var user = await FindUserOrThrow(userId);
            var current = await store.GetRolesAsync(user);
            foreach (var role in roles)
            {
                if (current.Contains(role)) return IdentityResult.Failed("User already in role.");
                await store.AddToRoleAsync(user, role);
            }
            return await UpdateAsync(user);
        }

        public virtual async Task<IList<string>> GetRolesAsync(TKey userId)
        {
            ThrowIfDisposed();
            var user = await FindUserOrThrow(userId);
            return await GetRoleStore().GetRolesAsync(user);
        }

        public virtual async Task<bool> IsInRoleAsync(TKey userId, string role)
        {
            ThrowIfDisposed();
            var user = await FindUserOrThrow(userId);
            return await GetRoleStore().IsInRoleAsync(user, role);
        }

        // ---- claims identity ----

        /// <summary>Identity with NameIdentifier = Id, Name = UserName, the identity-provider claim (anti-forgery tokens read both) and one Role claim per role.</summary>
        public virtual async Task<ClaimsIdentity> CreateIdentityAsync(TUser user, string authenticationType)
        {
            ThrowIfDisposed();
            if (user == null) throw new ArgumentNullException(nameof(user));
            // Identity 2's ClaimsIdentityFactory also adds a security-stamp claim and any claims
            // kept in a user claim store. The identity built here carries neither, only the id,
            // name, identity-provider and role claims.
            var identity = new ClaimsIdentity(authenticationType, ClaimTypes.Name, ClaimTypes.Role);
            identity.AddClaim(new Claim(ClaimTypes.NameIdentifier, Convert.ToString(user.Id, CultureInfo.InvariantCulture), ClaimValueTypes.String));
            identity.AddClaim(new Claim(ClaimTypes.Name, user.UserName ?? string.Empty, ClaimValueTypes.String));
            identity.AddClaim(new Claim("http://schemas.microsoft.com/accesscontrolservice/2010/07/claims/identityprovider", "ASP.NET Identity", ClaimValueTypes.String));
            var roleStore = Store as IUserRoleStore<TUser, TKey>;
            if (roleStore != null)
            {
                foreach (var role in await roleStore.GetRolesAsync(user))
                    identity.AddClaim(new Claim(ClaimTypes.Role, role, ClaimValueTypes.String));
            }
            return identity;
        }

        object IBasicCredentialsCheck.FindByPassword(string userName, string password)
        {
            return FindAsync(userName, password).GetAwaiter().GetResult();
        }

        ClaimsIdentity IBasicCredentialsCheck.CreateIdentity(object user, string authenticationType)
        {
            return CreateIdentityAsync((TUser)user, authenticationType).GetAwaiter().GetResult();
        }

        // ---- helpers ----

        private async Task<TUser> FindUserOrThrow(TKey userId)
        {
            var user = await FindByIdAsync(userId);
            if (user == null) throw new InvalidOperationException(string.Format(CultureInfo.InvariantCulture, "UserId not found: {0}.", userId));
            return user;
        }

        private static string NewSecurityStamp()
        {
            return Guid.NewGuid().ToString();
        }

        internal IUserEmailStore<TUser, TKey> GetEmailStore()
        {
            var s = Store as IUserEmailStore<TUser, TKey>;
            if (s == null) throw new NotSupportedException("Store does not implement IUserEmailStore<TUser>.");
            return s;
        }

        private IUserPasswordStore<TUser, TKey> GetPasswordStore()
        {
            var s = Store as IUserPasswordStore<TUser, TKey>;
            if (s == null) throw new NotSupportedException("Store does not implement IUserPasswordStore<TUser>.");
            return s;
        }

        private IUserSecurityStampStore<TUser, TKey> GetStampStore()
        {
            var s = Store as IUserSecurityStampStore<TUser, TKey>;
            if (s == null) throw new NotSupportedException("Store does not implement IUserSecurityStampStore<TUser>.");
            return s;
        }

        private IUserRoleStore<TUser, TKey> GetRoleStore()
        {
            var s = Store as IUserRoleStore<TUser, TKey>;
            if (s == null) throw new NotSupportedException("Store does not implement IUserRoleStore<TUser>.");
            return s;
        }

        private void ThrowIfDisposed()
        {
            if (disposed) throw new ObjectDisposedException(GetType().Name);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !disposed)
            {
                Store.Dispose();
                disposed = true;
            }
        }
    }

    public class UserManager<TUser> : UserManager<TUser, string> where TUser : class, IUser<string>
    {
        public UserManager(IUserStore<TUser> store)
            : base(store)
        {
        }
    }

    /// <summary>Synchronous forms of the manager's calls.</summary>
    public static class UserManagerExtensions
    {
        public static TUser FindById<TUser, TKey>(this UserManager<TUser, TKey> manager, TKey userId)
            where TUser : class, IUser<TKey> where TKey : IEquatable<TKey>
        {
            if (manager == null) throw new ArgumentNullException(nameof(manager));
            return manager.FindByIdAsync(userId).GetAwaiter().GetResult();
        }

        public static TUser FindByName<TUser, TKey>(this UserManager<TUser, TKey> manager, string userName)
            where TUser : class, IUser<TKey> where TKey : IEquatable<TKey>
        {
            if (manager == null) throw new ArgumentNullException(nameof(manager));
            return manager.FindByNameAsync(userName).GetAwaiter().GetResult();
        }

        public static IdentityResult AddToRoles<TUser, TKey>(this UserManager<TUser, TKey> manager, TKey userId, params string[] roles)
            where TUser : class, IUser<TKey> where TKey : IEquatable<TKey>
        {
            if (manager == null) throw new ArgumentNullException(nameof(manager));
            return manager.AddToRolesAsync(userId, roles).GetAwaiter().GetResult();
        }

        public static IdentityResult Delete<TUser, TKey>(this UserManager<TUser, TKey> manager, TUser user)
            where TUser : class, IUser<TKey> where TKey : IEquatable<TKey>
        {
            if (manager == null) throw new ArgumentNullException(nameof(manager));
            return manager.DeleteAsync(user).GetAwaiter().GetResult();
        }
    }

    public static class IdentityExtensions
    {
        /// <summary>The NameIdentifier claim of a claims identity (the AspNetUsers Id), else null.</summary>
        public static string GetUserId(this IIdentity identity)
        {
            if (identity == null) throw new ArgumentNullException(nameof(identity));
            var claimsIdentity = identity as ClaimsIdentity;
            if (claimsIdentity == null) return null;
            var claim = claimsIdentity.FindFirst(ClaimTypes.NameIdentifier);
            return claim != null ? claim.Value : null;
        }
    }
}
