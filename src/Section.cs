using System;

namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// 帳票データエリアを提供します。
	/// </summary>
	public class Section
	{
		#region "フィールド"

		/// <summary>
		/// Section only forwards to the parent, so all section state lives on the parent.
		/// </summary>
		private WebCellReport parentComponent;

		#endregion
		#region "メソッド"

		/// <summary>
		/// セクションクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="parent">親コンポーネントの参照。</param>
		public Section(WebCellReport parent)
		{
			parentComponent = parent;
		}


		/// <summary>
		/// Section の開始を指示します。
		/// </summary>
		public void Start(Boolean isPageRepeat)
		{
			parentComponent.SectionStart(isPageRepeat);
		}


		/// <summary>
		/// Section の開始を指示します。
		/// </summary>
		public void Start(String sheetName, Boolean isPageRepeat)
		{
			// This overload passes the sheet name as well; the other overload passes only the
			// repeat flag.
			parentComponent.SectionStart(sheetName, isPageRepeat);
		}

		/// <summary>
		/// Section の終了を指示します。
		/// </summary>
		public void End()
		{
			parentComponent.SectionEnd();
		}
		/// <summary>
		/// The cell string goes straight to the parent, as it does in Footer.
		/// </summary>
		public void Header(String cell)
		{
			parentComponent.SectionHeader(cell);
		}


		/// <summary>
		/// Section のフッタを指示します。
		/// </summary>
		/// <param name="cell">
		/// フッターの印刷エリアを指定します。
		/// フッターの印刷エリアはシート上の余白にセルで指定します。
		/// エリアを指定しない場合は "" を指定してください。
		/// </param>
		/// <remarks>
		/// 見やすくするためにシートの余白に 4 行 4 列のエリアを指定した場合は<br/>
		/// Footer cell 'F2 : I5' のレコード形式になります。
		/// </remarks>
		public void Footer(String cell)
		{
			parentComponent.SectionFooter(cell);
		}

		/// <summary>
		/// SectionDetail の開始を指示します。
		/// </summary>
		public SectionDetail Detail(String cell)
		{
			// The returned detail object comes from the parent, not from this section.
			return parentComponent.SectionDetail(cell);
		}

		#endregion
		#region  "プロパティ"

		/// <summary>
		/// フッターをページ末尾に表示するかどうかを指示します。
		/// </summary>
		public Boolean ReportToFill {
			get { return parentComponent.SectionReportToFill; }
			set { parentComponent.SectionReportToFill = value; }
		}


		/// <summary>
		/// Sectionの明細エリアの印刷最大数を指定します。
		/// </summary>
		public int MaxDetailCount {
			// This property is write-only; unlike ReportToFill, it cannot be read back.
			set { parentComponent.SectionMaxDetailCount = value; }
		}


		#endregion
	}
}
