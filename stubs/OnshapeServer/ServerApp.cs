/*
 * Stand-in of the Onshape service and of its OAuth sign-in server, for running and testing the
 * OnshapeApi library here, where the real service can't be reached. It answers on the paths that
 * APIWrapper builds, keeps its state in memory (started from seed.json, beside this file) and
 * shows what the API created in later reads. What only a CAD kernel computes (mass, volume, body
 * details, drawing geometry) comes from the seed and is not recomputed. One request is served at a
 * time. Start: dotnet run --project stubs/OnshapeServer -- --urls http://127.0.0.1:5080
 * Setting MaxPageSize (default 20) caps the items of one page.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace OnshapeServer
{
    public static class ServerApp
    {
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            var app = builder.Build();
            var seed = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")));
            var store = new Store(seed, app.Configuration.GetValue("MaxPageSize", 20));
            var gate = new SemaphoreSlim(1);

            app.Use(async (context, next) =>
            {
                await gate.WaitAsync();
                try
                {
                    if (context.Request.Path.StartsWithSegments("/api"))
                    {
                        string auth = context.Request.Headers.Authorization.ToString();
                        if (!auth.StartsWith("Bearer ") || !store.AccessTokens.TryGetValue(auth[7..], out var company))
                            throw new ApiError(401, "Unauthenticated: sign in first");
                        context.Items["company"] = company;
                    }
                    await next(context);
                }
                catch (Exception e) when (e is ApiError || e is JsonException)
                {
                    context.Response.StatusCode = (e as ApiError)?.Status ?? 400;
                    await context.Response.WriteAsync(new JObject { ["message"] = e.Message }.ToString());
                }
                finally
                {
                    gate.Release();
                }
            });

            MapSignIn(app, store);
            AccountRoutes.Map(app, store);
            DocumentRoutes.Map(app, store);
            ModelRoutes.Map(app, store);
            return app;
        }

        public static IResult Json(JToken token) => Results.Content(Store.Public(token).ToString(Formatting.None), "application/json");

        public static async Task<JObject> Body(HttpRequest request) =>
            JObject.Parse(await new StreamReader(request.Body).ReadToEndAsync());

        private static void MapSignIn(WebApplication app, Store store)
        {
            app.MapGet("/oauth/authorize", (HttpRequest request) =>
            {
                string? redirect = request.Query["redirect_uri"];
                if (string.IsNullOrEmpty(request.Query["client_id"]) || string.IsNullOrEmpty(redirect))
                    throw new ApiError(400, "client_id and redirect_uri are required");
                var companies = store.Seed["companies"]!;
                string company = request.Query["company_id"].ToString() is { Length: > 0 } id ? id : (string)companies[0]!["id"]!;
                if (!companies.Any(c => (string?)c["id"] == company))
                    throw new ApiError(400, $"Unknown company {company}");
                string code = Store.NewId();
                store.Codes[code] = company;
                return Results.Redirect(redirect + (redirect.Contains('?') ? "&" : "?") + "code=" + code);
            });

            app.MapPost("/oauth/token", async (HttpRequest request) =>
            {
                var form = await request.ReadFormAsync();
                var (grants, key) = form["grant_type"].ToString() switch
                {
                    "authorization_code" => (store.Codes, "code"),
                    "refresh_token" => (store.RefreshTokens, "refresh_token"),
                    _ => throw new ApiError(400, "unsupported_grant_type")
                };
                // A code or refresh token serves once.
                if (!grants.Remove(form[key].ToString(), out var company))
                    throw new ApiError(400, "invalid_grant");
                string access = Store.NewId() + Store.NewId(), refresh = Store.NewId() + Store.NewId();
                store.AccessTokens[access] = company;
                store.RefreshTokens[refresh] = company;
                return Json(new JObject { ["access_token"] = access, ["refresh_token"] = refresh, ["token_type"] = "Bearer", ["expires_in"] = 3600 });
            });
        }
    }
}
