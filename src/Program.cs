using System;
using System.Windows.Forms;

namespace WelleRia
{
	/// <summary>
	/// Dieses Modul enthält einen Hauptprozess für die Anwendung.
	/// </summary>
	static class Program
	{
		/// <summary>
		/// Der Haupteinstiegspunkt der Anwendung.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Both calls must run before any window is created; the second one throws if a window
			// already exists.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
		}
	}
}
