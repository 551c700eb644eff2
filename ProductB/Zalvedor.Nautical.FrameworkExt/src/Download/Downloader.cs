using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.IO;
using System.Threading.Tasks;
using System.Threading;
using System.Net.Http;
using Zalvedor.Nautical.FrameworkExt.Extensions;
using System.Net.Http.Headers;

namespace Zalvedor.Nautical.FrameworkExt.Download
{
  /// <summary>
  /// Fetches a file with retries, resuming a partial ".download" file when a ".dlinfo" side file
  /// still holds its expected MD5 and length.
  /// </summary>
  public class Downloader
  {
    public AuthenticationHeaderValue Auth { get; set; }

    /// <summary>
    /// The number of retries the downloader performs after download faults.
    /// If not set, defaults to 5.
    /// </summary>
    public int Retries { get; set; } = 5;
    /// <summary>
    /// The factor of one retry delay. The resulting delay is this factor multiplied by 2 to the power of nretry.
    /// If not set, defaults to 500 ms.
    /// </summary>
    public TimeSpan RetryDelayFactor { get; set; } = TimeSpan.FromSeconds(0.5);

    public Dictionary<string, string> Headers { get; set; } = new Dictionary<string, string>();

    /// <summary>
    /// Downloads the specified target file from the given URI to the specified destination folder.
    /// If the calling process has sufficient credentials, the target file may be located elsewhere on
    /// the local drive. If the target file belongs to another process, this process will fail with a proper
    /// exception.
    /// </summary>
    /// <returns>The HttpResponseMessage of the download call.</returns>
    /// <param name="uri">The URI of the file to download.</param>
    /// <param name="destinationFilename">The full local path the downloaded file is placed.</param>
    /// <param name="cancellationToken">A cancellation token to be used in case this
    /// download should be canceled manually.</param>
    /// <param name="reporter">A progress reporter. If given, it is called after each chunk read.</param>
    public async Task<HttpResponseMessage> DownloadToFileAsync(Uri uri, string destinationFilename, CancellationToken cancellationToken, IProgress<DownloadProgress> reporter=null)
    {
      if (Path.GetFileName(destinationFilename).IndexOfAny(Path.GetInvalidFileNameChars()) > 0)
      {
        throw new ArgumentException("Not a valid file name", "destinationFilename");
      }
      return await DownloadAsyncImpl(uri, Path.GetDirectoryName(destinationFilename), Path.GetFileName(destinationFilename), cancellationToken, reporter);
    }

    /// <summary>
    /// Downloads the specified target file from the given URI to the specified destination folder.
    /// If the calling process has sufficient credentials, the target file may be located elsewhere on
    /// the local drive. If the target file belongs to another process, this process will fail with a proper
    /// exception.
    /// </summary>
    /// <returns>The HttpResponseMessage of the download call.</returns>
    /// <param name="uri">The URI of the file to download.</param>
    /// <param name="destinationDirectory">The local folder the downloaded file is placed.</param>
    /// <param name="cancellationToken">A cancellation token to be used in case this
    /// download should be canceled manually.</param>
    /// <param name="reporter">A progress reporter. If given, it is called after each chunk read.</param>
    public async Task<HttpResponseMessage> DownloadToDirectoryAsync(Uri uri, string destinationDirectory, CancellationToken cancellationToken, IProgress<DownloadProgress> reporter=null)
    {
      return await DownloadAsyncImpl(uri, destinationDirectory, string.Empty, cancellationToken, reporter);
    }

    /// <summary>
    /// Makes at most Retries attempts. A NotModified response counts as done and is returned
    /// without a success check. Only the last attempt's exception escapes, and with Retries at zero
    /// or below the empty response created here is returned.
    /// </summary>
    async Task<HttpResponseMessage> DownloadAsyncImpl(Uri uri, string destinationDirectory, string destinationFilename, CancellationToken cancellationToken, IProgress<DownloadProgress> reporter)
    {
      var responseMessage = new HttpResponseMessage();
      for (int retry = 0; retry < Retries; retry++)
      {
        if (retry > 0)
        {
          // Waits before every attempt but the first, using the backoff from RetryDelay.
          await Task.Delay(RetryDelay(retry)).ConfigureAwait(false);
        }
        cancellationToken.ThrowIfCancellationRequested();
        try
        {
          responseMessage = await TryDownloadAsync(uri, destinationDirectory, destinationFilename, reporter, cancellationToken).ConfigureAwait(false);
          if(responseMessage.StatusCode == HttpStatusCode.NotModified)
          {
            return responseMessage;
          }
          responseMessage.EnsureSuccessStatusCode();
          return responseMessage;
        }
        catch (Exception)
        {
          // Earlier faults are swallowed so the loop can try again.
          if (retry == Retries - 1)
          {
            throw;
          }
        }
      }
      return responseMessage;
    }

