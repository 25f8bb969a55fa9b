// Mono's System.Web runs the continuation of an awaited call (such as EF's SaveChangesAsync) on a
// pool thread without HttpContext.Current, so views rendered after an await fail. This context,
// installed for each request in Global.asax, runs those continuations one at a time with the
// request's HttpContext, as ASP.NET's own synchronization context does on .NET Framework.
using System.Threading;
using System.Web;

namespace Vendor_Zenrino
{
    public sealed class RequestSynchronizationContext : SynchronizationContext
    {
        private readonly HttpContext httpContext;
        private readonly object gate = new object();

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
                try
                {
                    SetSynchronizationContext(this);
                    HttpContext.Current = httpContext;
                    d(state);
                }
                finally
                {
                    HttpContext.Current = previousHttpContext;
                    SetSynchronizationContext(previousContext);
                }
            }
        }
    }
}
