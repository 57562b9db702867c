using System;

namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// SectionEndPage イベントのデータを提供します。
	/// </summary>
	public class SectionEndPageEventArgs : EventArgs
	{
		/// <summary>
		/// ページのフッタを取得します。
		/// </summary>
		public SectionFooter Footer { get; }


		/// <summary>
		/// SectionEndPageEventArgsクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="parent">親コンポーネントの参照。</param>
		internal SectionEndPageEventArgs(WebCellReport parent)
		{
			Footer = new SectionFooter(parent);
		}
	}
}
