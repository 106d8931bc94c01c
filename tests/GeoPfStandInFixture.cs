using GeoPf;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace com.evrivo.lib.BlazorComponents.FluentUI.Tests;

/// <summary>
/// Starts the geocoding stand-in on a free loopback port for the tests of a class.
/// </summary>
public class GeoPfStandInFixture : IAsyncLifetime
{
    private readonly WebApplication _app = GeoPfStandIn.Create(["--urls", "http://127.0.0.1:0"]);

    public string Url => _app.Urls.First();

    public Task InitializeAsync() => _app.StartAsync();

    public async Task DisposeAsync() => await _app.DisposeAsync();
}
