using System.Net;
using System.Net.Sockets;
using System.Text;
using Velnotro.Core.Nmea;
using Velnotro.Settings;

namespace Velnotro.Tests;

/// <summary>
/// Velnotro's NMEA service: sentences arrive as UDP datagrams from the relay, own ship takes its
/// readings from them and the connection status follows the relay.
/// </summary>
public class AppNmeaTests
{
    private static int FreeUdpPort()
    {
        using var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        return ((IPEndPoint)probe.Client.LocalEndPoint).Port;
    }

    /// <summary>
    /// Sends the sentences to the relay port until the condition holds (the listener binds on its
    /// own thread, so the first datagrams may find no one).
    /// </summary>
    private static void SendUntil(int port, Func<bool> condition, params string[] sentences)
    {
        using var udp = new UdpClient();
        AppServicesTestBed.WaitFor(() =>
        {
            foreach (var s in sentences)
            {
                var bytes = Encoding.ASCII.GetBytes(s + "\r\n");
                udp.Send(bytes, bytes.Length, new IPEndPoint(IPAddress.Loopback, port));
            }
            Thread.Sleep(50);
            return condition();
        });
    }

    [Fact]
    public void Relay_sentences_over_UDP_give_own_ship_and_the_link_status_and_silence_drops_it()
    {
        using var bed = new AppServicesTestBed();
        var port = FreeUdpPort();
        var opts = bed.Setting<NmeaOptions>(o => { o.NmeaEnabled = true; o.RelayPort = port; });
        var status = new NmeaConnectionStatus(opts);
        var service = new NmeaService(opts, bed.Setting<VesselOptions>(), bed.Messenger, status, bed.Branding);

        // The relay's health sentence alone: the relay is there but relays no data.
        SendUntil(port, () => status.SignalStrength == NmeaSignalStrength.Weak, NmeaTests.Sentence("PCSRS,1700000000,0,0,1"));
        Assert.Equal("No NMEA messages", status.SignalDescription);

        SendUntil(port, () => service.OwnShip.Heading != null && service.OwnShip.Position != null,
            NmeaTests.Sentence("GPRMC,123519,A,5030.000,N,00115.000,W,010.5,045.0,230394,003.1,W"),
            NmeaTests.Sentence("GPHDT,047.0,T"));
        var ship = service.OwnShip;
        Assert.Equal(50.5, ship.Position.Value.GeodeticLatDegs, 6);
        Assert.Equal(-1.25, ship.Position.Value.LonDegs, 6);
        Assert.Equal(10.5, ship.Speed.Value.Value(), 6);
        Assert.Equal(45.0, ship.Course.Value.ToDegrees(), 6);
        Assert.Equal(47.0, ship.Heading.Value.ToDegrees(), 6);
        Assert.True(ship.ReceivingGPS);
        Assert.Equal(NmeaSignalStrength.Strong, status.SignalStrength);

        // Nothing for five seconds: the link is gone.
        AppServicesTestBed.WaitFor(() => status.SignalStrength == NmeaSignalStrength.None, 8000);
        Assert.Equal("No connection", status.SignalDescription);
    }

    [Fact]
    public void Relay_health_sentence_reads_its_fields_and_needs_all_four()
    {
        Assert.True(NmeaService.TryParse(NmeaTests.Sentence("PCSRS,1700000000.9,12,3,1"), out var message));
        var pcs = Assert.IsType<PcsMessage>(message);
        Assert.Equal(DateTimeOffset.FromUnixTimeSeconds(1700000000), pcs.FixTime);
        Assert.Equal((12, 3, true), (pcs.NumberOfMessagesRelayed, pcs.NumberOfInvalidMessages, pcs.DeviceConnected));

        Assert.True(NmeaService.TryParse(NmeaTests.Sentence("PCSRS,1700000000,12,3,0"), out message));
        Assert.False(((PcsMessage)message).DeviceConnected);

        NmeaService.TryParse(NmeaTests.Sentence("PCSRS,1700000000,12,3"), out message);
        Assert.IsNotType<PcsMessage>(message);
    }

    [Fact]
    public void Unreadable_sentences_or_relay_reports_of_invalid_data_degrade_the_link()
    {
        using var bed = new AppServicesTestBed();
        var status = new NmeaConnectionStatus(bed.Setting<NmeaOptions>());
        NmeaService.TryParse(NmeaTests.Sentence("GPHDT,047.0,T"), out var good);

        status.AddMessage(good, "good");
        status.CalculateHealth();
        Assert.Equal(NmeaSignalStrength.Strong, status.SignalStrength);

        // One sentence that did not parse among good ones is tolerated; two are not.
        status.AddMessage(null, "$GPHDT,047.0,T*00");
        status.AddMessage(good, "good");
        status.CalculateHealth();
        Assert.Equal(NmeaSignalStrength.Strong, status.SignalStrength);
        status.AddMessage(null, "$GPHDT,047.0,T*00");
        status.CalculateHealth();
        Assert.Equal(NmeaSignalStrength.Fair, status.SignalStrength);

        // The relay itself reporting invalid input degrades it too.
        var relay = new NmeaConnectionStatus(bed.Setting<NmeaOptions>());
        NmeaService.TryParse(NmeaTests.Sentence("PCSRS,1700000000,10,2,1"), out var health);
        relay.AddMessage(health, "health");
        relay.AddMessage(good, "good");
        relay.CalculateHealth();
        Assert.Equal(NmeaSignalStrength.Fair, relay.SignalStrength);
        Assert.Contains("good", relay.RecentMessages);
    }
}
