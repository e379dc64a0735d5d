/*
 * Shows the running application's product name and version in a small dialog that the OK button
 * closes.
 */
using System;
using System.Windows.Forms;

namespace subst_FE
{
    public partial class AboutSubstFEDialog : Form
    {
        /// <summary>
        /// バージョン情報ダイアログのコンストラクタ
        /// </summary>
        public AboutSubstFEDialog()
        {
            InitializeComponent();

            // 製品名とバージョンはアセンブリから
            labelProductName.Text = Application.ProductName;
            // Both texts are read from Application once, at construction, so they follow the
            // assembly's attributes and hold no version of their own.
            labelVersion.Text = "バージョン " + Application.ProductVersion;
        }

        /// <summary>
        /// OKボタンをクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOK_Click( object sender, EventArgs e )
        {
            this.Close();
        }
    }
}
