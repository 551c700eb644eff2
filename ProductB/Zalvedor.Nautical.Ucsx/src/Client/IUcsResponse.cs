using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Zalvedor.Nautical.Ucsx.Model;

namespace Zalvedor.Nautical.Ucsx.Client
{
    /// <summary>
    /// A response of the chart service: status, the headers the client reads and the body.
    /// </summary>
    public interface IUcsResponse : IDisposable
    {
        HttpStatusCode StatusCode { get; }
        bool Success { get; }
        long? Length { get; }
        DateTime? LastModified { get; }
        string ContentMd5 { get; }
        string DigestMd5 { get; }
        WeekNumber WeekNumber { get; }

        void EnsureSuccess();
        Task<Stream> GetBody();
        Task<Stream> GetUnzippedBody();
        Task ReadResponseAsync(CancellationToken ct, IProgress<RequestProgress> progresser);
        Task ReadResponseToStreamAsync(Stream s, CancellationToken ct, IProgress<RequestProgress> progresser);
    }
}
