using System;

namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// SectionNewPage イベントのデータを提供します。
	/// </summary>
	public class SectionNewPageEventArgs : EventArgs
	{
		/// <summary>
		/// ページのヘッダを取得します。
		/// </summary>
		public SectionHeader Header { get; }


		/// <summary>
		/// SectionNewPageEventArgsクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="parent">親コンポーネントの参照。</param>
		internal SectionNewPageEventArgs(WebCellReport parent)
		{
			Header = new SectionHeader(parent);
		}
	}
}
