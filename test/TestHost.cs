/*
 * Starts the application in process, pointing its database and temporary blob storage at a temp
 * folder owned by each host instance. It hands out clients that name their user in an X-User
 * header. The extension helpers assert that a response succeeded before parsing its JSON.
 * PostIdAsync takes the id from a create response, and Values takes one field from each item of a
 * list response, as strings.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;

namespace Zalvotia.Ics.SafetyActivities.Tests;

/// <summary>
/// The host in process, on a SQLite file and an export folder of its own.
/// </summary>
public sealed class TestHost : WebApplicationFactory<Program>
{
    /// <summary>
    /// A new directory for each host, so every test starts on an empty database file.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

    /// <summary>
    /// These settings override the app's configuration before it starts.
    /// </summary>
    protected override void ConfigureWebHost(IWebHostBuilder builder)
    {
        builder.UseSetting("Abp:Telemetry:IsEnabled", "false");
        builder.UseSetting("ConnectionStrings:Default", "Data Source=" + Path.Combine(_folder, "test.db"));
        builder.UseSetting("BlobStoring:TempFileSystemBlobContainer", Path.Combine(_folder, "temp"));
    }

    /// <summary>A client signed in as the user of that name, or anonymous for null.</summary>
    public HttpClient As(string? user)
    {
        // The server is built on the first CreateClient call, after ConfigureWebHost has run.
        var client = CreateClient();
        if (user != null)
        {
            client.DefaultRequestHeaders.Add("X-User", user);
        }

        return client;
    }
}

public static class HttpClientJsonExtensions
{
    public static async Task<JsonNode> GetJsonAsync(this HttpClient client, string url)
    {
        var response = await client.GetAsync(url);
        // The message names the method, URL and status code, so a failed call is reported here
        // rather than as a JSON parse error.
        Assert.True(response.IsSuccessStatusCode, $"GET {url}: {(int)response.StatusCode}");
        return (await response.Content.ReadFromJsonAsync<JsonNode>())!;
    }

    public static async Task<JsonNode> SendJsonAsync(this HttpClient client, HttpMethod method, string url, object body)
    {
        var response = await client.SendAsync(new HttpRequestMessage(method, url) { Content = JsonContent.Create(body) });
        Assert.True(response.IsSuccessStatusCode, $"{method} {url}: {(int)response.StatusCode}");
        return (await response.Content.ReadFromJsonAsync<JsonNode>())!;
    }

    public static async Task<string> PostIdAsync(this HttpClient client, string url, object body)
    {
        return (await client.SendJsonAsync(HttpMethod.Post, url, body))["id"]!.ToString();
    }

    public static string[] Values(this JsonNode list, string name)
    {
        // Keeps the response's item order, so tests can assert sorting.
        return list["items"]!.AsArray().Select(x => x![name]!.ToString()).ToArray();
    }
}
