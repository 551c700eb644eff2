using Velnotro.Core;
using Velnotro.Core.Ais;
using Velnotro.Core.Nmea;
using Zalvedor.Core.Geo;
using Zalvedor.Nautical.Nmea;
using CommunityToolkit.Mvvm.Messaging;

namespace Velnotro.Tests;

/// <summary>
/// Velnotro's AIS service: decoded reports become targets, the navigation tick finds the closest point
/// of approach to own ship and its warning state, and static data is kept between runs.
/// </summary>
public class AppAisTests
{
    private const uint Mmsi = 235000010;

    /// <summary>
    /// A class A position report (type 1); latitude and longitude in degrees, speed in knots.
    /// </summary>
    private static string[] Position(uint mmsi, double lat, double lon, double sog, double cog, string kind = "AIVDM") =>
        AisTests.Sentences(AisTests.Header(1, mmsi).U(0, 4).U(0, 8).U((long)Math.Round(sog * 10), 10).U(1, 1)
            .U((long)Math.Round(lon * 600000) & 0xFFFFFFF, 28).U((long)Math.Round(lat * 600000) & 0x7FFFFFF, 27)
            .U((long)Math.Round(cog * 10), 12).U((long)Math.Round(cog), 9)
            .U(30, 6).U(0, 2).U(0, 3).U(0, 1).U(0, 19), kind: kind);

    /// <summary>
    /// Static and voyage data (type 5): 120 m long (100 to bow), 12 m wide (5 to port), 5.7 m draught.
    /// </summary>
    private static string[] Static(uint mmsi) =>
        AisTests.Sentences(AisTests.Header(5, mmsi).U(0, 2).U(9123456, 30).Text("GBXY2", 7).Text("NORTHERN STAR", 20)
            .U(70, 8).U(100, 9).U(20, 9).U(5, 6).U(7, 6).U(1, 4)
            .U(6, 4).U(15, 5).U(14, 5).U(30, 6).U(57, 8).Text("SOUTHAMPTON", 20).U(0, 1).U(0, 1));

    /// <summary>
    /// As the NMEA service does: each sentence parsed and sent on the messenger.
    /// </summary>
    private static void Feed(IMessenger messenger, params string[][] sentences)
    {
        foreach (var s in sentences.SelectMany(x => x))
        {
            Assert.True(NmeaService.TryParse(s, out var message));
            messenger.Send<NmeaMessage>(message);
        }
    }

    private static OwnShip OwnShipAt(double lat, double lon, double knots, double course) => new()
    {
        Position = SPoint.FromDegs(lat, lon),
        Speed = Speed.FromKnots(knots),
        Course = Bearing.FromDegrees(course),
        FixTime = DateTimeOffset.UtcNow,
    };

    [Fact]
    public void Reports_become_a_target_whose_approach_warns_and_whose_static_data_comes_back()
    {
        using var bed = new AppServicesTestBed();
        var persister = new AisStaticDataPersister(bed.Branding);
        var ais = new AisService(bed.Messenger, bed.Setting<AisOptions>(), persister);

        // Six miles dead ahead, coming straight at own ship at 10 knots.
        Feed(bed.Messenger, Position(Mmsi, 50.1, -1, 10, 180), Static(Mmsi));
        // Draught and FixTime are the last values the static and the position report set.
        AppServicesTestBed.WaitFor(() => ais.Targets.OfType<AisVessel>().Any(v => v.Draught != null && v.FixTime != default));
        var target = (AisVessel)Assert.Single(ais.Targets);
        Assert.Equal(("NORTHERN STAR", AisClass.A), (target.Name, target.Class));
        Assert.Equal(120, target.Length.Value.ToMetres(), 6);
        Assert.Equal(12, target.Beam.Value.ToMetres(), 6);
        Assert.Equal(5.7, target.Draught.Value.ToMetres(), 6);

        new NavigationThread(OwnShipAt(50, -1, 10, 0), ais, bed.Messenger).Tick(DateTimeOffset.UtcNow);
        Assert.Equal(6.0, target.RangeFromOwnShip.Value.Value(), 1);
        Assert.Equal(0, target.BearingFromOwnShip.Value.ToDegrees(), 1);
        Assert.Equal(18, target.Pca.Value.Time.TotalMinutes, 0);
        Assert.True(target.Pca.Value.ApproachDistance < Distance.NauticalMile * 0.01);
        Assert.Equal(WarningState.Critical, target.WarningLevel);

        // The service persists on its own thread after the update that set the name: wait until the file is written and closed.
        AppServicesTestBed.WaitFor(() =>
        {
            try { using var written = File.Open(persister.PathFor(Mmsi), FileMode.Open, FileAccess.Read, FileShare.None); return written.Length > 0; }
            catch (IOException) { return false; }
        });
        // Another run: a position report alone brings back what the static report said.
        var again = new AisService(new StrongReferenceMessenger(), bed.Setting<AisOptions>(), new AisStaticDataPersister(bed.Branding));
        again.HandleMessage(Decode(Position(Mmsi, 50.1, -1, 10, 180)));
        var restored = (AisVessel)Assert.Single(again.Targets);
        Assert.Equal(("NORTHERN STAR", 9123456u, "GBXY2"), (restored.Name, restored.Imo, restored.Callsign));
        Assert.Equal(120, restored.Length.Value.ToMetres(), 6);
        Assert.Equal(5.7, restored.Draught.Value.ToMetres(), 6);
    }

