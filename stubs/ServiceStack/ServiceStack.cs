// Stand-in for ServiceStack's self-host (the ServiceStack package is not served here): only the members
// ConnectBraterelInvoice calls, on HttpListener. Routes come from [Route] on the request DTOs; each request
// gets a new service instance, bound from the path, query string and JSON body, and its Get/Post/Put is awaited.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Funq
{
    /// <summary>
    /// Has no members in this stub, unlike the Funq container that ServiceStack passes to
    /// Configure, which registers and resolves dependencies.
    /// </summary>
    public class Container
    {
    }
}

namespace ServiceStack
{
    public interface IReturn<T>
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RouteAttribute : Attribute
    {
        public RouteAttribute(string path, string verbs = null)
        {
            Path = path;
            Verbs = verbs;
        }

        public string Path { get; set; }
        public string Verbs { get; set; }
    }

    /// <summary>
    /// Has no members here, unlike ServiceStack's Service base class, which exposes the current
    /// Request, Response and other request-scoped helpers to the service.
    /// </summary>
    public class Service
    {
    }

    public class HttpResult
    {
        public HttpResult(object response) : this(response, HttpStatusCode.OK)
        {
        }

        public HttpResult(object response, HttpStatusCode statusCode)
        {
            Response = response;
            StatusCode = statusCode;
        }

        public object Response { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public string ContentType { get; set; }
    }

    public interface IPlugin
    {
        /// <summary>Adds its headers to the response; true when it has answered the request itself.</summary>
        bool Handle(HttpListenerRequest request, HttpListenerResponse response);
    }

    public class CorsFeature : IPlugin
    {
        private readonly string[] allowOriginWhitelist;
        private readonly string allowedMethods, allowedHeaders, exposeHeaders;
        private readonly bool allowCredentials;
        private readonly int? maxAge;

        public CorsFeature(IEnumerable<string> allowOriginWhitelist, string allowedMethods, string allowedHeaders,
            bool allowCredentials, string exposeHeaders = null, int? maxAge = null)
        {
            this.allowOriginWhitelist = allowOriginWhitelist.ToArray();
            this.allowedMethods = allowedMethods;
            this.allowedHeaders = allowedHeaders;
            this.allowCredentials = allowCredentials;
            this.exposeHeaders = exposeHeaders;
            this.maxAge = maxAge;
        }

        public bool Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            var origin = request.Headers["Origin"];
            if (origin != null && allowOriginWhitelist.Contains(origin))
            {
                response.AddHeader("Access-Control-Allow-Origin", origin);
                response.AddHeader("Access-Control-Allow-Methods", allowedMethods);
                response.AddHeader("Access-Control-Allow-Headers", allowedHeaders);
                if (allowCredentials) response.AddHeader("Access-Control-Allow-Credentials", "true");
                if (exposeHeaders != null) response.AddHeader("Access-Control-Expose-Headers", exposeHeaders);
                if (maxAge != null) response.AddHeader("Access-Control-Max-Age", maxAge.ToString());
            }
            return request.HttpMethod == "OPTIONS";
        }
    }

    public abstract class AppSelfHostBase
    {
        private class Route
        {
            public Regex Pattern;
            public string Verb;
            public Type RequestType;
            public Type ServiceType;
            public MethodInfo Method;
        }

        private readonly Assembly[] assemblies;
        private readonly List<Route> routes = new List<Route>();
        private readonly HttpListener listener = new HttpListener();

        protected AppSelfHostBase(string serviceName, params Assembly[] assembliesWithServices)
        {
            assemblies = assembliesWithServices;
        }

        public List<IPlugin> Plugins { get; } = new List<IPlugin>();

        public abstract void Configure(Funq.Container container);

        public AppSelfHostBase Init()
        {
            Configure(new Funq.Container());
            var types = assemblies.SelectMany(a => a.GetTypes()).ToList();
            foreach (var serviceType in types.Where(t => typeof(Service).IsAssignableFrom(t) && !t.IsAbstract))
                foreach (var method in serviceType.GetMethods().Where(m => m.GetParameters().Length == 1))
                {
                    var requestType = method.GetParameters()[0].ParameterType;
                    foreach (var route in requestType.GetCustomAttributes<RouteAttribute>())
                    {
                        // A method named Any gets the verb ANY and so never equals a request's
                        // HttpMethod; in ServiceStack, an Any method answers every verb.
                        var verb = method.Name.ToUpperInvariant();
                        if (route.Verbs != null && !route.Verbs.ToUpperInvariant().Split(',', ' ').Contains(verb)) continue;
                        var pattern = Regex.Replace(Regex.Escape(route.Path), @"\\\{(\w+)}", "(?<$1>[^/]+)");
                        routes.Add(new Route
                        {
                            Pattern = new Regex("^" + pattern + "/?$", RegexOptions.IgnoreCase),
                            Verb = verb,
                            RequestType = requestType,
                            ServiceType = serviceType,
                            Method = method
                        });
                    }
                }
            return this;
        }

        public AppSelfHostBase Start(string urlBase)
        {
            listener.Prefixes.Add(urlBase);
            listener.Start();
            Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    var context = await listener.GetContextAsync();
                    _ = Task.Run(() => ProcessRequestAsync(context));
                }
            });
            return this;
        }

        private async Task ProcessRequestAsync(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            try
            {
                var answered = false;
                foreach (var plugin in Plugins)
                    answered |= plugin.Handle(request, response);
                if (answered)
                {
                    response.StatusCode = 200;
                    return;
                }

                Match match = null;
                var route = routes.FirstOrDefault(r => r.Verb == request.HttpMethod
                    && (match = r.Pattern.Match(request.Url.AbsolutePath)).Success);
                if (route == null)
                {
                    Write(response, HttpStatusCode.NotFound, null, new { ResponseStatus = new { ErrorCode = "NotFound", Message = "Handler for Request not found: " + request.Url.AbsolutePath } });
                    return;
                }

                string body;
                using (var reader = new System.IO.StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
                    body = await reader.ReadToEndAsync();
                var fields = string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
                foreach (var key in request.QueryString.AllKeys.Where(k => k != null))
                    fields[key] = request.QueryString[key];
                foreach (var name in route.Pattern.GetGroupNames().Where(n => !char.IsDigit(n[0])))
                    fields[name] = Uri.UnescapeDataString(match.Groups[name].Value);
                var dto = fields.ToObject(route.RequestType);

                var service = Activator.CreateInstance(route.ServiceType);
                var result = route.Method.Invoke(service, new[] { dto });
                if (result is Task task)
                {
                    await task;
                    result = task.GetType().GetProperty("Result")?.GetValue(task);
                }

                if (result is HttpResult httpResult)
                    Write(response, httpResult.StatusCode, httpResult.ContentType, httpResult.Response);
                else
                    Write(response, HttpStatusCode.OK, null, result);
            }
            catch (Exception ex)
            {
                if (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
                // In this stub, every exception becomes a 500 response; ServiceStack maps some
                // exception types to other status codes, such as ArgumentException to 400.
                Write(response, HttpStatusCode.InternalServerError, null, new { ResponseStatus = new { ErrorCode = ex.GetType().Name, ex.Message } });
            }
            finally
            {
                response.Close();
            }
        }

        private static void Write(HttpListenerResponse response, HttpStatusCode statusCode, string contentType, object value)
        {
            var bytes = value as byte[] ?? Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
            response.StatusCode = (int)statusCode;
            response.ContentType = contentType ?? "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
