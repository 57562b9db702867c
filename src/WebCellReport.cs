/*
 * Holds a CellReport workbook and forwards report lifecycle, output and PDF calls to it. It also
 * lays out sections. The first section on a sheet clones that sheet into a hidden template and
 * clears the original. Header, detail and footer areas are then copied from the template down the
 * sheet, page by page, with a row break after each page and SectionNewPage and SectionEndPage
 * raised around it. A workbook must be open before a section starts, and its areas must be set
 * before details are written. ReportEnd closes any open section and deletes the hidden templates.
 */
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Security;
using EncryptionType = JalvoRia.VBReport.Web.PdfEncryptionType;
using Permit = JalvoRia.VBReport.Web.PdfPermit;

namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// Excel テンプレートからレポートを作成する Web コンポーネントを提供します。
	/// </summary>
	public class WebCellReport
	{
		#region "フィールド"

		/// <summary>
		/// The last error number copied from the core component by SetError.
		/// </summary>
		private int errorNo;

		/// <summary>
		/// The template file that Report.Start() remembered for ReportFile.
		/// </summary>
		private string reportFileName = "";

		/// <summary>
		/// The hidden template copy of each sheet that a section has laid out, by sheet name.
		/// </summary>
		private Dictionary<string, ISheet> templates = new Dictionary<string, ISheet>();

		/// <summary>
		/// Section state: the template sheet and areas, and where the output stands.
		/// </summary>
		private ISheet template;
		/// <summary>
		/// Template areas; null when not set, because an empty address gives null.
		/// </summary>
		private CellRangeAddress headerArea;
		private CellRangeAddress detailArea;
		private CellRangeAddress footerArea;
		/// <summary>
		/// When true the header is copied on every page, otherwise only on the first.
		/// </summary>
		private bool pageRepeat;
		private bool sectionOpen;
		private bool pageOpen;
		private bool rowOpen;
		private int pageCount;
		private int detailCount;
		/// <summary>
		/// outputRow is the next free row on the output sheet; pageRow is where the open page
		/// began; footerRow is where the last footer was written.
		/// </summary>
		private int outputRow;
		private int pageRow;
		private int footerRow;

		#endregion
		#region "イベント"

		/// <summary>
		/// セクションが新しいページを開始したときに発生します。
		/// </summary>
		public event SectionNewPageEventHandler SectionNewPage;

		/// <summary>
		/// セクションがページを終了したときに発生します。
		/// </summary>
		public event SectionEndPageEventHandler SectionEndPage;

		#endregion
		#region "プロパティ"

		/// <summary>
		/// ページ属性を取得します。
		/// </summary>
		public PageAttr PageAttr { get; }

		/// <summary>
		/// レポートを取得します。
		/// </summary>
		public Report Report { get; }

		/// <summary>
		/// セクションを取得します。
		/// </summary>
		public Section Section { get; }

		/// <summary>
		/// PDF オプションを取得します。
		/// </summary>
		public PdfOption PdfOption { get; }

		/// <summary>
		/// Web オプションを取得します。
		/// </summary>
		public WebOption WebOption { get; }

		/// <summary>
		/// 直前の処理のエラー番号を取得します。
		/// </summary>
		public int ErrorNo {
			get { return errorNo; }
		}

		/// <summary>
		/// テンプレートファイル名を取得または設定します。
		/// </summary>
		public string FileName { get; set; } = "";

		internal CellReport CoreComponent { get; }
		internal ExcelFileType ExcelFileType { get; set; }
		internal bool SectionReportToFill { get; set; }
		internal int SectionMaxDetailCount { get; set; }

		/// <summary>
		/// Read by ReportSavePdf; null text becomes empty, and a null encryption type or permit
		/// selects the defaults there.
		/// </summary>
		internal string PdfTitle { get; set; }
		internal string PdfAuthor { get; set; }
		internal string PdfSubject { get; set; }
		internal string PdfApplication { get; set; }
		internal string PdfProducer { get; set; }
		internal ImageType PdfImageType { get; set; }
		internal string[] PdfEmbedFonts { get; set; }
		internal int PdfQuality { get; set; }
		internal int PdfPatternQuality { get; set; }
		internal bool PdfIsReplaceYenSign { get; set; }
		internal string PdfOwnerPassword { get; set; }
		internal string PdfUserPassword { get; set; }
		internal PdfEncryptionType? PdfEncryptionType { get; set; }
		internal PdfPermit? PdfPermit { get; set; }
		internal string[][] PdfEUDCFiles { get; set; }

		/// <summary>
		/// Passed through by ReportGetHtml.
		/// </summary>
		internal string WebScriptPath { get; set; }
		internal string WebImagePath { get; set; }
		internal bool ShowWebHeaderFooter { get; set; }
		internal bool HyperlinkEnabled { get; set; }

		#endregion
		#region "メソッド"

		/// <summary>
		/// WebCellReportクラスの新しいインスタンスを初期化します。
		/// </summary>
		public WebCellReport()
		{
			CoreComponent = new CellReport();
			PageAttr = new PageAttr(this);
			Report = new Report(this);
			Section = new Section(this);
			PdfOption = new PdfOption(this);
			WebOption = new WebOption(this);
		}


		internal void SetError(int errorNo)
		{
			this.errorNo = errorNo;
		}


		/// <summary>
		/// "B2" または "B2:D4" で指定したセルのセルオブジェクトを返します。
		/// </summary>
		public Cell Cell(string cell)
		{
			// A single address gives equal first and last bounds. For example, "B2:D4" becomes
			// Pos(1, 1, 3, 3), with the column first.
			CellRangeAddress range = CellRangeAddress.ValueOf(cell);
			return Pos(range.FirstColumn, range.FirstRow, range.LastColumn, range.LastRow);
		}


		/// <summary>
		/// 0 から始まる列と行の位置のセルオブジェクトを返します。
		/// </summary>
		public Cell Pos(int sx, int sy)
		{
			return Pos(sx, sy, sx, sy);
		}


		/// <summary>
		/// 0 から始まる列と行の位置で指定した矩形領域のセルオブジェクトを返します。
		/// </summary>
		public Cell Pos(int sx, int sy, int ex, int ey)
		{
			// While a section lays out a page, rows are in the template's coordinates.
			int shift = pageOpen ? pageRow - (headerArea ?? detailArea).FirstRow : 0;
			// For example, with header A1:C2 and a page begun at row 5, the shift is 5, so
			// template row 0 lands on sheet row 5. The detail area's first row is used when no
			// header is set.
			return new Cell(CoreComponent.Sheet, sy + shift, sx, ey + shift, ex);
		}


		internal void ReportStart(ViewMode viewMode, string fileName)
		{
			// Drops the open workbook and all template records, so every report starts fresh.
			CoreComponent.Close();
			templates.Clear();
			// An empty file name falls back to the FileName property.
			reportFileName = (fileName == "") ? FileName : fileName;
		}


		internal void ReportFile()
		{
			// The stream is closed once Report.File(stream) returns.
			using (FileStream stream = File.OpenRead(reportFileName)) {
				Report.File(stream);
			}
		}


		internal void ReportStream(byte[] bytes)
		{
			// ExcelFileType chooses the XLS or XLSX reader, so it must match the bytes before they
			// are opened.
			CoreComponent.Open(bytes, ExcelFileType == ExcelFileType.Xls);
		}


		internal void ReportEmbed(byte[] bytes)
		{
			ReportStream(bytes);
		}


		internal void ReportCreate(ExcelVersion version)
		{
			ExcelFileType = (version == ExcelVersion.Xls) ? ExcelFileType.Xls : ExcelFileType.Xlsx;
			CoreComponent.Create(version == ExcelVersion.Xls);
		}


		internal void ReportEnd()
		{
			// The open section is closed first, so its last page gets its footer, event and row
			// break while the templates still exist.
			if (sectionOpen) {
				SectionEnd();
			}
			IWorkbook book = CoreComponent.Workbook;
			// Each sheet's index is looked up again because indexes shift after each removal.
			foreach (ISheet copy in templates.Values) {
				book.RemoveSheetAt(book.GetSheetIndex(copy));
			}
			templates.Clear();
		}


		internal void ReportSaveAs(Stream stream)
		{
			CoreComponent.Save(stream);
		}


		internal void ReportSaveAs(string fileName)
		{
			using (FileStream stream = File.Create(fileName)) {
				ReportSaveAs(stream);
			}
		}

		#endregion
		#region "セクション"

		internal void SectionStart(bool isPageRepeat)
		{
			// Uses the current sheet.
			SectionStart(CoreComponent.Sheet.SheetName, isPageRepeat);
		}


		internal void SectionStart(string sheetName, bool isPageRepeat)
		{
			IWorkbook book = CoreComponent.Workbook;
			ISheet sheet = book.GetSheet(sheetName);
			CoreComponent.Sheet = sheet;
			if (templates.TryGetValue(sheetName, out template)) {
				// LastRowNum cannot tell an empty sheet from one holding only row 0, so the row
				// count decides. A second section on the same sheet appends below the existing
				// output and reuses the template.
				outputRow = (sheet.PhysicalNumberOfRows == 0) ? 0 : sheet.LastRowNum + 1;
			} else {
				// The first section on a sheet keeps a hidden copy as its template and clears the sheet.
				template = book.CloneSheet(book.GetSheetIndex(sheet));
				// Hidden, so the HTML, SVG and PDF page lists skip the template.
				book.SetSheetHidden(book.GetSheetIndex(template), SheetState.Hidden);
				templates[sheetName] = template;
				// Walks from the bottom up and removes each existing row.
				for (int row = sheet.LastRowNum; row >= 0; row--) {
					if (sheet.GetRow(row) != null) {
						sheet.RemoveRow(sheet.GetRow(row));
					}
				}
				// Index 0 is removed repeatedly because the remaining regions move down after each
				// removal.
				while (sheet.NumMergedRegions > 0) {
					sheet.RemoveMergedRegion(0);
				}
				outputRow = 0;
			}
			pageRepeat = isPageRepeat;
			headerArea = null;
			detailArea = null;
			footerArea = null;
			// A zero page count makes the first page take the header even when headers do not
			// repeat.
			pageCount = 0;
			sectionOpen = true;
		}


		internal void SectionEnd()
		{
			// Closing the open page adds its footer, raises SectionEndPage and sets its row break.
			if (pageOpen) {
				ClosePage();
			}
			sectionOpen = false;
		}


		internal void SectionHeader(string cell)
		{
			headerArea = Area(cell);
		}


		internal void SectionFooter(string cell)
		{
			footerArea = Area(cell);
		}


		internal SectionDetail SectionDetail(string cell)
		{
			detailArea = Area(cell);
			// The detail area must be set before DetailStart or any detail cell is used.
			return new SectionDetail(this);
		}


		internal void DetailStart()
		{
			// Opens a page, with its header, without copying a detail row.
			OpenPage();
		}


		internal Cell DetailCell(string cell)
		{
			OpenRow();
			// For example, with detail A3:C3 and outputRow 7, the row shift is 5, so "B3" maps to
			// sheet row 7 (B8).
			return Shifted(CellRangeAddress.ValueOf(cell), outputRow - detailArea.FirstRow, 0);
		}


		internal Cell DetailPos(int sx, int sy)
		{
			OpenRow();
			// Positions are relative to the detail area's left column and the current output row.
			return new Cell(CoreComponent.Sheet, outputRow + sy, detailArea.FirstColumn + sx, outputRow + sy, detailArea.FirstColumn + sx);
		}


		internal void DetailNext(bool breakPage)
		{
			// A row with nothing written is still copied and counted. With a maximum of 3, the
			// third Next closes the page.
			OpenRow();
			KeepRow();
			if (breakPage || ((SectionMaxDetailCount > 0) && (detailCount >= SectionMaxDetailCount))) {
				ClosePage();
			}
		}


		internal Cell FooterCell(string cell)
		{
			// Valid once ClosePage has set footerRow, as in a SectionEndPage handler. For footer
			// E1:F1 and detail A3:C3 the column shift is -4, so "F1" lands in column B of the
			// footer row.
			return Shifted(CellRangeAddress.ValueOf(cell), footerRow - footerArea.FirstRow, detailArea.FirstColumn - footerArea.FirstColumn);
		}


		/// <summary>
		/// Returns the cell of a template area moved by the given rows and columns on the output sheet.
		/// </summary>
		private Cell Shifted(CellRangeAddress range, int rowShift, int columnShift)
		{
			return new Cell(CoreComponent.Sheet, range.FirstRow + rowShift, range.FirstColumn + columnShift, range.LastRow + rowShift, range.LastColumn + columnShift);
		}


		private static CellRangeAddress Area(string cell)
		{
			return (cell == "") ? null : CellRangeAddress.ValueOf(cell);
		}


		private static int RowCount(CellRangeAddress area)
		{
			return area.LastRow - area.FirstRow + 1;
		}


		private void OpenPage()
		{
			pageRow = outputRow;
			// The header is copied on the first page, or on every page when pageRepeat is set.
			if ((headerArea != null) && ((pageCount == 0) || pageRepeat)) {
				CopyArea(headerArea, outputRow, headerArea.FirstColumn);
				outputRow += RowCount(headerArea);
			}
			pageCount++;
			detailCount = 0;
			rowOpen = false;
			pageOpen = true;
			// Raised after pageOpen is set, so Pos calls in the handler already map to this page.
			SectionNewPage?.Invoke(this, new SectionNewPageEventArgs(this));
		}


		private void OpenRow()
		{
			if (!pageOpen) {
				OpenPage();
			}
			// rowOpen stops the template row being copied again for each cell written in the same
			// row.
			if (!rowOpen) {
				CopyArea(detailArea, outputRow, detailArea.FirstColumn);
				rowOpen = true;
			}
		}


		private void KeepRow()
		{
			outputRow += RowCount(detailArea);
			detailCount++;
			rowOpen = false;
		}


		private void ClosePage()
		{
			if (rowOpen) {
				KeepRow();
			}
			// With the fill setting on, blank template rows pad the page; for example, two rows
			// with a maximum of 3 add one row.
			while (SectionReportToFill && (SectionMaxDetailCount > 0) && (detailCount < SectionMaxDetailCount)) {
				CopyArea(detailArea, outputRow, detailArea.FirstColumn);
				KeepRow();
			}
			if (footerArea != null) {
				// The footer may sit in the sheet's margin; it is moved to the detail area's left column.
				footerRow = outputRow;
				CopyArea(footerArea, outputRow, detailArea.FirstColumn);
				outputRow += RowCount(footerArea);
			}
			// Raised before the break so a handler can write footer cells through FooterCell.
			SectionEndPage?.Invoke(this, new SectionEndPageEventArgs(this));
			// The break follows the page's last row; the page list used for output splits the
			// sheet there.
			CoreComponent.Sheet.SetRowBreak(outputRow - 1);
			pageOpen = false;
		}


		/// <summary>
		/// Copies the values, cell styles, row heights and inner merged regions of a template area.
		/// </summary>
		private void CopyArea(CellRangeAddress area, int toRow, int toColumn)
		{
			ISheet sheet = CoreComponent.Sheet;
			int rowShift = toRow - area.FirstRow;
			int columnShift = toColumn - area.FirstColumn;
			for (int row = area.FirstRow; row <= area.LastRow; row++) {
				// The target row is created before the template row is checked, so a missing
				// template row leaves an empty row behind.
				IRow target = sheet.GetRow(row + rowShift) ?? sheet.CreateRow(row + rowShift);
				IRow source = template.GetRow(row);
				if (source == null) {
					continue;
				}
				target.Height = source.Height;
				for (int column = area.FirstColumn; column <= area.LastColumn; column++) {
					ICell from = source.GetCell(column);
					if (from == null) {
						continue;
					}
					ICell to = target.GetCell(column + columnShift) ?? target.CreateCell(column + columnShift);
					// The template is a sheet in the same workbook, so its style objects are
					// assigned directly.
					to.CellStyle = from.CellStyle;
					switch (from.CellType) {
						case CellType.String:
							to.SetCellValue(from.StringCellValue);
							break;
						case CellType.Numeric:
							to.SetCellValue(from.NumericCellValue);
							break;
						case CellType.Boolean:
							to.SetCellValue(from.BooleanCellValue);
							break;
						case CellType.Formula:
							// The formula text is copied unchanged; its references are not moved
							// with the row.
							to.SetCellFormula(from.CellFormula);
							break;
						default:
							to.SetBlank();
							break;
					}
				}
			}
			for (int i = 0; i < template.NumMergedRegions; i++) {
				CellRangeAddress merged = template.GetMergedRegion(i);
				// Only merged regions lying wholly inside the area are copied.
				if (area.IsInRange(merged.FirstRow, merged.FirstColumn) && area.IsInRange(merged.LastRow, merged.LastColumn)) {
					sheet.AddMergedRegion(new CellRangeAddress(merged.FirstRow + rowShift, merged.LastRow + rowShift, merged.FirstColumn + columnShift, merged.LastColumn + columnShift));
				}
			}
		}

		#endregion
		#region "出力"

		internal List<string> ReportGetHtml(WebOutputType outputType)
		{
			return CoreComponent.GetHtml((int)outputType, WebScriptPath, WebImagePath, ShowWebHeaderFooter, HyperlinkEnabled);
		}


		internal List<string> ReportGetSvg()
		{
			return CoreComponent.GetSvg();
		}


		internal void ReportSavePdf(Stream stream)
		{
			PdfDocument document = new PdfDocument();
			document.Info.Title = PdfTitle ?? "";
			document.Info.Author = PdfAuthor ?? "";
			document.Info.Subject = PdfSubject ?? "";
			document.Info.Creator = PdfApplication ?? "";
			document.Info.Elements.SetString("/Producer", PdfProducer ?? "");
			// Security settings are applied only when at least one password is set.
			if (!string.IsNullOrEmpty(PdfOwnerPassword) || !string.IsNullOrEmpty(PdfUserPassword)) {
				PdfSecuritySettings security = document.SecuritySettings;
				security.OwnerPassword = PdfOwnerPassword;
				security.UserPassword = PdfUserPassword;
				// With no encryption type set, 128-bit RC4 is used.
				switch (PdfEncryptionType ?? EncryptionType.Rc4Bit128) {
					case EncryptionType.Rc4Bit40:
						document.SecurityHandler.SetEncryptionToV1();
						break;
					case EncryptionType.Aes128:
						document.SecurityHandler.SetEncryptionToV4UsingAES();
						break;
					default:
						document.SecurityHandler.SetEncryptionToV2With128Bits();
						break;
				}
				// With no permit set, all four permissions are granted.
				Permit permit = PdfPermit ?? (Permit.Print | Permit.Modify | Permit.Copy | Permit.Annotation);
				security.PermitPrint = permit.HasFlag(Permit.Print);
				security.PermitModifyDocument = permit.HasFlag(Permit.Modify);
				security.PermitExtractContent = permit.HasFlag(Permit.Copy);
				security.PermitAnnotations = permit.HasFlag(Permit.Annotation);
			}
			CoreComponent.DrawPdf(document, (int)PdfImageType, PdfQuality, PdfPatternQuality, PdfEmbedFonts, PdfEUDCFiles, PdfIsReplaceYenSign);
			// The false argument leaves the stream open for the caller, which closes it.
			document.Save(stream, false);
		}


		internal void ReportSavePdf(string fileName)
		{
			using (FileStream stream = File.Create(fileName)) {
				ReportSavePdf(stream);
			}
		}

		#endregion
	}
}
