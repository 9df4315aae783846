// The host: plays the engine's part. It registers the scenes, loads "Splash" and reads commands.
using System;
using UnityEngine;

public static class Program
{
	public static void Main ()
	{
		Cenas.Registrar ();
		Motor.CarregarCena ("Splash");
		string linha;
		while ((linha = Console.ReadLine ()) != null && linha.Trim () != "quit") {
			try {
				Console.Write (Comandos.Executar (linha));
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
		}
	}
}
