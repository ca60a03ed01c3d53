/*
 * Drives find and replace over one TextBox, using one find dialog and one replace dialog that the
 * constructor creates and that are then reused. The dialogs' buttons and the public NextFind call
 * go through PreCheck and then FindNextWord. FindNextWord picks TopSrchWord or BottomSrchWord from
 * the direction set on the find dialog, and that method selects the match in the TextBox.
 * GBOL_FindReplace is shared state that decides which dialog's search string TargetText reads, so
 * each entry point sets it before TargetText is used. Replacement edits the TextBox's Text
 * directly and then sets Modified.
 */
namespace PlainMemo
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	/// <summary>
	/// FindReplaceText の概要の説明です。
	/// </summary>
	public class FindReplaceText
	{
		/// <summary>
		/// Direction values kept in the find dialog's radio choice; FindNextWord compares
		/// FindChoiceRadio with CST_TOUP, and anything else searches downward.
		/// </summary>
		public const int CST_TOUP = 0;
		public const int CST_TODOWN = 1;
		private TextBox GTXB_Parent;
		/// <summary>
		/// True makes TargetText read and write the find dialog; false makes it use the replace
		/// dialog. The Show and NextFind methods and the dialogs' buttons set it.
		/// </summary>
		private bool GBOL_FindReplace;
		private FindForm GFRM_Find;
		private ReplaceForm GFRM_Replace;

		//---------------------------------------------------
		private string TargetText
		{
			get
			{
				if(GBOL_FindReplace){return GFRM_Find.TargetText;}
				return GFRM_Replace.TargetText;
			}
			set
			{
				if(GBOL_FindReplace){GFRM_Find.TargetText = value;}
				else {GFRM_Replace.TargetText = value;}
			}
		}

		/// <summary>
		/// The direction always comes from the find dialog, even when the search starts from the
		/// replace dialog.
		/// </summary>
		private int FindChoiceRadio
		{
			get{return GFRM_Find.ChoiceRadioBtn;}
			set{GFRM_Find.ChoiceRadioBtn = value;}
		}

		private string ReplaceText
		{
			get{return GFRM_Replace.ReplaceText;}
			set{GFRM_Replace.ReplaceText = value;}
		}
		//---------------------------------------------------
		/// <summary>
		/// FindReplaceText コンストラクタ
		/// </summary>
		public FindReplaceText(TextBox iobj_TxtBox)
		{
			GTXB_Parent = iobj_TxtBox;
			// The flag is set to true and then to false so that the TargetText setter clears the
			// find dialog first and the replace dialog second. It stays false until a Show method,
			// NextFind or a button handler sets it again.
			GBOL_FindReplace = true;
			GFRM_Find = new FindForm();
			this.TargetText = string.Empty;
			this.FindChoiceRadio = CST_TODOWN;
			// Both dialogs' Next buttons share FindNext, which tells them apart by sender.
			GFRM_Find.GBTN_Next.Click += new EventHandler(this.FindNext);
			GBOL_FindReplace = false;
			GFRM_Replace = new ReplaceForm();
			this.TargetText = string.Empty;
			this.ReplaceText = string.Empty;
			GFRM_Replace.GBTN_Next.Click += new EventHandler(this.FindNext);
			GFRM_Replace.GBTN_ReplaceNext.Click += new EventHandler(this.FindReplace);
			GFRM_Replace.GBTN_ReplaceAll.Click += new EventHandler(this.FindReplAll);
		}
		/// <summary>
		/// 使用中のリソースをすべて解放します。
		/// </summary>
		public void Close()
		{
			if(GFRM_Find != null){
				GFRM_Find.Close();
			}
			if(GFRM_Replace != null){
				GFRM_Replace.Close();
			}
		}
		/// <summary>
		/// Find画面を起呼します。
		/// </summary>
		public void ShowFindForm(Rectangle irag_Parent)
		{
			GBOL_FindReplace = true;
			GFRM_Find.SetPosition(irag_Parent);
			GFRM_Find.Show();
		}
		/// <summary>
		/// Replace画面を起呼します。
		/// </summary>
		public void ShowReplaceForm(Rectangle irag_Parent)
		{
			GBOL_FindReplace = false;
			GFRM_Replace.SetPosition(irag_Parent);
			GFRM_Replace.Show();
		}
		/// <summary>
		/// 次を検索します。
		/// </summary>
		public void NextFind()
		{
			// NextFind always searches with the find dialog's string, whichever dialog was shown
			// last.
			GBOL_FindReplace = true;
			if(GFRM_Find != null && PreCheck()){
				FindNextWord();
			}
		}
		/// <summary>
		/// Called before every FindNextWord, including the second search after a replacement. It
		/// shows the not-found message and returns false for an empty TextBox, or for a downward
		/// search whose caret is at or past the end.
		/// </summary>
		private bool PreCheck()
		{
			// 末尾からは下へは探せない（上へはTopSrchWordが判断する）
			if(0 >= GTXB_Parent.TextLength
					|| (CST_TODOWN == FindChoiceRadio && GTXB_Parent.SelectionStart >= GTXB_Parent.TextLength)){
				MessageBox.Show("\"" + TargetText + "\"が見つかりません。", "検索"
								, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return false;
			}
			return true;
		}

		private void FindNextWord()
		{
			int li_Pos;

			if(CST_TOUP == FindChoiceRadio){
				if(-1 == TopSrchWord(GTXB_Parent.SelectionStart, 0)){
					MessageBox.Show("\"" + TargetText + "\"が見つかりません。"
									, "検索", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}else{
				// A downward search starts after the current selection, so a match that is already
				// selected is not found again. For example, in "aXbX" with the first X selected
				// (start 1, length 1), the search starts at 2 and selects the X at 3.
				li_Pos = GTXB_Parent.SelectionStart;
				if(0 < GTXB_Parent.SelectionLength){
					li_Pos = GTXB_Parent.SelectionStart + GTXB_Parent.SelectionLength;
				}
				if(-1 == BottomSrchWord(li_Pos, GTXB_Parent.TextLength)){
					MessageBox.Show("\"" + TargetText + "\"が見つかりません。"
							, "検索", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			GTXB_Parent.ScrollToCaret();
		}

		private int TopSrchWord(int iint_StartPos, int iint_EndPos)
		{
			int li_Pos;

			// When the caret is at or before the end position, for example 0 in an upward search,
			// the method returns -1 without searching.
			if(iint_StartPos <= iint_EndPos){
				return -1;
			}
			// LastIndexOf scans backward from the character just before the caret across
			// iint_StartPos - iint_EndPos characters, so only matches lying wholly before the
			// caret count. For example, in "abcabc" with the caret at 4, a search for "bc" scans
			// "abca" and selects index 1.
			li_Pos = GTXB_Parent.Text.LastIndexOf(TargetText, iint_StartPos - 1, iint_StartPos - iint_EndPos);
			if(-1 < li_Pos){
				GTXB_Parent.SelectionStart = li_Pos;
				GTXB_Parent.SelectionLength = TargetText.Length;
				GTXB_Parent.ScrollToCaret();
			}
			return li_Pos;
		}

		private int BottomSrchWord(int iint_StartPos, int iint_EndPos)
		{
			int li_Pos;

			// The count is iint_EndPos - iint_StartPos; FindNextWord passes TextLength as the end,
			// so the search covers the rest of the text.
			li_Pos = GTXB_Parent.Text.IndexOf(TargetText, iint_StartPos, iint_EndPos - iint_StartPos);
			if(-1 < li_Pos){
				GTXB_Parent.SelectionStart = li_Pos;
				GTXB_Parent.SelectionLength = TargetText.Length;
				GTXB_Parent.ScrollToCaret();
			}
			return li_Pos;
		}

		private void FindNext(object sender, EventArgs e)
		{
			// 押されたボタンの画面の文字列で探す
			GBOL_FindReplace = (GFRM_Find.GBTN_Next == sender);
			if(PreCheck()){
				FindNextWord();
			}
		}

		private void FindReplace(object sender, EventArgs e)
		{
			int li_Pos;

			// 置換画面の文字列で探す
			GBOL_FindReplace = false;
			if(PreCheck()){
				// Replaces only when the selection equals the search string exactly (an ordinal,
				// case-sensitive compare). If the selection does not match, the button only
				// searches.
				if(0 < GTXB_Parent.SelectionLength
					&& TargetText.Equals(GTXB_Parent.SelectedText)){
					//置換実行
					li_Pos = GTXB_Parent.SelectionStart;
					// The selection start is saved in li_Pos before Text is rewritten, and the
					// inserted text is then selected from that saved position.
					GTXB_Parent.Text = GTXB_Parent.Text.Remove(li_Pos, GTXB_Parent.SelectionLength);
					GTXB_Parent.Text = GTXB_Parent.Text.Insert(li_Pos, ReplaceText);
					GTXB_Parent.SelectionStart = li_Pos;
					GTXB_Parent.SelectionLength = ReplaceText.Length;
					GTXB_Parent.Refresh();
					GTXB_Parent.ScrollToCaret();
					GTXB_Parent.Modified = true;
				}
				// The check runs again because the replacement can leave the selection at the end.
				// The next search starts after the inserted text, so with search "a" and
				// replacement "aa" the new "aa" is not matched again.
				if(PreCheck()){
					FindNextWord();
				}
			}
		}

		private void FindReplAll(object sender, EventArgs e)
		{
			// 置換画面の文字列で置き換える（検索画面の文字列は空のことがある）
			GBOL_FindReplace = false;
			if(0 >= GTXB_Parent.TextLength){
				return;
			}
			// string.Replace replaces every ordinal occurrence in one pass; the caret is then
			// moved to the end with no selection.
			GTXB_Parent.Text = GTXB_Parent.Text.Replace(TargetText, ReplaceText);
			GTXB_Parent.SelectionStart = GTXB_Parent.Text.Length;
			GTXB_Parent.SelectionLength = 0;
			GTXB_Parent.Refresh();
			GTXB_Parent.ScrollToCaret();
			GTXB_Parent.Modified = true;
		}
	}
}
