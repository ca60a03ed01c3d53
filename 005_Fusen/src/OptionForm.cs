/*
 * A modal dialog for choosing a note's background color, text color and font, with a sample text
 * box that previews the choice. The three public properties read and write the sample box
 * directly, so the caller sets them before ShowDialog and reads them back after an OK result. Each
 * button opens a standard color or font dialog that starts at the current value, and the new value
 * is applied only on OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Fusen
{
	/// <summary>
	/// OptionForm の概要の説明をします。
	/// </summary>
	public class OptionForm : System.Windows.Forms.Form {
		#region フィールド

//*** TextBoxコントロール関連 ******************************************************

		private System.Windows.Forms.Button GBTN_BackColor;
		/// <summary>
		/// Preview box whose BackColor, ForeColor and Font are the dialog's stored values.
		/// </summary>
		private System.Windows.Forms.TextBox GTXB_Sample;
		private System.Windows.Forms.Button GBTN_FontColor;
		private System.Windows.Forms.Button GBTN_Font;
		private System.Windows.Forms.Button GBTN_OK;
		private System.Windows.Forms.Button GBTN_Cancel;
		/// <summary>
		/// One ColorDialog serves both color buttons; each click sets it to the value being edited.
		/// </summary>
		private System.Windows.Forms.ColorDialog GDLG_Color;
		private System.Windows.Forms.FontDialog GDLG_Font;

//**********************************************************************************

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

//*** 基本処理(New/Dispose etc...) **********************************************************

		#region 基本処理(New/Dispose etc...)

		/// <summary>
		/// インスタンス初期化
		/// </summary>
		public OptionForm() {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if ( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Windows フォーム デザイナで生成されたコード

//*** OptionForm初期化(Resize, Location, Color, Font etc...) ******************************

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容
		/// を変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.GBTN_BackColor = new System.Windows.Forms.Button();
			this.GTXB_Sample = new System.Windows.Forms.TextBox();
			this.GBTN_FontColor = new System.Windows.Forms.Button();
			this.GBTN_Font = new System.Windows.Forms.Button();
			this.GBTN_OK = new System.Windows.Forms.Button();
			this.GBTN_Cancel = new System.Windows.Forms.Button();
			this.GDLG_Color = new System.Windows.Forms.ColorDialog();
			this.GDLG_Font = new System.Windows.Forms.FontDialog();
			this.SuspendLayout();

			// GBTN_BackColor
			this.GBTN_BackColor.Location = new System.Drawing.Point(8, 8);
			this.GBTN_BackColor.Name = "GBTN_BackColor";
			this.GBTN_BackColor.Size = new System.Drawing.Size(72, 24);
			this.GBTN_BackColor.TabIndex = 2;
			this.GBTN_BackColor.Text = "背景色";
			this.GBTN_BackColor.Click += new System.EventHandler(this.Click_BackColorBtn);

			// GTXB_Sample
			this.GTXB_Sample.AcceptsReturn = true;
			this.GTXB_Sample.AcceptsTab = true;
			this.GTXB_Sample.Font = new System.Drawing.Font("ＭＳ 明朝", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.GTXB_Sample.HideSelection = false;
			this.GTXB_Sample.Location = new System.Drawing.Point(96, 8);
			this.GTXB_Sample.Multiline = true;
			this.GTXB_Sample.Name = "GTXB_Sample";
			this.GTXB_Sample.Size = new System.Drawing.Size(192, 88);
			this.GTXB_Sample.TabIndex = 3;
			this.GTXB_Sample.TabStop = false;
			this.GTXB_Sample.Text = "";

			// GBTN_FontColor
			this.GBTN_FontColor.Location = new System.Drawing.Point(8, 40);
			this.GBTN_FontColor.Name = "GBTN_FontColor";
			this.GBTN_FontColor.Size = new System.Drawing.Size(72, 24);
			this.GBTN_FontColor.TabIndex = 4;
			this.GBTN_FontColor.Text = "文字色";
			this.GBTN_FontColor.Click += new System.EventHandler(this.Click_FontColorBtn);

			// GBTN_Font
			this.GBTN_Font.Location = new System.Drawing.Point(8, 72);
			this.GBTN_Font.Name = "GBTN_Font";
			this.GBTN_Font.Size = new System.Drawing.Size(72, 24);
			this.GBTN_Font.TabIndex = 5;
			this.GBTN_Font.Text = "書体";
			this.GBTN_Font.Click += new System.EventHandler(this.Click_FontBtn);

			// GBTN_OK
			this.GBTN_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.GBTN_OK.Location = new System.Drawing.Point(136, 112);
			this.GBTN_OK.Name = "GBTN_OK";
			this.GBTN_OK.Size = new System.Drawing.Size(72, 24);
			this.GBTN_OK.TabIndex = 0;
			this.GBTN_OK.Text = "OK";

			// GBTN_Cancel
			this.GBTN_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.GBTN_Cancel.Location = new System.Drawing.Point(216, 112);
			this.GBTN_Cancel.Name = "GBTN_Cancel";
			this.GBTN_Cancel.Size = new System.Drawing.Size(72, 24);
			this.GBTN_Cancel.TabIndex = 1;
			this.GBTN_Cancel.Text = "キャンセル";

			// GDLG_Font
			this.GDLG_Font.AllowVerticalFonts = false;
			this.GDLG_Font.ScriptsOnly = true;

			// OptionForm
			this.AcceptButton = this.GBTN_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.GBTN_Cancel;
			this.ClientSize = new System.Drawing.Size(296, 143);
			this.Controls.Add(this.GBTN_Cancel);
			this.Controls.Add(this.GBTN_OK);
			this.Controls.Add(this.GBTN_Font);
			this.Controls.Add(this.GBTN_FontColor);
			this.Controls.Add(this.GTXB_Sample);
			this.Controls.Add(this.GBTN_BackColor);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "オプション";
			this.Load += new System.EventHandler(this.Load_Form);
			this.ResumeLayout(false);
		}

		#endregion

		#region プロパティ

		/// <summary>
		/// 付箋の背景色
		/// </summary>
		/// <returns>背景色プロパティ値</returns>
		public Color BackGroundColor {
			// There is no separate field: the sample box holds the value, so a change shows in the
			// preview at once.
			get{
				return GTXB_Sample.BackColor;
			}
			set{
				GTXB_Sample.BackColor = value;
			}
		}

		/// <summary>
		/// 付箋の書体
		/// </summary>
		/// <returns>書体プロパティ値</returns>
		public Font FontInfo {
			get{
				return GTXB_Sample.Font;
			}
			set{
				GTXB_Sample.Font = value;
			}
		}

		/// <summary>
		/// 付箋の文字色
		/// </summary>
		/// <returns>文字色プロパティ値</returns>
		public Color FontColor {
			get{
				return GTXB_Sample.ForeColor;
			}
			set{
				GTXB_Sample.ForeColor = value;
			}
		}

		#endregion

		#region フォームイベント系処理

		/// <summary>
		/// [EVENT]フォームロード時処理
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">空イベント情報</param>
		private void Load_Form(object sender, System.EventArgs e) {
			// The sample text is set on load, after the caller has already copied in the colors
			// and font, so the preview shows them.
			GTXB_Sample.Text = "\r\nサンプル。\r\nSample.";
		}

		#endregion

		#region テキスティクス操作時処理

		/// <summary>
		/// [EVENT]ユーザーが背景色ボタン押下時処理
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">空イベント情報</param>
		private void Click_BackColorBtn(object sender, System.EventArgs e) {
			// Setting the dialog first makes it open on the current color. Cancel keeps that
			// color.
			GDLG_Color.Color = BackGroundColor;
			if (DialogResult.OK == GDLG_Color.ShowDialog(this)) {
				BackGroundColor = GDLG_Color.Color;
			}
		}

		/// <summary>
		/// [EVENT]ユーザーが文字色ボタン押下時処理
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">空イベント情報</param>
		private void Click_FontColorBtn(object sender, System.EventArgs e) {
			// Same pattern as the background button, for the text color.
			GDLG_Color.Color = FontColor;
			if (DialogResult.OK == GDLG_Color.ShowDialog(this)) {
				FontColor = GDLG_Color.Color;
			}
		}

		/// <summary>
		/// [EVENT]ユーザーが書体ボタン押下時処理
		/// </summary>
		/// <param name="sender">イベント発生フォーム</param>
		/// <param name="e">空イベント情報</param>
		private void Click_FontBtn(object sender, System.EventArgs e) {
			// The font dialog opens on the current font, and the font changes only on OK.
			GDLG_Font.Font = FontInfo;
			if (DialogResult.OK == GDLG_Font.ShowDialog(this)) {
				FontInfo = GDLG_Font.Font;
			}
		}

		#endregion

	}
}
