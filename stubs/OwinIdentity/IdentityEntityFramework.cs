// Stand-in for the members of Microsoft.AspNet.Identity.EntityFramework (ASP.NET Identity 2) that the program uses:
// IdentityUser / IdentityRole / IdentityUserRole / IdentityUserClaim / IdentityUserLogin, IdentityDbContext<TUser>
// mapping the AspNet* tables the way Identity 2 maps them, and UserStore<TUser> over an EF6 DbContext.
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.AspNet.Identity.EntityFramework
{
    public class IdentityUserRole
    {
        public virtual string UserId { get; set; }
        public virtual string RoleId { get; set; }
    }

    public class IdentityUserClaim
    {
        public virtual int Id { get; set; }
        public virtual string UserId { get; set; }
        public virtual string ClaimType { get; set; }
        public virtual string ClaimValue { get; set; }
    }

    public class IdentityUserLogin
    {
        public virtual string LoginProvider { get; set; }
        public virtual string ProviderKey { get; set; }
        public virtual string UserId { get; set; }
    }

    public class IdentityRole
    {
        public IdentityRole()
        {
            Id = Guid.NewGuid().ToString();
            Users = new List<IdentityUserRole>();
        }

        public IdentityRole(string roleName)
            : this()
        {
            Name = roleName;
        }

        public string Id { get; set; }
        public string Name { get; set; }
        public virtual ICollection<IdentityUserRole> Users { get; private set; }
    }

    public class IdentityUser : IUser
    {
        public IdentityUser()
        {
            Id = Guid.NewGuid().ToString();
            Roles = new List<IdentityUserRole>();
            Claims = new List<IdentityUserClaim>();
            Logins = new List<IdentityUserLogin>();
        }

        public IdentityUser(string userName)
            : this()
        {
            UserName = userName;
        }

        public virtual string Id { get; set; }
        public virtual string Email { get; set; }
        public virtual bool EmailConfirmed { get; set; }
        public virtual string PasswordHash { get; set; }
        public virtual string SecurityStamp { get; set; }
        public virtual string PhoneNumber { get; set; }
        public virtual bool PhoneNumberConfirmed { get; set; }
        public virtual bool TwoFactorEnabled { get; set; }
        public virtual DateTime? LockoutEndDateUtc { get; set; }
        public virtual bool LockoutEnabled { get; set; }
        public virtual int AccessFailedCount { get; set; }
        public virtual string UserName { get; set; }
        public virtual ICollection<IdentityUserRole> Roles { get; private set; }
        public virtual ICollection<IdentityUserClaim> Claims { get; private set; }
        public virtual ICollection<IdentityUserLogin> Logins { get; private set; }
    }

    public class IdentityDbContext<TUser> : DbContext where TUser : IdentityUser
    {
        /// <summary>throwIfV1Schema is accepted and ignored (there is no older schema to detect).</summary>
        public IdentityDbContext(string nameOrConnectionString, bool throwIfV1Schema)
            : base(nameOrConnectionString)
        {
        }

        public virtual IDbSet<TUser> Users { get; set; }
        public virtual IDbSet<IdentityRole> Roles { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            if (modelBuilder == null) throw new ArgumentNullException(nameof(modelBuilder));

            var user = modelBuilder.Entity<TUser>().ToTable("AspNetUsers");
            user.HasKey(u => u.Id);
            user.Property(u => u.Id).HasMaxLength(128);
            // Identity 2 puts a unique index named UserNameIndex on UserName. This stub adds no
            // index, so the schema itself does not reject duplicate user names.
            user.Property(u => u.UserName).IsRequired().HasMaxLength(256);
            user.Property(u => u.Email).HasMaxLength(256);
            user.HasMany(u => u.Roles).WithRequired().HasForeignKey(ur => ur.UserId);
            user.HasMany(u => u.Claims).WithRequired().HasForeignKey(uc => uc.UserId);
            user.HasMany(u => u.Logins).WithRequired().HasForeignKey(ul => ul.UserId);

            modelBuilder.Entity<IdentityUserRole>()
                .HasKey(r => new { r.UserId, r.RoleId })
                .ToTable("AspNetUserRoles");

            modelBuilder.Entity<IdentityUserLogin>()
                .HasKey(l => new { l.LoginProvider, l.ProviderKey, l.UserId })
                .ToTable("AspNetUserLogins");

            modelBuilder.Entity<IdentityUserClaim>().ToTable("AspNetUserClaims");

            var role = modelBuilder.Entity<IdentityRole>().ToTable("AspNetRoles");
            role.HasKey(r => r.Id);
            role.Property(r => r.Id).HasMaxLength(128);
            // Identity 2 also gives Name a unique RoleNameIndex, but this stub does not. Two roles
            // may then share a name, and AddToRoleAsync takes whichever one FirstOrDefault
            // returns.
            role.Property(r => r.Name).IsRequired().HasMaxLength(256);
            role.HasMany(r => r.Users).WithRequired().HasForeignKey(ur => ur.RoleId);
        }
    }

    /// <summary>User store over the context's AspNet* tables; changes are saved at once.</summary>
    public class UserStore<TUser> :
        IUserStore<TUser>,
        IUserPasswordStore<TUser, string>,
        IUserSecurityStampStore<TUser, string>,
        IUserEmailStore<TUser, string>,
        IUserRoleStore<TUser, string>
        where TUser : IdentityUser
    {
        private bool disposed;

        public UserStore(DbContext context)
        {
            if (context == null) throw new ArgumentNullException(nameof(context));
            Context = context;
            AutoSaveChanges = true;
        }

        public DbContext Context { get; private set; }
        public bool DisposeContext { get; set; }
        public bool AutoSaveChanges { get; set; }

        private DbSet<TUser> Users { get { return Context.Set<TUser>(); } }

        public Task CreateAsync(TUser user)
        {
            ThrowIfDisposed();
            if (user == null) throw new ArgumentNullException(nameof(user));
            Users.Add(user);
            Save();
            return Task.FromResult(0);
        }

        public Task UpdateAsync(TUser user)
        {
            ThrowIfDisposed();
            if (user == null) throw new ArgumentNullException(nameof(user));
            if (Context.Entry(user).State == EntityState.Detached)
            {
                Users.Attach(user);
                Context.Entry(user).State = EntityState.Modified;
            }
            Save();
            return Task.FromResult(0);
        }

        public Task DeleteAsync(TUser user)
        {
            ThrowIfDisposed();
            if (user == null) throw new ArgumentNullException(nameof(user));
            if (Context.Entry(user).State == EntityState.Detached) Users.Attach(user);
            foreach (var ur in Context.Set<IdentityUserRole>().Where(r => r.UserId == user.Id).ToList())
                Context.Set<IdentityUserRole>().Remove(ur);
            Users.Remove(user);
            Save();
            return Task.FromResult(0);
        }

        public Task<TUser> FindByIdAsync(string userId)
        {
            ThrowIfDisposed();
            // Lookups here run synchronously, hand back a completed task, and do not eagerly load
            // Roles, Claims and Logins. The library's UserStore queries asynchronously and loads
            // those collections along with the user.
            return Task.FromResult(Users.FirstOrDefault(u => u.Id == userId));
        }

        public Task<TUser> FindByNameAsync(string userName)
        {
            ThrowIfDisposed();
            var lowered = (userName ?? string.Empty).ToLower();
            return Task.FromResult(Users.FirstOrDefault(u => u.UserName.ToLower() == lowered));
        }

        public Task<TUser> FindByEmailAsync(string email)
        {
            ThrowIfDisposed();
            var lowered = (email ?? string.Empty).ToLower();
            return Task.FromResult(Users.FirstOrDefault(u => u.Email.ToLower() == lowered));
        }

        public Task<string> GetEmailAsync(TUser user)
        {
            ThrowIfDisposed();
            if (user == null) throw new ArgumentNullException(nameof(user));
            return Task.FromResult(user.Email);
        }

        public Task SetPasswordHashAsync(TUser user, string passwordHash)
        {
            ThrowIfDisposed();
            if (user == null) throw new ArgumentNullException(nameof(user));
            user.PasswordHash = passwordHash;
            return Task.FromResult(0);
        }

        public Task<string> GetPasswordHashAsync(TUser user)
        {
            ThrowIfDisposed();
            if (user == null) throw new ArgumentNullException(nameof(user));
            return Task.FromResult(user.PasswordHash);
        }

        public Task SetSecurityStampAsync(TUser user, string stamp)
        {
            ThrowIfDisposed();
            if (user == null) throw new ArgumentNullException(nameof(user));
            user.SecurityStamp = stamp;
            return Task.FromResult(0);
        }

        public Task<string> GetSecurityStampAsync(TUser user)
        {
            ThrowIfDisposed();
            if (user == null) throw new ArgumentNullException(nameof(user));
            return Task.FromResult(user.SecurityStamp);
        }

        /// <summary>Adds the link row; the caller saves it through UpdateAsync.</summary>
        public Task AddToRoleAsync(TUser user, string roleName)
        {
            ThrowIfDisposed();
            if (user == null) throw new ArgumentNullException(nameof(user));
            if (string.IsNullOrWhiteSpace(roleName)) throw new ArgumentException("Value cannot be null or empty.", nameof(roleName));
            var role = Context.Set<IdentityRole>().FirstOrDefault(r => r.Name == roleName);
            if (role == null) throw new InvalidOperationException(string.Format("Role {0} does not exist.", roleName));
            Context.Set<IdentityUserRole>().Add(new IdentityUserRole { UserId = user.Id, RoleId = role.Id });
            return Task.FromResult(0);
        }

        public Task<IList<string>> GetRolesAsync(TUser user)
        {
            ThrowIfDisposed();
            if (user == null) throw new ArgumentNullException(nameof(user));
            var userId = user.Id;
            IList<string> names = (from ur in Context.Set<IdentityUserRole>()
                                   join r in Context.Set<IdentityRole>() on ur.RoleId equals r.Id
                                   where ur.UserId == userId
                                   select r.Name).ToList();
            return Task.FromResult(names);
        }

        public async Task<bool> IsInRoleAsync(TUser user, string roleName)
        {
            var roles = await GetRolesAsync(user);
            return roles.Contains(roleName);
        }

        private void Save()
        {
            if (AutoSaveChanges) Context.SaveChanges();
        }

        private void ThrowIfDisposed()
        {
            if (disposed) throw new ObjectDisposedException(GetType().Name);
        }

        public void Dispose()
        {
            if (DisposeContext && Context != null) Context.Dispose();
            disposed = true;
        }
    }
}
