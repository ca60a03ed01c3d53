#region Using宣言

using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Valtetra {

	/// <summary>
	/// バージョン情報クラス
	/// </summary>
	public class VersionForm : System.Windows.Forms.Form {

	#region フィールド定義

		/// <summary>定数：ﾊﾞｰｼﾞｮﾝ情報</summary>
		private const string CST_VERSION = "1.a.5";

		/// <summary>ｱｲｺﾝ</summary>
		private System.Windows.Forms.PictureBox GPTB_Icon;
		/// <summary>ﾗﾍﾞﾙ</summary>
		private System.Windows.Forms.Label label1;

		/// <summary>ﾗﾍﾞﾙ</summary>
		private System.Windows.Forms.Label label2;
		/// <summary>ﾗﾍﾞﾙ</summary>
		private System.Windows.Forms.Label label4;
		/// <summary>ﾗﾍﾞﾙ</summary>
		private System.Windows.Forms.Label GLBL_Version;
		/// <summary>ﾘﾝｸﾗﾍﾞﾙ</summary>
		private System.Windows.Forms.LinkLabel GLKL_HomePage;

		/// <summary>ｺﾏﾝﾄﾞﾎﾞﾀﾝ</summary>
		private System.Windows.Forms.Button GBTN_OK;
		/// <summary>ﾘﾝｸﾗﾍﾞﾙ</summary>
		private System.Windows.Forms.LinkLabel GLKL_Mail;

		/// <summary>混成ｺﾝﾎﾟｰﾈﾝﾄ</summary>
		private System.ComponentModel.Container components;

	#endregion

		/// <summary>
		/// Builds the controls. The version text and the link targets are added later, in
		/// Load_Form.
		/// </summary>
		public VersionForm() {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// このメソッドの内容をコード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {

			//Resource
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VersionForm));
			this.GPTB_Icon = new System.Windows.Forms.PictureBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.GLBL_Version = new System.Windows.Forms.Label();
			this.GLKL_HomePage = new System.Windows.Forms.LinkLabel();
			this.GBTN_OK = new System.Windows.Forms.Button();
			this.GLKL_Mail = new System.Windows.Forms.LinkLabel();
			this.label4 = new System.Windows.Forms.Label();

			this.SuspendLayout();
			// 
			// GPTB_Icon
			// 
			this.GPTB_Icon.Image = ((System.Drawing.Image)(resources.GetObject("GPTB_Icon.Image")));
			this.GPTB_Icon.Location = new System.Drawing.Point(8, 8);
			this.GPTB_Icon.Name = "GPTB_Icon";
			this.GPTB_Icon.Size = new System.Drawing.Size(48, 48);
			this.GPTB_Icon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.GPTB_Icon.TabIndex = 0;
			this.GPTB_Icon.TabStop = false;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(168, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(144, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "メモ帳＋付箋紙";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("MS UI Gothic", 24F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label2.Location = new System.Drawing.Point(64, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(104, 48);
			this.label2.TabIndex = 1;
			this.label2.Text = "Valtetra";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// GLBL_Version
			// 
			this.GLBL_Version.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.GLBL_Version.Location = new System.Drawing.Point(168, 32);
			this.GLBL_Version.Name = "GLBL_Version";
			this.GLBL_Version.Size = new System.Drawing.Size(144, 24);
			this.GLBL_Version.TabIndex = 3;
			this.GLBL_Version.Text = "Version";
			this.GLBL_Version.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// GLKL_HomePage
			// 
			this.GLKL_HomePage.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.GLKL_HomePage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.GLKL_HomePage.Location = new System.Drawing.Point(8, 96);
			this.GLKL_HomePage.Name = "GLKL_HomePage";
			this.GLKL_HomePage.Size = new System.Drawing.Size(120, 16);
			this.GLKL_HomePage.TabIndex = 5;
			this.GLKL_HomePage.TabStop = true;
			this.GLKL_HomePage.Text = "EXAMPLE\'S HOUSE";
			this.GLKL_HomePage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.GLKL_HomePage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Click_Link);
			// 
			// GBTN_OK
			// 
			this.GBTN_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.GBTN_OK.Location = new System.Drawing.Point(232, 112);
			this.GBTN_OK.Name = "GBTN_OK";
			this.GBTN_OK.Size = new System.Drawing.Size(80, 24);
			this.GBTN_OK.TabIndex = 0;
			this.GBTN_OK.Text = "OK";
			this.GBTN_OK.Click += new System.EventHandler(this.Click_OKBtn);
			// 
			// GLKL_Mail
			// 
			this.GLKL_Mail.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.GLKL_Mail.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.GLKL_Mail.Location = new System.Drawing.Point(8, 120);
			this.GLKL_Mail.Name = "GLKL_Mail";
			this.GLKL_Mail.Size = new System.Drawing.Size(120, 16);
			this.GLKL_Mail.TabIndex = 6;
			this.GLKL_Mail.TabStop = true;
			this.GLKL_Mail.Text = "お問い合せ先";
			this.GLKL_Mail.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.GLKL_Mail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Click_Link);
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.label4.Location = new System.Drawing.Point(56, 64);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(256, 16);
			this.label4.TabIndex = 4;
			this.label4.Text = "Copyright (C) 2004-2008　Sample Author";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

			// 
			// VersionForm
			// 
			this.AcceptButton = this.GBTN_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.ClientSize = new System.Drawing.Size(322, 143);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.GLKL_Mail);
			this.Controls.Add(this.GBTN_OK);
			this.Controls.Add(this.GLKL_HomePage);
			this.Controls.Add(this.GLBL_Version);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.GPTB_Icon);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VersionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "バージョン情報";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Load_Form);

			this.ResumeLayout(false);
		}

	#endregion

	#region プロパティ

        /// <summary>
        /// ﾊﾞｰｼﾞｮﾝ：格納ﾌﾟﾛﾊﾟﾃｨ
        /// </summary>
        public string Version {
		    // Always returns the constant. Whatever is assigned to Version is discarded.
		    get {
				return CST_VERSION;
	        }
	        // Empty setter: assignments have no effect.
	        set {
	        }
        }

	#endregion

	#region Form系イベント

		/// <summary>
		/// Places the form at the bottom-right of the working area of the screen that contains
		/// point (0,0). For example, a 1920x1040 working area and a 330x170 form give a location of
		/// (1590, 870). The version number is then appended to the label's existing text "Version".
		/// </summary>
		private void Load_Form(object sender, System.EventArgs e) {

			//----- ウィンドウ位置初期化 -----
			Point posFormStart = new Point(0);
			Rectangle workingArea;

			//画面右下を得る
			workingArea = System.Windows.Forms.Screen.GetWorkingArea(posFormStart);
			//自身のフォームのロケーションを設定
			Location = new Point(workingArea.Right - Bounds.Width, workingArea.Bottom - Bounds.Height);

            //ﾊﾞｰｼﾞｮﾝ情報（格納したﾌﾟﾛﾊﾟﾃｨよりﾊﾞｰｼﾞｮﾝ値をﾗﾍﾞﾙにｾｯﾄ）
            GLBL_Version.Text += " " + Version ;

            //HomePageのリンク情報追加
            this.GLKL_HomePage.Links.Add(0, 15,"homepage.example/notes/");

            //メールのリンク情報追加
            this.GLKL_Mail.Links.Add(0, 7, "author@mail.example");
        }

	/// <summary>
	/// OK押下
	/// </summary>
	/// <param name="sender">固定（システム処理により設定）</param>
	/// <param name="e">固定（システム処理により設定）</param>
		private void Click_OKBtn(object sender, System.EventArgs e) {

			//----- ﾌｫｰﾑをｸﾛｰｽﾞ -----
			this.Close();

		}

	/// <summary>
	/// ﾘﾝｸﾗﾍﾞﾙ押下
	/// </summary>
	/// <param name="sender">固定（システム処理により設定）</param>
	/// <param name="e">固定（システム処理により設定）</param>
		private void Click_Link(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e){

			// LinkData is null for a link added without data, so nothing is started in that case.
			string linkedUrl = e.Link.LinkData as string;

			//----- HomePage起動 -----
			if(linkedUrl != null){
				//先頭が「author」ならﾒｰﾙｱﾄﾞﾚｽ

				if(linkedUrl.StartsWith("author")){
					// Data beginning with "author" is treated as a mail address and gets the
					// mailto scheme, so the shell opens the mail client.
					linkedUrl = "mailto:" + linkedUrl;
				}
				else if(!linkedUrl.StartsWith("homepage")){
					// Data with neither prefix is ignored.
					return;
				}

				// Process.Start with a URL or a mailto string opens it through the shell's default
				// handler.
				Process.Start(linkedUrl);
			}
		}

	#endregion

	}
}
