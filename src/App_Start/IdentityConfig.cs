using System;
using System.Configuration;
using System.Net.Mail;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNet.Identity;
using Microsoft.AspNet.Identity.EntityFramework;
using Microsoft.AspNet.Identity.Owin;
using Microsoft.Owin;
using Microsoft.Owin.Security;
using Vendor_Zenrino.Models;

namespace Vendor_Zenrino
{
    /// <summary>
    /// Sends the user manager's mails through the SMTP server named by the SmtpHost / SmtpPort
    /// settings, from the SmtpFrom address.
    /// </summary>
    public class EmailService : IIdentityMessageService
    {
        public Task SendAsync(IdentityMessage message)
        {
            try
            {
                string host = ConfigurationManager.AppSettings["SmtpHost"];
                int port = Convert.ToInt32(ConfigurationManager.AppSettings["SmtpPort"]);
                string from = ConfigurationManager.AppSettings["SmtpFrom"];

                using (MailMessage mail = new MailMessage(from, message.Destination))
                using (SmtpClient client = new SmtpClient(host, port))
                {
                    mail.Subject = message.Subject;
                    mail.Body = message.Body;
                    mail.IsBodyHtml = true;
                    client.Send(mail);
                }
                return Task.FromResult(0);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }

    /// <summary>
    /// User manager of the application; one is made per request over that request's ApplicationDbContext.
    /// </summary>
    public class ApplicationUserManager : UserManager<ApplicationUser>
    {
        public ApplicationUserManager(IUserStore<ApplicationUser> store)
            : base(store)
        {
        }

        public static ApplicationUserManager Create(IdentityFactoryOptions<ApplicationUserManager> options, IOwinContext context)
        {
            var manager = new ApplicationUserManager(new UserStore<ApplicationUser>(context.Get<ApplicationDbContext>()));

            // User names are e-mail addresses, so they may hold any character; each e-mail is used once.
            manager.UserValidator = new UserValidator<ApplicationUser>(manager)
            {
                AllowOnlyAlphanumericUserNames = false,
                RequireUniqueEmail = true
            };

            // Passwords: at least 6 characters with a digit, a lower- and an upper-case letter and a symbol.
            manager.PasswordValidator = new PasswordValidator
            {
                RequiredLength = 6,
                RequireNonLetterOrDigit = true,
                RequireDigit = true,
                RequireLowercase = true,
                RequireUppercase = true,
            };

            manager.EmailService = new EmailService();

            // E-mail confirmation tokens, tied to the user's security stamp.
            manager.UserTokenProvider = new EmailTokenProvider<ApplicationUser>();
            return manager;
        }
    }

    /// <summary>
    /// Sign-in manager of the application; the identity it makes is the one ApplicationUser builds.
    /// </summary>
    public class ApplicationSignInManager : SignInManager<ApplicationUser, string>
    {
        public ApplicationSignInManager(ApplicationUserManager userManager, IAuthenticationManager authenticationManager)
            : base(userManager, authenticationManager)
        {
        }

        public override Task<ClaimsIdentity> CreateUserIdentityAsync(ApplicationUser user)
        {
            return user.GenerateUserIdentityAsync((ApplicationUserManager)UserManager);
        }

        public static ApplicationSignInManager Create(IdentityFactoryOptions<ApplicationSignInManager> options, IOwinContext context)
        {
            return new ApplicationSignInManager(context.GetUserManager<ApplicationUserManager>(), context.Authentication);
        }
    }
}
