// Stand-in for Windows' subst.exe: lists, maps ("X: <path>") and unmaps ("X: /d") drive letters.
// There are no drive letters here, so the mappings are kept in the file .subst-stub in the
// user's home folder, one "X<tab>path" line each. A failure prints its message on standard
// output and exits with 1, as SubstWrapper expects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace subst_stub
{
  static class Program
  {
    static int Main(string[] args)
    {
      string store = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".subst-stub");
      var drives = new SortedDictionary<char, string>();
      if (File.Exists(store)) {
        foreach (string line in File.ReadAllLines(store)) {
          drives[line[0]] = line.Substring(2);
        }
      }

      // 引数なし: 一覧
      if (args.Length == 0) {
        foreach (var d in drives) {
          Console.WriteLine(d.Key + @":\: => " + d.Value);
        }
        return 0;
      }

      if (args.Length != 2 || args[0].Length != 2 || !Char.IsLetter(args[0][0]) || args[0][1] != ':') {
        return Fail("パラメーターが正しくありません - " + string.Join(" ", args));
      }
      char letter = Char.ToUpper(args[0][0]);

      if (args[1].Equals("/d", StringComparison.OrdinalIgnoreCase)) {
        // 削除
        if (!drives.Remove(letter)) {
          return Fail("ドライブは SUBST で割り当てられていません - " + args[0]);
        }
      }
      else {
        // 割り当て
        if (drives.ContainsKey(letter)) {
          return Fail("ドライブは既に SUBST で割り当てられています - " + args[0]);
        }
        if (args[1].Length == 0 || !Directory.Exists(args[1])) {
          return Fail("パスが見つかりません - " + args[1]);
        }
        drives[letter] = Path.GetFullPath(args[1]);
      }
      File.WriteAllLines(store, drives.Select(d => d.Key + "\t" + d.Value));
      return 0;
    }

    static int Fail(string message)
    {
      Console.WriteLine(message);
      return 1;
    }
  }
}
