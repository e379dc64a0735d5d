// Stand-in for the Windows drive letters that subst creates, as DriveCtrl reads them through
// System.IO.DriveInfo. Mono's DriveInfo knows only mount points, so this class, compiled in when
// not building on Windows, takes its place in namespace subst_FE.
using System;
using System.IO;

namespace subst_FE
{
  public class DriveInfo {

    private string physicalPath;

    public DriveInfo(string driveName) {
      // subst の一覧にないドライブ文字は存在しない
      physicalPath = SubstWrapper.SubstGetDrive(driveName[0]);
      if (physicalPath.Length == 0) {
        throw new DriveNotFoundException("Could not find the drive '" + driveName + "'.");
      }
    }

    // 割り当て先のフォルダを含むマウントポイントのボリュームラベル
    public string VolumeLabel {
      get {
        System.IO.DriveInfo mount = null;
        foreach (System.IO.DriveInfo d in System.IO.DriveInfo.GetDrives()) {
          string root = d.RootDirectory.FullName;
          if (physicalPath.StartsWith(root) && (mount == null || root.Length > mount.RootDirectory.FullName.Length)) {
            mount = d;
          }
        }
        return mount == null ? "" : mount.VolumeLabel;
      }
    }
  };
}
