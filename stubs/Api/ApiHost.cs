// Stand-in for the company's REST API: builds the host, the bearer-token check and the JSON envelope
// every route answers with. Tests start it in-process with ApiHost.Build(new[] { "--urls", "http://127.0.0.1:0" }).
using FenlaNex;
using Newtonsoft.Json;

namespace FenlanexApi
{
    /// <summary>
    /// Who may call a route.
    /// </summary>
    public enum Caller
    {
        /// <summary>Any valid token, the app-level one included (calls made before sign-in).</summary>
        AnyToken,
        /// <summary>A signed-in user's token; the app-level token gets 204.</summary>
        User,
        /// <summary>A signed-in user's token and one of the user's customers.</summary>
        Customer
    }

    /// <summary>
    /// What a route handler gets besides its request model.
    /// </summary>
    public class Call
    {
        public Store Store { get; set; }
        public User User { get; set; }
        public Customer Customer { get; set; }
        /// <summary>
        /// Scheme, host and port the request came in on, for URLs that point back here.
        /// </summary>
        public string BaseUrl { get; set; }
    }

    public static class ApiHost
    {
        static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Unspecified };

        /// <summary>
        /// Builds the replacement with all its routes, seeded from seed.json beside the assembly, or
        /// from the file --seed names. Listens on http://127.0.0.1:5080 unless --urls says otherwise.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
            {
                builder.WebHost.UseUrls("http://127.0.0.1:5080");
            }
            WebApplication app = builder.Build();
            Store store = Store.Load(builder.Configuration["seed"] ?? Path.Combine(Path.GetDirectoryName(typeof(ApiHost).Assembly.Location), "seed.json"));
            AuthRoutes.Map(app, store);
            AccountRoutes.Map(app, store);
            PaymentRoutes.Map(app, store);
            ServiceRoutes.Map(app, store);
            return app;
        }

        /// <summary>
        /// Registers a POST route: bearer token required (401 without one), JSON body read as
        /// TModel, the handler run with the store locked. A Customer route gets 403 when the
        /// CustomerID header names a customer that is not the user's.
        /// </summary>
        public static void Post<TModel>(this WebApplication app, Store store, string path, Caller caller, Func<Call, TModel, IResult> handler)
        {
            app.MapPost(path, async (HttpContext http) =>
            {
                Token token;
                lock (store)
                {
                    token = store.FindToken(http.Request.Headers.Authorization);
                }
                if (token == null)
                {
                    return Results.Unauthorized();
                }
                string body = await new StreamReader(http.Request.Body).ReadToEndAsync();
                TModel model;
                try
                {
                    model = string.IsNullOrWhiteSpace(body) ? default : JsonConvert.DeserializeObject<TModel>(body);
                }
                catch (JsonException)
                {
                    return Results.BadRequest();
                }
                lock (store)
                {
                    Call call = new Call { Store = store, User = token.User, BaseUrl = BaseUrl(http) };
                    if (caller != Caller.AnyToken && call.User == null)
                    {
                        return Results.NoContent();
                    }
                    if (caller == Caller.Customer)
                    {
                        string named = http.Request.Headers["CustomerID"];
                        call.Customer = SelectedCustomer(store, call.User, named);
                        if (call.Customer == null)
                        {
                            return string.IsNullOrEmpty(named) ? Results.NoContent() : Results.StatusCode(StatusCodes.Status403Forbidden);
                        }
                    }
                    return handler(call, model);
                }
            });
        }

        /// <summary>
        /// Success envelope: both Status flags true, the message and DATA.
        /// </summary>
        public static IResult Ok<T>(T data, string message = "")
        {
            return Json(new Response<T> { Status = true, ApiResponse = new ApiResponseStatus { Status = true, Message = message }, DATA = data });
        }

        /// <summary>
        /// Business failure: both Status flags false and a readable message; DATA usually null.
        /// </summary>
        public static IResult Fail(string message, object data = null)
        {
            return Json(new Response<object> { Status = false, ApiResponse = new ApiResponseStatus { Status = false, Message = message }, DATA = data });
        }

        /// <summary>
        /// Any object as JSON with the library's own serialiser, so names match its models.
        /// </summary>
        public static IResult Json(object value, int statusCode = 200)
        {
            return Results.Content(JsonConvert.SerializeObject(value, Settings), "application/json", null, statusCode);
        }

        public static string BaseUrl(HttpContext http)
        {
            return http.Request.Scheme + "://" + http.Request.Host + http.Request.PathBase;
        }

        /// <summary>
        /// Makes a seeded path ("/Pages/Learn") absolute on this host; absolute URLs stay.
        /// </summary>
        public static string Absolute(string baseUrl, string url)
        {
            return url != null && url.StartsWith("/", StringComparison.Ordinal) ? baseUrl + url : url;
        }

        /// <summary>
        /// The customer the request's CustomerID header names when the user owns it (null when not),
        /// or the user's first customer when the request names none (before the first dashboard).
        /// </summary>
        static Customer SelectedCustomer(Store store, User user, string customerId)
        {
            List<Customer> customers = store.CustomersOf(user);
            return string.IsNullOrEmpty(customerId) ? customers.FirstOrDefault() : customers.FirstOrDefault(c => c.CustomerID.ToString() == customerId);
        }
    }
}
