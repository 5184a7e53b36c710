using System;
using System.Windows.Forms;

namespace WinDemo {
	/// <summary>
	/// Entry class; it opens MainForm, which is not the DataMatrixForm shown here.
	/// </summary>
	static class Program {
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() {
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
