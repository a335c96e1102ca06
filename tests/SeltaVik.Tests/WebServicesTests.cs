/*
 * Serves WebServices from a local HttpListener on a free port. Serve records the method,
 * Authorization header and body of each request, then answers with the next queued (status, body),
 * or with 200 and ["done"] when the queue is empty. Each test queues answers, calls
 * RequestAsyncJSON, and then checks the result and the recorded requests. xUnit builds a new
 * instance, and so a new listener, for each test, and Dispose closes the listener.
 */
using System.Net;
using SeltaVik.Services;
using Xunit;

namespace SeltaVik.Tests;

/// <summary>
/// WebServices against a listener that records each request and answers from a script.
/// </summary>
public class WebServicesTests : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly Queue<(int status, string body)> answers = new();
    readonly List<(string method, string authorization, string body)> requests = new();
    readonly Uri uri;

    public WebServicesTests()
    {
        var url = $"http://127.0.0.1:{StandIn.FreePort()}/";
        uri = new Uri(url + "api/items");
        listener.Prefixes.Add(url);
        listener.Start();
        // Serve runs in the background as a discarded task, so the constructor returns once the
        // listener is listening.
        _ = Task.Run(Serve);
    }

    async Task Serve()
    {
        while (listener.IsListening)
        {
            var context = await listener.GetContextAsync();
            // The whole body is read and recorded before the answer goes out, so it is in the list
            // by the time the call returns.
            using (var reader = new StreamReader(context.Request.InputStream))
                requests.Add((context.Request.HttpMethod, context.Request.Headers["Authorization"], reader.ReadToEnd()));
            var (status, body) = answers.Count > 0 ? answers.Dequeue() : (200, "[\"done\"]");
            context.Response.StatusCode = status;
            // Disposing the writer closes the output stream, which completes the response.
            using (var writer = new StreamWriter(context.Response.OutputStream))
                writer.Write(body);
        }
    }

    public void Dispose() => listener.Close();

    [Fact]
    public async Task PutPostAndDeleteReachTheServerWithTheBearerToken()
    {
        // WebServices sends App.Token as "Bearer u1" on every request.
        App.Token = "u1";
        var put = new WebServices { IsPut = true };
        put.PostData.Add("PrivacyMode", true);
        var post = new WebServices();
        post.PostData.Add("OwnerUserId", "u1");
        await put.RequestAsyncJSON<List<string>>(uri);
        await post.RequestAsyncJSON<List<string>>(uri);
        await new WebServices { IsDelete = true }.RequestAsyncJSON<List<string>>(uri);

        Assert.Equal(new[] { "PUT", "POST", "DELETE" }, requests.Select(r => r.method));
        Assert.All(requests, r => Assert.Equal("Bearer u1", r.authorization));
        // PostData is sent as JSON, with a space after each colon.
        Assert.Contains("\"PrivacyMode\": true", requests[0].body);
        Assert.Contains("\"OwnerUserId\": \"u1\"", requests[1].body);
    }

    [Fact]
    public async Task AConflictIsRetriedOnceAndAFailureGivesDefault()
    {
        // A single 409 is retried once, and the retry's default answer is returned, making 2
        // requests. Two 409s in a row give null after 4 requests in all, with no third try.
        answers.Enqueue((409, ""));
        Assert.Equal(new[] { "done" }, await new WebServices().RequestAsyncJSON<List<string>>(uri));
        Assert.Equal(2, requests.Count);

        answers.Enqueue((409, ""));
        answers.Enqueue((409, ""));
        Assert.Null(await new WebServices().RequestAsyncJSON<List<string>>(uri));
        Assert.Equal(4, requests.Count);

        // A 500 gives null even though it carries a body.
        answers.Enqueue((500, "[\"error\"]"));
        Assert.Null(await new WebServices().RequestAsyncJSON<List<string>>(uri));
    }

    [Fact]
    public async Task AnEmptyObjectThrowsAndARootNodeIsExtracted()
    {
        answers.Enqueue((200, "{}"));
        await Assert.ThrowsAsync<Exception>(() => new WebServices().RequestAsyncJSON<List<string>>(uri));

        // The second argument is a dotted path into the JSON, and the node it names is
        // deserialized.
        answers.Enqueue((200, "{\"data\": {\"items\": [\"a\", \"b\"]}}"));
        Assert.Equal(new[] { "a", "b" }, await new WebServices().RequestAsyncJSON<List<string>>(uri, "data.items"));

        answers.Enqueue((200, "{\"data\": {}}"));
        // When the path is missing, the untyped overload returns an object whose "Error" is true
        // instead of throwing.
        Assert.True((bool)(await new WebServices().RequestAsyncJSON(uri, "data.owner"))["Error"]);
    }
}
