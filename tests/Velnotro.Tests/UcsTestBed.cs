/*
 * Sets up, for each test, a UcsServer that serves files from Root/server, and a UcsClient pointed
 * at it whose tokens come from a scripted queue. Static builders write catalogue XML, permit text
 * and zipped cell packages. Tests place files with Serve or ServeCell and give stores paths from
 * Local. Dispose stops the server before deleting Root. The builders are static, so tests that
 * never start a server can reach them through a static using.
 */
using System.Globalization;
using System.IO.Compression;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using UcsServerStandIn;
using Zalvedor.Nautical.Ucsx;
using Zalvedor.Nautical.Ucsx.CellCatalogue;
using Zalvedor.Nautical.Ucsx.ExchangeSet;
using Zalvedor.Nautical.Ucsx.Security;

namespace Velnotro.Tests;

/// <summary>
/// A chart-service stand-in on 127.0.0.1 over a temporary data folder, a client pointed at it,
/// and builders for the catalogue, permit and cell files the tests serve.
/// </summary>
internal sealed class UcsTestBed : IDisposable
{
    /// <summary>
    /// The provider ID that appears in every served path and in the catalogue XML.
    /// </summary>
    public static readonly Guid Avcs = Providers.AVCS;

    /// <summary>
    /// A new GUID per bed keeps the served and local folders of concurrent tests apart.
    /// </summary>
    public readonly string Root = Path.Combine(Path.GetTempPath(), "ucs-" + Guid.NewGuid().ToString("N"));
    public readonly UcsServer Server;
    public readonly Tokens TokenSource;
    public readonly UcsClient Client;

    /// <param name="tokensHandedOut">The tokens the client is given in turn; by default one the service accepts.</param>
    public UcsTestBed(string[] tokensHandedOut = null)
    {
        Directory.CreateDirectory(Served(""));
        // tokens.txt in the served folder lists token-1, the same token the client is handed by
        // default.
        File.WriteAllText(Served("tokens.txt"), "token-1\n");
        Server = new UcsServer(Served(""));
        Server.Start();
        // Null gives the single default token; an empty array gives none, so every GetToken call
        // throws.
        TokenSource = new Tokens(tokensHandedOut ?? new[] { "token-1" });
        Client = new UcsClient(Server.BaseUrl, new ClientFactory(), TokenSource);
    }

    /// <summary>
    /// Served("") is the served folder itself, which the server is given as its root.
    /// </summary>
    public string Served(string relative) => Path.Combine(Root, "server", relative);

    public string Local(string relative) => Path.Combine(Root, "local", relative);

    public string Serve(string relative, string text) => Serve(relative, Encoding.UTF8.GetBytes(text));

