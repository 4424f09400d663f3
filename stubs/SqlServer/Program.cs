// Stand-in for SQL Server: listens on a loopback port, speaks TDS to SqlClient and runs the SQL
// it receives on a SQLite database built from the project's T-SQL script.
//   dotnet SqlServer.dll --port 14330 --script db/ListDll.sql
// --port 0 takes a free port; the port in use is printed on the first line of output.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			int intPort = 14330;
			string strScript = null;
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				if (args[i] == "--port") intPort = int.Parse(args[i + 1]);
				else if (args[i] == "--script") strScript = args[i + 1];
			}
			if (strScript == null)
			{
				Console.Error.WriteLine("usage: SqlServer --port N --script FILE.sql");
				return 2;
			}
			Engine objEngine = new Engine();
			objEngine.LoadScript(strScript);

			TcpListener objListener = new TcpListener(IPAddress.Loopback, intPort);
			objListener.Start();
			Console.WriteLine("listening on 127.0.0.1:" + ((IPEndPoint)objListener.LocalEndpoint).Port);
			Console.Out.Flush();
			while (true)
			{
				TcpClient objClient = objListener.AcceptTcpClient();
				Thread thrSession = new Thread(() => new TdsSession(objClient, objEngine).Run());
				thrSession.IsBackground = true;
				thrSession.Start();
			}
		}
	}
}
