// Stand-in for SQL Server: speaks TDS 7.4 over TCP to SqlClient and hands each call to MariaDB.
// This file: the start. It listens on 127.0.0.1 and runs one Session per TCP connection.
//   SqlServer [--port N] [--mariadb "MySqlConnector connection string"]
//   or the environment: FT_SQL_PORT (default 1433), FT_MARIADB (default: 127.0.0.1:3307, database
//   fentatix, user fentatix).
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace FentaTix.Stubs.SqlServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            string port = Environment.GetEnvironmentVariable("FT_SQL_PORT");
            string maria = Environment.GetEnvironmentVariable("FT_MARIADB");
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = args[i + 1];
                else if (args[i] == "--mariadb") maria = args[i + 1];
                else { Console.Error.WriteLine("usage: SqlServer [--port N] [--mariadb CONNECTIONSTRING]"); return 2; }
            }
            if (string.IsNullOrEmpty(port)) port = "1433";
            if (string.IsNullOrEmpty(maria))
                maria = "Server=127.0.0.1;Port=3307;User ID=fentatix;Password=fentatix;Database=fentatix";

            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(port));
            listener.Start();
            Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port);
            int spid = 50;
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                client.NoDelay = true;
                Session s = new Session(client, maria, Interlocked.Increment(ref spid));
                Thread t = new Thread(s.Run);
                t.IsBackground = true;
                t.Start();
            }
        }
    }
}
