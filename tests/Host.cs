using System;
using System.IO;
using System.Security.Principal;
using System.Web;
using System.Web.SessionState;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part, as Mono's ASP.NET host does it: an application with its Web.config, and the request of a signed-in
// customer or of an anonymous visitor.
public class Host
{
    static Host()
    {
        var domain = AppDomain.CurrentDomain;
        domain.SetData(".appPath", domain.BaseDirectory);
        domain.SetData(".appVPath", "/");
        domain.SetData(".:!MonoAspNetHostedApp!:.", "yes");
    }

    static HttpContext Request()
        => HttpContext.Current = new HttpContext(new HttpRequest("", "http://localhost/", ""), new HttpResponse(TextWriter.Null));

    protected static void SignIn(string customer) => Request().User = new GenericPrincipal(new GenericIdentity(customer), new string[0]);

    protected static void Visit(string session)
        => SessionStateUtility.AddHttpSessionStateToContext(Request(), new HttpSessionStateContainer(session, new SessionStateItemCollection(),
            new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
}
