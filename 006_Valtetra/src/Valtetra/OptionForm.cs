/*
 * Edits the default look of new notes (background color, font and font color) and the screen
 * corner or center where new and copied notes appear. The three style properties read and write
 * the sample text box directly, and Position maps the five radio buttons to the CST_POS constants.
 * A caller sets these properties before showing the dialog and reads them back after OK.
 * SetIniInfo creates an unshown instance only for its designer defaults, and copies them into each
 * unset ValtetraIni field along with the version and folder paths.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace Valtetra
{
	/// <summary>
	/// OptionForm の概要の説明です。
	/// </summary>
	public class OptionForm : System.Windows.Forms.Form
	{
		#region 定数定義
		/// <summary>新規ウィンドウ表示位置(左上)定数</summary>
		public const int CST_POS_LEFTTOP     = 0;
		/// <summary>新規ウィンドウ表示位置(右上)定数</summary>
		public const int CST_POS_RIGHTTOP    = 1;
		/// <summary>新規ウィンドウ表示位置(中央)定数</summary>
		public const int CST_POS_CENTER      = 2;
		/// <summary>新規ウィンドウ表示位置(左下)定数</summary>
		public const int CST_POS_LEFTBOTTOM  = 3;
		/// <summary>新規ウィンドウ表示位置(右下)定数</summary>
		public const int CST_POS_RIGHTBOTTOM = 4;
		#endregion

		private System.Windows.Forms.TabControl GTBC_Main;
		private System.Windows.Forms.TabPage GTBP_BackFont;
		/// <summary>
		/// Serves as the preview and also as the storage behind BackGroundColor, FontInfo and
		/// FontColor; its designer values (yellow background, ＭＳ 明朝 at 11.25pt) are the defaults
		/// SetIniInfo copies.
		/// </summary>
		private System.Windows.Forms.TextBox GTXB_Sample;
		private System.Windows.Forms.Button GBTN_BackGroundColor;
		private System.Windows.Forms.Button GBTN_Font;
		private System.Windows.Forms.Button GBTN_FontColor;
		private System.Windows.Forms.TabPage GTBP_Window;
		private System.Windows.Forms.RadioButton GRBN_LeftTop;
		private System.Windows.Forms.RadioButton GRBN_RightTop;
		private System.Windows.Forms.RadioButton GRBN_Center;
		private System.Windows.Forms.RadioButton GRBN_LeftBottom;
		private System.Windows.Forms.RadioButton GRBN_Right_Bottom;
		/// <summary>
		/// Vertical fonts are not offered in this dialog.
		/// </summary>
		private System.Windows.Forms.FontDialog GDLG_Font;
		/// <summary>
		/// Shared by both the background color and font color buttons; AllowFullOpen is false, so
		/// custom color definition is not offered.
		/// </summary>
		private System.Windows.Forms.ColorDialog GDLG_Color;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button GBTN_OK;
		private System.Windows.Forms.Button GBTN_Cancel;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region メソッド

		#region 初期化・破棄処理
		public OptionForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();

			// Checks the center radio button through the Position setter, matching the designer
			// default.
			Position = CST_POS_CENTER;
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.GTBC_Main = new System.Windows.Forms.TabControl();
			this.GTBP_BackFont = new System.Windows.Forms.TabPage();
			this.GBTN_FontColor = new System.Windows.Forms.Button();
			this.GBTN_Font = new System.Windows.Forms.Button();
			this.GBTN_BackGroundColor = new System.Windows.Forms.Button();
			this.GTXB_Sample = new System.Windows.Forms.TextBox();
			this.GTBP_Window = new System.Windows.Forms.TabPage();
			this.label1 = new System.Windows.Forms.Label();
			this.GRBN_Right_Bottom = new System.Windows.Forms.RadioButton();
			this.GRBN_LeftBottom = new System.Windows.Forms.RadioButton();
			this.GRBN_Center = new System.Windows.Forms.RadioButton();
			this.GRBN_RightTop = new System.Windows.Forms.RadioButton();
			this.GRBN_LeftTop = new System.Windows.Forms.RadioButton();
			this.GBTN_OK = new System.Windows.Forms.Button();
			this.GBTN_Cancel = new System.Windows.Forms.Button();
			this.GDLG_Font = new System.Windows.Forms.FontDialog();
			this.GDLG_Color = new System.Windows.Forms.ColorDialog();
			this.GTBC_Main.SuspendLayout();
			this.GTBP_BackFont.SuspendLayout();
			this.GTBP_Window.SuspendLayout();
			this.SuspendLayout();
			// 
			// GTBC_Main
			// 
			this.GTBC_Main.Controls.Add(this.GTBP_BackFont);
			this.GTBC_Main.Controls.Add(this.GTBP_Window);
			this.GTBC_Main.Location = new System.Drawing.Point(8, 8);
			this.GTBC_Main.Name = "GTBC_Main";
			this.GTBC_Main.SelectedIndex = 0;
			this.GTBC_Main.Size = new System.Drawing.Size(280, 128);
			this.GTBC_Main.TabIndex = 2;
			// 
			// GTBP_BackFont
			// 
			this.GTBP_BackFont.Controls.Add(this.GBTN_FontColor);
			this.GTBP_BackFont.Controls.Add(this.GBTN_Font);
			this.GTBP_BackFont.Controls.Add(this.GBTN_BackGroundColor);
			this.GTBP_BackFont.Controls.Add(this.GTXB_Sample);
			this.GTBP_BackFont.Location = new System.Drawing.Point(4, 21);
			this.GTBP_BackFont.Name = "GTBP_BackFont";
			this.GTBP_BackFont.Size = new System.Drawing.Size(272, 103);
			this.GTBP_BackFont.TabIndex = 0;
			this.GTBP_BackFont.Text = "背景･書体";
			// 
			// GBTN_FontColor
			// 
			this.GBTN_FontColor.Location = new System.Drawing.Point(8, 72);
			this.GBTN_FontColor.Name = "GBTN_FontColor";
			this.GBTN_FontColor.Size = new System.Drawing.Size(72, 24);
			this.GBTN_FontColor.TabIndex = 3;
			this.GBTN_FontColor.Text = "フォント色";
			this.GBTN_FontColor.Click += new System.EventHandler(this.Click_FontColor);
			// 
			// GBTN_Font
			// 
			this.GBTN_Font.Location = new System.Drawing.Point(8, 40);
			this.GBTN_Font.Name = "GBTN_Font";
			this.GBTN_Font.Size = new System.Drawing.Size(72, 24);
			this.GBTN_Font.TabIndex = 2;
			this.GBTN_Font.Text = "書体";
			this.GBTN_Font.Click += new System.EventHandler(this.Click_Font);
			// 
			// GBTN_BackGroundColor
			// 
			this.GBTN_BackGroundColor.Location = new System.Drawing.Point(8, 8);
			this.GBTN_BackGroundColor.Name = "GBTN_BackGroundColor";
			this.GBTN_BackGroundColor.Size = new System.Drawing.Size(72, 24);
			this.GBTN_BackGroundColor.TabIndex = 1;
			this.GBTN_BackGroundColor.Text = "背景色";
			this.GBTN_BackGroundColor.Click += new System.EventHandler(this.Click_BackGrdColorBtn);
			// 
			// GTXB_Sample
			// 
			this.GTXB_Sample.AcceptsReturn = true;
			this.GTXB_Sample.AcceptsTab = true;
			this.GTXB_Sample.BackColor = System.Drawing.Color.Yellow;
			this.GTXB_Sample.Font = new System.Drawing.Font("ＭＳ 明朝", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.GTXB_Sample.HideSelection = false;
			this.GTXB_Sample.Location = new System.Drawing.Point(88, 8);
			this.GTXB_Sample.Multiline = true;
			this.GTXB_Sample.Name = "GTXB_Sample";
			this.GTXB_Sample.Size = new System.Drawing.Size(176, 88);
			this.GTXB_Sample.TabIndex = 0;
			this.GTXB_Sample.TabStop = false;
			this.GTXB_Sample.Text = "";
			// 
			// GTBP_Window
			// 
			this.GTBP_Window.Controls.Add(this.label1);
			this.GTBP_Window.Controls.Add(this.GRBN_Right_Bottom);
			this.GTBP_Window.Controls.Add(this.GRBN_LeftBottom);
			this.GTBP_Window.Controls.Add(this.GRBN_Center);
			this.GTBP_Window.Controls.Add(this.GRBN_RightTop);
			this.GTBP_Window.Controls.Add(this.GRBN_LeftTop);
			this.GTBP_Window.Location = new System.Drawing.Point(4, 21);
			this.GTBP_Window.Name = "GTBP_Window";
			this.GTBP_Window.Size = new System.Drawing.Size(272, 103);
			this.GTBP_Window.TabIndex = 1;
			this.GTBP_Window.Text = "ウインドウ";
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("MS UI Gothic", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label1.Location = new System.Drawing.Point(176, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 72);
			this.label1.TabIndex = 5;
			this.label1.Text = "新規作成時、複写時に表示させる位置を左から選択してください。";
			// 
			// GRBN_Right_Bottom
			// 
			this.GRBN_Right_Bottom.Location = new System.Drawing.Point(104, 56);
			this.GRBN_Right_Bottom.Name = "GRBN_Right_Bottom";
			this.GRBN_Right_Bottom.Size = new System.Drawing.Size(48, 24);
			this.GRBN_Right_Bottom.TabIndex = 4;
			this.GRBN_Right_Bottom.Text = "右下";
			// 
			// GRBN_LeftBottom
			// 
			this.GRBN_LeftBottom.Location = new System.Drawing.Point(8, 56);
			this.GRBN_LeftBottom.Name = "GRBN_LeftBottom";
			this.GRBN_LeftBottom.Size = new System.Drawing.Size(48, 24);
			this.GRBN_LeftBottom.TabIndex = 3;
			this.GRBN_LeftBottom.Text = "左下";
			// 
			// GRBN_Center
			// 
			this.GRBN_Center.Checked = true;
			this.GRBN_Center.Location = new System.Drawing.Point(56, 32);
			this.GRBN_Center.Name = "GRBN_Center";
			this.GRBN_Center.Size = new System.Drawing.Size(48, 24);
			this.GRBN_Center.TabIndex = 2;
			this.GRBN_Center.TabStop = true;
			this.GRBN_Center.Text = "中央";
			// 
			// GRBN_RightTop
			// 
			this.GRBN_RightTop.Location = new System.Drawing.Point(104, 8);
			this.GRBN_RightTop.Name = "GRBN_RightTop";
			this.GRBN_RightTop.Size = new System.Drawing.Size(48, 24);
			this.GRBN_RightTop.TabIndex = 1;
			this.GRBN_RightTop.Text = "右上";
			// 
			// GRBN_LeftTop
			// 
			this.GRBN_LeftTop.Location = new System.Drawing.Point(8, 8);
			this.GRBN_LeftTop.Name = "GRBN_LeftTop";
			this.GRBN_LeftTop.Size = new System.Drawing.Size(48, 24);
			this.GRBN_LeftTop.TabIndex = 0;
			this.GRBN_LeftTop.Text = "左上";
			// 
			// GBTN_OK
			// 
			this.GBTN_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.GBTN_OK.Location = new System.Drawing.Point(120, 152);
			this.GBTN_OK.Name = "GBTN_OK";
			this.GBTN_OK.TabIndex = 0;
			this.GBTN_OK.Text = "OK";
			// 
			// GBTN_Cancel
			// 
			this.GBTN_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.GBTN_Cancel.Location = new System.Drawing.Point(208, 152);
			this.GBTN_Cancel.Name = "GBTN_Cancel";
			this.GBTN_Cancel.TabIndex = 1;
			this.GBTN_Cancel.Text = "キャンセル";
			// 
			// GDLG_Font
			// 
			this.GDLG_Font.AllowVerticalFonts = false;
			// 
			// GDLG_Color
			// 
			this.GDLG_Color.AllowFullOpen = false;
			// 
			// OptionForm
			// 
			this.AcceptButton = this.GBTN_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.GBTN_Cancel;
			this.ClientSize = new System.Drawing.Size(292, 183);
			this.Controls.Add(this.GBTN_Cancel);
			this.Controls.Add(this.GBTN_OK);
			this.Controls.Add(this.GTBC_Main);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "初期値設定";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Load_Form);
			this.GTBC_Main.ResumeLayout(false);
			this.GTBP_BackFont.ResumeLayout(false);
			this.GTBP_Window.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
		#endregion

		#region プロパティ

		#region 背景色プロパティ
		/// <summary>付箋紙の背景色プロパティ</summary>
		public Color BackGroundColor
		{
			// No separate field exists; the value lives only in the sample text box, so it is lost
			// when the form is disposed.
			get { return this.GTXB_Sample.BackColor; }
			set { this.GTXB_Sample.BackColor = value; }
		}
		#endregion

		#region 書体プロパティ
		/// <summary>付箋紙の書体プロパティ</summary>
		public Font FontInfo
		{
			get { return this.GTXB_Sample.Font; }
			set { this.GTXB_Sample.Font = value; }
		}
		#endregion

		#region フォント色プロパティ
		/// <summary>付箋紙のフォント色プロパティ</summary>
		public Color FontColor
		{
			get { return this.GTXB_Sample.ForeColor; }
			set { this.GTXB_Sample.ForeColor = value; }
		}
		#endregion

		#region 表示位置プロパティ
		/// <summary>付箋紙の新規表示位置プロパティ</summary>
		public int Position
		{
			get 
			{
				// Buttons are tested in a fixed order, and center is the fallback when none of the
				// other four is checked. Radio buttons sharing the tab page are mutually
				// exclusive, so at most one matches.
				if (this.GRBN_LeftTop.Checked) return CST_POS_LEFTTOP;
				if (this.GRBN_RightTop.Checked) return CST_POS_RIGHTTOP;
				if (this.GRBN_LeftBottom.Checked) return CST_POS_LEFTBOTTOM;
				if (this.GRBN_Right_Bottom.Checked) return CST_POS_RIGHTBOTTOM;
				return CST_POS_CENTER;
			}
			set 
			{
				// Unknown values fall to default, e.g. setting 7 checks center, and the getter
				// then returns 2.
				switch (value)
				{
					case CST_POS_LEFTTOP:
						this.GRBN_LeftTop.Checked = true;
						break;
					case CST_POS_RIGHTTOP:
						this.GRBN_RightTop.Checked = true;
						break;
					case CST_POS_LEFTBOTTOM:
						this.GRBN_LeftBottom.Checked = true;
						break;
					case CST_POS_RIGHTBOTTOM:
						this.GRBN_Right_Bottom.Checked = true;
						break;
					default:
						this.GRBN_Center.Checked = true;
						break;
				}
				
			}
		}
		#endregion
		#endregion

		#region SetIniInfo(初期化情報結合)
		/// <summary>メティックコントロールファイルへの初期化情報を結合する</summary>
		/// <param name="ini_Valtetra">初期化情報のメティックコントロールファイル格納インスタンス</param>
		/// <return></return>
		public static void SetIniInfo(ValtetraIni ini_Valtetra)
		{
			Point pt = new Point(0);                                    // ディスプレイ画面描画領域取得用変数宣言
			Rectangle rct_Work = Screen.GetWorkingArea(pt);             // ディスプレイ画面描画領域取得

			// The form is never shown; it exists only to supply its designer default values below.
			OptionForm frm = new OptionForm();                          // 一時基礎情報入力フォーム作成
			VersionForm ver = new VersionForm();                        // バージョンフォーム作成
			// Reads the version from a temporary VersionForm, which is disposed straight after.
			ini_Valtetra.Version = ver.Version;                           // バージョン番号取得 
			ver.Dispose();
			ver = null;                                                 // バージョンフォーム破棄
			// Both folders are derived from the executable's directory; the data folder is its
			// "data" subfolder.
			ini_Valtetra.ToolPath = Path.GetDirectoryName(Application.ExecutablePath);    // ツール格納ディレクトリ取得
			ini_Valtetra.DataPath = (Path.GetDirectoryName(Application.ExecutablePath) + @"\data");  // データ格納ディレクトリ取得

			// メティックコントロールファイルオブジェクト取得及び設定時のみ処理
			if (ini_Valtetra.BackColor.Equals(Color.Empty)) ini_Valtetra.BackColor = frm.BackGroundColor;           // 付箋紙背景色優先順位情報に一時情報から取得
			// CST_INT_NOTHING marks an unset value, so only unset fields are filled and values
			// already loaded stay unchanged.
			if ((ini_Valtetra.Position == ValtetraIni.CST_INT_NOTHING)) ini_Valtetra.Position = frm.Position;                                // 付箋紙新規表示位置に一時情報から取得
			if ((ini_Valtetra.FontInfo == null)) ini_Valtetra.FontInfo = frm.FontInfo;                              // 付箋表示書体に一時情報から取得
			if ((ini_Valtetra.FontColor.Equals(Color.Empty))) ini_Valtetra.FontColor = frm.FontColor;               // 付箋表示書体色に一時情報から取得
			// An unset count starts at zero rather than taking any form value.
			if ((ini_Valtetra.FusenCount == ValtetraIni.CST_INT_NOTHING)) ini_Valtetra.FusenCount = 0;                                       // 付箋紙用識別番号に０取得
			// Set on every call, whatever the state of the other fields.
			ini_Valtetra.FileFound = true;                                // ファイル有無状態に有と取得

			// オブジェクト破棄
			frm.Close();                                                // 一時基礎情報入力フォーム破棄
			
		}
		#endregion

		#region Load_Form(フォーム読込)
		/// <summary>オプションフォームの読込みイベント制御処理</summary>
		/// <param name="sender">イベント発生Object</param>
		/// <param name="e">イベント引数</param>
		/// <return></return>
		private void Load_Form(object sender, System.EventArgs e)
		{
			Point pt = new Point(0);                                    // ディスプレイ画面描画領域取得用変数宣言
			Rectangle rct_Work = Screen.GetWorkingArea(pt);             // ディスプレイ画面描画領域取得

			// Same bottom-right placement rule as the deleted-notes dialog, using the working area
			// of the screen containing (0, 0).
			this.Location = new Point(rct_Work.Right - this.Bounds.Width, rct_Work.Bottom - this.Bounds.Height); // ダイアログを右下に表示

			// The preview text is set at load time, since the designer leaves the box empty.
			this.GTXB_Sample.Text = "\r\nサンプル\r\nSample";
		}
		#endregion

		#region Click_BackGrdColorBtn(背景色変更Btnクリック)
		/// <summary>背景色変更Btnクリックイベント時の制御処理</summary>
		/// <param name="sender">イベント発生Object</param>
		/// <param name="e">イベント引数</param>
		/// <return></return>
		private void Click_BackGrdColorBtn(object sender, System.EventArgs e)
		{
			// The dialog starts at the current color, so cancelling leaves the background
			// unchanged.
			this.GDLG_Color.Color = this.BackGroundColor;
			if (DialogResult.OK == this.GDLG_Color.ShowDialog(this))
			{
				this.BackGroundColor = this.GDLG_Color.Color;
			}
		}
		#endregion

		#region Click_Font(書体Btnクリック)
		/// <summary>書体Btnクリックイベント時の制御処理</summary>
		/// <param name="sender">イベント発生Object</param>
		/// <param name="e">イベント引数</param>
		/// <return></return>
		private void Click_Font(object sender, System.EventArgs e)
		{
			// Preloads the current font; the sample box changes only when the dialog returns OK.
			this.GDLG_Font.Font = this.FontInfo;
			if (DialogResult.OK == this.GDLG_Font.ShowDialog(this))
			{
				this.FontInfo = this.GDLG_Font.Font;
			}
		}
		#endregion

		#region Click_FontColor(書体色Btnクリック)
		/// <summary>書体色Btnクリックイベント時の制御処理</summary>
		/// <param name="sender">イベント発生Object</param>
		/// <param name="e">イベント引数</param>
		/// <return></return>
		private void Click_FontColor(object sender, System.EventArgs e)
		{
			// Reuses the same ColorDialog as the background button, preloaded with the font color
			// so it does not show the last background choice.
			this.GDLG_Color.Color = this.FontColor;
			if (DialogResult.OK == this.GDLG_Color.ShowDialog(this))
			{
				this.FontColor = this.GDLG_Color.Color;
			}
		}
		#endregion

	}
}
