// Stand-in for the WMS mobile server that the app's REST backend (001 Data/Providers/Server) talks to. It answers the
// app from the server page to the dashboard and logout with 002's transfer objects, grants no licence, and answers 404
// to anything else. Start: dotnet run --project stubs/MobileServer -- <port> (listens on localhost only).
using System.Collections.Concurrent;
using System.Text.Json;
using CYLATRO.WMS.Mobile.Contracts.Keys;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Benutzer;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Dashboard;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.Lizenz;
using CYLATRO.WMS.Mobile.Contracts.TransferObjects.WarenLager.Options;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

// Every user logs in with this password.
const string Passwort = "lager";
MobileBenutzerDto[] benutzer =
[
	new() { Name = "Anna Becker", LoginName = "anna", BenuterKey = new BenutzerKey(1) },
	new() { Name = "Jonas Wolf", LoginName = "jonas", BenuterKey = new BenutzerKey(2) },
	new() { Name = "Lager Leitung", LoginName = "leitung", BenuterKey = new BenutzerKey(3) }
];
// Dashboard figures: pick lists per status; packages and orders per day, today first; open places of all places
// per month, this month first.
var picklisten = new Dictionary<MobilePicklistenStatus, decimal> { [MobilePicklistenStatus.Angelegt] = 6, [MobilePicklistenStatus.InBearbeitung] = 3, [MobilePicklistenStatus.Gepickt] = 2 };
int[] pakete = [34, 41, 29, 38, 12, 0, 45], auftraege = [52, 60, 47, 55, 18, 3, 58], offenePlaetze = [37, 85, 140];
const int Plaetze = 240;
var sitzungen = new ConcurrentDictionary<string, MobileBenutzerDto>();

var builder = WebApplication.CreateBuilder();
builder.WebHost.UseUrls($"http://localhost:{args[0]}");
builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNamingPolicy = null);
var app = builder.Build();

app.MapGet("connection", () => Results.Ok());
app.MapGet("benutzer", () => benutzer);
app.MapPost("token", async (HttpRequest request) =>
{
	var form = await request.ReadFormAsync();
	var angemeldet = benutzer.FirstOrDefault(b => b.LoginName == form["username"]);
	if (angemeldet == null || form["password"] != Passwort)
	{
		return Results.BadRequest(new { error = "invalid_grant", error_description = "Benutzername oder Passwort ist falsch." });
	}

	var token = Guid.NewGuid().ToString("N");
	sitzungen[token] = angemeldet;
	return Results.Ok(new { access_token = token, token_type = "bearer", session_info = JsonSerializer.Serialize(Sitzung(angemeldet)) });
});

// Everything past the login needs the bearer token of a session.
var mitToken = app.MapGroup("").AddEndpointFilter(async (context, next) =>
	sitzungen.ContainsKey(Token(context.HttpContext.Request)) ? await next(context) : Results.Unauthorized());
mitToken.MapGet("authorized", (HttpRequest request) => Sitzung(sitzungen[Token(request)]));
mitToken.MapGet("dashboard/pickliste", () => picklisten.Select(p => new MobileCategoryDataDto<MobilePicklistenStatus> { CategorieType = p.Key, Value = p.Value }));
mitToken.MapGet("dashboard/paket", (int interval) => ProTag(pakete, interval));
mitToken.MapGet("dashboard/auftrag", (int interval) => ProTag(auftraege, interval));
mitToken.MapGet("dashboard/inventur", () => new MobileDatetimeDataListDto
{
	NumberOfItems = Plaetze,
	DatetimeData = offenePlaetze.Select((n, i) => new MobileDatetimeDataDto { Date = DateTime.Today.AddMonths(-i), NumberOfItems = n }).ToList()
});
mitToken.MapGet("logout", (HttpRequest request) => { sitzungen.TryRemove(Token(request), out _); });
app.Run();

static string Token(HttpRequest request) => request.Headers.Authorization.ToString().Split(' ').Last();

static MobileDatetimeDataListDto ProTag(int[] zahlen, int tage) => new()
{
	NumberOfItems = zahlen.Take(tage).Sum(),
	DatetimeData = zahlen.Take(tage).Select((n, i) => new MobileDatetimeDataDto { Date = DateTime.Today.AddDays(-i), NumberOfItems = n }).ToList()
};

// The session of a user: the rights of the workflows, the warehouse's options and name, and no process licence.
static MobileSessionInfoDto Sitzung(MobileBenutzerDto benutzer) => new()
{
	BenutzerRechte = [BenutzerRecht.MDE, BenutzerRecht.MDE_Info, BenutzerRecht.MDE_Umlagerung, BenutzerRecht.MDE_Inventur, BenutzerRecht.MDE_Wareneingang, BenutzerRecht.MDE_MassenUmlagerung],
	Optionen = new MobileClientWarenLagerOptionsDto { IsWmsLager = true, CreateInventurMobilePeriod = 3, CreateInventurMobileInterval = 2 },
	Lizenzen = new MobileMdeLizenzDto { ProzessLizenzen = [] },
	BenutzerContactDetails = new MobileBenutzerContactDetailsDto { Name = benutzer.Name, LoginName = benutzer.LoginName, BenuterKey = benutzer.BenuterKey },
	LagerName = "Hauptlager"
};
