/*
 * Lets the caller offer drive letters and a physical path, then read back the user's letter and
 * path after OK or Cancel closes the dialog. The caller fills the list with ClearDriveLetter and
 * AddDriveLetter before showing it, and the first letter added becomes the selection.
 */
using System;
using System.Windows.Forms;

namespace subst_FE
{
    public partial class EditDriveDialog : Form
    {
        /// <summary>
        /// ドライブ文字と物理パスの編集ダイアログのコンストラクタ
        /// </summary>
        public EditDriveDialog()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 物理パスを設定する
        /// </summary>
        /// <param name="physicalPath">物理パス</param>
        public void SetPhysicalPath( string physicalPath )
        {
            textBoxPhysicalPath.Text = physicalPath;
        }

        /// <summary>
        /// 物理パスを取得する
        /// </summary>
        public string GetPhysicalPath()
        {
            return textBoxPhysicalPath.Text;
        }

        /// <summary>
        /// 使用できるドライブ文字を空にする
        /// </summary>
        public void ClearDriveLetter()
        {
            comboBoxDriveLetter.Items.Clear();
        }

        /// <summary>
        /// 使用できるドライブ文字を追加する
        /// </summary>
        /// <param name="driveLetter">ドライブ文字</param>
        public void AddDriveLetter( char driveLetter )
        {
            comboBoxDriveLetter.Items.Add( driveLetter );
            // 最初のドライブ文字を選択しておく
            if (comboBoxDriveLetter.SelectedIndex < 0)
            {
                // After ClearDriveLetter the index is back to -1, so the next letter added is
                // selected again, and later additions keep the user's choice.
                comboBoxDriveLetter.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 選択されたドライブ文字を取得する
        /// </summary>
        public char GetDriveLetter()
        {
            // The items are boxed chars from AddDriveLetter; with an empty list SelectedItem is
            // null and the unboxing cast throws, so at least one letter must be added first.
            return (char)comboBoxDriveLetter.SelectedItem;
        }
    }
}
