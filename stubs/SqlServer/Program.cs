// Stand-in for Microsoft SQL Server (see README, stubs/SqlServer): a TDS 7.4 server on 127.0.0.1:1433 whose
// catalogs are PostgreSQL schemas. `--exec CATALOG file.sql...` runs T-SQL scripts (batches split by GO) instead.
using System.Net;
using System.Net.Sockets;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length >= 2 && args[0] == "--exec")
            return Engine.ExecFiles(args[1], args.Skip(2));
        int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
        while (true)
        {
            var client = listener.AcceptTcpClient();
            client.NoDelay = true;
            new Thread(() => new TdsConnection(client).Run()) { IsBackground = true }.Start();
        }
    }
}
