// Stand-in for the core report engine, which belongs to its maker and can't be had here. It holds
// the workbook and hands all workbook work to NPOI.
using System.Collections.Generic;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace JalvoRia.VBReport
{
	/// <summary>
	/// コアレポートエンジンの代替を提供します。
	/// </summary>
	public class CellReport
	{
		#region "フィールド"

		/// <summary>
		/// ErrorNo after a call that found no open workbook.
		/// </summary>
		private const int NoWorkbook = 1;

		/// <summary>
		/// ErrorNo after a call with an argument out of range.
		/// </summary>
		private const int OutOfRange = 2;

		/// <summary>
		/// The value a caller passes for a setting it leaves out.
		/// </summary>
		private const int Unchanged = -2;

		/// <summary>
		/// Custom paper sizes in millimetres (width, height) by sheet name; an Excel file has no field for them.
		/// </summary>
		private Dictionary<string, double[]> paperSizes = new Dictionary<string, double[]>();

		#endregion
		#region "プロパティ"

		/// <summary>
		/// 直前の呼び出しのエラー番号を取得します。
		/// </summary>
		public int ErrorNo { get; private set; }

		/// <summary>
		/// 開いているワークブックを取得します。
		/// </summary>
		public IWorkbook Workbook { get; private set; }

		/// <summary>
		/// 現在のシートを取得または設定します。
		/// </summary>
		public ISheet Sheet { get; set; }

		/// <summary>
		/// 現在のシートを選択されたアクティブなタブにします。
		/// </summary>
		public bool TabSelected {
			set {
				if (Check(true) && value) {
					int index = Workbook.GetSheetIndex(Sheet);
					Workbook.SetActiveSheet(index);
					Workbook.SetSelectedTab(index);
				}
			}
		}

		#endregion
		#region "メソッド"

		/// <summary>
		/// バイト配列からワークブックを開きます。
		/// </summary>
		public void Open(byte[] bytes, bool xls)
		{
			MemoryStream stream = new MemoryStream(bytes);
			Workbook = xls ? new HSSFWorkbook(stream) : new XSSFWorkbook(stream);
			Sheet = Workbook.GetSheetAt(Workbook.ActiveSheetIndex);
			paperSizes.Clear();
		}


		/// <summary>
		/// シートを 1 枚持つ新しいワークブックを作成します。
		/// </summary>
		public void Create(bool xls)
		{
			Workbook = xls ? new HSSFWorkbook() : new XSSFWorkbook();
			Sheet = Workbook.CreateSheet("Sheet1");
			paperSizes.Clear();
		}


		/// <summary>
		/// ワークブックを閉じます。
		/// </summary>
		public void Close()
		{
			Workbook = null;
			Sheet = null;
		}


		/// <summary>
		/// ワークブックをその形式でストリームに書き込みます。
		/// </summary>
		public void Save(Stream stream)
		{
			Workbook.Write(stream, true);
		}


		/// <summary>
		/// ワークブックが開いていて引数が有効なら ErrorNo を 0 にします。
		/// </summary>
		private bool Check(bool valid)
		{
			ErrorNo = (Workbook == null) ? NoWorkbook : (valid ? 0 : OutOfRange);
			return ErrorNo == 0;
		}


		/// <summary>
		/// 水平と垂直のセンタリングを設定します。
		/// </summary>
		public void SetPrintCenter(int center)
		{
			if (Check((center >= 0) && (center <= 3))) {
				Sheet.HorizontallyCenter = (center & 1) != 0;
				Sheet.VerticallyCenter = (center & 2) != 0;
			}
		}


		/// <summary>
		/// ページ印刷順序を設定します。
		/// </summary>
		public void SetSheetMode(bool gridLines, bool headings, bool blackAndWhite, bool draft, int comments, int pageOrder)
		{
			// Only the page order is applied; the other settings are left as they are.
			if (Check((pageOrder == Unchanged) || (pageOrder == 0) || (pageOrder == 1)) && (pageOrder != Unchanged)) {
				Sheet.PrintSetup.LeftToRight = pageOrder == 1;
			}
		}


		/// <summary>
		/// 印刷向き、印刷倍率と用紙サイズを設定します。
		/// </summary>
		public void SetPageMode2(int orientation, int scale, int paperSize, int reserved)
		{
			bool valid = ((orientation == Unchanged) || (orientation == 0) || (orientation == 1))
				&& ((scale == Unchanged) || ((scale >= 10) && (scale <= 400)))
				&& ((paperSize == Unchanged) || ((paperSize >= 1) && (paperSize <= short.MaxValue)));
			if (!Check(valid)) {
				return;
			}
			if (orientation != Unchanged) {
				Sheet.PrintSetup.Landscape = orientation == 1;
			}
			if (scale != Unchanged) {
				Sheet.PrintSetup.Scale = (short)scale;
			}
			if (paperSize != Unchanged) {
				Sheet.PrintSetup.PaperSize = (short)paperSize;
			}
		}


		/// <summary>
		/// 余白をミリ単位で設定します。
		/// </summary>
		public void SetMargin2(int left, int right, int top, int bottom, int header, int footer)
		{
			if (Check((left >= 0) && (right >= 0) && (top >= 0) && (bottom >= 0) && (header >= 0) && (footer >= 0))) {
				Sheet.SetMargin(MarginType.LeftMargin, left / 25.4);
				Sheet.SetMargin(MarginType.RightMargin, right / 25.4);
				Sheet.SetMargin(MarginType.TopMargin, top / 25.4);
				Sheet.SetMargin(MarginType.BottomMargin, bottom / 25.4);
				Sheet.PrintSetup.HeaderMargin = header / 25.4;
				Sheet.PrintSetup.FooterMargin = footer / 25.4;
			}
		}


		/// <summary>
		/// 印刷ヘッダを設定します。
		/// </summary>
		public void Header(string left, string center, string right)
		{
			if (Check(true)) {
				Sheet.Header.Left = left;
				Sheet.Header.Center = center;
				Sheet.Header.Right = right;
			}
		}


		/// <summary>
		/// 印刷フッタを設定します。
		/// </summary>
		public void Footer(string left, string center, string right)
		{
			if (Check(true)) {
				Sheet.Footer.Left = left;
				Sheet.Footer.Center = center;
				Sheet.Footer.Right = right;
			}
		}


		/// <summary>
		/// ユーザ定義の用紙サイズをミリ単位で設定します。
		/// </summary>
		public void SetPaperSize(double height, double width, string paperName, string printerName)
		{
			if (Check((height > 0) && (width > 0))) {
				paperSizes[Sheet.SheetName] = new double[] { width, height };
			}
		}


		/// <summary>
		/// 印刷域を 1 から始まる位置で設定します。
		/// </summary>
		public void PrintArea(int sx, int sy, int ex, int ey)
		{
			if (Check((sx >= 1) && (sy >= 1) && (ex >= sx) && (ey >= sy))) {
				Workbook.SetPrintArea(Workbook.GetSheetIndex(Sheet), sx - 1, ex - 1, sy - 1, ey - 1);
			}
		}


		/// <summary>
		/// 印刷タイトルの行と列を 1 から始まる位置で設定します。
		/// </summary>
		public void PrintTitle(int sy, int ey, int sx, int ex)
		{
			if (Check((sx >= 1) && (sy >= 1) && (ex >= sx) && (ey >= sy))) {
				Sheet.RepeatingRows = new CellRangeAddress(sy - 1, ey - 1, -1, -1);
				Sheet.RepeatingColumns = new CellRangeAddress(-1, -1, sx - 1, ex - 1);
			}
		}

		#endregion
	}
}
