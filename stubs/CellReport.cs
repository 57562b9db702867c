// Stand-in for the core report engine, which belongs to its maker and can't be had here. It holds
// the workbook and hands all workbook work to NPOI. Its page drawing for HTML, SVG and PDF is a plain
// stand-in renderer: cell text only, in one font, with no pictures, borders or colours.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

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
		/// 省略した設定を変更しないことを示す値です。
		/// </summary>
		public const int Unchanged = -2;

		/// <summary>
		/// Custom paper sizes in millimetres (width, height) by sheet name; an Excel file has no field for them.
		/// </summary>
		private Dictionary<string, double[]> paperSizes = new Dictionary<string, double[]>();

		/// <summary>
		/// Paper sizes in millimetres (width, height) by Excel's paper size code; others draw as A4.
		/// </summary>
		private static readonly Dictionary<int, double[]> PaperKinds = new Dictionary<int, double[]> {
			{ 1, new[] { 215.9, 279.4 } }, { 5, new[] { 215.9, 355.6 } }, { 8, new[] { 297.0, 420.0 } },
			{ 9, new[] { 210.0, 297.0 } }, { 11, new[] { 148.0, 210.0 } }, { 12, new[] { 257.0, 364.0 } },
			{ 13, new[] { 182.0, 257.0 } },
		};

		/// <summary>
		/// Points per millimetre.
		/// </summary>
		private const double Point = 72 / 25.4;

		/// <summary>
		/// Cell text as Excel shows it; the evaluator is made anew for each drawing.
		/// </summary>
		private DataFormatter formatter = new DataFormatter();
		private IFormulaEvaluator evaluator;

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
		#region "描画"

		/// <summary>
		/// 各ページの HTML を返します。
		/// </summary>
		public List<string> GetHtml(int outputType, string scriptPath, string imagePath, bool showHeaderFooter, bool hyperlinkEnabled)
		{
			// The plain renderer draws no pictures, so imagePath has nothing to place.
			List<string> pages = new List<string>();
			foreach ((ISheet sheet, CellRangeAddress area) in Pages()) {
				StringBuilder html = new StringBuilder();
				if (!string.IsNullOrEmpty(scriptPath)) {
					html.Append("<script src=\"").Append(WebUtility.HtmlEncode(scriptPath)).Append("\"></script>\n");
				}
				if (showHeaderFooter) {
					html.Append(HeaderFooterHtml("header", sheet.Header));
				}
				html.Append("<table>\n");
				for (int row = area.FirstRow; row <= area.LastRow; row++) {
					html.Append("<tr>");
					for (int column = area.FirstColumn; column <= area.LastColumn; column++) {
						ICell cell = sheet.GetRow(row)?.GetCell(column);
						string text = WebUtility.HtmlEncode(Text(cell));
						if (hyperlinkEnabled && (cell?.Hyperlink != null)) {
							text = "<a href=\"" + WebUtility.HtmlEncode(cell.Hyperlink.Address) + "\">" + text + "</a>";
						}
						html.Append("<td>").Append(text).Append("</td>");
					}
					html.Append("</tr>\n");
				}
				html.Append("</table>\n");
				if (showHeaderFooter) {
					html.Append(HeaderFooterHtml("footer", sheet.Footer));
				}
				pages.Add(html.ToString());
			}
			return pages;
		}


		/// <summary>
		/// 各ページの svg 要素を返します。
		/// </summary>
		public List<string> GetSvg()
		{
			List<string> pages = new List<string>();
			foreach ((double width, double height, List<(double X, double Y, string Text, int Align)> items) in Layout()) {
				StringBuilder svg = new StringBuilder();
				svg.AppendFormat(CultureInfo.InvariantCulture, "<svg xmlns=\"http://www.w3.org/2000/svg\" width=\"{0}mm\" height=\"{1}mm\" viewBox=\"0 0 {2:0.##} {3:0.##}\" font-family=\"DejaVu Sans\" font-size=\"9\">\n",
					width, height, width * Point, height * Point);
				foreach ((double x, double y, string text, int align) in items) {
					svg.AppendFormat(CultureInfo.InvariantCulture, "<text x=\"{0:0.##}\" y=\"{1:0.##}\" text-anchor=\"{2}\">{3}</text>\n",
						x, y, new[] { "start", "middle", "end" }[align], WebUtility.HtmlEncode(text));
				}
				pages.Add(svg.Append("</svg>").ToString());
			}
			return pages;
		}


		/// <summary>
		/// SVG と同じ配置でページを PDF ドキュメントに描画します。
		/// </summary>
		public void DrawPdf(PdfDocument document, int imageType, int quality, int patternQuality, string[] embedFonts, string[][] eudcFiles, bool replaceYenSign)
		{
			// The plain renderer draws no pictures and uses one font, so the image type, the two
			// qualities, the embedded fonts and the EUDC files are left aside.
			if (GlobalFontSettings.FontResolver == null) {
				GlobalFontSettings.FontResolver = new DejaVuFontResolver();
			}
			XFont font = new XFont("DejaVu Sans", 9);
			foreach ((double width, double height, List<(double X, double Y, string Text, int Align)> items) in Layout()) {
				PdfPage page = document.AddPage();
				page.Width = XUnit.FromMillimeter(width);
				page.Height = XUnit.FromMillimeter(height);
				using (XGraphics graphics = XGraphics.FromPdfPage(page)) {
					foreach ((double x, double y, string item, int align) in items) {
						string text = replaceYenSign ? item.Replace('\\', '\u00A5') : item;
						double shift = graphics.MeasureString(text, font).Width * align / 2;
						graphics.DrawString(text, font, XBrushes.Black, x - shift, y);
					}
				}
			}
		}


		/// <summary>
		/// ページごとのシートと範囲を返します。各表示シートを改ページで分けます。
		/// </summary>
		private List<(ISheet, CellRangeAddress)> Pages()
		{
			List<(ISheet, CellRangeAddress)> pages = new List<(ISheet, CellRangeAddress)>();
			evaluator = Workbook.GetCreationHelper().CreateFormulaEvaluator();
			for (int i = 0; i < Workbook.NumberOfSheets; i++) {
				ISheet sheet = Workbook.GetSheetAt(i);
				string printArea = Workbook.GetPrintArea(i);
				if (Workbook.IsSheetHidden(i) || Workbook.IsSheetVeryHidden(i) || ((printArea == null) && (sheet.PhysicalNumberOfRows == 0))) {
					continue;
				}
				CellRangeAddress area = (printArea != null) ? CellRangeAddress.ValueOf(printArea.Substring(printArea.IndexOf('!') + 1))
					: new CellRangeAddress(sheet.FirstRowNum, sheet.LastRowNum, 0, Math.Max(0, sheet.Cast<IRow>().Max(row => row.LastCellNum) - 1));
				int top = area.FirstRow;
				foreach (int rowBreak in sheet.RowBreaks.Where(b => (b >= area.FirstRow) && (b < area.LastRow)).OrderBy(b => b)) {
					pages.Add((sheet, new CellRangeAddress(top, rowBreak, area.FirstColumn, area.LastColumn)));
					top = rowBreak + 1;
				}
				pages.Add((sheet, new CellRangeAddress(top, area.LastRow, area.FirstColumn, area.LastColumn)));
			}
			return pages;
		}


		/// <summary>
		/// ページの用紙サイズ (ミリ) と、文字列を置く位置 (ポイント) を返します。
		/// </summary>
		private List<(double, double, List<(double X, double Y, string Text, int Align)>)> Layout()
		{
			var layout = new List<(double, double, List<(double X, double Y, string Text, int Align)>)>();
			foreach ((ISheet sheet, CellRangeAddress area) in Pages()) {
				double[] size;
				if (!paperSizes.TryGetValue(sheet.SheetName, out size)) {
					size = PaperKinds.TryGetValue(sheet.PrintSetup.PaperSize, out size) ? size : PaperKinds[9];
					size = sheet.PrintSetup.Landscape ? new[] { size[1], size[0] } : size;
				}
				double width = size[0] * Point;
				double height = size[1] * Point;
				double left = sheet.GetMargin(MarginType.LeftMargin) * 72;
				double right = width - sheet.GetMargin(MarginType.RightMargin) * 72;
				var items = new List<(double X, double Y, string Text, int Align)>();
				double y = sheet.GetMargin(MarginType.TopMargin) * 72;
				for (int row = area.FirstRow; row <= area.LastRow; row++) {
					y += sheet.GetRow(row)?.HeightInPoints ?? sheet.DefaultRowHeightInPoints;
					double x = left;
					for (int column = area.FirstColumn; column <= area.LastColumn; column++) {
						string text = Text(sheet.GetRow(row)?.GetCell(column));
						if (text != "") {
							items.Add((x + 2, y - 3, text, 0));
						}
						x += sheet.GetColumnWidthInPixels(column) * 0.75;
					}
				}
				double headerY = sheet.PrintSetup.HeaderMargin * 72 + 9;
				double footerY = height - sheet.PrintSetup.FooterMargin * 72;
				foreach ((double lineY, IHeaderFooter part) in new[] { (headerY, (IHeaderFooter)sheet.Header), (footerY, sheet.Footer) }) {
					string[] texts = { part.Left, part.Center, part.Right };
					double[] xs = { left, width / 2, right };
					for (int i = 0; i < 3; i++) {
						if (!string.IsNullOrEmpty(texts[i])) {
							items.Add((xs[i], lineY, texts[i], i));
						}
					}
				}
				layout.Add((size[0], size[1], items));
			}
			return layout;
		}


		/// <summary>
		/// セルの文字列を Excel の表示どおりに返します。
		/// </summary>
		private string Text(ICell cell)
		{
			return (cell == null) ? "" : formatter.FormatCellValue(cell, evaluator);
		}


		/// <summary>
		/// 印刷ヘッダまたはフッタの HTML を返します。
		/// </summary>
		private static string HeaderFooterHtml(string name, IHeaderFooter part)
		{
			return "<div class=\"" + name + "\"><span>" + WebUtility.HtmlEncode(part.Left) + "</span><span>" + WebUtility.HtmlEncode(part.Center)
				+ "</span><span>" + WebUtility.HtmlEncode(part.Right) + "</span></div>\n";
		}

		#endregion
	}
}
