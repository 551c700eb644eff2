/*
 * Binds a UDP socket on every interface at the given port, with address reuse and broadcast
 * enabled. A background task then enqueues each received datagram's payload as one byte array, and
 * NmeaService drains that queue.
 */
using System.Net;
using System.Net.Sockets;
using System.Collections.Concurrent;
using Serilog;

namespace Velnotro.Core.Nmea;

    internal class UdpNmeaListener : IDisposable
    {
        private UdpClient? _client;
        public UdpNmeaListener(int port)
        {
            _client = new UdpClient();
            _client.ExclusiveAddressUse = false;
            _client.EnableBroadcast = true;
            // Setting ReuseAddress before Bind lets other sockets share the port; it has no effect
            // if set after binding.
            _client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _client.Client.Bind(new IPEndPoint(IPAddress.Any, port));
            Log.Information("Listening for NMEA on port {port}", port);
            this.Queue = new ConcurrentQueue<byte[]>();
        }

        public void Dispose()
        {
            _client?.Dispose();
            _client = null;
        }

        public ConcurrentQueue<byte[]> Queue { get; }
        public void StartListening(CancellationToken ct)
        {
            Task.Run(async () =>
            {
                while (!ct.IsCancellationRequested)
                {
                    // Cancelling ct makes ReceiveAsync throw OperationCanceledException, which
                    // ends the task. Each datagram becomes one queue entry, and so one message for
                    // ProcessQueue.
                    var result = await _client.ReceiveAsync(ct);
                    this.Queue.Enqueue(result.Buffer);
                }
            }, ct);
        }
    }
