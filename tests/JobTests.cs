/*
 * End-to-end tests of the main form, one for each user task. Each test seeds subst mappings or the
 * saved registry list, starts the form or calls a private handler through Harness, then checks the
 * list rows, the live mappings and the messages shown.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace subst_FE.Tests
{
  // DEVELOPERS.md のジョブごとに一つ、SubstFE を通して
  public class JobTests : Harness
  {
    /// <summary>
    /// Saved list: DriveNum gives the count of subkeys named 0, 1 and so on, and each subkey holds
    /// a Drive letter and a Path.
    /// </summary>
    private const string REG_KEY = @"Software\Example Vendor\Subst_FE\DriveInfo";

    [Fact]
    public void StartListsSubstitutionsAndRestoresSaved() {
      string a = Folder("a"), b = Folder("b");
      SubstWrapper.SubstSetDrive('Y', b);
      using (var key = Registry.CurrentUser.CreateSubKey(REG_KEY)) {
        key.SetValue("DriveNum", 1);
        key.SetValue("StartupResident", true);
        using (var drive = key.CreateSubKey("0")) {
          drive.SetValue("Drive", "X");
          drive.SetValue("Path", a);
        }
      }

      // Y is already mapped and X is only saved, so start-up must list the live Y first, then map
      // X to a and list it second.
      var form = Start();

      Assert.Equal("Subst Front-end", form.Text);
      Assert.True(Get<NotifyIcon>(form, "notifyIcon1").Visible);
      Assert.Equal(new[] { "Y " + b, "X " + a }, Rows(form).Select(r => r.GetDriveLetter() + " " + r.GetPhysicalPath()));
      Assert.All(Rows(form), r => Assert.Equal(DriveCtrl.DRIVE_PATH_STATE.PATH_MAPPED, r.GetDrive().driveMapState));
      Assert.Equal(a, Substs()['X']);
      Assert.True(Get<CheckBox>(form, "checkBoxResident").Checked);
    }

    [Fact]
    public void SecondLaunchIsRefused() {
      bool createdNew;
      // Holding the named mutex makes this process look like a running instance, so Main must show
      // only the refusal box and open no form.
      using (new Mutex(true, "SubstFE", out createdNew)) {
        MethodInfo main = typeof(SubstFE).Assembly.GetType("subst_FE.Program").GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
        var shown = Answer(() => main.Invoke(null, null), Reply(DialogResult.OK));
        Assert.Equal(new[] { ": 多重起動はできません。" }, shown);
        Assert.Empty(Application.OpenForms.OfType<SubstFE>());
      }
    }

    [Fact]
    public void RefreshRebuildsTheListFromSubst() {
      var form = Start();
      // M is listed but unmapped, and Q is mapped behind the form's back, so refresh must drop M
      // and pick up Q.
      Call(form, "AddDriveSub", 'M', "/no/such/folder", false);
      SubstWrapper.SubstSetDrive('Q', Folder("q"));

      Call(form, "buttonRefresh_Click", form, EventArgs.Empty);

      Assert.Equal(new[] { 'Q' }, Rows(form).Select(r => r.GetDriveLetter()));
    }

    [Fact]
    public void AddMapsTheFolderChosenInTheDialog() {
      string a = Folder("a");
      SubstWrapper.SubstSetDrive('A', Folder("other"));
      var form = Start();

      // A already belongs to another folder, so the dialog offers B to Z with an empty path, and
      // the folder entered is mapped to the preselected B.
      var shown = Answer(() => Call(form, "buttonAddDrive_Click", form, EventArgs.Empty), Enter(a));

      Assert.Equal(new[] { "ドライブの設定: BCDEFGHIJKLMNOPQRSTUVWXYZ " }, shown);
      Assert.Equal(a, Substs()['B']);
      Assert.Contains(Rows(form), r => r.GetDriveLetter() == 'B' && r.GetPhysicalPath() == a);
    }

    [Fact]
    public void DroppedFoldersOpenTheDialogEachUntilCancel() {
      string a = Folder("a"), b = Folder("b"), c = Folder("c"), file = Path.Combine(Home, "file.txt");
      File.WriteAllText(file, "");
      var form = Start();
      var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { a, file, b, c }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);

      // The replies, in order: confirm the four paths, accept a, acknowledge that the file is no
      // folder, then cancel b's dialog.
      var shown = Answer(() => Call(form, "listBoxDrive_DragDrop", form, drop),
        Reply(DialogResult.Yes), Reply(DialogResult.OK), Reply(DialogResult.OK), Reply(DialogResult.Cancel), Reply(DialogResult.OK));

      Assert.Equal(new[] {
        "確認: 4個のパスを登録します",
        "ドライブの設定: ABCDEFGHIJKLMNOPQRSTUVWXYZ " + a,
        "確認: " + file + " はフォルダではありません",
        "ドライブの設定: BCDEFGHIJKLMNOPQRSTUVWXYZ " + b,
        "error: これ以上追加することはできません" }, shown);
      // Cancelling b ends the batch after one error box, so c is never offered and only a is
      // mapped.
      Assert.Equal(new[] { "A " + a }, Substs().Select(s => s.Key + " " + s.Value));
    }

    [Fact]
    public void EditRemapsTheRowToTheNewPath() {
      string a = Folder("a"), b = Folder("b");
      SubstWrapper.SubstSetDrive('E', a);
      var form = Start();
      Get<ListBox>(form, "listBoxDrive").SelectedIndex = 0;

      // The edit dialog offers only E, with its current path; Enter replaces that path with b, and
      // a confirmation follows.
      var shown = Answer(() => Call(form, "buttonEditDrive_Click", form, EventArgs.Empty), Enter(b), Reply(DialogResult.OK));

      Assert.Equal(new[] { "ドライブの設定: E " + a, "確認: 新しいパスに変更されました" }, shown);
      Assert.Equal(b, Substs()['E']);
      Assert.Equal(b, Rows(form).Single().GetPhysicalPath());
    }

    [Fact]
    public void DeleteUnmapsLiveRowsAndRemovesSelectedRows() {
      string h = Folder("h");
      SubstWrapper.SubstSetDrive('E', Folder("e"));
      SubstWrapper.SubstSetDrive('G', Folder("g"));
      SubstWrapper.SubstSetDrive('H', h);
      var form = Start();
      Call(form, "AddDriveSub", 'F', "/no/such/folder", false);
      var list = Get<ListBox>(form, "listBoxDrive");
      // The rows are E, G and H from subst, then the unmapped F, so indices 0, 1 and 3 select E, G
      // and F, and only H may remain.
      foreach (int i in new[] { 0, 1, 3 }) {
        list.SelectedIndices.Add(i);
      }

      var shown = Answer(() => Call(form, "buttonDeleteDrive_Click", form, EventArgs.Empty), Reply(DialogResult.Yes));

      Assert.Equal(new[] { "確認: 3つのドライブを削除しますか" }, shown);
      Assert.Equal(new[] { 'H' }, Rows(form).Select(r => r.GetDriveLetter()));
      Assert.Equal(new[] { 'H' }, Substs().Keys);
    }

    [Fact]
    public void ErrorIconShowsSubstsMessage() {
      var form = Start();
      Call(form, "AddDriveSub", 'F', "/no/such/folder", false);
      Call(form, "AddDriveSub", 'G', "/no/such/other", false);
      var list = Get<ListBox>(form, "listBoxDrive");
      list.SelectedIndex = 0;
      list.Refresh();
      // 最後に描かれたのは G の行: 選択中の F のアイコンはその一行上
      int x = Get<int>(form, "m_nErrorIconPosX"), y = Get<int>(form, "m_nErrorIconPosY") - list.ItemHeight;

      // The click lands 5 pixels inside F's error icon, so the box shows subst's message for F,
      // not for G.
      var shown = Answer(() => Call(form, "listBoxDrive_MouseDown", list, new MouseEventArgs(MouseButtons.Left, 1, x + 5, y + 5, 0)), Reply(DialogResult.OK));

      Assert.Equal(new[] { "エラーの原因: パスが見つかりません - /no/such/folder" + Environment.NewLine }, shown);
    }

    [Fact]
    public void QuitSavesTheMappingsThatTheNextStartRestores() {
      string a = Folder("a");
      SubstWrapper.SubstSetDrive('E', a);
      var form = Start();
      // Answering No must leave the form open; the second attempt below answers Yes.
      Assert.Equal(new[] { "確認: 終了してもよいですか?" }, Answer(() => Call(form, "buttonQuit_Click", form, EventArgs.Empty), Reply(DialogResult.No)));
      Assert.False(form.IsDisposed);

      bool trayIconGone = false;
      Get<NotifyIcon>(form, "notifyIcon1").Disposed += (s, e) => trayIconGone = true;
      Answer(() => Call(form, "buttonQuit_Click", form, EventArgs.Empty), Reply(DialogResult.Yes));

      Assert.True(form.IsDisposed);
      Assert.True(trayIconGone);
      using (var key = Registry.CurrentUser.OpenSubKey(REG_KEY + @"\0")) {
        Assert.Equal("E", key.GetValue("Drive"));
      }
      // Unmapping E before a fresh start proves that the mapping comes back from the saved
      // registry list.
      SubstWrapper.SubstDelDrive('E');
      Start();
      Assert.Equal(a, Substs()['E']);
    }

    [Fact]
    public void StartupCheckboxCreatesAndDeletesTheShortcut() {
      var form = Start();
      string link = (string)Call(form, "CreateStartupLinkPath");
      var startUp = Get<CheckBox>(form, "checkBoxStartUp");
      var resident = Get<CheckBox>(form, "checkBoxResident");

      startUp.Checked = true;
      // The startup shortcut targets this executable with argument -S, and the resident option is
      // enabled only while the shortcut exists.
      Assert.Equal(new[] { Application.ExecutablePath, "-S" }, File.ReadAllLines(link));
      Assert.True(resident.Enabled);
      Assert.True(Get<CheckBox>(Start(), "checkBoxStartUp").Checked);

      startUp.Checked = false;
      Assert.False(File.Exists(link));
      Assert.False(resident.Enabled);
    }

    [Fact]
    public void StartupLaunchHidesWhenResident() {
      var form = Start();
      Get<CheckBox>(form, "checkBoxResident").Checked = true;

      // Calls the tick directly. With resident checked, the form only hides and stays alive.
      Call(form, "timerStartup_Tick", form, EventArgs.Empty);

      Assert.False(form.Visible);
      Assert.False(form.IsDisposed);
    }

    [Fact]
    public void StartupLaunchSavesAndExitsWhenNotResident() {
      SubstWrapper.SubstSetDrive('E', Folder("a"));
      var form = Start();

      // Without resident, the tick saves the single live mapping and closes; the flag is stored as
      // the string False.
      Call(form, "timerStartup_Tick", form, EventArgs.Empty);

      Assert.True(form.IsDisposed);
      using (var key = Registry.CurrentUser.OpenSubKey(REG_KEY)) {
        Assert.Equal(1, key.GetValue("DriveNum"));
        Assert.Equal("False", key.GetValue("StartupResident"));
      }
    }

    [Fact]
    public void HideAndRestoreFromTheTrayIcon() {
      var form = Start();
      Call(form, "buttonHide_Click", form, EventArgs.Empty);
      Assert.False(form.Visible);

      Call(form, "notifyIcon1_MouseDoubleClick", form, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
      Assert.True(form.Visible);
    }

    [Fact]
    public void VersionInfoShowsTheAssemblyVersion() {
      var form = Start();

      Call(form, "VersionInfoToolStripMenuItem_Click", form, EventArgs.Empty);

      var about = Application.OpenForms.OfType<AboutSubstFEDialog>().Single();
      Assert.Equal("バージョン情報", about.Text);
      // The label must contain the informational version, the value the dialog gets through
      // Application.ProductVersion.
      Assert.Contains(typeof(SubstFE).Assembly.GetCustomAttribute<AssemblyInformationalVersionAttribute>().InformationalVersion, Get<Label>(about, "labelVersion").Text);
      // PerformClick runs buttonOK_Click, and closing a dialog opened with Show also disposes it.
      Get<Button>(about, "buttonOK").PerformClick();
      Assert.True(about.IsDisposed);
    }
  }
}