    /// <summary>
    /// Performs one attempt. It first sorts out any leftover working state, then sends a HEAD
    /// request to learn the MD5 and length, then sends a GET request that may be ranged to resume.
    /// </summary>
    async Task<HttpResponseMessage> TryDownloadAsync(Uri uri, string destinationDirectory, string destinationFilename, IProgress<DownloadProgress> reporter, CancellationToken cancellationToken)
    {
      FileInfo workingFile = null;
      FileInfo downloadInfoFile = null;
      // With no name given, the working paths are known only after the HEAD response names the
      // file.
      if (!destinationFilename.IsNullOrEmpty())
      {
        workingFile = new FileInfo(Path.Combine(destinationDirectory, destinationFilename + ".download"));
        downloadInfoFile = new FileInfo(Path.ChangeExtension(workingFile.FullName, ".dlinfo"));
      }
      DownloadInfoFile dlinfo = null;
      long workingFileLength = 0L;
      // A working file is resumed only if its dlinfo exists and parses. A working file without a
      // dlinfo beside it cannot be checked, so it is deleted.
      if (downloadInfoFile != null && downloadInfoFile.Exists)
      {
        if(workingFile != null && workingFile.Exists)
        {
          dlinfo = DownloadInfoFile.FromFile(downloadInfoFile.FullName);
          if (dlinfo != null)
          {
            workingFileLength = workingFile.Length;
            if(CheckDownloadComplete(workingFile, dlinfo))
            {
              CompleteDownloadSuccessfully(workingFile.FullName, downloadInfoFile.FullName);
              return new HttpResponseMessage(HttpStatusCode.OK);
            }
            // A working file longer than the expected length cannot be a valid prefix.
            if(dlinfo.Length > 0 && workingFileLength > dlinfo.Length)
            {
              // The working file is larger than the indicated length of download
              // This must not happen. Trash both, workingFile and dlinfo
              workingFile.Delete();
              downloadInfoFile.Delete();
              dlinfo = null;
              workingFileLength = 0L;
            }
            // At full length the MD5 has already failed, so the bytes are wrong and the download
            // starts over.
            if(dlinfo != null && workingFileLength == dlinfo.Length)
            {
              // The working file is as long as indicated by the length in dlinfo
              // Due to the fact that the CheckDownloadComplete() call above failed, the MD5 sums do not match now.
              // The downloaded file is probably corrupt, so we trash it here.
              workingFile.Delete();
              downloadInfoFile.Delete();
              dlinfo = null;
              workingFileLength = 0L;
            }
          }
        }
      }
      else if(workingFile != null && workingFile.Exists)
      {
        IoHelper.DeleteFile(workingFile.FullName);
      }
      using (var client = new HttpClient())
      {
        client.Timeout = TimeSpan.FromMinutes(2);
        var req = new HttpRequestMessage(HttpMethod.Head, uri);
        req.Headers.Add("x-cs-blob-mode", "direct");
        if(Auth != null)
        {
          req.Headers.Authorization = Auth;
        }
        AddHeaders(req);
        using (HttpResponseMessage response = await client.SendAsync(req, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
        {
          if(response.StatusCode == HttpStatusCode.NotModified)
          {
            return response;
          }
          response.EnsureSuccessStatusCode();
          if (destinationFilename.IsNullOrEmpty())
          {
            destinationFilename = DestinationFilenameFromResponse(response);
            workingFile = new FileInfo(Path.Combine(destinationDirectory, destinationFilename + ".download"));
            downloadInfoFile = new FileInfo(Path.ChangeExtension(workingFile.FullName, ".dlinfo"));
          }
          string md5 = response.ResponseMD5();
          // If the server's MD5 has changed since the partial download, those bytes belong to
          // another file and the download restarts from zero.
          if (dlinfo != null && dlinfo.Md5 != md5)
          {
            IoHelper.DeleteFile(workingFile.FullName);
            workingFileLength = 0L;
          }
          Directory.CreateDirectory(workingFile.DirectoryName);
          // A missing Content-Length is stored as 0, which turns off the oversize check on the
          // next resume.
          dlinfo = new DownloadInfoFile(md5, response.Content.Headers.ContentLength.GetValueOrDefault(0L));
          dlinfo.WriteFile(downloadInfoFile.FullName);
        }
        var req2 = new HttpRequestMessage() { RequestUri = uri };
        req2.Headers.Add("x-cs-blob-mode", "direct");
        if(Auth != null)
        {
          req2.Headers.Authorization = Auth;
        }
        // Asks only for the bytes after the ones already on disk. For example, with 4096 bytes
        // held, the request asks for "bytes=4096-".
        if(workingFileLength > 0)
        {
          AddRangeHeader(req2, workingFileLength);
        }
        AddHeaders(req2);
        using (HttpResponseMessage response = await client.SendAsync(req2, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
        {
          if (response.StatusCode == HttpStatusCode.NotModified)
          {
            return response;
          }
          response.EnsureSuccessStatusCode();
          using (FileStream fs = workingFileLength > 0 && response.StatusCode == HttpStatusCode.PartialContent ? File.OpenWrite(workingFile.FullName) : File.Create(workingFile.FullName))
          {
            await ReadResponseToStreamAsync(response, fs, cancellationToken, reporter).ConfigureAwait(false);
          }
          // If the MD5 does not match, the working file and dlinfo stay in place, so a later call
          // can resume or discard them.
          if (CheckDownloadComplete(workingFile, dlinfo))
          {
            CompleteDownloadSuccessfully(workingFile.FullName, downloadInfoFile.FullName);
            return response;
          }
          return response;
        }
      }
    }

    string DestinationFilenameFromResponse(HttpResponseMessage response)
    {
      IEnumerable<string> ctdispvals;
      if(response.Content.Headers.TryGetValues("Content-Disposition", out ctdispvals))
      {
        string filenameentry = ctdispvals.First();
        // Takes the text after the first '=' up to any ';', without quotes, and keeps only its
        // file name part, so the header cannot place the file outside the directory.
        string filename = Path.GetFileName(filenameentry.Substring(filenameentry.IndexOf('=') + 1).Split(';')[0].Trim().Trim('"'));
        if (filename == "." || filename == "..")
        {
          return string.Empty;
        }
        return filename;
      }
      else
      {
        return string.Empty;
      }

    }

    /// <summary>
    /// Returns no delay for retry 1 and RetryDelayFactor times 2^n after that. With 500 ms this
    /// gives 0, 2 s, 4 s, 8 s.
    /// </summary>
    TimeSpan RetryDelay(int nRetry)
    {
      if(nRetry == 1)
      {
        return TimeSpan.Zero;
      }
      return TimeSpan.FromSeconds(RetryDelayFactor.TotalSeconds * (1 << nRetry));
    }

    void AddHeaders(HttpRequestMessage req)
    {
      foreach(var kvp in Headers)
      {
        req.Headers.Add(kvp.Key, kvp.Value);
      }
      req.Headers.Add("x-ms-version", "2013-08-15");
    }

    /// <summary>
    /// Sets the same value in both the standard Range header and the x-ms-range header.
    /// </summary>
    static void AddRangeHeader(HttpRequestMessage req, long startByte, long? endByte = null)
    {
      string rangeHeaderValue = string.Format("bytes={0}-", startByte);
      if(endByte != null)
      {
        rangeHeaderValue += endByte;
      }
      req.Headers.Add("Range", rangeHeaderValue);
      req.Headers.Add("x-ms-range", rangeHeaderValue);
    }

  /// <summary>
  /// Appends the response body to the end of the stream and reports progress after each 128 KiB
  /// read. When Content-Range has a total length, respSize becomes the part still to come, for
  /// example total 10000 from 4096 gives 5904.
  /// </summary>
  async Task ReadResponseToStreamAsync(HttpResponseMessage response, Stream streamToWrite, CancellationToken ct, IProgress<DownloadProgress> progresser)
  {
    byte[] buf = new byte[131072];
    if(streamToWrite.CanSeek)
    {
      streamToWrite.Seek(0, SeekOrigin.End);
    }
    long respSize = response.Content.Headers.ContentLength.GetValueOrDefault();
    long startPos = 0;
    ContentRangeHeaderValue rangeHeader = response.Content.Headers.ContentRange;
    bool haveRange = rangeHeader != null;
    if(haveRange)
    {
      if(rangeHeader.HasRange)
      {
        startPos = rangeHeader.From.GetValueOrDefault(0L);
      }
      if(rangeHeader.HasLength)
      {
        respSize = rangeHeader.Length.GetValueOrDefault(0L) - startPos;
      }
    }

    progresser?.Report(new DownloadProgress(startPos, 0L, respSize));

    Stream stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
    int bytesRead = 0;
    int pos = 0;
    while((bytesRead = await stream.ReadAsync(buf, 0, 131072, ct).ConfigureAwait(false)) != 0)
    {
      streamToWrite.Write(buf, 0, bytesRead);
      pos += bytesRead;
      progresser?.Report(new DownloadProgress(startPos + pos, pos, respSize));
      ct.ThrowIfCancellationRequested();
    }
    // Rewinds the stream after writing, which needs a seekable stream.
    streamToWrite.Position = 0;
  }

    /// <summary>
    /// Drops the ".download" suffix to get the final name, overwrites any existing file there, then
    /// removes the working file and its dlinfo.
    /// </summary>
    void CompleteDownloadSuccessfully(string workingFileName, string downloadInfoFileName)
    {
      string finalTargetName = Path.GetFileNameWithoutExtension(workingFileName);
      string targetname = Path.Combine(Path.GetDirectoryName(workingFileName), finalTargetName);
      File.Copy(workingFileName, targetname, true);
      IoHelper.DeleteFile(workingFileName);
      IoHelper.DeleteFile(downloadInfoFileName);
    }

    bool CheckDownloadComplete(FileInfo file, DownloadInfoFile dlinfo)
    {
      string md5 = GetMD5Hash(file);
      return md5 == dlinfo.Md5;
    }

    /// <summary>
    /// The hash is uppercase hex with the dashes removed, so it must match the form ResponseMD5
    /// returns for the comparison to succeed.
    /// </summary>
    string GetMD5Hash(FileInfo fi)
    {
      string md5 = "";
      using (FileStream fs = fi.OpenRead())
      {
        md5 = BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(fs)).Replace("-", "");
      }
      return md5;
    }
  }
}
