// Stand-in for the licensing web service ("Velnotro service"): runs LicensingServer on 127.0.0.1.
// Usage: LicensingServer [port]; point the client's VelnotroServiceUrl setting (registry
// ...\Web\WebService2) at the address printed, without its trailing '/'.
using System;
using System.Threading;
using LicensingServerStandIn;

using var server = new LicensingServer(args.Length > 0 ? int.Parse(args[0]) : 0);
server.Start();
Console.WriteLine(server.BaseUrl);
using var stop = new ManualResetEventSlim();
Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
stop.Wait();
return 0;
