// Stand-in for the product's backend-for-frontend (BFF): serves the example app over HTTP, the
// reCAPTCHA stand-in over HTTPS, and answers the api/v1 calls the library makes from the data in
// appsettings.json. Registrations live in memory until it stops.
using System.Collections.Concurrent;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Json;
using static zalrorel.product.ui.shared.zalrorelUI.Support.Components.SupportModal;

var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();
builder.WebHost.ConfigureKestrel(kestrel => kestrel.ConfigureHttpsDefaults(https => https.ServerCertificate = SelfSignedCertificate()));
var app = builder.Build();
var config = app.Configuration;

var invitations = config.GetSection("Invitations").Get<List<Invitation>>() ?? [];
var savedPasswords = new ConcurrentDictionary<string, string>();

app.MapPost("api/v1/users/validatepasswordregtoken/{token}", (string token) =>
    invitations.Find(i => i.Token == token) is { } invitation
        ? Results.Ok(new { email = invitation.Email, tokenExpired = invitation.ExpiresAt <= DateTimeOffset.UtcNow, alreadyRegistered = savedPasswords.ContainsKey(token) })
        : Results.NotFound());

app.MapPost("api/v1/users/passwordregistration", (PasswordRegistration registration) =>
{
    var invitation = invitations.Find(i => i.Token == registration.Token);
    if (invitation is null || invitation.ExpiresAt <= DateTimeOffset.UtcNow || string.IsNullOrEmpty(registration.Password)
        || !string.Equals(invitation.Email, registration.Email, StringComparison.OrdinalIgnoreCase)
        || !savedPasswords.TryAdd(invitation.Token, registration.Password))
    {
        return Results.BadRequest();
    }
    app.Logger.LogInformation("Password saved for {Email}", invitation.Email);
    return Results.Ok();
});

app.MapPost("api/v1/support", (SupportRequest request) =>
{
    string[] required = [request.FirstName, request.LastName, request.Email, request.PhoneNumber, request.IssueDescription];
    if (required.Any(string.IsNullOrWhiteSpace) || request.Category <= 0 || (request.IsCaptchaRequired && string.IsNullOrEmpty(request.Captcha)))
    {
        app.Logger.LogWarning("Support request refused: {Request}", JsonSerializer.Serialize(request));
        return Results.BadRequest();
    }
    app.Logger.LogInformation("Support request accepted: {Request}", JsonSerializer.Serialize(request));
    return Results.Ok();
});

app.MapGet("api/v1/granularconfiguration/ShowBridgeBetaAccessSettings", (HttpRequest request) =>
{
    var clientId = request.Query["x-granular-context-client-id"].ToString();
    var clients = config.GetSection("BridgeBetaAccessClientIds").Get<string[]>() ?? [];
    return Results.Ok(new { showBridgeBetaAccess = clients.Contains(clientId) });
});

app.MapGet("api/v1/configuration/{key}", (string key) =>
    config[$"Configuration:{key}"] is { } setting ? Results.Ok(new { configSetting = setting }) : Results.NotFound());

var recaptchaScript = Path.Combine(app.Environment.ContentRootPath, "..", "recaptcha", "api.js");
app.MapGet("recaptcha/api.js", () => Results.File(recaptchaScript, "text/javascript"));

app.UseBlazorFrameworkFiles();
app.UseStaticFiles();
app.MapFallbackToFile("index.html");
app.Run();

// Made at each start: the browser is told to accept it (--ignore-certificate-errors).
static X509Certificate2 SelfSignedCertificate()
{
    using var key = RSA.Create(2048);
    var request = new CertificateRequest("CN=www.google.com", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
    var names = new SubjectAlternativeNameBuilder();
    names.AddDnsName("www.google.com");
    names.AddIpAddress(IPAddress.Loopback);
    request.CertificateExtensions.Add(names.Build());
    using var certificate = request.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
    return X509CertificateLoader.LoadPkcs12(certificate.Export(X509ContentType.Pfx), null);
}

record Invitation(string Token, string Email, DateTimeOffset ExpiresAt);

record PasswordRegistration(string Email, string Token, string Password);
