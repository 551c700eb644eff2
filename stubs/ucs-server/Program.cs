// Stand-in for the chart service (UCS): runs UcsServer on 127.0.0.1 over a data folder.
// Usage: UcsServer <data folder> [port]; point the client's UCS URL setting at the address printed.
using System;
using System.Threading;
using UcsServerStandIn;

if (args.Length < 1)
{
    Console.Error.WriteLine("Usage: UcsServer <data folder> [port]");
    return 1;
}
using var server = new UcsServer(args[0], args.Length > 1 ? int.Parse(args[1]) : 0);
server.Start();
Console.WriteLine(server.BaseUrl);
using var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
stop.Wait();
return 0;
