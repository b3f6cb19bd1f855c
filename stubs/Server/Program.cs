// Stand-in for the game's own servers (not those servers): one app on 127.0.0.1 that the game
// reaches through http_proxy and https_proxy (Tunnel.cs). It answers the Valbeza login from
// data/users.json, serves the banner data (data/ads.json) and its frame images (data/ads/), and
// records each tracking URL it receives (listed at /received).
// Usage: dotnet run --project stubs/Server [PORT]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class GameServer
{
    public const string TrackingHost = "biservices.example";

    /// <summary>The tracking URLs received, in order.</summary>
    public static readonly List<string> Received = new List<string>();

    static void Main(string[] args)
    {
        string url = "http://127.0.0.1:" + (args.Length > 0 ? args[0] : "5080");
        Console.WriteLine("Server stand-in on " + url);
        Create(url).Run();
    }

    public static WebApplication Create(string url)
    {
        string data = Path.Combine(AppContext.BaseDirectory, "data");
        WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
        builder.WebHost.UseUrls(url);
        builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureEndpointDefaults(listen => listen.Use(next => connection => Tunnel.Run(connection, next))));
        builder.Logging.ClearProviders();
        WebApplication app = builder.Build();

        app.MapPost("/ws/login.php", (HttpRequest request) =>
        {
            string user = request.Form["usuario"], password = request.Form["password"];
            JsonArray users = JsonNode.Parse(File.ReadAllText(Path.Combine(data, "users.json"))).AsArray();
            JsonNode found = users.FirstOrDefault(u => (string)u["usuario"] == user && (string)u["password"] == password);
            JsonObject login = found == null
                ? new JsonObject { ["id_usuario"] = -1, ["error"] = "Wrong user or password" }
                : new JsonObject
                {
                    ["id_usuario"] = found["id_usuario"].DeepClone(),
                    ["error"] = "",
                    ["jugadores"] = found["jugadores"].DeepClone(),
                    ["estado_jugadores"] = found["estado_jugadores"].DeepClone(),
                    ["texto_campana"] = found["texto_campana"]?.DeepClone()
                };
            return Results.Text(new JsonObject { ["login"] = login }.ToJsonString(), "application/json");
        });
        app.MapGet("/ws/ads.php", () => Results.File(Path.Combine(data, "ads.json"), "application/json"));
        app.MapGet("/ads/{image}", (string image) =>
        {
            string file = Path.Combine(data, "ads", Path.GetFileName(image));
            return File.Exists(file) ? Results.File(file, "image/png") : Results.NotFound();
        });
        app.MapGet("/received", () => Results.Text(string.Join("\n", Received) + "\n"));
        app.MapFallback((HttpRequest request) =>
        {
            if (request.Host.Host != TrackingHost)
                return Results.NotFound();
            string received = "http://" + TrackingHost + request.Path;
            lock (Received)
                Received.Add(received);
            Console.WriteLine("Tracking: " + received);
            return Results.Text("OK");
        });
        return app;
    }
}
