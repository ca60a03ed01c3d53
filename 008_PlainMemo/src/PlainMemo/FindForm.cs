/*
 * A search dialog: a text box holds the string to find, and two radio buttons in a group pick the
 * direction. Callers read and set these through TargetText and ChoiceRadioBtn. The Next button is
 * public so the owning window can attach its own click handler, and it is also the AcceptButton.
 * Next is enabled only while the text box is non-empty. Cancel, or the Esc key through
 * CancelButton, hides the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PlainMemo
{
    /// <summary>
    /// 検索ウィンドウクラス 
    /// </summary>
    public class FindForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox GTXB_Find;
        private System.Windows.Forms.Label GLB_Find;
        private System.Windows.Forms.RadioButton GRDB_ToDown;
        private System.Windows.Forms.RadioButton GRDB_ToUp;

        /// <summary>
        /// 次を検索するボタン
        /// </summary>
        public System.Windows.Forms.Button GBTN_Next;

        private System.Windows.Forms.Button GBTN_Cancel;

        /// <summary>
        /// 必要なデザイナー変数
        /// </summary>
        private System.ComponentModel.Container components;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public FindForm()
        {
            // Windows Form デザイナ サポートに必要
            InitializeComponent();

            // Each new instance starts with an empty search string, so Next stays disabled until
            // the user types.
            this.TargetText = string.Empty;
            // Any value other than CST_TOUP selects "down", so downward search is the default.
            this.ChoiceRadioBtn = FindReplaceText.CST_TODOWN;
        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。 
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null here and the check
            // skips the call.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region ウィンドウ デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.GTXB_Find = new System.Windows.Forms.TextBox();
            this.GLB_Find = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.GRDB_ToDown = new System.Windows.Forms.RadioButton();
            this.GRDB_ToUp = new System.Windows.Forms.RadioButton();
            this.GBTN_Next = new System.Windows.Forms.Button();
            this.GBTN_Cancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // GTXB_Find
            // 
            this.GTXB_Find.Location = new System.Drawing.Point(128, 8);
            this.GTXB_Find.Name = "GTXB_Find";
            this.GTXB_Find.Size = new System.Drawing.Size(240, 19);
            this.GTXB_Find.TabIndex = 1;
            this.GTXB_Find.Text = "";
            this.GTXB_Find.WordWrap = false;
            this.GTXB_Find.TextChanged += new System.EventHandler(this.Change_TextBox);
            // 
            // GLB_Find
            // 
            this.GLB_Find.Location = new System.Drawing.Point(8, 8);
            this.GLB_Find.Name = "GLB_Find";
            this.GLB_Find.Size = new System.Drawing.Size(104, 23);
            this.GLB_Find.TabIndex = 0;
            this.GLB_Find.Text = "検索する文字列(N)";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.GRDB_ToDown);
            this.groupBox1.Controls.Add(this.GRDB_ToUp);
            this.groupBox1.Location = new System.Drawing.Point(216, 40);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(152, 40);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "検索する方向";
            // 
            // GRDB_ToDown
            // 
            this.GRDB_ToDown.Checked = true;
            this.GRDB_ToDown.Location = new System.Drawing.Point(88, 16);
            this.GRDB_ToDown.Name = "GRDB_ToDown";
            this.GRDB_ToDown.Size = new System.Drawing.Size(48, 16);
            this.GRDB_ToDown.TabIndex = 4;
            this.GRDB_ToDown.TabStop = true;
            this.GRDB_ToDown.Text = "下へ";
            // 
            // GRDB_ToUp
            // 
            this.GRDB_ToUp.Location = new System.Drawing.Point(16, 16);
            this.GRDB_ToUp.Name = "GRDB_ToUp";
            this.GRDB_ToUp.Size = new System.Drawing.Size(48, 16);
            this.GRDB_ToUp.TabIndex = 3;
            this.GRDB_ToUp.Text = "上へ";
            // 
            // GBTN_Next
            // 
            this.GBTN_Next.Enabled = false;
            this.GBTN_Next.Location = new System.Drawing.Point(376, 8);
            this.GBTN_Next.Name = "GBTN_Next";
            this.GBTN_Next.Size = new System.Drawing.Size(88, 23);
            this.GBTN_Next.TabIndex = 2;
            this.GBTN_Next.Text = "次を検索";
            // 
            // GBTN_Cancel
            // 
            this.GBTN_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.GBTN_Cancel.Location = new System.Drawing.Point(376, 40);
            this.GBTN_Cancel.Name = "GBTN_Cancel";
            this.GBTN_Cancel.Size = new System.Drawing.Size(88, 23);
            this.GBTN_Cancel.TabIndex = 5;
            this.GBTN_Cancel.Text = "キャンセル";
            this.GBTN_Cancel.Click += new System.EventHandler(this.Click_CancelBtn);
            // 
            // FindForm
            // 
            this.AcceptButton = this.GBTN_Next;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
            this.CancelButton = this.GBTN_Cancel;
            this.ClientSize = new System.Drawing.Size(474, 95);
            this.Controls.Add(this.GBTN_Cancel);
            this.Controls.Add(this.GBTN_Next);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.GLB_Find);
            this.Controls.Add(this.GTXB_Find);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "検索";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Load_Form);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion ウィンドウ デザイナで生成されたコード

        // ここより以降はプロパティ

        // RadioButtonで選択されている値
        public int ChoiceRadioBtn
        {
            get
            {
                // Only CST_TOUP and CST_TODOWN are ever returned, because the radio buttons in the
                // group are mutually exclusive.
                if (this.GRDB_ToUp.Checked)
                {
                    return FindReplaceText.CST_TOUP;
                }

                return FindReplaceText.CST_TODOWN;
            }
            set
            {
                // Checking one radio button in a group unchecks the other, so a single assignment
                // is enough.
                if (value == FindReplaceText.CST_TOUP)
                {
                    this.GRDB_ToUp.Checked = true;
                }
                else
                {
                    this.GRDB_ToDown.Checked = true;
                }
            }
        }

        // 検索する文字列
        public string TargetText
        {
            get
            {
                return this.GTXB_Find.Text;
            }
            set
            {
                this.GTXB_Find.Text = value;
            }
        }

        // ここより以降はメソッド

        // ウィンドウの位置を決める (引数はメインウィンドウのRectangle)
        public void SetPosition(System.Drawing.Rectangle irag_Parent)
        {
            // Aligns the dialog with the parent's left edge and centres it vertically on the
            // parent's top edge. For example, parent Y 100 and dialog height 120 give a top of 100
            // - 60 = 40. A small Y can give a negative top.
            int ii_top = irag_Parent.Y - (this.Bounds.Height/2);
            this.Location = new System.Drawing.Point(irag_Parent.X, ii_top);
        }

        // ここより以降はイベントハンドラ

        // Formのロードイベント
        private void Load_Form(object sender, System.EventArgs e)
        {
        }

        // TextBox
        // TextBoxが編集されたらイベントが発生する
        private void Change_TextBox(object sender, System.EventArgs e)
        {
            // Any non-empty text, even spaces only, enables Next.
            if (0 < this.GTXB_Find.TextLength)
            {
                this.GBTN_Next.Enabled = true;
            }
            else
            {
                this.GBTN_Next.Enabled = false;
            }
        }

        // Buttonがクリックされたらイベントが発生する
        private void Click_CancelBtn(object sender, System.EventArgs e)
        {
            // Hiding keeps this instance alive, so the entered text and direction are still there
            // the next time it is shown.
            this.Hide();
        }
    }
}
