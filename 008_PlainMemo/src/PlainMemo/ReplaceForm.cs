/*
 * Replace dialog that holds the search and replacement strings. FindReplaceText creates one
 * instance, attaches handlers to its three public buttons, and reads the strings through
 * TargetText and ReplaceText. The three action buttons start disabled, and Change_TargetText
 * enables them only while the search box has text. Cancel, which is also the CancelButton, hides
 * the dialog instead of closing it, so the same instance can be shown again.
 */
namespace PlainMemo
{
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// ReplaceForm の概要の説明です。
	/// </summary>
	public class ReplaceForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label GLBL_Target;
		private System.Windows.Forms.TextBox GTXB_Target;
		private System.Windows.Forms.Label GLBL_Replace;
		private System.Windows.Forms.TextBox GTXB_Replace;
		/// <summary>
		/// Public so that the owner can attach Click handlers; this form attaches none to these
		/// buttons itself.
		/// </summary>
		public System.Windows.Forms.Button GBTN_Next;
		public System.Windows.Forms.Button GBTN_ReplaceNext;
		public System.Windows.Forms.Button GBTN_ReplaceAll;
		private System.Windows.Forms.Button GBTN_Cancel;
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ReplaceForm()
		{
			// Windows Form デザイナ サポートに必要です。
			InitializeComponent();

			this.TargetText = string.Empty;
			this.ReplaceText = string.Empty;
		}

