namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// 帳票の明細行を提供します。
	/// </summary>
	public class SectionDetail
	{
		#region "フィールド"

		/// <summary>
		/// All detail state lives on the parent; this object only forwards calls.
		/// </summary>
		private WebCellReport parentComponent;

		#endregion
		#region "メソッド"

		/// <summary>
		/// SectionDetailクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="parent">親コンポーネントの参照。</param>
		public SectionDetail(WebCellReport parent)
		{
			parentComponent = parent;
		}


		/// <summary>
		/// SectionDetail の開始を指示します。
		/// </summary>
		public void Start()
		{
			parentComponent.DetailStart();
		}

		/// <summary>
		/// SectionDetail のエリア指示を行います。
		/// </summary>
		/// <param name="cell">帳票明細のエリアを指定します。</param>
		/// <returns>セルオブジェクト</returns>
		public Cell Cell(string cell)
		{
			return parentComponent.DetailCell(cell);
		}


		/// <summary>
		/// 明細内の指定した位置のセルを示すセルオブジェクトを返します。
		/// </summary>
		/// <param name="sx">セルの列位置を数値で指定します。</param>
		/// <param name="sy">セルの行位置を数値で指定します。</param>
		/// <returns>セルオブジェクト</returns>
		public Cell Pos(int sx, int sy)
		{
			return parentComponent.DetailPos(sx, sy);
		}


		/// <summary>
		/// セクション明細の次の行を処理する指示をします。
		/// </summary>
		public void Next()
		{
			// Next() is the same as Next(false): it moves to the next row without forcing a page
			// break.
			parentComponent.DetailNext(false);
		}


		/// <summary>
		/// セクション明細の次の行を処理する指示をします。
		/// </summary>
		public void Next(bool breakPage)
		{
			parentComponent.DetailNext(breakPage);
		}


		#endregion
	}
}
