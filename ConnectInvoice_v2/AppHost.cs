/*
 * Self-hosts the invoice services over HttpListener and accepts browser calls from two whitelisted
 * origins.
 */
using Funq;
using ServiceStack;
using System.Reflection;

namespace ConnectInvoice
{
    public class AppHost : AppSelfHostBase
    {
        /// <summary>
        /// The assembly argument tells ServiceStack where to scan for services and request types.
        /// </summary>
        public AppHost() : base("HttpListener Invoice", typeof(InvoiceService).Assembly) { }

        public override void Configure(Container container)
        {
            // Credentialed requests need named origins rather than a wildcard, and browsers may
            // cache preflight answers for 600 seconds.
            Plugins.Add(new CorsFeature(
                allowOriginWhitelist: new[] { "http://localhost:4200", "https://id.hotelportal.example" },
                allowedMethods: "GET, POST, PUT, DELETE, PATCH, OPTIONS, HEAD",
                allowedHeaders: "Content-Type, Allow, Authorization, X-Args",
                allowCredentials: true,
                maxAge: 600
            ));
        }
    }
}
