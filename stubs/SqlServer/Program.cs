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
        var listener = new TcpListener(IPAddress.Loopback, 1433);
        listener.Start();
        Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:1433");
        while (true)
        {
            var client = listener.AcceptTcpClient();
            client.NoDelay = true;
            new Thread(() => new TdsConnection(client).Run()) { IsBackground = true }.Start();
        }
    }
}