    /// <summary>
    /// Parent folders are created, so a nested path such as catalogues/{Avcs}/20240104.xml needs
    /// only one call; an existing file is overwritten.
    /// </summary>
    public string Serve(string relative, byte[] bytes)
    {
        var path = Served(relative);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, bytes);
        return path;
    }

    public void Dispose()
    {
        Server.Dispose();
        if (Directory.Exists(Root))
        {
            Directory.Delete(Root, true);
        }
    }

    /// <summary>Hands out the given tokens in turn, then fails as a token service that refuses.</summary>
    internal sealed class Tokens : TokenProvider
    {
        /// <summary>
        /// Each token is handed out once, in the order given.
        /// </summary>
        private readonly Queue<string> _tokens;

        public Tokens(IEnumerable<string> tokens) => _tokens = new Queue<string>(tokens);

        /// <summary>
        /// Calls counts failed requests too, so a test can see that a refused token led to a second
        /// request.
        /// </summary>
        public int Calls { get; private set; }

        public override Task<ClientToken> GetToken()
        {
            Calls++;
            if (_tokens.Count == 0)
            {
                throw new InvalidOperationException("no token");
            }
            return Task.FromResult(new ClientToken(_tokens.Dequeue()));
        }
    }

    private sealed class ClientFactory : IHttpClientFactory
    {
        /// <summary>
        /// Each call returns a new HttpClient whatever name is asked for.
        /// </summary>
        public HttpClient CreateClient(string name) => new HttpClient();
    }

    // ---- catalogue files ----

    /// <summary>A cell covering a box, with versions "1.0b" (base), "1.1", "1.2w" (withdrawal), ...</summary>
    public sealed record TestCell(string Name, double South, double West, double North, double East, params string[] Versions)
    {
        public bool Suppressed { get; init; }
        /// <summary>
        /// Filled by ServeCell and keyed by version without its suffix, such as "1.1".
        /// </summary>
        public Dictionary<string, long> Sizes { get; } = new();
    }

    /// <summary>
    /// The To value is a yyyyMMddTHHmmss update date and the week is yyyy/ww.
    /// </summary>
    public static string CatalogueXml(string to, string week, params TestCell[] cells) =>
        $"<Catalog><Update><To>{to}</To><Week>{week}</Week></Update>" +
        $"<Provider><Id>{Avcs}</Id><Name>AVCS</Name><Encrypted>true</Encrypted></Provider>" +
        string.Concat(cells.Select(CellXml)) + "</Catalog>";

    /// <summary>
    /// The coverage ring is the box's four corners as latitude,longitude pairs, closed by repeating
    /// the first. For example, 50,-1,51,0 gives "50,-1 51,-1 51,0 50,0 50,-1". InvariantCulture
    /// keeps '.' as the decimal separator on any machine.
    /// </summary>
    public static string CellXml(TestCell c) =>
        $"<Cell><Name>{c.Name}</Name><Title>Chart {c.Name}</Title><Scale>50000</Scale><Unit>{c.Name}</Unit>" +
        $"<Suppressed>{(c.Suppressed ? "true" : "false")}</Suppressed><Tags></Tags><Coverages><Coverage><Vertices>" +
        string.Join(" ", new[] { (c.South, c.West), (c.North, c.West), (c.North, c.East), (c.South, c.East), (c.South, c.West) }
            .Select(p => string.Format(CultureInfo.InvariantCulture, "{0},{1}", p.Item1, p.Item2))) +
        "</Vertices></Coverage></Coverages><Versions>" + string.Concat(c.Versions.Select(v => VersionXml(v, c.Sizes.GetValueOrDefault(v.TrimEnd('b', 'w'))))) +
        "</Versions></Cell>";

    public static string VersionXml(string version, long size)
    {
        // "1.2w" becomes ["1", "2"], that is edition 1 and update 2; a "b" suffix marks a base and
        // a "w" suffix a withdrawal.
        var number = version.TrimEnd('b', 'w').Split('.');
        return $"<Version><Edition>{number[0]}</Edition><UpdateNo>{number[1]}</UpdateNo>" +
               $"<IsBase>{(version.EndsWith("b") ? "true" : "false")}</IsBase><IsWithdrawal>{(version.EndsWith("w") ? "true" : "false")}</IsWithdrawal>" +
               $"<IssueDate>2024010{number[1]}</IssueDate><Format><Name>default</Name><Size>{size}</Size></Format></Version>";
    }

    /// <summary>
    /// Every catalogue built this way has the fixed update date 20240108.
    /// </summary>
    public static Catalogue Catalogue(string week, params TestCell[] cells) =>
        Zalvedor.Nautical.Ucsx.CellCatalogue.Catalogue.ReadXml(CatalogueXml("20240108T000000", week, cells));

    // ---- permits ----

    public static string CellPermit(string cell) => cell + "20301231" + "0123456789ABCDEF" + "FEDCBA9876543210" + "00112233445566AA";

    /// <summary>
    /// Lines end in \r\n, each record has edition 5, data server GB and an empty comment, and the
    /// ECS section is empty.
    /// </summary>
    public static string PermitTxt(params string[] cells) =>
        ":DATE 20240312 09:30\r\n:VERSION 2\r\n:ENC\r\n" + string.Concat(cells.Select(c => CellPermit(c) + ",0,5,GB,\r\n")) + ":ECS\r\n";

    // ---- cell packages ----

    /// <summary>
    /// A cell package as the service ships it: a zip of the cell file and its manifest (.manx).
    /// </summary>
    public static byte[] CellPackage(string cell, int edition, int update)
    {
        // The working folder is removed in the finally block whether packing succeeds or not.
        var dir = Directory.CreateTempSubdirectory("manx").FullName;
        try
        {
            // The extension is the update number padded to three digits: update 0 gives ".000" and
            // update 1 gives ".001".
            var ext = "." + update.ToString("000", CultureInfo.InvariantCulture);
            var content = Encoding.ASCII.GetBytes($"{cell} edition {edition} update {update} " + new string('x', 3000));
            File.WriteAllBytes(Path.Combine(dir, cell + ext), content);
            new XmlManifest(dir, cell)
            {
                // CRC is the first eight hex digits of the content's MD5, and UADT is set only for
                // update 0.
                CellFileExtension = ext, EDTN = edition, UPDN = update, IMPL = "BIN",
                CRC = Convert.ToHexString(MD5.HashData(content)).Substring(0, 8),
                ISDT = new DateTime(2024, 1, 1 + update), UADT = update == 0 ? new DateTime(2024, 1, 1) : null,
                SLAT = 50, WLON = -1, NLAT = 51, ELON = 0
            }.Write(dir);
            using var ms = new MemoryStream();
            // leaveOpen keeps the MemoryStream usable after the archive is disposed; the archive
            // must be disposed before ToArray so the zip is complete.
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
            {
                foreach (var f in Directory.GetFiles(dir))
                {
                    zip.CreateEntryFromFile(f, Path.GetFileName(f));
                }
            }
            return ms.ToArray();
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    /// <summary>Serves a cell version's package and records its size for the catalogue.</summary>
    public byte[] ServeCell(TestCell cell, string version)
    {
        // Edition and update give the served path
        // data/{Avcs}/{cell}/{edition}/{update}/default.zip.
        var number = version.TrimEnd('b', 'w').Split('.');
        var zip = CellPackage(cell.Name, int.Parse(number[0]), int.Parse(number[1]));
        Serve($"data/{Avcs}/{cell.Name}/{number[0]}/{number[1]}/default.zip", zip);
        // The real package size is recorded, so ServeCell must run before the catalogue is built
        // for the size to appear in it.
        cell.Sizes[version.TrimEnd('b', 'w')] = zip.Length;
        return zip;
    }
}
