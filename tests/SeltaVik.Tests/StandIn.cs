using System.Net;
using System.Net.Sockets;
using Xunit;

// The app keeps its settings and the Forms platform in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SeltaVik.Tests;

/// <summary>
/// Starts the server stand-in once, on a free port of 127.0.0.1, and points App.API_URL at it
/// before any service reads it.
/// </summary>
public static class StandIn
{
    static readonly Lazy<string> api = new(() =>
    {
        var url = "http://127.0.0.1:" + FreePort();
        SeltaVik.Server.Program.Build(new[] { "--urls", url }).StartAsync().GetAwaiter().GetResult();
        App.API_URL = url + "/api";
        return App.API_URL;
    });

    public static string Api => api.Value;

    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }
}
