/*
 * Runs subst.exe without a window to add, list and delete drive substitutions, turning a non-zero
 * exit code into a SystemException carrying subst's standard output. SubstGetEnumDrive parses the
 * listing into SubstInfo entries sorted by letter, and SubstGetDrive searches that list for one
 * letter. Every call starts a fresh subst process, so results reflect the system at call time.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;

namespace subst_FE
{
  // subst.exe wrapper

  public class SubstWrapper {

    public class SubstInfo {
      public char   driveLetter;
      public string physicalPath;
      public SubstInfo() {
        driveLetter  = '0';
        physicalPath = null;
      }
    };

    public SubstWrapper()
    {
    }

    /// <summary>
    /// Standard output is redirected so error text and the drive listing can be read back.
    /// </summary>
    private static ProcessStartInfo  substSetup() {
        ProcessStartInfo psInfo = new ProcessStartInfo();
        psInfo.FileName = "subst.exe";
        psInfo.RedirectStandardInput  = false;
        psInfo.RedirectStandardOutput = true;
        psInfo.UseShellExecute        = false;
        psInfo.CreateNoWindow         = true;
        return psInfo;
    }

    public static void SubstSetDrive(char driveLetter,string path) {
        // パスに引用符が含まれると引数が分割されるため拒否する
        if (path != null && path.IndexOf('"') >= 0)
        {
            throw new System.SystemException( "Invalid path: " + path );
        }

        ProcessStartInfo psInfo = substSetup();
        // Builds e.g. X: "C:\work dir"; the quotes keep a path with spaces as one argument.
        psInfo.Arguments = driveLetter + ": \"" + path + "\"";

        using (var piSubst = Process.Start(psInfo))
        {
            // Output is read to the end before WaitForExit so a full output pipe can't stall the
            // child while this thread waits.
            var outputSubst = piSubst.StandardOutput.ReadToEnd();
            piSubst.WaitForExit();

             // エラーチェック
            if (piSubst.ExitCode != 0)
            {
                // エラーメッセージをそのまま投げる
                throw new System.SystemException( outputSubst );
            }
        }
     }

     /// <summary>
     /// Character difference as sort key, so entries come out alphabetically, e.g. C before F.
     /// </summary>
     private static int Compare(SubstInfo x,SubstInfo y) {
       return x.driveLetter - y.driveLetter;
     }

     public static List<SubstInfo> SubstGetEnumDrive() {
       ProcessStartInfo psInfo = substSetup();
       psInfo.Arguments = "";

       string outputSubst;
       using (var piSubst = Process.Start(psInfo))
       {
         outputSubst    = piSubst.StandardOutput.ReadToEnd();
         piSubst.WaitForExit();
           // エラーチェック
         if (piSubst.ExitCode != 0)
         {
           // エラーメッセージをそのまま投げる
           throw new System.SystemException( outputSubst );
         }
       }

       List<SubstInfo> ret   = new List<SubstInfo>();
       StringReader    st    = new StringReader(outputSubst);
       while(st.Peek() > -1) {
         // issharedはここでは判定しない
         string line = st.ReadLine();
         // Lines without the arrow are skipped; the text after it is the target path.
         int    num  = line.IndexOf("=>");
         if (num >= 0) {
           SubstInfo si = new SubstInfo();
           si.physicalPath = line.Substring(num+2).Trim();
           if (si.physicalPath.IndexOf("UNC") == 0)
           {
             // Example: UNC\srv\share loses its three-letter prefix and gains one backslash,
             // giving \\srv\share.
             si.physicalPath = '\\' + si.physicalPath.Substring(3);
           }
           // The first character is taken as the letter, upper-cased to match callers'
           // case-insensitive lookups.
           si.driveLetter  = line.ToUpper()[0];
           ret.Add(si);
         }
       }
       st.Close();

       ret.Sort(Compare);

       return ret;
     }

     public static String SubstGetDrive(char drv) {
       // Stays empty when no listed drive matches, which SetDrive treats as unmapped.
       String ret = "";
       try
       {
         // 同じドライブレターで複数のオブジェクトを生成しても
         // 正しく動作するよう実装
         var infoSet = SubstGetEnumDrive();
         for(int i = 0; i < infoSet.Count ; i++) {
           if (Char.ToUpper(infoSet[i].driveLetter) == Char.ToUpper(drv)) {
             ret = infoSet[i].physicalPath;
             break;
           }
         }
       }
       catch( System.SystemException e ) {
         throw e;
       }
       return ret;
     }

    public static void SubstDelDrive(char driveLetter) {
        ProcessStartInfo psInfo = substSetup();
        // /d removes the substitution for that letter; on failure subst's output becomes the
        // exception message.
        psInfo.Arguments = driveLetter + ": /d";

        using (var piSubst = Process.Start(psInfo))
        {
            var outputSubst = piSubst.StandardOutput.ReadToEnd();
            piSubst.WaitForExit();

             // エラーチェック
            if (piSubst.ExitCode != 0)
            {
                // エラーメッセージをそのまま投げる
                throw new System.SystemException( outputSubst );
            }
        }
     }
  };
}
