// Stand-in for the back-office server: an ASP.NET Core minimal app that answers the app's
// Controller/Action posts (JSON body in, eOperationResult JSON out) from its seed data file and
// from what the app sends it while it runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using GalnoLor.EntityMain.Common;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GalnoLor.Server
{
    public static class ServerApp
    {
        /// <summary>
        /// Builds the app from command-line arguments: --urls (ASP.NET Core) and --data DIR, the
        /// folder for the outbox, print jobs, PDF files and database files (default: a temp folder).
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            string dataDir = builder.Configuration["data"] ?? Path.Combine(Path.GetTempPath(), "GalnoLor.Server");
            var store = new Store(Path.Combine(AppContext.BaseDirectory, "seed.json"), dataDir);
            var routes = new Dictionary<string, Func<JToken, object>>(StringComparer.OrdinalIgnoreCase);
            new UserRoutes(store).Add(routes);
            new CardRoutes(store).Add(routes);
            new FicheRoutes(store).Add(routes);
            new ReportRoutes(store).Add(routes);
            new FileRoutes(store).Add(routes);

            var app = builder.Build();
            // A base address typed with a trailing slash gives "//Controller/Action".
            app.Use((ctx, next) => { ctx.Request.Path = new PathString(Regex.Replace(ctx.Request.Path.Value ?? "/", "/{2,}", "/")); return next(); });
            app.UseRouting();
            app.MapGet("/Genel/Test", () => Json(new eOperationResult(eOperationResultType.Succeeded, "Genel/Test", "Sunucu çalışıyor.")));
            app.MapPost("/{controller}/{action}", async (string controller, string action, HttpRequest request) =>
            {
                string body = await new StreamReader(request.Body).ReadToEndAsync();
                if (!routes.TryGetValue(controller + "/" + action, out var route))
                    return Json(new eOperationResult(eOperationResultType.Failed, controller + "/" + action + " servisi bulunamadı."), 404);
                try
                {
                    // Dates stay text until a handler reads them, so "yyyy-MM-dd" fields come back as sent.
                    JToken payload = string.IsNullOrWhiteSpace(body) ? new JObject() : JToken.ReadFrom(new JsonTextReader(new StringReader(body)) { DateParseHandling = DateParseHandling.None });
                    object result;
                    lock (store) { result = route(payload); }
                    return Json(result);
                }
                catch (Exception ex)
                {
                    return Json(new eOperationResult(eOperationResultType.Failed, controller + "/" + action, ex.Message));
                }
            });
            return app;
        }

        /// <summary>Starts the server in-process on the given address and returns the running app.</summary>
        public static WebApplication Start(string url, string dataDir)
        {
            var app = Build(new[] { "--urls", url, "--data", dataDir });
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        static IResult Json(object value, int status = 200)
        {
            return Results.Content(JsonConvert.SerializeObject(value), "application/json; charset=utf-8", null, status);
        }
    }
}
