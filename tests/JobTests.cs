using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace subst_FE.Tests
{
  // DEVELOPERS.md のジョブごとに一つ、SubstFE を通して
  public class JobTests : Harness
  {
    [Fact]
    public void StartListsSubstitutionsAndRestoresSaved() {
      string a = Folder("a"), b = Folder("b");
      SubstWrapper.SubstSetDrive('Y', b);
      using (var key = Registry.CurrentUser.CreateSubKey(@"Software\Example Vendor\Subst_FE\DriveInfo")) {
        key.SetValue("DriveNum", 1);
        key.SetValue("StartupResident", true);
        using (var drive = key.CreateSubKey("0")) {
          drive.SetValue("Drive", "X");
          drive.SetValue("Path", a);
        }
      }

      var form = Start();

      Assert.Equal("Subst Front-end", form.Text);
      Assert.True(Get<NotifyIcon>(form, "notifyIcon1").Visible);
      Assert.Equal(new[] { "Y " + b, "X " + a }, Rows(form).Select(r => r.GetDriveLetter() + " " + r.GetPhysicalPath()));
      Assert.All(Rows(form), r => Assert.Equal(DriveCtrl.DRIVE_PATH_STATE.PATH_MAPPED, r.GetDrive().driveMapState));
      Assert.Equal(a, Substs()['X']);
      Assert.True(Get<CheckBox>(form, "checkBoxResident").Checked);
    }
  }
}
