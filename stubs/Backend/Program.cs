// Stand-in for the CydaVan backend, the sign-in and game server that can't be had here. It answers
// the launcher's calls (status, sign-in with an optional two-factor code, servers, a server's mods)
// on 127.0.0.1 from data.json. Start: dotnet run --project stubs/Backend [--urls http://127.0.0.1:PORT]
using System.Collections.Concurrent;
using System.Text.Json;

BackendStub.Create(args).Run();

public static class BackendStub
{
    public static WebApplication Create(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        if (builder.Configuration["urls"] is null)
            builder.WebHost.UseUrls("http://127.0.0.1:5005");
        var app = builder.Build();
        var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")), JsonSerializerOptions.Web)!;
        var sessions = new ConcurrentDictionary<string, User>();

        app.MapGet("/api/status", () => Results.Ok(new { status = "ok" }));

        app.MapPost("/api/auth/signin", (SignIn request) =>
        {
            var user = data.Users.FirstOrDefault(x => x.Login == request.Login && x.Password == request.Password);
            if (user is null)
                return Results.Json(new { message = "Wrong login or password" }, statusCode: 401);
            if (user.TwoFactorCode is not null && string.IsNullOrEmpty(request.TwoFactorCode))
                return Results.Ok(new { twoFactorRequired = true });
            if (user.TwoFactorCode is not null && user.TwoFactorCode != request.TwoFactorCode)
                return Results.Json(new { twoFactorRequired = true, message = "Wrong two-factor code" }, statusCode: 401);
            var token = Guid.NewGuid().ToString("N");
            sessions[token] = user;
            return Results.Ok(new { name = user.Name, token });
        });

        app.MapGet("/api/profiles", (HttpRequest request) => SignedIn(request)
            ? Results.Ok(data.Servers.Select(x => new { x.Name, x.IconBase64, x.Online }))
            : Results.Unauthorized());

        app.MapGet("/api/profiles/{name}/mods", (string name, HttpRequest request) =>
        {
            if (!SignedIn(request))
                return Results.Unauthorized();
            var server = data.Servers.FirstOrDefault(x => x.Name == name);
            return server is null ? Results.NotFound() : Results.Ok(server.Mods);
        });

        bool SignedIn(HttpRequest request) =>
            request.Headers.Authorization.ToString() is var header && header.StartsWith("Bearer ")
            && sessions.ContainsKey(header["Bearer ".Length..]);

        return app;
    }

    private record User(string Login, string Password, string Name, string? TwoFactorCode);

    private record Server(string Name, string IconBase64, int Online, string[] Mods);

    private record Data(User[] Users, Server[] Servers);

    private record SignIn(string Login, string Password, string? TwoFactorCode);
}
