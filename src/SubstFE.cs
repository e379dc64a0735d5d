/*
 * Lists virtual drive mappings, one DriveCtrl per row, lets the user add, edit and delete them,
 * and saves the list in the current user's registry. At load, ItemRefresh fills the list from
 * SubstWrapper.SubstGetEnumDrive, then GetRegDriveInfo replays each saved mapping through
 * AddDriveSub without messages. The list is written back only by CloseSubstFE, through
 * SetRegDriveInfo. New mappings from the Add button and from drag-and-drop go through AddDrive,
 * which offers only free letters, and then AddDriveSub, which acts on each DRIVE_MAP_RESULT. A
 * Startup-folder shortcut carrying Program.STARTUP_FLG enables timerStartup, which then hides the
 * form to the tray or closes it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using IWshRuntimeLibrary;

namespace subst_FE
{
    public partial class SubstFE : Form
    {
        /// <summary>
        /// 閉じる(x)ボタンの無効化用API　追加関数
        /// </summary>
        private const uint SC_CLOSE = 0xF060;
        /// <summary>
        /// With MF_BYCOMMAND, RemoveMenu reads its second argument as a command ID (SC_CLOSE), not
        /// as a menu position.
        /// </summary>
        private const uint MF_BYCOMMAND = 0x00000000;

        // 閉じる(x)ボタンの無効化用のAPI
        [DllImport("USER32.DLL")]
        private static extern IntPtr GetSystemMenu(
            IntPtr hWnd,
            uint bRevert );

        /// <summary>
        /// The returned value is not checked; the constructor calls this only for the Close entry
        /// of the form's system menu.
        /// </summary>
        [DllImport("USER32.DLL")]
        private static extern uint RemoveMenu(
            IntPtr hMenu,
            uint nPosition,
            uint wFlags );

        // レジストリ
        private const string REG_MAIN_KEY = @"Software\Example Vendor\Subst_FE";
        /// <summary>
        /// Starts with a backslash because it is appended to REG_MAIN_KEY; each saved row sits in a
        /// numbered subkey below it, such as DriveInfo\0, DriveInfo\1.
        /// </summary>
        private const string REG_DRIVE_INFO = @"\DriveInfo";    // ドライブ情報
        /// <summary>
        /// Written from the list's row count, and it alone decides how many numbered subkeys
        /// GetRegDriveInfo reads.
        /// </summary>
        private const string REG_DRIVE_NUM = "DriveNum";        // ドライブ数
        private const string REG_DRIVE_LETTER = "Drive";        // ドライブ文字
        private const string REG_PHYSICAL_PATH = "Path";        // 物理パス
        /// <summary>
        /// Saved with SetValue(bool), which stores the text of the value, so GetRegDriveInfo
        /// compares the stored value with true.ToString().
        /// </summary>
        private const string REG_STARTUP_RESIDENT = "StartupResident";              // スタートアップ時に常駐するフラグ
        private const bool   REG_STARTUP_RESIDENT_DEFAULT = false;                  // スタートアップ時に常駐するフラグ（デフォルト）

        /// <summary>
        /// リストボックスのアイテムの高さ
        /// </summary>
        private const int LISTBOX_ITEM_HEIGHT = 40;

        /// <summary>
        /// クローズを止めるフラグ
        /// </summary>
        private bool m_bClose;

        /// <summary>
        /// エラーの原因表示アイコンの左上X座標
        /// </summary>
        private int m_nErrorIconPosX;

        /// <summary>
        /// エラーの原因表示アイコンの左上Y座標
        /// </summary>
        private int m_nErrorIconPosY;

        /// <summary>
        /// subst_FEメインダイアログのコンストラクタ
        /// </summary>
        public SubstFE()
        {
            // Must run first: the lines below use notifyIcon1, the components container and
            // timerStartup, which it creates.
            InitializeComponent();
            // Mono's NotifyIcon(IContainer) does not add itself to the container, so the tray icon
            // is added here to be disposed with the form (on Windows this is a no-op).
            components.Add(notifyIcon1);

            // 閉じる(x)ボタンの無効化
            IntPtr hMenu = GetSystemMenu( this.Handle, 0 );
            // 閉じる( x )が選択されたときのメッセージ
            RemoveMenu( hMenu, SC_CLOSE, MF_BYCOMMAND );
            // The same flag is reset again in SubstFE_Load.
            m_bClose = false; // 終了フラグ OFF

            // 起動直後に常駐するかどうか
            // The match is exact and case-sensitive. "-S" is the argument the startup shortcut is
            // saved with, and the first element is the executable path, which never equals it.
            foreach (string s in Environment.GetCommandLineArgs())
            {
                // オプションで起動
                if (Program.STARTUP_FLG == s)
                {
                    // The 1000 ms interval comes from the designer; ticks only arrive once the
                    // message loop runs, after SubstFE_Load has read the resident flag from the
                    // registry into checkBoxResident.
                    timerStartup.Enabled = true;
                    break;
                }
            }
        }

        /// <summary>
        /// フォームロード時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SubstFE_Load( object sender, EventArgs e )
        {
            // CloseSubstFE sets this to true only right before calling Close; SubstFE_FormClosing
            // clears it.
            m_bClose = false;   // 終了フラグ OFF

            // Replaces the designer's height of 12; DrawItem and the hit test in
            // listBoxDrive_MouseDown centre icons with this same constant, so they must change
            // together.
            listBoxDrive.ItemHeight = LISTBOX_ITEM_HEIGHT;
            listBoxDrive.ScrollAlwaysVisible = true;    // 一つの項目をすべて表示させるため常にスクロールバー付ける
            listBoxDrive.DrawMode = DrawMode.OwnerDrawFixed;    // オーナードロー
            
            // 一覧を取得
            ItemRefresh();

            // レジストリから
            GetRegDriveInfo();

            // Redraws once after both fills, so rows from the live enumeration and from the
            // registry appear together.
            listBoxDrive.Invalidate();  // 表示更新

            // Sets the Delete and Edit buttons from the number of rows selected after the fills.
            AddDelEditButtonStatusSet();    // ボタンの状態

            // スタートアップの登録確認
            FileInfo fi = new FileInfo(CreateStartupLinkPath());
            // The checkbox follows whether the .lnk file exists; setting Checked to true raises
            // checkBoxStartUp_CheckedChanged, which sees the file and returns before creating
            // anything.
            if(fi.Exists)
            {
                checkBoxStartUp.Checked = true;
                checkBoxResident.Enabled = true;
            }
            else
            {
                checkBoxStartUp.Checked = false;
                checkBoxResident.Enabled = false;
            }
        }

        /// <summary>
        /// パス、ドライブ文字を指定してあらたにドライブにパスを紐付けします
        /// </summary>
        /// <param name="driveLetter">ドライブ文字</param>
        /// <param name="physicalPath">紐付けをするパス</param>
        /// <param name="showMessage">メッセージを表示するか</param>
        /// <returns>パスを紐付けに対する結果</returns>
        private DriveCtrl.DRIVE_MAP_RESULT AddDriveSub( char driveLetter, string physicalPath, bool showMessage )
        {
            // Overwritten by the first SetDrive call before it is read.
            DriveCtrl.DRIVE_MAP_RESULT res = DriveCtrl.DRIVE_MAP_RESULT.NO_DRIVELETTER_ENABLE;
            bool in_list = false;

            // 新しいドライブ情報
            DriveCtrl new_dctrl_info = new DriveCtrl();

            // もしリストに既にあればこっちで持っておく
            DriveCtrl old_dctrl_info = null;

            // 渡された情報でドライブを紐付けてみます
            // 他に同じドライブ文字に紐付けられていないかを調べたいときは new_dctrl_info は使わない
            for (int i = 0; i < listBoxDrive.Items.Count; i++)
            {
                // After the loop this holds the row for the letter only when in_list is true;
                // otherwise it is just the last row checked, and only the in_list branch below
                // uses it.
                old_dctrl_info = (DriveCtrl)listBoxDrive.Items[i];

                // Letters compare case-insensitively, so 'e' and 'E' match the same row.
                if (char.ToUpper(old_dctrl_info.GetDriveLetter()) == char.ToUpper(driveLetter))
                {
                    in_list = true;
                    break;
                }
            }

            // ドライブに物理パスを紐付けてみて、問題がなければリストに追加
            try
            {
                bool bContinue = true;   // 結果の処理を続けるかどうか
                Boolean bReMap = true;
                // The first attempt passes false as the third argument; true is passed only after
                // the user answers Yes in the ANOTHER_PATH_MAPPED case.
                res = new_dctrl_info.SetDrive(driveLetter, physicalPath, false);
                // Most cases clear bContinue at once; only ANOTHER_PATH_MAPPED with a prompt feeds
                // a second SetDrive result back into the switch. Example: after Yes the second
                // call returns SPECIFIED_PATH_REMAPPED, the message shows and the loop ends; after
                // No a repeated ANOTHER_PATH_MAPPED ends it at the early exit.
                while (bContinue)
                {
                    switch (res)
                    {
                        // 指定したドライブにパスを再関連付けした場合
                        // 指定したドライブに異常な状態のパスを関連付けている場合
                        // いずれの場合もパスは登録され、NOロールバックとなるのでリストに追加します
                        case DriveCtrl.DRIVE_MAP_RESULT.PATH_MAPPED_CORRECTLY:
                            // ドライブ登録成功のためリストに追加
                            listBoxDrive.Items.Add(new_dctrl_info);
                            bContinue = false;
                            break;
                        // 指定したパスが既に登録されている場合
                        case DriveCtrl.DRIVE_MAP_RESULT.SAME_PATH_MAPPED:
                            // Nothing is added to the list for a path that is already mapped.
                            if (showMessage)
                            {
                                MessageBox.Show("この物理パスはすでに登録されています。", "確認", MessageBoxButtons.OK);
                            }
                            bContinue = false;
                            break;
                        // 指定したパスが既に登録されているが、登録されているドライブが異なっていたので修正した
                        case DriveCtrl.DRIVE_MAP_RESULT.SAME_PATH_MAPPED_BUT_DATA_WRONG:
                            if (showMessage)
                            {
                                MessageBox.Show("この物理パスはすでに登録されています。\n表示されていたパスが異なっていたため修正しました。", "確認", MessageBoxButtons.OK);
                            }
                            bContinue = false;
                            break;
                        // 指定したドライブが既に別のパスで紐づけられている場合
                        case DriveCtrl.DRIVE_MAP_RESULT.ANOTHER_PATH_MAPPED:
                            // Silent calls come from the registry restore at load, and they never
                            // replace a mapping that already exists. The drive keeps its current
                            // path and nothing is added. After the user's No, the second result
                            // ends the loop here too, and the row added below keeps the current path.
                            if (showMessage == false || bReMap == false)
                            {
                                bContinue = false;
                                break;
                            }
                            // Any answer other than Yes, for example closing the box, counts as
                            // No.
                            if (MessageBox.Show("このドライブはすでに使用されています。再設定しますか？", "再設定確認", MessageBoxButtons.YesNo) == DialogResult.Yes)
                            {
                                bReMap = true;
                            }
                            else
                            {
                                bReMap = false;
                            }
                            // When the letter is already listed, the existing row is re-bound in
                            // place, so the list gets no second row for that letter. Otherwise the
                            // new item is added now, unless its second result adds it on the next
                            // pass (a correct mapping or a rejected path).
                            if (in_list)
                            {
                                res = old_dctrl_info.SetDrive(driveLetter, physicalPath, bReMap);
                            }
                            else
                            {
                                res = new_dctrl_info.SetDrive(driveLetter, physicalPath, bReMap);
                                // These two results are left out because their cases call
                                // Items.Add themselves on the next pass; INVALID_PATH_SPECIFIED
                                // adds only when in_list is false, which holds in this branch.
                                if (res != DriveCtrl.DRIVE_MAP_RESULT.PATH_MAPPED_CORRECTLY && res != DriveCtrl.DRIVE_MAP_RESULT.INVALID_PATH_SPECIFIED)
                                {
                                    listBoxDrive.Items.Add(new_dctrl_info);
                                }
                            }
                            // Leaves only the switch; bContinue is still true, so the while loop
                            // runs again with the second result.
                            break;
                        // 指定した物理パスが不正の場合
                        // 不正なパスが登録されたのでロールバックしなければならない
                        case DriveCtrl.DRIVE_MAP_RESULT.INVALID_PATH_SPECIFIED:
                            if (showMessage)
                            {
                                MessageBox.Show("この物理パスは使用できません", "error", MessageBoxButtons.OK);
                            }
                            // A row for this letter is already listed, so the new item is not
                            // added beside it.
                            if (in_list == false)
                            {
                                listBoxDrive.Items.Add(new_dctrl_info);
                            }
                            bContinue = false;
                            break;
                        // 指定したドライブに別のパスを関連付けていたが再度紐付けを行った場合
                        // リストに登録する
                        case DriveCtrl.DRIVE_MAP_RESULT.SPECIFIED_PATH_REMAPPED:
                            if (showMessage)
                            {
                                MessageBox.Show("新しいパスに変更されました", "確認", MessageBoxButtons.OK);
                            }
                            bContinue = false;
                            break;

                        // 指定したドライブが不正の場合
                        // 不正なドライブが登録されたのでロールバックしなければならない
                        case DriveCtrl.DRIVE_MAP_RESULT.INVALID_DRIVE_SPECIFIED:
                            if (showMessage)
                            {
                                MessageBox.Show("このドライブは使用できません", "error", MessageBoxButtons.OK);
                            }
                            // Added whether or not the letter is already listed, unlike the
                            // INVALID_PATH_SPECIFIED case.
                            listBoxDrive.Items.Add(new_dctrl_info);
                            bContinue = false;
                            break;
                        // その他、何か異常な状態
                        default:
                            // Covers NO_DRIVELETTER_ENABLE and any other result: the loop ends and
                            // nothing is added.
                            bContinue = false;
                            break;
                    }
                }

                listBoxDrive.Invalidate();  // 表示更新
            }
            catch (SystemException exc)
            {
                throw exc;
            }
            // AddDrive hands this on, and listBoxDrive_DragDrop stops its loop when it is
            // NO_DRIVELETTER_ENABLE.
            return res;
        }

        /// <summary>
        /// ファイルまたはフォルダを追加してドライブを開放
        /// </summary>
        /// <param name="physicalPath"></param>
        /// <returns></returns>
        private DriveCtrl.DRIVE_MAP_RESULT AddDrive( string physicalPath )
        {
            // Returned unchanged when no letter is free or when the dialog is not closed with OK.
            DriveCtrl.DRIVE_MAP_RESULT res = DriveCtrl.DRIVE_MAP_RESULT.NO_DRIVELETTER_ENABLE;

            EditDriveDialog edvdlg = new EditDriveDialog();
            // The Add button passes "", a drop passes the dropped folder's path.
            edvdlg.SetPhysicalPath(physicalPath);
            // 使用できるドライブ文字をダイアログに渡す
            edvdlg.ClearDriveLetter( );

            // ドライブが使用されているか調べる
            string[] s = Directory.GetLogicalDrives( );
            int cntDriveEmpty = 0;  // 空ドライブ数
            // A letter is offered only if it is neither among the logical drives nor the letter of
            // any listed row. Example: logical drives C and D plus a listed row for E leave A, B
            // and F to Z, so 23 letters are offered.
            for( char c = 'A'; c <= 'Z'; ++c )
            {
                // 使用済みのドライブかどうか
                int i = 0; // 使用中のドライブ
                // GetLogicalDrives returns roots such as "C:\", so index 0 is the letter.
                for( ; i < s.GetLength(0); i++ )
                {
                    if( c == Char.ToUpper(s[i][0]) )
                    {
                        break;
                    }
                }

                // 使用されていないドライブだった場合
                if( s.GetLength(0) <= i )
                {
                    // リストから探す
                    for( i = 0; i < listBoxDrive.Items.Count; i++ )
                    {
                        DriveCtrl dctrl_info = (DriveCtrl)listBoxDrive.Items[i];
                        // 使用されているドライブだった
                        if( c == Char.ToUpper( dctrl_info.GetDrive( ).driveLetter ) )
                        {
                            break;
                        }
                    }

                    // すべてリスト内を探したが見つからなかった場合
                    if( listBoxDrive.Items.Count <= i )
                    {
                        // 使用可能ドライブ
                        edvdlg.AddDriveLetter( c );
                        // Counts offered letters; zero means the dialog is never shown.
                        cntDriveEmpty++;
                    }
                }
            }

            // 空きドライブがない場合
            if( 0 == cntDriveEmpty )
            {
                MessageBox.Show( "使用可能なドライブがありません", "error", MessageBoxButtons.OK );
                res = DriveCtrl.DRIVE_MAP_RESULT.NO_DRIVELETTER_ENABLE;
            }
            else
            {
                if( DialogResult.OK == edvdlg.ShowDialog( ) )
                {
                    // ドライブの追加
                    res = AddDriveSub( edvdlg.GetDriveLetter(), edvdlg.GetPhysicalPath(), true );
                }
            }
            // The dialog is disposed on both branches, shown or not.
            edvdlg.Dispose();

            return res;
        }

        /// <summary>
        /// フォルダまたはドライブの追加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonAddDrive_Click( object sender, EventArgs e )
        {
            // Exceptions are written to the console and thrown on to the caller.
            try
            {
                // ドライブの追加
                // なんでもないパスを指定してダイアログを開く（追加をクリックした時用）
                AddDrive( "" );
            }
            catch( SystemException exc )
            {
                // エラーメッセージを表示
                Console.WriteLine( exc.Message );
                throw exc;
            }
        }

        /// <summary>
        /// オーナードローで項目を描画します
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBoxDrive_DrawItem(object sender, DrawItemEventArgs e)
        {
            // 入っているアイテムが無い可能性がある
            if (-1 == e.Index)
                return;

            // アイテム描画処理
            e.DrawBackground();
            // Rows hold DriveCtrl objects, so the cast matches what every Items.Add in this class
            // inserts.
            DriveCtrl dctrl_info = (DriveCtrl)listBoxDrive.Items[e.Index];
            DriveCtrl.DRIVE_SET_INFO dctrl = dctrl_info.GetDrive();
            // Disposed right after the two text lines, before the error icon, which needs no
            // brush.
            Brush brush = new SolidBrush(Color.Black); //文字描画用ブラシ
            // The icon is centred in the fixed row height: a 32-pixel icon in a 40-pixel row is
            // drawn (40 - 32) / 2 = 4 pixels below the row's top.
            e.Graphics.DrawImage( dctrl.iconData, e.Bounds.X+10, e.Bounds.Y+(LISTBOX_ITEM_HEIGHT-dctrl.iconData.Height)/2);   // 画像（アイコン）分ずらす
            // The path line starts 20 pixels past the icon's width and at the same top offset as
            // the icon.
            e.Graphics.DrawString("物理パス： " + dctrl.physicalPath, e.Font, brush, e.Bounds.X + dctrl.iconData.Width + 20, e.Bounds.Y + (LISTBOX_ITEM_HEIGHT - dctrl.iconData.Height) / 2 );
            // The drive line is placed at a fixed 20 pixels below the row's top, whatever the icon
            // size.
            e.Graphics.DrawString("⇒ 仮想ドライブ： " + dctrl.driveLetter + ":\\", e.Font, brush, e.Bounds.X + dctrl.iconData.Width + 20, e.Bounds.Y + 20 );
            brush.Dispose();

            // エラーの場合はエラーアイコンを表示する
            if(DriveCtrl.DRIVE_PATH_STATE.PATH_MAPPED != dctrl.driveMapState)
            {
                // エラーの原因表示アイコンの座標
                m_nErrorIconPosX = e.Bounds.Width - Properties.Resources.Exclamation.Width - 10;
                // X uses the row's width, not its X, so the icon sits 10 pixels in from the right
                // edge: a 380-pixel row and a 16-pixel icon give X = 354. These fields are
                // overwritten for each erroneous row drawn, so listBoxDrive_MouseDown recomputes
                // them for the selected row before testing a click.
                m_nErrorIconPosY = e.Bounds.Y + (LISTBOX_ITEM_HEIGHT - Properties.Resources.Exclamation.Height) / 2;
                e.Graphics.DrawIcon(Properties.Resources.Exclamation, m_nErrorIconPosX, m_nErrorIconPosY);  // 画像を表示
            }

            // カーソルを表示する
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// 選択した項目を削除する
        /// </summary>
        private void DeleteSelectedDrive()
        {
            // 選択番号が存在しなければ削除できない
            if (0 >= listBoxDrive.SelectedItems.Count)
                return;
            // 削除してよいかの表示
            if ( MessageBox.Show(listBoxDrive.SelectedItems.Count.ToString() + "つのドライブを削除しますか", "確認", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Taken once, before any row is removed, so every selected letter is checked
                // against the mappings that existed when the user confirmed.
                List<SubstWrapper.SubstInfo> list_substInfo = SubstWrapper.SubstGetEnumDrive(); // 存在している物も含めて
                while( listBoxDrive.SelectedItems.Count > 0 )
                {
                    // The last selected row goes first: Mono's ListBox does not shift the
                    // selected indices after a removed row, so the rows above it stay right.
                    // Removing it drops it from SelectedItems, so the loop ends once every
                    // selected row is gone.
                    int nDelDrive = listBoxDrive.SelectedIndices[listBoxDrive.SelectedIndices.Count - 1]; // 削除するインデックス
                    // The index comes from SelectedIndices and is used before RemoveAt, so it
                    // still points at this row.
                    DriveCtrl dctrl = (DriveCtrl)listBoxDrive.Items[nDelDrive]; // 同上
                    // 物理ドライブが存在しているか探す
                    int i = 0;
                    // Letters compare case-insensitively; i reaching the count means the letter is
                    // not currently mapped.
                    for (; i < list_substInfo.Count; i++)
                    {
                        if (char.ToUpper(list_substInfo[i].driveLetter) == char.ToUpper(dctrl.GetDriveLetter()))
                        {
                            break;
                        }
                    }
                    // 削除する
                    if (i != list_substInfo.Count)
                    {
                        // DelDrive runs only for letters found in the snapshot; rows for unmapped
                        // letters, such as failed rows restored from the registry, are only taken
                        // off the list.
                        dctrl.DelDrive();   // subst削除
                    }
                    // Removing the row also drops it from SelectedItems, which moves the loop
                    // forward.
                    listBoxDrive.Items.RemoveAt(nDelDrive);   // リストから削除
                }
            }
        }

        /// <summary>
        /// ドライブの削除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonDeleteDrive_Click( object sender, EventArgs e )
        {
            // Shares DeleteSelectedDrive with the context menu's delete entry.
            DeleteSelectedDrive();
        }

        /// <summary>
        /// リスト内の項目選択状態変更時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBoxDrive_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Keeps the buttons in step with every selection change, including those made by the
            // keyboard.
            AddDelEditButtonStatusSet();
        }

        /// <summary>
        /// 項目選択状態を設定する
        /// </summary>
        private void AddDelEditButtonStatusSet()
        {
            // Edit needs exactly one selected row; Delete works on one or more.
            switch (listBoxDrive.SelectedItems.Count)
            {
                // 選択している項目がない
                case 0:
                    buttonDeleteDrive.Enabled = false;
                    buttonEditDrive.Enabled = false;
                    break;
                // 選択中でかつアイテムが一つ
                case 1:
                    buttonDeleteDrive.Enabled = true;
                    buttonEditDrive.Enabled = true;
                    break;
                // 選択中でかつアイテムが複数
                default:
                    buttonDeleteDrive.Enabled = true;
                    buttonEditDrive.Enabled = false;
                    break;
            }

            // 追加ボタンはいつでも有効
            buttonAddDrive.Enabled = true;
        }

        /// <summary>
        /// 編集ダイアログ
        /// </summary>
        /// <param name="dvc">選択中のドライブ情報</param>
        /// <returns></returns>
        private DriveCtrl.DRIVE_MAP_RESULT EditDrive( DriveCtrl dvc )
        {
            // ダイアログで標的のパスを編集
            EditDriveDialog edvdlg = new EditDriveDialog();
            // Starts the dialog from the row's current path.
            edvdlg.SetPhysicalPath(dvc.GetPhysicalPath());
            // 使用できるドライブ文字をダイアログに渡す
            edvdlg.ClearDriveLetter();
            // 自身のドライブは使えるようにする
            edvdlg.AddDriveLetter(char.ToUpper( dvc.GetDriveLetter()));
            // 結果
            DriveCtrl.DRIVE_MAP_RESULT res = DriveCtrl.DRIVE_MAP_RESULT.NO_DRIVELETTER_ENABLE;
            // ドライブ文字、パスに変更があった場合
            if (DialogResult.OK == edvdlg.ShowDialog())
            {
                try
                {
                    // ドライブ文字、パスを再関連付け
                    // 再関連付けモード
                    res = dvc.SetDrive(edvdlg.GetDriveLetter(), edvdlg.GetPhysicalPath(), true);
                    // SetDriveで返ってきた結果で処理する
                    switch (res)
                    {
                        // SetDrive is called on the listed object itself, so this result changes
                        // the row in place and no row is added or removed here.
                        case DriveCtrl.DRIVE_MAP_RESULT.SAME_PATH_MAPPED_BUT_DATA_WRONG:
                            MessageBox.Show("表示されていたパスが異なっていたため修正しました。", "確認", MessageBoxButtons.OK);
                            break;
                        // 指定したドライブが既に別のパスで紐づけられている場合
                        case DriveCtrl.DRIVE_MAP_RESULT.ANOTHER_PATH_MAPPED:
                            // Unlike AddDriveSub, no prompt is shown for an already-used drive,
                            // since the call above already passed true.
                            break;
                        // 指定した物理パスが不正の場合
                        // 不正なパスが登録されたのでロールバックしなければならない
                        case DriveCtrl.DRIVE_MAP_RESULT.INVALID_PATH_SPECIFIED:
                            // Shows the text supplied by the DriveCtrl, unlike AddDriveSub, which
                            // shows a fixed message.
                            MessageBox.Show(dvc.GetSubstErrorMessage(), "error", MessageBoxButtons.OK);
                            break;
                        // 指定したドライブに別のパスを関連付けていたが再度紐付けを行った場合
                        // リストに登録する
                        case DriveCtrl.DRIVE_MAP_RESULT.SPECIFIED_PATH_REMAPPED:
                            MessageBox.Show("新しいパスに変更されました", "確認", MessageBoxButtons.OK);
                            break;

                        // 指定したドライブが不正の場合
                        // 不正なドライブが登録されたのでロールバックしなければならない
                        case DriveCtrl.DRIVE_MAP_RESULT.INVALID_DRIVE_SPECIFIED:
                            MessageBox.Show("このドライブは使用できません", "error", MessageBoxButtons.OK);
                            break;

                        // ドライブに紐付けを行った場合
                        case DriveCtrl.DRIVE_MAP_RESULT.PATH_MAPPED_CORRECTLY:
                            // Success needs no message; the Invalidate below redraws the changed
                            // row.
                            break;
                        // 指定したパスが既に登録されている場合
                        case DriveCtrl.DRIVE_MAP_RESULT.SAME_PATH_MAPPED:
                            break;
                        default:
                            break;
                    }

                    // Redraws after every result, since SetDrive may have changed the row's path,
                    // letter or error state.
                    listBoxDrive.Invalidate();  // 表示更新
                }
                catch (SystemException exc)
                {
                    // Exceptions from SetDrive are shown here and not thrown on, unlike in
                    // buttonAddDrive_Click.
                    MessageBox.Show(exc.Message, "error", MessageBoxButtons.OK);
                }
            }
            // Disposed whether or not the dialog was confirmed.
            edvdlg.Dispose();
            // None of the callers in this class read the returned value.
            return res;
        }

        /// <summary>
        /// ドライブ修正(列1)をクリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonEditDrive_Click(object sender, EventArgs e)
        {
            // 選択アイテムが一つでなければ修正できない
            if (1 != listBoxDrive.SelectedItems.Count)
                return;

            // With exactly one row selected, SelectedItem is that row.
            DriveCtrl dvc = (DriveCtrl)listBoxDrive.SelectedItem;
            EditDrive(dvc);
        }

        /// <summary>
        /// アイテム一覧を取得します
        /// </summary>
        private void ItemRefresh()
        {
            // Every row is dropped, including rows restored from the registry; the Refresh button
            // calls only this, so saved entries that are not currently mapped do not come back
            // until the next load.
            listBoxDrive.Items.Clear();   // 一旦削除
            List<SubstWrapper.SubstInfo> infoDrive = SubstWrapper.SubstGetEnumDrive();
            // ドライブ一覧の取得
            for (int i = 0; i < infoDrive.Count; i++)
            {
                // リストに追加
                DriveCtrl dctrl_info = new DriveCtrl();
                // Each enumerated mapping is re-bound with true as the third argument, and its row
                // is added whatever SetDrive returns.
                dctrl_info.SetDrive(infoDrive[i].driveLetter, infoDrive[i].physicalPath, true);
                listBoxDrive.Items.Add(dctrl_info);
            }
        }

        /// <summary>
        /// 一覧表示を更新する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonRefresh_Click( object sender, EventArgs e )
        {
            // Only re-reads the live mappings; the registry is not read again.
            ItemRefresh();
        }

        /// <summary>
        /// ドライブ情報一覧にドロップがあった
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBoxDrive_DragDrop( object sender, DragEventArgs e )
        {
            // ドロップされたファイル名の配列を取得
            string[] fileArr = (string[])e.Data.GetData(DataFormats.FileDrop, false);
            // 取得数
            int nNr = 0;
            // Counts the dropped names; the count equals fileArr.Length.
            foreach (string file in fileArr)
            {
                nNr++;
            }
            // An empty drop returns before the prompt.
            if (0 >= nNr)
            {
                return;
            }
            if (MessageBox.Show(
                nNr.ToString() + "個のパスを登録します", 
                "確認", 
                MessageBoxButtons.YesNo
                ) == DialogResult.Yes
                )
            {
                // ドロップしたファイル数だけ繰り返し
                foreach (string file in fileArr)
                {
                    // ディレクトリ存在チェック
                    if (Directory.Exists(file) == false)
                    {
                        // メッセージボックスで表示
                        MessageBox.Show(
                            file + " はフォルダではありません",
                            "確認",
                            MessageBoxButtons.OK);
                            // Files and missing paths are skipped after the message; later entries
                            // still run.
                            continue;
                    }

                    // ドライブの追加
                    DriveCtrl.DRIVE_MAP_RESULT res = AddDrive(file);
                    // ドライブの追加に失敗したら止める
                    if (DriveCtrl.DRIVE_MAP_RESULT.NO_DRIVELETTER_ENABLE == res)
                    {
                        // メッセージボックスで表示
                        MessageBox.Show("これ以上追加することはできません", "error", MessageBoxButtons.OK);
                        // Stops the remaining drops; AddDrive returns this value both when no
                        // letter is free and when its dialog is not confirmed with OK.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// ドライブ一覧ドラッグエンター時イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBoxDrive_DragEnter( object sender, DragEventArgs e )
        {
            // ドラッグ中のファイルやディレクトリの取得
            if( e.Data.GetDataPresent( DataFormats.FileDrop ) )
            {
                // ドラッグされたデータ形式を調べ、ファイルのときはコピーとする
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// アイテムをダブルクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBoxDrive_MouseDoubleClick( object sender, MouseEventArgs e )
        {
            // 選択アイテムが一つでなければ修正できない
            if (1 != listBoxDrive.SelectedItems.Count)
                return;

            // Same single-row rule as the Edit button and the context menu.
            DriveCtrl dvc = (DriveCtrl)listBoxDrive.SelectedItem;
            EditDrive(dvc);
        }

        /// <summary>
        /// レジストリから情報取得
        /// </summary>
        private void GetRegDriveInfo( )
        {
            // レジストリの取得
            Microsoft.Win32.RegistryKey basekey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( REG_MAIN_KEY + REG_DRIVE_INFO );
            
            // With no saved key, nothing is restored and checkBoxResident keeps its designer
            // default of unchecked.
            if( null == basekey)
            {
                return;
            }

            char driveLetter;   // ドライブ文字
            string path;        // パス情報
            string sValue;      // レジストリ値
            // The default of 0 means no rows are read when DriveNum is missing; SetRegDriveInfo
            // writes it as an int, which this cast expects.
            int driveMax = (int)basekey.GetValue( REG_DRIVE_NUM, 0 ); // ドライブ数

            for (int i = 0; i < driveMax; i++)
            {
                // Subkeys are named 0 to DriveNum - 1, matching the indices SetRegDriveInfo
                // writes.
                Microsoft.Win32.RegistryKey driveInfo = Microsoft.Win32.Registry.CurrentUser.OpenSubKey( REG_MAIN_KEY + REG_DRIVE_INFO + @"\" + i.ToString() );
                if (driveInfo == null)
                {
                    // A missing numbered subkey is skipped, not treated as the end of the list.
                    continue;
                }
                
                sValue = (string)driveInfo.GetValue( REG_DRIVE_LETTER );
                if (sValue == null)
                {
                    continue;
                }
                // Only the first character is used; an empty string here throws
                // IndexOutOfRangeException out of SubstFE_Load.
                driveLetter = sValue[0];

                sValue = (string)driveInfo.GetValue(REG_PHYSICAL_PATH);
                if (sValue == null)
                {
                    continue;
                }
                path = sValue;

                // レジストリから取得した情報は再登録する
                AddDriveSub(driveLetter, path, false);
                driveInfo.Close( );
            }
            // 常駐設定
            bool resident = basekey.GetValue(REG_STARTUP_RESIDENT, REG_STARTUP_RESIDENT_DEFAULT).ToString() == true.ToString();
            // Assigning Checked here is what timerStartup_Tick later reads to choose between
            // hiding and closing.
            checkBoxResident.Checked = resident;
            
            basekey.Close( );
        }

        /// <summary>
        /// レジストリにドライブ情報を設定しておく
        /// </summary>
        private void SetRegDriveInfo( )
        {
            // レジストリの作成
            Microsoft.Win32.RegistryKey basekey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( REG_MAIN_KEY + REG_DRIVE_INFO );

            //レジストリに値とドライブ数を書き込む
            basekey.SetValue(REG_DRIVE_NUM, listBoxDrive.Items.Count);

            // Subkeys are written in list order, and the list is Sorted, so index i follows the
            // rows' display order. Subkeys above the new count from an earlier, longer save stay
            // in the registry, but DriveNum keeps them from being read.
            for( int i = 0; i < listBoxDrive.Items.Count; i++ )
            {
                DriveCtrl dctrl_info = (DriveCtrl)listBoxDrive.Items[i];

                //「物理パス」と「仮想ドライブ」を記録する
                Microsoft.Win32.RegistryKey driveInfo = Microsoft.Win32.Registry.CurrentUser.CreateSubKey( REG_MAIN_KEY + REG_DRIVE_INFO + @"\" + i.ToString() );
                // Stored as a one-character string, which GetRegDriveInfo reads back with
                // sValue[0].
                driveInfo.SetValue( REG_DRIVE_LETTER, dctrl_info.GetDrive().driveLetter.ToString() );
                // Rows that failed to map are saved too, so they are retried silently at the next
                // load.
                driveInfo.SetValue( REG_PHYSICAL_PATH, dctrl_info.GetDrive().physicalPath );

                driveInfo.Close( );
            }

            // 常駐設定
            basekey.SetValue(REG_STARTUP_RESIDENT, checkBoxResident.Checked);
            
            basekey.Close( );
        }

        /// <summary>
        /// 終了ボタンをクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonQuit_Click( object sender, EventArgs e )
        {
            // Asks before closing; the startup timer calls CloseSubstFE with false and skips the
            // question.
            CloseSubstFE(true);
        }

        /// <summary>
        /// Subst Front-endを終了する処理
        /// </summary>
        private void CloseSubstFE(bool bConfirm)
        {
            // 閉じてよいか確認をとって、OKならばレジストリに情報を保存して終了
            if (false == bConfirm ||
                (bConfirm && (DialogResult.Yes == MessageBox.Show("終了してもよいですか?", "確認", MessageBoxButtons.YesNo))))
            {
                // The only place the drive list and resident flag are written, so any other way of
                // closing the form saves nothing.
                SetRegDriveInfo();
                // Set before Close because Close raises SubstFE_FormClosing synchronously, and
                // that handler reads the flag.
                m_bClose = true;   // 親ダイアログのフォームクローズ
                this.Close();
            }
            else
            {
                m_bClose = false;   // NO：フォームを終了しない
            }
        }

        /// <summary>
        /// subst_FEダイアログ閉じるとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SubstFE_FormClosing( object sender, FormClosingEventArgs e )
        {
            // The flag is used once and cleared, so the next FormClosing starts from false.
            if( m_bClose )
            {
                e.Cancel = false; // 親ダイアログのフォームクローズ
                m_bClose = false;
            }

        }

        /// <summary>
        /// タスクバーのアイコンをダブルクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void notifyIcon1_MouseDoubleClick( object sender, MouseEventArgs e )
        {
            // フォーム表示
            this.Show( );
            // フォームに強制フォーカス
            SetForegroundWindow( this.Handle );
        }

        /// <summary>
        /// 隠れろボタンをクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonHide_Click( object sender, EventArgs e )
        {
            // 隠れる
            this.Hide();
        }

        /// <summary>
        /// 他のアプリケーションからウインドウを前面表示させる　SetForegroundWindowAPI
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow( IntPtr hWnd );


        /// <summary>
        /// タスクバーの終了メニュー
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CloseToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // 閉じてよいか確認で処理
            CloseSubstFE(true);
        }

        /// <summary>
        /// バージョン情報の表示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VersionInfoToolStripMenuItem_Click( object sender, EventArgs e )
        {
            // 新規にダイアログを作る
            AboutSubstFEDialog versinfodlg = new AboutSubstFEDialog();
            // Modeless, and a new dialog is made on each click.
            versinfodlg.Show( );
        }

        /// <summary>
        /// スタートアップのチェック結果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timerStartup_Tick( object sender, EventArgs e )
        {
            // 一度すればいい
            timerStartup.Enabled = false;
            // Runs once, about a second after start-up with the startup flag; by then SubstFE_Load
            // has restored checkBoxResident from the registry.
            if( checkBoxResident.Checked )
            {
                // Hides the window but leaves the tray icon, from which a double-click shows it
                // again.
                this.Hide( );
            }
            else
            {
                // Closes without asking, after saving the registry through CloseSubstFE.
                CloseSubstFE( false );
            }
        }

        /// <summary>
        /// リストボックスのマウスボタンを押したとき
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listBoxDrive_MouseDown(object sender, MouseEventArgs e)
        {
            // 押したのが右クリックかを調べる
            switch (e.Button)
            {
                // 右クリック
                case MouseButtons.Right:
                    // Sets the context menu entries before the menu opens, using the same count
                    // rules as AddDelEditButtonStatusSet.
                    switch(listBoxDrive.SelectedItems.Count)
                    {
                        // 選択している項目がない
                        case 0:
                            EditToolStripMenuItem.Enabled = false;
                            DelToolStripMenuItem.Enabled = false;
                            ErrDispToolStripMenuItem.Enabled = false;
                            break;
                        // 選択中でかつアイテムが一つ
                        case 1:
                            EditToolStripMenuItem.Enabled = true;
                            DelToolStripMenuItem.Enabled = true;

                            // パスの状態がエラーかどうかエラー表示メニューを操作する
                            DriveCtrl dctrl_info = (DriveCtrl)listBoxDrive.SelectedItem;

                            // The error entry is enabled only when the single selected row is not
                            // in the PATH_MAPPED state.
                            if (DriveCtrl.DRIVE_PATH_STATE.PATH_MAPPED == dctrl_info.GetDrive().driveMapState)
                            {
                                ErrDispToolStripMenuItem.Enabled = false;
                            }
                            else
                            {
                                ErrDispToolStripMenuItem.Enabled = true;
                            }
                            break;
                        // 選択中でかつアイテムが複数
                        default:
                            // Several rows can be deleted together but not edited.
                            EditToolStripMenuItem.Enabled = false;
                            DelToolStripMenuItem.Enabled = true;
                            ErrDispToolStripMenuItem.Enabled = false;
                            break;
                    }
                    break;
                // 左クリック
                case MouseButtons.Left:
                    // 選択中でかつアイテムが一つの場合
                    // エラー表示がクリックされたか判定する
                    if(1 == listBoxDrive.SelectedItems.Count)
                    {
                        // 選択はされているのでパスの状態がエラー状態ならばエラーアイコンをクリックしたかを調べる
                        DriveCtrl dctrl_info = (DriveCtrl)listBoxDrive.SelectedItem;
                        // Only the selected row is hit-tested, and only when its state is not
                        // PATH_MAPPED, the same rule DrawItem uses to draw the icon.
                        if (DriveCtrl.DRIVE_PATH_STATE.PATH_MAPPED != dctrl_info.GetDrive().driveMapState)
                        {
                            // 選択中の行のエラーアイコンの座標 (listBoxDrive_DrawItem と同じ計算)
                            Rectangle rect = listBoxDrive.GetItemRectangle(listBoxDrive.SelectedIndex);
                            // Same formula as listBoxDrive_DrawItem, applied to the selected row's
                            // rectangle instead of the last row drawn.
                            m_nErrorIconPosX = rect.Width - Properties.Resources.Exclamation.Width - 10;
                            m_nErrorIconPosY = rect.Y + (LISTBOX_ITEM_HEIGHT - Properties.Resources.Exclamation.Height) / 2;
                            // The four tests are strict, so the icon's first pixel column and row
                            // are outside: with X = 354 and a 16-pixel icon, clicks at X 355 to
                            // 369 count.
                            if(m_nErrorIconPosX < e.Location.X)
                            {
                                if(m_nErrorIconPosX + Properties.Resources.Exclamation.Width > e.Location.X)
                                {
                                    if(m_nErrorIconPosY < e.Location.Y )
                                    {
                                        if(m_nErrorIconPosY + Properties.Resources.Exclamation.Height > e.Location.Y )
                                        {
                                            // OKクリック
                                            ShowErrorMessage();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// ドライブ情報修正がクリックされました
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // 選択アイテムが一つでなければ修正できない
            if (1 != listBoxDrive.SelectedItems.Count)
                return;
            // 選択ドライブをダイアログで修正させる
            DriveCtrl dvc = (DriveCtrl)listBoxDrive.SelectedItem;
            // Same single-row rule and same EditDrive call as the Edit button and a double-click.
            EditDrive(dvc);
        }

        /// <summary>
        /// 選択ドライブ(列群)を削除がクリックされた
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same path as the Delete button, including its confirmation prompt.
            DeleteSelectedDrive();
        }

        /// <summary>
        /// エラーの原因が表示がクリックされた
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ErrDispToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ShowErrorMessage();
        }

        /// <summary>
        /// Shared by the icon click and the context menu entry; it checks the single selection and
        /// the error state again, so it is a no-op when either check fails.
        /// </summary>
        private void ShowErrorMessage()
        {
            // 選択中でかつアイテムが一つの場合
            if (1 == listBoxDrive.SelectedItems.Count)
            {
                DriveCtrl dctrl_info = (DriveCtrl)listBoxDrive.SelectedItem;
                // 選択アイテムの状態がエラーの場合のみ表示
                if (DriveCtrl.DRIVE_PATH_STATE.PATH_MAPPED != dctrl_info.GetDrive().driveMapState)
                {
                    // Shows errorMessage as stored in the row's DRIVE_SET_INFO.
                    MessageBox.Show(dctrl_info.GetDrive().errorMessage, "エラーの原因", MessageBoxButtons.OK);
                }
            }
        }

        /// <summary>
        /// SubstFE_Load and checkBoxStartUp_CheckedChanged both build the shortcut path here, so
        /// the file they look for and the file they create or delete are the same.
        /// </summary>
        private String CreateStartupLinkPath()
        {
            // スタートアップフォルダへのパス
            string sFolder = Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            // スタートアップフォルダのショートカットのフルパス
            return sFolder + @"\" + Application.ProductName + @".lnk";
        }

        /// <summary>
        /// スタートアップに登録するかチェック状態を変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBoxStartUp_CheckedChanged( object sender, EventArgs e )
        {
            // Built before the branch because both directions need to know whether the shortcut
            // exists.
            FileInfo fi = new FileInfo(CreateStartupLinkPath());

            if (false == checkBoxStartUp.Checked)
            {
                // The resident option only matters for a start from the shortcut, so it is
                // disabled with it.
                checkBoxResident.Enabled = false;
                // 登録が存在する場合は削除する
                if (false == fi.Exists)
                {
                    // Nothing to delete; this path is also taken when the checkbox is cleared
                    // while no shortcut exists.
                    return;
                }
                try
                {
                    fi.Delete();
                }
                catch
                {
                    // Any exception from the delete lands here; the checkbox stays cleared even if
                    // the file remains.
                    MessageBox.Show("スタートアップにショートカットを削除できませんでした。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            else
            {
                // Enabled before the shortcut is made, so it stays enabled even if creation fails
                // below.
                checkBoxResident.Enabled = true;
                // 登録がなければ登録する
                if (true == fi.Exists)
                {
                    // An existing shortcut is kept as it is, whatever target and arguments it
                    // holds.
                    return;
                }
                try
                {
                    // Uses the Windows Script Host COM object from IWshRuntimeLibrary to write the
                    // .lnk file.
                    WshShell wsh = new WshShellClass();
                    // CreateShortcut only prepares the object in memory; the file is written by
                    // Save below.
                    IWshShortcut shortCut = (IWshShortcut)wsh.CreateShortcut(fi.FullName);
                    // ショートカットのリンク先
                    shortCut.TargetPath = Application.ExecutablePath;
                    // 起動時の引数
                    shortCut.Arguments = Program.STARTUP_FLG;
                    // ショートカットファイル作成！
                    shortCut.Save();
                }
                catch
                {
                    // Any exception from the COM calls lands here; the checkbox stays checked even
                    // though no shortcut was written.
                    MessageBox.Show("スタートアップにショートカットを作成できませんでした。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
    }
}
