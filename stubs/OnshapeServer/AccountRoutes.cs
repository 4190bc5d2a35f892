/*
 * Stand-in of the Onshape service: the signed-in user, companies, billing plan and purchases.
 */
using Newtonsoft.Json.Linq;
using static OnshapeServer.ServerApp;

namespace OnshapeServer
{
    public static class AccountRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            JObject Company(string id) =>
                (JObject?)store.Seed["companies"]!.FirstOrDefault(c => (string?)c["id"] == id) ?? throw new ApiError(404, $"Company {id} not found");

            app.MapGet("/api/users/sessioninfo", (HttpContext context) =>
            {
                var session = (JObject)store.User.DeepClone();
                session["company"] = Company((string)context.Items["company"]!);
                return Json(session);
            });
            app.MapGet("/api/users/settings", () => Json(store.Seed["userSettings"]!));
            app.MapGet("/api/users/{uid}/settings", (string uid) =>
                uid == (string?)store.User["id"] ? Json(store.Seed["userSettings"]!) : throw new ApiError(404, $"User {uid} not found"));
            app.MapGet("/api/companies", () => Json(new JObject { ["items"] = store.Seed["companies"] }));
            app.MapGet("/api/companies/{id}", (string id) => Json(Company(id)));
            app.MapGet("/api/billing/plans/client/{clientId}", (string clientId) =>
                Json(store.Seed["billingPlans"]![clientId] ?? throw new ApiError(404, $"No plan for client {clientId}")));
            // A billing stand-in answers unpaid: no purchases, ever.
            app.MapGet("/api/accounts/purchases", () => Json(new JArray()));
        }
    }
}
