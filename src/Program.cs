/*
 * Starts the subst front-end window, allowing only one running copy through a named mutex.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace subst_FE
{
  static class Program
  {
    public const string STARTUP_FLG = "-S";

    /// <summary>
    /// Kept in a static field so the mutex stays referenced while the application runs.
    /// </summary>
    private static Mutex _mutex;

    /// <summary>
    /// アプリケーションのメイン エントリ ポイントです。
    /// </summary>
    [STAThread]
    static void Main()
    {
      bool createdNew;
      _mutex = new Mutex(true,"SubstFE",out createdNew);
      // Another process already owns the mutex.
      if (createdNew == false) {
        MessageBox.Show("多重起動はできません。");
        return;
      }

      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      Application.Run(new SubstFE());
    }
  }
}
