namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// 帳票のヘッダを提供します。
	/// </summary>
	public class SectionHeader
	{
		/// <summary>
		/// Every member forwards to the parent's general Cell and Pos, unlike SectionFooter, whose
		/// Cell calls FooterCell.
		/// </summary>
		private WebCellReport parentComponent;


		/// <summary>
		/// SectionHeaderクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="parent">親コンポーネントの参照。</param>
		public SectionHeader(WebCellReport parent)
		{
			parentComponent = parent;
		}


		/// <summary>
		/// セルの位置を示す文字列を直接指定して、指定した位置のセルを示すセルオブジェクトを返します。<br />
		/// （例： "C3"など）
		/// </summary>
		/// <param name="cell">
		/// セルの位置を示す文字列を直接指定してセル範囲の開始セルを示すセルオブジェクトを返します。<br />
		/// （例： "C3"など）<br />
		/// 文字列を連結して複数指定した場合は、指定したセルを印刷領域とみなして、<br />
		/// 指定したセルの範囲を明細部とします。
		/// </param>
		/// <returns>セルオブジェクト</returns>
		public Cell Cell(string cell)
		{
			// This uses the parent's general Cell lookup, not a header-specific one.
			return parentComponent.Cell(cell);
		}

		
		/// <summary>
		/// 指定した行数と列数になるセルの矩形領域に使用を制限するセルオブジェクトを返します。<br />
		/// （例： "Pos 4,3"など）
		/// </summary>
		/// <param name="sx">矩形着目領域の使用を制限するシート上の位置を数値で指定します。</param>
		/// <param name="sy">矩形着目領域の使用を制限するシート上の位置を数値で指定します。</param>
		/// <returns>セルオブジェクト</returns>
		public Cell Pos(int sx, int sy)
		{
			return parentComponent.Pos(sx, sy);
		}


		/// <summary>
		/// 指定した行数と列数になるセルの矩形領域に使用を制限するセルオブジェクトを返します。<br />
		/// （例： "Pos 4,3 : 1,2"など）
		/// </summary>
		/// <param name="sx">明細領域の使用を制限するシート上の位置を数値で指定します。</param>
		/// <param name="sy">明細領域の使用を制限するシート上の位置を数値で指定します。</param>
		/// <param name="ex">明細領域の使用を制限するシート上の位置を数値で指定します。</param>
		/// <param name="ey">明細領域の使用を制限するシート上の位置を数値で指定します。</param>
		/// <returns>セルオブジェクト</returns>
		public Cell Pos(int sx, int sy, int ex, int ey)
		{
			return parentComponent.Pos(sx, sy, ex, ey);
		}


	}
}
