using com.evrivo.lib.BlazorComponents.FluentUI.Extensions;
using com.evrivo.lib.BlazorComponents.FluentUI.Inputs.Adresse;
using Example.Components;
using Microsoft.FluentUI.AspNetCore.Components;

var builder = WebApplication.CreateBuilder(args);
// Serves the libraries' static files (FluentUI scripts, the library's stylesheet) from a build, in any environment.
builder.WebHost.UseStaticWebAssets();
builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddFluentUIComponents();
builder.Services.RegisterBlazorComponentsFluentUiService();
// Points the address inputs at the geocoding service named by the setting GeopfUrl.
AdresseInputConfig.GeopfUrl = builder.Configuration["GeopfUrl"] ?? AdresseInputConfig.GeopfUrl;

var app = builder.Build();
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();
app.Run();
