/*
 * Shows the About dialog. On load it appends the version constant to the version label and
 * attaches link data to the two link labels. A click on either link opens its target through
 * Process.Start, and the contact link opens as a mailto: address.
 */
using System;
using System.Resources;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

namespace PlainMemo
{
	/// <summary>
	/// VerForm の概要の説明です。
	/// </summary>
	public class VerForm : System.Windows.Forms.Form
	{
		private const string CST_VERSION = "1.a.5";
		private System.Windows.Forms.PictureBox GPCB_TitleImage;
		private System.Windows.Forms.Label GLBL_Title;
		private System.Windows.Forms.Label GLBL_Version;
		private System.Windows.Forms.Label GLBL_CopyRight;
		private System.Windows.Forms.LinkLabel GLKL_HomePage;
		private System.Windows.Forms.Button GBTN_OK;
		private System.Windows.Forms.ImageList GIML_List;
		private System.Windows.Forms.LinkLabel GLKL_Mail;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components;

		public VerForm()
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
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ResourceManager resources = new System.Resources.ResourceManager(typeof(VerForm));
			this.GPCB_TitleImage = new System.Windows.Forms.PictureBox();
			this.GLBL_Title = new System.Windows.Forms.Label();
			this.GLBL_Version = new System.Windows.Forms.Label();
			this.GLBL_CopyRight = new System.Windows.Forms.Label();
			this.GLKL_HomePage = new System.Windows.Forms.LinkLabel();
			this.GLKL_Mail = new System.Windows.Forms.LinkLabel();
			this.GBTN_OK = new System.Windows.Forms.Button();
			this.GIML_List = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// GPCB_TitleImage
			// 
			this.GPCB_TitleImage.Image = ((System.Drawing.Image)(resources.GetObject("GPCB_TitleImage.Image")));
			this.GPCB_TitleImage.Location = new System.Drawing.Point(8, 8);
			this.GPCB_TitleImage.Name = "GPCB_TitleImage";
			this.GPCB_TitleImage.Size = new System.Drawing.Size(48, 48);
			this.GPCB_TitleImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.GPCB_TitleImage.TabIndex = 0;
			this.GPCB_TitleImage.TabStop = false;
			// 
			// GLBL_Title
			// 
			this.GLBL_Title.Font = new System.Drawing.Font("MS UI Gothic", 15.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.GLBL_Title.Location = new System.Drawing.Point(64, 16);
			this.GLBL_Title.Name = "GLBL_Title";
			this.GLBL_Title.Size = new System.Drawing.Size(112, 32);
			this.GLBL_Title.TabIndex = 0;
			this.GLBL_Title.Text = "PlainMemo";
			this.GLBL_Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// GLBL_Version
			// 
			this.GLBL_Version.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.GLBL_Version.Location = new System.Drawing.Point(184, 24);
			this.GLBL_Version.Name = "GLBL_Version";
			this.GLBL_Version.Size = new System.Drawing.Size(136, 24);
			this.GLBL_Version.TabIndex = 1;
			this.GLBL_Version.Text = "Version ";
			this.GLBL_Version.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// GLBL_CopyRight
			// 
			this.GLBL_CopyRight.Location = new System.Drawing.Point(64, 56);
			this.GLBL_CopyRight.Name = "GLBL_CopyRight";
			this.GLBL_CopyRight.Size = new System.Drawing.Size(256, 16);
			this.GLBL_CopyRight.TabIndex = 2;
			this.GLBL_CopyRight.Text = "Copyright (C) 2004-2008　山田太郎";
			this.GLBL_CopyRight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// GLKL_HomePage
			// 
			this.GLKL_HomePage.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.GLKL_HomePage.Location = new System.Drawing.Point(8, 88);
			this.GLKL_HomePage.Name = "GLKL_HomePage";
			this.GLKL_HomePage.Size = new System.Drawing.Size(128, 24);
			this.GLKL_HomePage.TabIndex = 4;
			this.GLKL_HomePage.TabStop = true;
			this.GLKL_HomePage.Text = "TARO\'S HOMEPAGE";
			this.GLKL_HomePage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.GLKL_HomePage.UseMnemonic = false;
			this.GLKL_HomePage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Click_Link);
			// 
			// GLKL_Mail
			// 
			this.GLKL_Mail.LinkBehavior = System.Windows.Forms.LinkBehavior.NeverUnderline;
			this.GLKL_Mail.Location = new System.Drawing.Point(8, 112);
			this.GLKL_Mail.Name = "GLKL_Mail";
			this.GLKL_Mail.Size = new System.Drawing.Size(128, 24);
			this.GLKL_Mail.TabIndex = 5;
			this.GLKL_Mail.TabStop = true;
			this.GLKL_Mail.Text = "お問い合わせ先";
			this.GLKL_Mail.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.GLKL_Mail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.Click_Link);
			// 
			// GBTN_OK
			// 
			this.GBTN_OK.Location = new System.Drawing.Point(240, 104);
			this.GBTN_OK.Name = "GBTN_OK";
			this.GBTN_OK.Size = new System.Drawing.Size(80, 24);
			this.GBTN_OK.TabIndex = 3;
			this.GBTN_OK.Text = "OK";
			this.GBTN_OK.Click += new System.EventHandler(this.Click_OKBtn);
			// 
			// GIML_List
			// 
			this.GIML_List.ImageSize = new System.Drawing.Size(16, 16);
			this.GIML_List.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("GIML_List.ImageStream")));
			this.GIML_List.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// VerForm
			// 
			this.AcceptButton = this.GBTN_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.ClientSize = new System.Drawing.Size(330, 135);
			this.Controls.Add(this.GBTN_OK);
			this.Controls.Add(this.GLKL_HomePage);
			this.Controls.Add(this.GLBL_Version);
			this.Controls.Add(this.GLBL_Title);
			this.Controls.Add(this.GPCB_TitleImage);
			this.Controls.Add(this.GLBL_CopyRight);
			this.Controls.Add(this.GLKL_Mail);
			this.Font = new System.Drawing.Font("MS UI Gothic", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "VerForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "バージョン情報";
			this.Load += new System.EventHandler(this.Load_Form);
			this.ResumeLayout(false);
		}
		#endregion
		public string SoftVersion
		{
			get
			{
				return CST_VERSION;
			}
			// Assignments are discarded, so the value is always the constant.
			set
			{
			}
		}

		private void Load_Form(object sender, System.EventArgs e)
		{
			GLBL_Version.Text += this.SoftVersion;
			// The link spans the first 15 characters of the label text; its data is the string
			// Click_Link receives.
			GLKL_HomePage.Links.Add(0,15,"homepage.example/taro/");
			GLKL_Mail.Links.Add(0,7,"taro@mail.example");
		}

		private void Click_OKBtn(object sender, System.EventArgs e)
		{
			Close();
	
		}

		private void Click_Link(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string ofi_Str = e.Link.LinkData as string;
			if(null != ofi_Str)
			{
				// Data with the mail prefix becomes a mailto: URI. Other data is launched only if
				// it starts with the site prefix, and anything else is ignored.
				if(true==ofi_Str.StartsWith("taro"))
				{
					ofi_Str = "mailto:" + ofi_Str;
				}
				else if(false==ofi_Str.StartsWith("homepage.example"))
				{
					return;
				}

				Process.Start(ofi_Str);
			}
		}
	}
}