		/// <summary>
		/// 使用されているリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ){
				if(components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form デザイナ Generated Code
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コードエディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.GLBL_Target = new System.Windows.Forms.Label();
			this.GTXB_Target = new System.Windows.Forms.TextBox();
			this.GLBL_Replace = new System.Windows.Forms.Label();
			this.GTXB_Replace = new System.Windows.Forms.TextBox();
			this.GBTN_Next = new System.Windows.Forms.Button();
			this.GBTN_ReplaceNext = new System.Windows.Forms.Button();
			this.GBTN_ReplaceAll = new System.Windows.Forms.Button();
			this.GBTN_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// GLBL_Target
			// 
			this.GLBL_Target.Location = new System.Drawing.Point(8, 8);
			this.GLBL_Target.Name = "GLBL_Target";
			this.GLBL_Target.Size = new System.Drawing.Size(100, 16);
			this.GLBL_Target.TabIndex = 0;
			this.GLBL_Target.Text = "検索する文字列";
			this.GLBL_Target.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// GTXB_Target
			// 
			this.GTXB_Target.Location = new System.Drawing.Point(120, 8);
			this.GTXB_Target.Name = "GTXB_Target";
			this.GTXB_Target.Size = new System.Drawing.Size(216, 19);
			this.GTXB_Target.TabIndex = 1;
			this.GTXB_Target.Text = "";
			this.GTXB_Target.WordWrap = false;
			this.GTXB_Target.TextChanged += new System.EventHandler(this.Change_TargetText);
			// 
			// GLBL_Replace
			// 
			this.GLBL_Replace.Location = new System.Drawing.Point(8, 40);
			this.GLBL_Replace.Name = "GLBL_Replace";
			this.GLBL_Replace.Size = new System.Drawing.Size(100, 16);
			this.GLBL_Replace.TabIndex = 2;
			this.GLBL_Replace.Text = "置換後の文字列";
			this.GLBL_Replace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// GTXB_Replace
			// 
			this.GTXB_Replace.Location = new System.Drawing.Point(120, 40);
			this.GTXB_Replace.Name = "GTXB_Replace";
			this.GTXB_Replace.Size = new System.Drawing.Size(216, 19);
			this.GTXB_Replace.TabIndex = 3;
			this.GTXB_Replace.Text = "";
			this.GTXB_Replace.WordWrap = false;
			// 
			// GBTN_Next
			//
			this.GBTN_Next.Enabled = false;
			this.GBTN_Next.Location = new System.Drawing.Point(352, 8);
			this.GBTN_Next.Name = "GBTN_Next";
			this.GBTN_Next.Size = new System.Drawing.Size(112, 23);
			this.GBTN_Next.TabIndex = 4;
			this.GBTN_Next.Text = "次を検索";
			// 
			// GBTN_ReplaceNext
			//
			this.GBTN_ReplaceNext.Enabled = false;
			this.GBTN_ReplaceNext.Location = new System.Drawing.Point(352, 40);
			this.GBTN_ReplaceNext.Name = "GBTN_ReplaceNext";
			this.GBTN_ReplaceNext.Size = new System.Drawing.Size(112, 23);
			this.GBTN_ReplaceNext.TabIndex = 5;
			this.GBTN_ReplaceNext.Text = "置換して次に";
			// 
			// GBTN_ReplaceAll
			//
			this.GBTN_ReplaceAll.Enabled = false;
			this.GBTN_ReplaceAll.Location = new System.Drawing.Point(352, 72);
			this.GBTN_ReplaceAll.Name = "GBTN_ReplaceAll";
			this.GBTN_ReplaceAll.Size = new System.Drawing.Size(112, 23);
			this.GBTN_ReplaceAll.TabIndex = 6;
			this.GBTN_ReplaceAll.Text = "全て置換";
			// 
			// GBTN_Cancel
			//
			this.GBTN_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.GBTN_Cancel.Location = new System.Drawing.Point(352, 104);
			this.GBTN_Cancel.Name = "GBTN_Cancel";
			this.GBTN_Cancel.Size = new System.Drawing.Size(112, 23);
			this.GBTN_Cancel.TabIndex = 7;
			this.GBTN_Cancel.Text = "キャンセル";
			this.GBTN_Cancel.Click += new System.EventHandler(this.Click_CancelBtn);
			// 
			// ReplaceForm
			// 
			this.AcceptButton = this.GBTN_Next;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.GBTN_Cancel;
			this.ClientSize = new System.Drawing.Size(482, 143);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.GBTN_Cancel,
																		  this.GBTN_ReplaceAll,
																		  this.GBTN_ReplaceNext,
																		  this.GBTN_Next,
																		  this.GTXB_Replace,
																		  this.GTXB_Target,
																		  this.GLBL_Replace,
																		  this.GLBL_Target});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReplaceForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "置換";
			this.TopMost = true;
			this.Load += new System.EventHandler(this.Load_Form);
			this.ResumeLayout(false);

		}
		#endregion

		#region プロパティ
		/// <summary>
		/// A null value becomes an empty box.
		/// </summary>
		public string TargetText
		{
			get{return GTXB_Target.Text;}
			set
			{
				if(value == null){
					GTXB_Target.Text = string.Empty;
					return;
				}
				GTXB_Target.Text = value;
			}
		}
		public string ReplaceText
		{
			get{return GTXB_Replace.Text;}
			set
			{
				if(value == null){
					GTXB_Replace.Text = string.Empty;
					return;
				}
				GTXB_Replace.Text = value;
			}
		}
		#endregion プロパティ

		public void SetPosition(Rectangle irag_Parent)
		{
			// The division runs first on integers. With a dialog height of 170, 170 / 3 = 56 and
			// 56 * 2 = 112, so the dialog's top sits 112 pixels above the parent rectangle's top
			// with the left edges aligned. StartPosition is Manual, so this Location is used.
			int y = irag_Parent.Y - this.Bounds.Height / 3 * 2;
			this.Location = new Point(irag_Parent.X, y);
		}

		private void Load_Form(object sender, System.EventArgs e)
		{
		}

		private void Change_TargetText(object sender, System.EventArgs e)
		{
			// Setting TargetText from code also raises TextChanged, so the constructor's empty
			// value keeps the buttons disabled.
			if(0 < GTXB_Target.TextLength){
				GBTN_Next.Enabled = true;
				GBTN_ReplaceNext.Enabled = true;
				GBTN_ReplaceAll.Enabled = true;
				return;
			}
			GBTN_Next.Enabled = false;
			GBTN_ReplaceNext.Enabled = false;
			GBTN_ReplaceAll.Enabled = false;
		}

		private void Click_CancelBtn(object sender, System.EventArgs e)
		{
			// Hide keeps the form and its text boxes, so the next Show brings back the last
			// strings.
			this.Hide();
		}
	}
}