    [Fact]
    public void A_cached_file_left_empty_by_an_interrupted_write_does_not_stop_the_target()
    {
        using var bed = new AppServicesTestBed();
        var persister = new AisStaticDataPersister(bed.Branding);
        Directory.CreateDirectory(Path.GetDirectoryName(persister.PathFor(Mmsi)));
        File.WriteAllText(persister.PathFor(Mmsi), "");
        var ais = new AisService(new StrongReferenceMessenger(), bed.Setting<AisOptions>(), persister);

        ais.HandleMessage(Decode(Position(Mmsi, 50.1, -1, 10, 180)));

        var target = (AisVessel)Assert.Single(ais.Targets);
        Assert.Null(target.Name);
        Assert.NotEqual(DateTimeOffset.MinValue, target.LastSeen);
    }

    private static AisMessage Decode(string[] sentences)
    {
        var parser = new AisParser();
        AisMessage result = null;
        foreach (var s in sentences)
        {
            NmeaService.TryParse(s, out var message);
            result = parser.Receive((VdMessage)message);
        }
        return result;
    }

    [Theory]
    [InlineData(0.0, WarningState.Critical)]   // head on, within the hour
    [InlineData(0.7, WarningState.Caution)]    // passes 0.7 nm off within the hour
    [InlineData(1.5, WarningState.Safe)]       // passes outside a mile
    public void Warning_state_follows_the_passing_distance(double offsetMiles, WarningState expected)
    {
        var target = new AisVessel(Mmsi)
        {
            Position = SPoint.FromDegs(50.1, -1 + offsetMiles / 60 / Math.Cos(50 * Math.PI / 180)),
            Sog = Speed.FromKnots(10),
            Cog = Bearing.FromDegrees(180),
        };

        target.UpdateRangeAndBearing(SPoint.FromDegs(50, -1), Bearing.FromDegrees(0), Speed.FromKnots(10));

        Assert.Equal(expected, target.WarningLevel);
    }

    [Fact]
    public void A_target_moving_away_or_one_past_two_hours_gives_no_warning()
    {
        var away = new AisVessel(Mmsi) { Position = SPoint.FromDegs(50.1, -1), Sog = Speed.FromKnots(10), Cog = Bearing.FromDegrees(0) };
        away.UpdateRangeAndBearing(SPoint.FromDegs(50, -1), Bearing.FromDegrees(180), Speed.FromKnots(10));
        Assert.Null(away.Pca);
        Assert.Equal(WarningState.Safe, away.WarningLevel);

        // Closing at one knot from six miles: the approach is six hours off.
        var slow = new AisVessel(Mmsi) { Position = SPoint.FromDegs(50.1, -1), Sog = Speed.FromKnots(1), Cog = Bearing.FromDegrees(180) };
        slow.UpdateRangeAndBearing(SPoint.FromDegs(50, -1), Bearing.FromDegrees(0), Speed.Zero);
        Assert.NotNull(slow.Pca);
        Assert.Equal(WarningState.Safe, slow.WarningLevel);

        // Without own course there is range and bearing but no approach.
        slow.UpdateRangeAndBearing(SPoint.FromDegs(50, -1), null, Speed.Zero);
        Assert.NotNull(slow.RangeFromOwnShip);
        Assert.Null(slow.Pca);
    }

    [Fact]
    public void Own_ship_reports_make_no_target_and_its_number_is_ignored_afterwards()
    {
        using var bed = new AppServicesTestBed();
        var options = bed.Setting<AisOptions>();
        var ais = new AisService(bed.Messenger, options, new AisStaticDataPersister(bed.Branding));
        NmeaOwnShip.OwnShipPositionReport forwarded = null;
        bed.Messenger.Register<NmeaOwnShip.OwnShipPositionReport>(this, (_, m) => forwarded = m);

        Feed(bed.Messenger, Position(Mmsi, 50, -1, 10, 0, kind: "AIVDO"));
        Assert.Equal(Mmsi, options.Value.OwnShipMmsi);
        Assert.Equal(Mmsi, forwarded.Message.Mmsi);

        // The same number heard from outside (a repeater) is still own ship.
        Feed(bed.Messenger, Position(Mmsi, 50, -1, 10, 0), Position(Mmsi + 1, 50.2, -1, 0, 0));
        AppServicesTestBed.WaitFor(() => ais.Targets.Any());
        Assert.Equal(Mmsi + 1, Assert.Single(ais.Targets).Mmsi);
    }
}
