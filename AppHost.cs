/*
 * Hosts the invoice web services in-process over HttpListener and lets browsers call them
 * cross-origin from a fixed list of origins.
 */
using ServiceStack;
using System;

namespace ConnectInvoice
{
    public class AppHost : AppSelfHostBase
    {
        public AppHost() : base("HttpListener Invoice", typeof(InvoiceService).Assembly)
        {
        }
        public override void Configure(Funq.Container container)
        {
            // Only the listed origins get CORS headers; credentials are allowed, and browsers may
            // cache the preflight response for 600 seconds.
            Plugins.Add(new CorsFeature(
                allowOriginWhitelist: new[] { "http://localhost", "http://localhost:4200", "https://id.portal.example" },
                allowedMethods: "GET, POST, PUT, DELETE, PATCH, OPTIONS, HEAD",
                allowedHeaders: "Content-Type, Allow, Authorization, X-Args",
                allowCredentials: true,
                exposeHeaders: null,
                maxAge: 600));
        }
    }
}
