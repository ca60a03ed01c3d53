/*
 * Shows a fixed dialog with one text box for editing a title; Enter or OK and Esc or Cancel close
 * it with the matching DialogResult, and the caller presets and reads the text through Title.
 */
namespace Fusen {
	/// <summary>
	///	TitleEditForm の概要の説明です。
	/// </summary>
	public class TitleEditForm : System.Windows.Forms.Form {

		private System.Windows.Forms.TextBox			GTXB_Title;
		private System.Windows.Forms.Button				GBTN_OK;
		private System.Windows.Forms.Button				GBTN_Cancel;
		/// <summary>
		///	必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container	components;

		public TitleEditForm() {
			InitializeComponent();
		}

		/// <summary>
		///	使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Components are released only on an explicit Dispose call.
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		///	デザイナ サポートに必要なメソッドです。このメソッドの内容を
		///	コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.GTXB_Title = new System.Windows.Forms.TextBox();
			this.GBTN_OK = new System.Windows.Forms.Button();
			this.GBTN_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// GTXB_Title
			// 
			this.GTXB_Title.Font = new System.Drawing.Font("ＭＳ 明朝", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(128)));
			this.GTXB_Title.Location = new System.Drawing.Point(8, 8);
			this.GTXB_Title.Name = "GTXB_Title";
			this.GTXB_Title.Size = new System.Drawing.Size(272, 22);
			this.GTXB_Title.TabIndex = 1;
			this.GTXB_Title.Text = "";
			// 
			// GBTN_OK
			// 
			this.GBTN_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.GBTN_OK.Location = new System.Drawing.Point(128, 40);
			this.GBTN_OK.Name = "GBTN_OK";
			this.GBTN_OK.Size = new System.Drawing.Size(72, 24);
			this.GBTN_OK.TabIndex = 2;
			this.GBTN_OK.Text = "OK";
			// 
			// GBTN_Cancel
			// 
			this.GBTN_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.GBTN_Cancel.Location = new System.Drawing.Point(208, 40);
			this.GBTN_Cancel.Name = "GBTN_Cancel";
			this.GBTN_Cancel.Size = new System.Drawing.Size(72, 24);
			this.GBTN_Cancel.TabIndex = 3;
			this.GBTN_Cancel.Text = "キャンセル";
			// 
			// TitleEditForm
			// 
			this.AcceptButton = this.GBTN_OK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 12);
			this.CancelButton = this.GBTN_Cancel;
			this.ClientSize = new System.Drawing.Size(290, 71);
			this.Controls.Add(this.GBTN_Cancel);
			this.Controls.Add(this.GBTN_OK);
			this.Controls.Add(this.GTXB_Title);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TitleEditForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "タイトル編集";
			this.Load += new System.EventHandler(this.Load_Form);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Never returns null: a null text box value comes back as an empty string.
		/// </summary>
		public string Title {
			get {
				if(GTXB_Title.Text == null) {
					return System.String.Empty;
				} else {
					return GTXB_Title.Text;
				}
			}
			set {
				GTXB_Title.Text = value;
			}
		}

		private void Load_Form(object sender, System.EventArgs e) {
		}
	}
}
