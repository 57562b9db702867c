using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;

namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// ページ属性を提供します。
	/// </summary>
	public class PageAttr
	{
		/// <summary>
		/// Every setter and method here forwards to the parent's core component and keeps no page
		/// state of its own, so the same settings reach every PageAttr instance sharing that
		/// parent.
		/// </summary>
		private WebCellReport parentComponent;

		/// <summary>
		/// ページ属性クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="parent">親コンポーネントインスタンス。</param>
		public PageAttr(WebCellReport parent)
		{
			parentComponent = parent;
		}


		#region "プロパティ"

		/// <summary>
		/// ページセンタリング指示を設定します。
		/// </summary>
		public PageCenter Center {
			set {
				parentComponent.CoreComponent.SetPrintCenter((int)value);
				// The core reports failure only through ErrorNo, so it must be copied to the
				// parent right after the call, before another core call overwrites it.
				parentComponent.SetError(parentComponent.CoreComponent.ErrorNo);
			}
		}


		/// <summary>
		/// ページ印刷順序指示を設定します。
		/// </summary>
		public PageOrder PageOrder {
			set {
				// Only the last argument carries the order; the other arguments are passed as
				// fixed values, including CellReport.Unchanged, which every Size overload also uses
				// for a setting it leaves out.
				parentComponent.CoreComponent.SetSheetMode(true, true, true, true, CellReport.Unchanged, (int)value);
				parentComponent.SetError(parentComponent.CoreComponent.ErrorNo);
			}
		}


		/// <summary>
		/// PageAttr タグ終了直後にタブを表示する指示を設定します。
		/// </summary>
		[Browsable(false)]
		public bool TabSelected {
			set {
				// This setter is the only one here that does not copy ErrorNo back to the parent.
				parentComponent.CoreComponent.TabSelected = value;
			}
		}


		#endregion  "プロパティ"
		#region "メソッド"

		/// <summary>
		/// ページサイズ指示を行います。
		/// </summary>
		/// <param name="orientation">印刷向きの指定。</param>
		/// <param name="scale">印刷倍率の指定。</param>
		/// <param name="paperSize">用紙サイズの指定。</param>
		public void Size(PageOrientation orientation, int scale, PaperKind paperSize)
		{
			// The argument order is orientation, scale, paper size, and the fourth argument is
			// always CellReport.Unchanged in these overloads.
			parentComponent.CoreComponent.SetPageMode2((int)orientation, scale, (int)paperSize, CellReport.Unchanged);
			parentComponent.SetError(parentComponent.CoreComponent.ErrorNo);
		}
		
		
		/// <summary>
		/// ページサイズ指示を行います。
		/// </summary>
		/// <param name="paperSize">用紙サイズの指定。</param>
		public void Size(PaperKind paperSize)
		{
			// CellReport.Unchanged is passed for orientation and scale because this overload
			// leaves them out; only the paper size is given.
			parentComponent.CoreComponent.SetPageMode2(CellReport.Unchanged, CellReport.Unchanged, (int)paperSize, CellReport.Unchanged);
			parentComponent.SetError(parentComponent.CoreComponent.ErrorNo);
		}
		
		
		/// <summary>
		/// ページサイズ指示を行います。
		/// </summary>
		/// <param name="orientation">印刷向きの指定。</param>
		/// <param name="paperSize">用紙サイズの指定。</param>
		public void Size(PageOrientation orientation, PaperKind paperSize)
		{
			// CellReport.Unchanged goes in the scale slot because this overload leaves the scale out.
			parentComponent.CoreComponent.SetPageMode2((int)orientation, CellReport.Unchanged, (int)paperSize, CellReport.Unchanged);
			parentComponent.SetError(parentComponent.CoreComponent.ErrorNo);
		}
		
		
		/// <summary>
		/// ページサイズ指示を行います。
		/// </summary>
		/// <param name="scale">印刷倍率の指定。</param>
		/// <param name="paperSize">用紙サイズの指定。</param>
		public void Size(int scale, PaperKind paperSize)
		{
			// CellReport.Unchanged goes in the orientation slot because this overload leaves the
			// orientation out.
			parentComponent.CoreComponent.SetPageMode2(CellReport.Unchanged, scale, (int)paperSize, CellReport.Unchanged);
			parentComponent.SetError(parentComponent.CoreComponent.ErrorNo);
		}


		/// <summary>
		/// ページ余白指示を行います。
		/// </summary>
		/// <param name="left">左余白を指定します。(ミリ単位)</param>
		/// <param name="right">右余白を指定します。(ミリ単位)</param>
		/// <param name="top">上余白を指定します。(ミリ単位)</param>
		/// <param name="bottom">下余白を指定します。(ミリ単位)</param>
		/// <param name="header">ヘッダ余白を指定します。(ミリ単位)</param>
		/// <param name="footer">フッタ余白を指定します。(ミリ単位)</param>
		public void Margin (int left, int right, int top, int bottom, int header, int footer)
		{
			// All six margins are passed through unchanged as whole millimetres, so sub-millimetre
			// margins cannot be set here.
			parentComponent.CoreComponent.SetMargin2(left, right, top, bottom, header, footer);
			parentComponent.SetError(parentComponent.CoreComponent.ErrorNo);
		}


		/// <summary>
		/// ヘッダ指示を行います。
		/// </summary>
		/// <param name="left">左に表示する文字列を指定します。</param>
		/// <param name="center">中央に表示する文字列を指定します。</param>
		/// <param name="right">右に表示する文字列を指定します。</param>
		public void Header(string left, string center, string right)
		{
			parentComponent.CoreComponent.Header(left, center, right);
			parentComponent.SetError(parentComponent.CoreComponent.ErrorNo);		
		}


		/// <summary>
		/// フッタ指示を行います。
		/// </summary>
		/// <param name="left">左に表示する文字列を指定します。</param>
		/// <param name="center">中央に表示する文字列を指定します。</param>
		/// <param name="right">右に表示する文字列を指定します。</param>
		public void Footer(string left, string center, string right)
		{
			parentComponent.CoreComponent.Footer(left, center, right);
			parentComponent.SetError(parentComponent.CoreComponent.ErrorNo);		
		}


		/// <summary>
		/// ユーザ定義の用紙サイズ指示を行います。
		/// </summary>
		/// <param name="width">用紙の横サイズを指定します。(ミリ単位)</param>
		/// <param name="height">用紙の縦サイズを指定します。(ミリ単位)</param>
		/// <param name="paperName">用紙名を指定します。</param>
		public void SizeFree(double width, double height, string paperName)
		{
			// The core takes height before width, the reverse of this method's parameters;
			// swapping them would turn the page sideways. An empty printer name is passed when
			// none is given.
			parentComponent.CoreComponent.SetPaperSize(height, width, paperName, "");
			parentComponent.SetError(parentComponent.CoreComponent.ErrorNo);					
		}
		
		
		/// <summary>
		/// ユーザ定義の用紙サイズ指示を行います。
		/// </summary>
		/// <param name="width">用紙の横サイズを指定します。(ミリ単位)</param>
		/// <param name="height">用紙の縦サイズを指定します。(ミリ単位)</param>
		/// <param name="paperName">用紙名を指定します。</param>
		/// <param name="printerName">プリンタ名を指定します。</param>
		public void SizeFree(double width, double height, string paperName, string printerName)
		{
			// Height comes before width here as well.
			parentComponent.CoreComponent.SetPaperSize(height, width, paperName, printerName);
			parentComponent.SetError(parentComponent.CoreComponent.ErrorNo);					
		}


		/// <summary>
		/// 印刷域を限定する指示を行います。
		/// </summary>
		/// <param name="sx">
		/// 印刷域の左端セルのセル列位置を数値で指定します。<br/>
		/// 1 を指定した場合は 1 列目を指定したことと同じです。
		/// </param>
		/// <param name="sy">
		/// 印刷域の上端セルの行位置を数値で指定します。<br/>
		/// 1 を指定した場合は 1 行目を指定したことと同じです。
		/// </param>
		/// <param name="ex">
		/// 印刷域の右端セルのセル列位置を数値で指定します。<br/>
		/// 1 を指定した場合は 1 列目を指定したことと同じです。
		/// </param>
		/// <param name="ey">
		/// 印刷域の下端セルの行位置を数値で指定します。<br/>
		/// 1 を指定した場合は 1 行目を指定したことと同じです。
		/// </param>
		public void PrintArea(int sx, int sy, int ex, int ey)
		{
			// The bounds are 1-based, so PrintArea(1, 1, 3, 10) covers columns 1 to 3 and rows 1
			// to 10.
			parentComponent.CoreComponent.PrintArea(sx, sy, ex, ey);
			parentComponent.SetError(parentComponent.CoreComponent.ErrorNo);		
		}


		/// <summary>
		/// 印刷タイトルを指示します。
		/// </summary>
		/// <param name="sx">左端セルのセル列位置を数値で指定します。</param>
		/// <param name="sy">上端セルの行位置を数値で指定します。</param>
		/// <param name="ex">右端セルのセル列位置を数値で指定します。</param>
		/// <param name="ey">下端セルの行位置を数値で指定します。</param>
		public void PrintTitle(int sy, int ey, int sx, int ex)
		{
			// The parameters are rows first (sy, ey), then columns (sx, ex), unlike PrintArea;
			// callers must follow this order.
			parentComponent.CoreComponent.PrintTitle(sy, ey, sx, ex);
			parentComponent.SetError(parentComponent.CoreComponent.ErrorNo);					
		}
		
		
		#endregion  "メソッド"
	}
}
