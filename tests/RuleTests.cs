/*
 * Tests the rules that the user tasks depend on: the results SetDrive returns for new, repeated,
 * foreign and bad paths, how SubstWrapper reads the listing, and the messages AddDrive shows in
 * each case.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using RESULT = subst_FE.DriveCtrl.DRIVE_MAP_RESULT;

namespace subst_FE.Tests
{
  // ジョブが頼る規則: DriveCtrl.SetDrive の結果、subst の一覧の読み取り、追加時のメッセージ
  public class RuleTests : Harness
  {
    [Fact]
    public void SetDriveResultsForNewSameAndOtherPaths() {
      string a = Folder("a"), b = Folder("b");
      var drive = new DriveCtrl();

      // A lower-case letter is stored upper-case. Repeating the call on the same object gives
      // SAME_PATH_MAPPED, while a fresh object that never held K reports its data as wrong.
      Assert.Equal(RESULT.PATH_MAPPED_CORRECTLY, drive.SetDrive('k', a, false));
      Assert.Equal('K', drive.GetDriveLetter());
      Assert.Equal(RESULT.SAME_PATH_MAPPED, drive.SetDrive('K', a, false));
      Assert.Equal(RESULT.SAME_PATH_MAPPED_BUT_DATA_WRONG, new DriveCtrl().SetDrive('K', a, false));
      Assert.Equal(RESULT.INVALID_DRIVE_SPECIFIED, drive.SetDrive('L', a, false));

      var other = new DriveCtrl();
      // Without the remap flag, a foreign mapping is left alone and the object takes over its
      // path; with the flag, K is remapped to b.
      Assert.Equal(RESULT.ANOTHER_PATH_MAPPED, other.SetDrive('K', b, false));
      Assert.Equal(a, other.GetPhysicalPath());
      Assert.Equal(RESULT.SPECIFIED_PATH_REMAPPED, other.SetDrive('K', b, true));
      Assert.Equal(b, Substs()['K']);
      Assert.Equal(DriveCtrl.DRIVE_PATH_STATE.PATH_MAPPED, other.GetDrive().driveMapState);
    }

    [Fact]
    public void SetDriveRejectsBadPathsAndNonLetters() {
      var drive = new DriveCtrl();
      // A missing folder leaves the object in CANT_MAP_PATH with subst's message kept and nothing
      // mapped.
      Assert.Equal(RESULT.INVALID_PATH_SPECIFIED, drive.SetDrive('K', "/no/such/folder", false));
      Assert.Equal(DriveCtrl.DRIVE_PATH_STATE.CANT_MAP_PATH, drive.GetDrive().driveMapState);
      Assert.Equal("パスが見つかりません - /no/such/folder", drive.GetSubstErrorMessage().Trim());
      Assert.Empty(Substs());

      Assert.Equal(RESULT.INVALID_PATH_SPECIFIED, drive.SetDrive('K', Folder("a") + "\"", false));
      Assert.StartsWith("Invalid path", drive.GetSubstErrorMessage());

      // A digit is not a drive letter, so SetDrive throws.
      Assert.Throws<SystemException>(() => drive.SetDrive('1', Folder("a"), false));
    }

    [Fact]
    public void EnumDriveReadsLettersAndUncPaths() {
      File.WriteAllLines(Path.Combine(Home, ".subst-stub"), new[] { "Z\tUNC\\srv\\share", "C\t/c" });

      var drives = SubstWrapper.SubstGetEnumDrive();

      // The listing comes back sorted by letter, and UNC\srv\share is read back as \\srv\share.
      Assert.Equal(new[] { "C /c", "Z \\\\srv\\share" }, drives.Select(d => d.driveLetter + " " + d.physicalPath));
    }

    [Fact]
    public void AddReportsRegisteredPathsLettersInUseAndBadPaths() {
      string a = Folder("a"), b = Folder("b");
      var form = Start();
      SubstWrapper.SubstSetDrive('A', a);
      SubstWrapper.SubstSetDrive('B', a);
      // add calls AddDrive, enters the path in the edit dialog and answers the rest in order;
      // Skip(1) leaves the edit dialog out of the comparison.
      Func<string, DialogResult[], string[]> add = (path, replies) =>
        Answer(() => Call(form, "AddDrive", path), new[] { Enter(path) }.Concat(replies.Select(Reply)).ToArray()).Skip(1).ToArray();

      Assert.Equal(new[] { "確認: この物理パスはすでに登録されています。\n表示されていたパスが異なっていたため修正しました。" }, add(a, new[] { DialogResult.OK }));
      Assert.Empty(Rows(form));

      // The dialog preselects A, which is mapped to a; declining the remap keeps a and lists A
      // with that path.
      Assert.Equal(new[] { "再設定確認: このドライブはすでに使用されています。再設定しますか？" }, add(b, new[] { DialogResult.No }));
      Assert.Equal(a, Substs()['A']);
      Assert.Equal(a, Rows(form).Single().GetPhysicalPath());

      // With A now listed, B is preselected, and accepting remaps B from a to b.
      Assert.Equal(new[] { "再設定確認: このドライブはすでに使用されています。再設定しますか？", "確認: 新しいパスに変更されました" },
        add(b, new[] { DialogResult.Yes, DialogResult.OK }));
      Assert.Equal(b, Substs()['B']);

      // 再設定の確認中に割り当てが外れても、使えないパスへ再設定しても、行は一つ
      SubstWrapper.SubstSetDrive('C', a);
      // C's mapping disappears while the question is open, yet the remap still maps C to b and
      // leaves one C row.
      Answer(() => Call(form, "AddDrive", b), Enter(b), f => { SubstWrapper.SubstDelDrive('C'); return DialogResult.Yes; });
      Assert.Equal(b, Substs()['C']);
      Assert.Single(Rows(form), r => r.GetDriveLetter() == 'C');
      SubstWrapper.SubstSetDrive('D', a);
      Assert.Equal(new[] { "再設定確認: このドライブはすでに使用されています。再設定しますか？", "error: この物理パスは使用できません" },
        add("/no/such/folder", new[] { DialogResult.Yes, DialogResult.OK }));
      Assert.Single(Rows(form), r => r.GetDriveLetter() == 'D');

      Assert.Equal(new[] { "error: この物理パスは使用できません" }, add("", new[] { DialogResult.OK }));
      // The empty path is refused, but E is still listed, in CANT_MAP_PATH.
      Assert.Equal(DriveCtrl.DRIVE_PATH_STATE.CANT_MAP_PATH, Rows(form).Single(r => r.GetDriveLetter() == 'E').GetDrive().driveMapState);
    }

    [Fact]
    public void AddWithNoFreeLetterSaysSo() {
      var form = Start();
      for (char c = 'A'; c <= 'Z'; c++) {
        Call(form, "AddDriveSub", c, "/no/such/folder", false);
      }

      // When a row holds every letter, AddDrive shows one error box, opens no edit dialog and
      // returns NO_DRIVELETTER_ENABLE.
      var shown = Answer(() => Assert.Equal(RESULT.NO_DRIVELETTER_ENABLE, Call(form, "AddDrive", "")), Reply(DialogResult.OK));

      Assert.Equal(new[] { "error: 使用可能なドライブがありません" }, shown);
    }
  }
}
