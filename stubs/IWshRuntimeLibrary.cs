// Stand-in for Windows Script Host's shortcut object (COM, IWshRuntimeLibrary), compiled in when
// not building on Windows. The .lnk format belongs to Windows' shell, so Save writes the
// shortcut as plain text: the target path on the first line, the arguments on the second.
using System.IO;

namespace IWshRuntimeLibrary
{
  public interface WshShell {
    object CreateShortcut(string PathLink);
  }

  public interface IWshShortcut {
    string TargetPath { get; set; }
    string Arguments { get; set; }
    void Save();
  }

  public class WshShellClass : WshShell {
    public object CreateShortcut(string PathLink) {
      return new WshShortcut(PathLink);
    }

    private class WshShortcut : IWshShortcut {
      private readonly string pathLink;

      public WshShortcut(string pathLink) {
        this.pathLink = pathLink;
      }

      public string TargetPath { get; set; }
      public string Arguments { get; set; }

      // I/O のエラーはそのまま呼び出し元へ
      public void Save() {
        File.WriteAllLines(pathLink, new[] { TargetPath, Arguments });
      }
    }
  }
}
