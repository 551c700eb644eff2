/*
 * Tests the chart downloader against an in-process HTTP server that serves a fixed 300,000-byte
 * file. Each test may arm the server to cut its next GET part way or to send a Content-Disposition
 * header, then runs the downloader to a file path or a directory. Checks look at the finished
 * file's bytes, which files are left in the temporary folder, and the Range headers the server
 * recorded. The server reads the content through a delegate, so changing the test's array changes
 * what later requests get.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using Zalvedor.Nautical.FrameworkExt.Download;

namespace Velnotro.Tests;

public sealed class DownloaderTests : IDisposable
{
    /// <summary>
    /// The byte at index i is i*7 + i/256 cut to a byte; for example, i = 300 gives 2101, which
    /// becomes 53.
    /// </summary>
    private readonly byte[] _content = Enumerable.Range(0, 300_000).Select(i => (byte)(i * 7 + i / 256)).ToArray();
    private readonly string _dir = Directory.CreateTempSubdirectory("dl").FullName;
    private readonly FileServer _server;

    public DownloaderTests()
    {
        // A delegate rather than the array, so each request serves the array as it is at that
        // moment.
        _server = new FileServer(() => _content);
    }

    public void Dispose()
    {
        // The listener is stopped before the folder is deleted.
        _server.Dispose();
        Directory.Delete(_dir, true);
    }

    private Uri FileUri => new Uri(_server.Prefix + "cells/GB100001.zip");

    [Fact]
    public async Task FetchesAFileFromALocalServer()
    {
        var target = Path.Combine(_dir, "GB100001.zip");

        var response = await new Downloader().DownloadToFileAsync(FileUri, target, CancellationToken.None);

        Assert.Equal(HttpStatusCode.OK, response.StatusCode);
        Assert.Equal(_content, File.ReadAllBytes(target));
        // Only the finished file is left; no ".download" working file remains beside it.
        Assert.Equal(new[] { target }, Directory.GetFiles(_dir));
    }

    [Fact]
    public async Task ResumesACutDownloadFromTheBytesItHolds()
    {
        _server.CutNextGetAfter = 100_000;
        var target = Path.Combine(_dir, "GB100001.zip");

        await new Downloader { Retries = 2 }.DownloadToFileAsync(FileUri, target, CancellationToken.None);

        Assert.Equal(_content, File.ReadAllBytes(target));
        // The first GET has no Range header and is cut at 100,000 bytes; the retry asks for the
        // rest from that offset.
        Assert.Equal(new[] { null, "bytes=100000-" }, _server.GetRanges);
        Assert.Equal(new[] { target }, Directory.GetFiles(_dir));
    }

    [Fact]
    public async Task PartialBytesOfAFileThatChangedOnTheServerAreThrownAway()
    {
        _server.CutNextGetAfter = 100_000;
        var target = Path.Combine(_dir, "GB100001.zip");
        await Assert.ThrowsAnyAsync<Exception>(() => new Downloader { Retries = 1 }.DownloadToFileAsync(FileUri, target, CancellationToken.None));
        // The cut makes the call throw and leaves the partial bytes in the ".download" working
        // file.
        Assert.True(File.Exists(target + ".download"));

        // Flipping the first byte changes the Content-MD5 that HEAD now reports.
        _content[0] ^= 0xFF;
        await new Downloader { Retries = 1 }.DownloadToFileAsync(FileUri, target, CancellationToken.None);

        Assert.Equal(_content, File.ReadAllBytes(target));
        // Neither GET asked for a range, so the held bytes were not resumed.
        Assert.Equal(new string[] { null, null }, _server.GetRanges);
    }

    [Fact]
    public async Task TakesTheFileNameFromAQuotedDispositionWithParameters()
    {
        // The quoted name is followed by another parameter, which must not become part of the file
        // name.
        _server.ContentDisposition = "attachment; filename=\"GB100001.zip\"; size=300000";

        await new Downloader().DownloadToDirectoryAsync(FileUri, _dir, CancellationToken.None);

        Assert.Equal(new[] { Path.Combine(_dir, "GB100001.zip") }, Directory.GetFiles(_dir));
    }

    [Fact]
    public async Task ADirectoryDownloadRetriedAfterACutWritesItsWorkingFileAfresh()
    {
        _server.ContentDisposition = "attachment; filename=GB100001.zip";
        _server.CutNextGetAfter = 100_000;
        await Assert.ThrowsAnyAsync<Exception>(() => new Downloader { Retries = 1 }.DownloadToDirectoryAsync(FileUri, _dir, CancellationToken.None));

        await new Downloader { Retries = 1 }.DownloadToDirectoryAsync(FileUri, _dir, CancellationToken.None);

        // The second call must end with exactly the served bytes, whatever the cut first call left
        // in the folder.
        Assert.Equal(_content, File.ReadAllBytes(Path.Combine(_dir, "GB100001.zip")));
    }

    /// <summary>
    /// Serves one file on 127.0.0.1: HEAD gives its length and Content-MD5, GET honours
    /// "Range: bytes=N-", and a GET can be cut off part way.
    /// </summary>
    private sealed class FileServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<byte[]> _content;

        public FileServer(Func<byte[]> content)
        {
            _content = content;
            // Binding a TCP listener to port 0 yields a free port, which is released before
            // HttpListener takes it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Prefix = $"http://127.0.0.1:{port}/";
            _listener.Prefixes.Add(Prefix);
            _listener.Start();
            _ = Task.Run(Serve);
        }

        public string Prefix { get; }

        public int? CutNextGetAfter { get; set; }

        public string ContentDisposition { get; set; }

        public List<string> GetRanges { get; } = new List<string>();

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await _listener.GetContextAsync(); }
                catch { return; }
                var body = _content();
                var response = ctx.Response;
                if (ctx.Request.HttpMethod == "HEAD")
                {
                    response.ContentLength64 = body.Length;
                    response.AddHeader("Content-MD5", Convert.ToBase64String(MD5.HashData(body)));
                    // Content-Disposition is sent only in HEAD answers, not with GETs.
                    if (ContentDisposition != null)
                        response.AddHeader("Content-Disposition", ContentDisposition);
                    response.Close();
                    continue;
                }
                var range = ctx.Request.Headers["Range"];
                GetRanges.Add(range);
                // Only the open-ended form is read: "bytes=100000-" loses its prefix and trailing
                // dash, giving 100000.
                int from = range is null ? 0 : int.Parse(range["bytes=".Length..^1]);
                if (from > 0)
                {
                    response.StatusCode = 206;
                    // For from = 100000 this is "bytes 100000-299999/300000", and the length below
                    // is 200,000.
                    response.AddHeader("Content-Range", $"bytes {from}-{body.Length - 1}/{body.Length}");
                }
                response.ContentLength64 = body.Length - from;
                if (CutNextGetAfter is int cut)
                {
                    // Cleared first, so only one GET is cut.
                    CutNextGetAfter = null;
                    response.OutputStream.Write(body, from, cut);
                    response.OutputStream.Flush();
                    // The pause gives the client time to receive the flushed bytes before Abort
                    // drops the connection mid-body.
                    await Task.Delay(300);
                    response.Abort();
                    continue;
                }
                response.OutputStream.Write(body, from, body.Length - from);
                response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Stop();
            _listener.Close();
        }
    }
}
