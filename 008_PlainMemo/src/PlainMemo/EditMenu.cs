using System;
using System.Windows.Forms;

namespace PlainMemo
{
	/// <summary>
	/// EditMenu の概要の説明です。
	/// </summary>
	public class EditMenu : MenuItem
	{
		public EditMenu()
		{
		}

		/// <summary>
		/// このメニューがクリックされた時に発生するイベントの発生
		/// </summary>
		public void ClickOn()
		{
			// Raises Click the same way a real click would, so menu handlers run without user
			// input.
			this.OnClick(new EventArgs());
		}
	}
}
