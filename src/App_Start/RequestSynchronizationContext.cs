// Mono's System.Web runs the continuation of an awaited call (such as EF's SaveChangesAsync) on a
// pool thread without HttpContext.Current, so views rendered after an await fail. This context,
// installed for each request in Global.asax, runs those continuations one at a time with the
// request's HttpContext and culture, as ASP.NET's own synchronization context does on .NET Framework.
using System.Globalization;
using System.Threading;
using System.Web;

namespace Vendor_Zenrino
{
    public sealed class RequestSynchronizationContext : SynchronizationContext
    {
        private readonly HttpContext httpContext;
        private readonly object gate = new object();
        private readonly CultureInfo culture = CultureInfo.CurrentCulture;
        private readonly CultureInfo uiCulture = CultureInfo.CurrentUICulture;

        public RequestSynchronizationContext(HttpContext httpContext)
        {
            this.httpContext = httpContext;
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            ThreadPool.QueueUserWorkItem(_ => Send(d, state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            lock (gate)
            {
                SynchronizationContext previousContext = Current;
                HttpContext previousHttpContext = HttpContext.Current;
                CultureInfo previousCulture = CultureInfo.CurrentCulture, previousUICulture = CultureInfo.CurrentUICulture;
                try
                {
                    SetSynchronizationContext(this);
                    HttpContext.Current = httpContext;
                    CultureInfo.CurrentCulture = culture;
                    CultureInfo.CurrentUICulture = uiCulture;
                    d(state);
                }
                finally
                {
                    CultureInfo.CurrentCulture = previousCulture;
                    CultureInfo.CurrentUICulture = previousUICulture;
                    HttpContext.Current = previousHttpContext;
                    SetSynchronizationContext(previousContext);
                }
            }
        }
    }
}
