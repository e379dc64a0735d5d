/*
 * Base class for the xUnit tests. Each test starts from an emptied home folder and registry
 * branch, drives SubstFE through its private members by reflection, and answers modal dialogs from
 * a timer while the call that opened them is still running. Dispose closes every form the test
 * left open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;

namespace subst_FE.Tests
{
  // テスト用: 専用のホームフォルダを空にし、SubstFE の非公開メンバーを呼び、開いたダイアログに答える
  public abstract class Harness : IDisposable
  {
    /// <summary>
    /// The constructor deletes this folder, so it refuses to run unless the path ends in
    /// substfe-tests-home.
    /// </summary>
    protected static readonly string Home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
    private const BindingFlags ALL = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

    protected Harness() {
      // 本物のホーム (subst の割り当てとレジストリ) には触れない
      if (!Home.EndsWith("substfe-tests-home")) {
        throw new InvalidOperationException("run the tests with tests/test.runsettings");
      }
      Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
      if (Directory.Exists(Home)) {
        Directory.Delete(Home, true);
      }
      Directory.CreateDirectory(Home);
      // Passing false makes a missing key no error, so a first run on a clean profile also works.
      Registry.CurrentUser.DeleteSubKeyTree(@"Software\Example Vendor", false);
    }

    public void Dispose() {
      // ToList takes a copy first, because disposing a form removes it from OpenForms during the
      // loop.
      foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) {
        f.Dispose();
      }
    }

    protected static string Folder(string name) {
      return Directory.CreateDirectory(System.IO.Path.Combine(Home, name)).FullName;
    }

    protected static SubstFE Start() {
      var form = new SubstFE();
      form.Show();
      return form;
    }

    protected static object Call(object target, string name, params object[] args) {
      try {
        return target.GetType().GetMethod(name, ALL).Invoke(target, args);
      }
      catch (TargetInvocationException e) {
        // Unwraps reflection's wrapper, so tests see and can assert the called method's own
        // exception type.
        throw e.InnerException;
      }
    }

    protected static T Get<T>(object target, string name) {
      return (T)target.GetType().GetField(name, ALL).GetValue(target);
    }

    protected static List<DriveCtrl> Rows(SubstFE form) {
      return Get<ListBox>(form, "listBoxDrive").Items.Cast<DriveCtrl>().ToList();
    }

    protected static Dictionary<char, string> Substs() {
      return SubstWrapper.SubstGetEnumDrive().ToDictionary(s => s.driveLetter, s => s.physicalPath);
    }

    // action を実行し、その間に開いたモーダルダイアログを順に記録して answers で閉じる。
    // 記録は "タイトル: 本文"、編集ダイアログは "ドライブの設定: 文字 パス"。answers が尽きた後は Yes で閉じる。
    protected static List<string> Answer(Action action, params Func<Form, DialogResult>[] answers) {
      var shown = new List<string>();
      var seen = new HashSet<Form>();
      using (var timer = new Timer { Interval = 20 }) {
        timer.Tick += (s, e) => {
          // The timer ticks every 20 ms while a dialog is open, and seen.Add makes sure each
          // dialog is recorded and answered only once.
          foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && seen.Add(f)).ToList()) {
            var text = f.GetType().GetField("msgbox_text", ALL);
            var dialog = f as EditDriveDialog;
            shown.Add(f.Text + ": " + (text != null ? text.GetValue(f) : dialog != null
              ? string.Concat(Get<ComboBox>(dialog, "comboBoxDriveLetter").Items.Cast<char>()) + " " + dialog.GetPhysicalPath() : ""));
            // Setting DialogResult closes the modal form. With answers (OK, Cancel), the first
            // dialog gets OK, the second Cancel, and any later one Yes.
            f.DialogResult = shown.Count <= answers.Length ? answers[shown.Count - 1](f) : DialogResult.Yes;
          }
        };
        timer.Start();
        // action runs on this thread, and the message loops of the dialogs it opens are what let
        // the timer fire.
        action();
      }
      return shown;
    }

    protected static Func<Form, DialogResult> Reply(DialogResult result) {
      return f => result;
    }

    // 編集ダイアログにパスを入れて OK
    protected static Func<Form, DialogResult> Enter(string path) {
      return f => { ((EditDriveDialog)f).SetPhysicalPath(path); return DialogResult.OK; };
    }
  }
}
