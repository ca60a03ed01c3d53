/*
 * Options dialog whose read-only sample text box is both preview and storage for background
 * colour, text colour and font; the three properties read and write that box directly. Each button
 * opens a colour or font dialog seeded with the current value and copies the choice back only on
 * OK. The static SetIniFile fills any unset MemoInit field with defaults: a centred half-size
 * window, the executable's folder, the sample box's defaults and the version from VerForm.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PlainMemo
{
	/// <summary>
	/// OptForm の概要の説明です。
	/// </summary>
	public class OptForm : System.Windows.Forms.Form
	{
		//内部変数！
		private System.Windows.Forms.TextBox GTXB_Sample;

		private System.Windows.Forms.Button GBTN_Font;
		private System.Windows.Forms.Button GBTN_FontColor;
		private System.Windows.Forms.Button GBTN_BackColor;
		private System.Windows.Forms.Button GBTN_OK;
		private System.Windows.Forms.Button GBTN_Cancel;
		/// <summary>
		/// One colour dialog serves both colour buttons; each handler sets its starting colour
		/// first, so the dialog never opens on the other button's choice.
		/// </summary>
		private System.Windows.Forms.ColorDialog GDLG_Color;
		private System.Windows.Forms.FontDialog GDLG_Font;
		private System.ComponentModel.Container components = null;

		public OptForm()
		{
			InitializeComponent();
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

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナのサポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.GTXB_Sample = new System.Windows.Forms.TextBox();
			this.GBTN_Font = new System.Windows.Forms.Button();
			this.GBTN_FontColor = new System.Windows.Forms.Button();
			this.GBTN_BackColor = new System.Windows.Forms.Button();
			this.GDLG_Color = new System.Windows.Forms.ColorDialog();
			this.GDLG_Font = new System.Windows.Forms.FontDialog();
			this.GBTN_OK = new System.Windows.Forms.Button();
			this.GBTN_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// GTXB_Sample
			// 
			this.GTXB_Sample.BackColor = System.Drawing.SystemColors.Window;
			this.GTXB_Sample.Font = new System.Drawing.Font("ＭＳ 明朝", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.GTXB_Sample.ForeColor = System.Drawing.SystemColors.WindowText;
			this.GTXB_Sample.Location = new System.Drawing.Point(96, 8);
			this.GTXB_Sample.Multiline = true;
			this.GTXB_Sample.Name = "GTXB_Sample";
			this.GTXB_Sample.ReadOnly = true;
			this.GTXB_Sample.Size = new System.Drawing.Size(224, 88);
			this.GTXB_Sample.TabIndex = 3;
			this.GTXB_Sample.TabStop = false;
			this.GTXB_Sample.Text = "";
			// 
			// GBTN_Font
			// 
			this.GBTN_Font.Location = new System.Drawing.Point(8, 72);
			this.GBTN_Font.Name = "GBTN_Font";
			this.GBTN_Font.Size = new System.Drawing.Size(80, 24);
			this.GBTN_Font.TabIndex = 5;
			this.GBTN_Font.Text = "フォント設定";
			this.GBTN_Font.Click += new System.EventHandler(this.Click_FontBtn);
			// 
			// GBTN_FontColor
			// 
			this.GBTN_FontColor.Location = new System.Drawing.Point(8, 40);
			this.GBTN_FontColor.Name = "GBTN_FontColor";
			this.GBTN_FontColor.Size = new System.Drawing.Size(80, 24);
			this.GBTN_FontColor.TabIndex = 4;
			this.GBTN_FontColor.Text = "文字色";
			this.GBTN_FontColor.Click += new System.EventHandler(this.Click_FontColorBtn);
			// 
			// GBTN_BackColor
			// 
			this.GBTN_BackColor.Location = new System.Drawing.Point(8, 8);
			this.GBTN_BackColor.Name = "GBTN_BackColor";
			this.GBTN_BackColor.Size = new System.Drawing.Size(80, 24);
			this.GBTN_BackColor.TabIndex = 2;
			this.GBTN_BackColor.Text = "背景色";
			this.GBTN_BackColor.Click += new System.EventHandler(this.Click_BackColorBtn);
			// 
			// GDLG_Color
			// 
			this.GDLG_Color.AllowFullOpen = false;
			this.GDLG_Color.Color = System.Drawing.SystemColors.Window;
			this.GDLG_Color.SolidColorOnly = true;
			// 
			// GDLG_Font
			// 
			this.GDLG_Font.AllowSimulations = false;
			this.GDLG_Font.AllowVerticalFonts = false;
			this.GDLG_Font.Font = new System.Drawing.Font("ＭＳ 明朝", 11.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.GDLG_Font.ShowEffects = false;
			// 
			// GBTN_OK
			// 
			this.GBTN_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.GBTN_OK.Location = new System.Drawing.Point(152, 112);
			this.GBTN_OK.Name = "GBTN_OK";
			this.GBTN_OK.Size = new System.Drawing.Size(80, 24);
			this.GBTN_OK.TabIndex = 0;
			this.GBTN_OK.Text = "OK";
			// 
			// GBTN_Cancel
			// 
			this.GBTN_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.GBTN_Cancel.Location = new System.Drawing.Point(240, 112);
			this.GBTN_Cancel.Name = "GBTN_Cancel";
			this.GBTN_Cancel.Size = new System.Drawing.Size(80, 24);
			this.GBTN_Cancel.TabIndex = 1;
			this.GBTN_Cancel.Text = "キャンセル";
			// 
			// OptForm
			// 
			this.AcceptButton = this.GBTN_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.GBTN_Cancel;
			this.ClientSize = new System.Drawing.Size(330, 143);
			this.Controls.Add(this.GBTN_Cancel);
			this.Controls.Add(this.GBTN_OK);
			this.Controls.Add(this.GBTN_Font);
			this.Controls.Add(this.GBTN_FontColor);
			this.Controls.Add(this.GBTN_BackColor);
			this.Controls.Add(this.GTXB_Sample);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "オプション";
			this.Load += new System.EventHandler(this.Load_Form);
			this.ResumeLayout(false);

		}
		#endregion

		#region プロパティ
		public Color BackGroundColor
		{
			get
			{
				return GTXB_Sample.BackColor;
			}
			set
			{
				GTXB_Sample.BackColor = value;
			}
		}

		public Color FontColor
		{
			get
			{
				return GTXB_Sample.ForeColor;
			}
			set
			{
				GTXB_Sample.ForeColor = value;
			}
		}

		public Font FontInfo
		{
			get
			{
				return GTXB_Sample.Font;
			}
			set
			{
				GTXB_Sample.Font = value;
			}
		}
		#endregion

		#region メソッド
		/// <summary>
		/// INIファイルを利用しないときデフォルトで自動処理する項目の定義
		/// </summary>
		/// <param name="mit_Info"></param>
		public static void SetIniFile(MemoInit mit_Info)
		{
			//Windows画面の中央の位置（X、Y）を計算する
			Point oPos = new Point(0);
			// Work area of the screen containing point (0,0), task bars excluded; every default
			// size and position below derives from it.
			Rectangle oRect = Screen.GetWorkingArea(oPos);

			//OptFormのインスタンス化
			OptForm ofo_Opt = new OptForm();
			VerForm ofo_Ver = new VerForm();
			// The version comes from VerForm's constant; that form is created only to read it and
			// is disposed at once.
			mit_Info.Version = ofo_Ver.SoftVersion;
			ofo_Ver.Dispose();
			ofo_Ver = null;

			//ウィンドウの部分的なデフォルト値を定義
			if(Point.Empty == mit_Info.Position)
			{
				int oint_X,oint_Y;
				// Left and Right, less half of Width, halved. For a 1920x1040 area at the origin:
				// X=(1920-960)/2=480, Y=(1040-520)/2=260, which centres a half-size window.
				oint_X = (oRect.Left + oRect.Right - oRect.Width/2)/2;
				oint_Y = (oRect.Top + oRect.Bottom - oRect.Height/2)/2;

				mit_Info.Position = new Point(oint_X,oint_Y);
			}

			//ウィンドウの大きさのデフォルト値を定義
			if(Size.Empty == mit_Info.ClientSize)
			{
				// Half the work area in each direction, e.g. 960x520 for 1920x1040, which is the
				// size the centred position above assumes.
				mit_Info.ClientSize = new Size(oRect.Width/2,oRect.Height/2);
			}

			//EXEの場所をデフォルト値を定義
			if(mit_Info.ToolPath.Equals(MemoInit.CST_EMPTY_STRING))
			{
				// ToolPath equal to the MemoInit sentinel means unset, so it becomes the folder of
				// the running executable.
				mit_Info.ToolPath = System.IO.Path.GetDirectoryName(Application.ExecutablePath);
			}

			//背景色、フォント情報、文字色のデフォルト値を定義（OptFormは表示しない）
			if(Color.Empty == mit_Info.BackGroundColor)
			{
				// Defaults come from the sample box as InitializeComponent sets it: the system
				// window colour, window text colour and an 11.25-point font.
				mit_Info.BackGroundColor = ofo_Opt.BackGroundColor;
			}
			if(null == mit_Info.FontInfo)
			{
				mit_Info.FontInfo = ofo_Opt.FontInfo;
			}
			if(Color.Empty == mit_Info.FontColor)
			{
				mit_Info.FontColor = ofo_Opt.FontColor;
			}

			//初回起動しないフラグをたてて、オプションフォーム破棄
			mit_Info.Initial = true;
			ofo_Opt.Dispose();
			ofo_Opt = null;
		}
		#endregion

		private void Load_Form(object sender, System.EventArgs e)
		{
			// The leading line break leaves the first line of the sample box empty.
			GTXB_Sample.Text = "\r\nサンプル\r\nSample";		
		}

		/// <summary>
		/// 背景色設定
		/// </summary>
		private void Click_BackColorBtn(object sender, System.EventArgs e)
		{
			//ダイアログ初期色を設定
			GDLG_Color.Color = this.BackGroundColor;

			//ダイアログを起動する
			if(DialogResult.OK == GDLG_Color.ShowDialog(this))
			{
				// Only OK applies the choice; Cancel keeps the earlier colour.
				this.BackGroundColor = GDLG_Color.Color;
			}
		}

		/// <summary>
		/// 文字色設定
		/// </summary>
		private void Click_FontColorBtn(object sender, System.EventArgs e)
		{
			//ダイアログ初期色を設定
			GDLG_Color.Color = this.FontColor;

			//ダイアログを起動する
			if(DialogResult.OK == GDLG_Color.ShowDialog(this))
			{
				this.FontColor = GDLG_Color.Color;
			}
		}
	
		/// <summary>
		/// フォント設定
		/// </summary>
		private void Click_FontBtn(object sender, System.EventArgs e)
		{
			//ダイアログ初期フォントを設定
			GDLG_Font.Font = this.FontInfo;

			//ダイアログを起動する
			if(DialogResult.OK == GDLG_Font.ShowDialog(this))
			{
				this.FontInfo = GDLG_Font.Font;
			}
		}
	}
}
