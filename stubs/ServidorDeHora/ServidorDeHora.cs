// Replacement for the maker's time server (time.php): answers every GET, plain or sent through it as an
// HTTP proxy, with this machine's date and time, "dd-MM-yyyy/HH:mm:ss". It listens on 127.0.0.1 only.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class ServidorDeHora
{
	/// <summary>Escuta na porta dada (0: uma livre) e devolve a porta.</summary>
	public static int Iniciar (int porta)
	{
		TcpListener servidor = new TcpListener (IPAddress.Loopback, porta);
		servidor.Start ();
		Task.Run (async () => {
			while (true) {
				TcpClient cliente = await servidor.AcceptTcpClientAsync ();
				_ = Task.Run (() => Responder (cliente));
			}
		});
		return ((IPEndPoint)servidor.LocalEndpoint).Port;
	}

	static void Responder (TcpClient cliente)
	{
		using (cliente) {
			NetworkStream rede = cliente.GetStream ();
			StreamReader leitor = new StreamReader (rede, Encoding.ASCII);
			string linha;
			// Le o pedido ate a linha em branco; o corpo da resposta e o mesmo para qualquer caminho.
			while (!string.IsNullOrEmpty (linha = leitor.ReadLine ())) { }
			string corpo = DateTime.Now.ToString ("dd-MM-yyyy/HH:mm:ss");
			string resposta = "HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + corpo.Length + "\r\nConnection: close\r\n\r\n" + corpo;
			byte[] bytes = Encoding.ASCII.GetBytes (resposta);
			rede.Write (bytes, 0, bytes.Length);
		}
	}

	public static void Main (string[] args)
	{
		int porta = Iniciar (args.Length > 0 ? int.Parse (args [0]) : 8642);
		Console.WriteLine ("time server on 127.0.0.1:" + porta);
		Thread.Sleep (Timeout.Infinite);
	}
}
