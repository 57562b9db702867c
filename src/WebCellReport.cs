using System;
using System.Collections.Generic;
using System.IO;
using NPOI.SS.Util;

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
			return new Cell(CoreComponent.Sheet, sy, sx, ey, ex);
		}


		internal void ReportStart(ViewMode viewMode, string fileName)
		{
			CoreComponent.Close();
			reportFileName = (fileName == "") ? FileName : fileName;
		}


		internal void ReportFile()
		{
			using (FileStream stream = File.OpenRead(reportFileName)) {
				Report.File(stream);
			}
		}


		internal void ReportStream(byte[] bytes)
		{
			CoreComponent.Open(bytes, ExcelFileType == ExcelFileType.Xls);
		}


		internal void ReportEmbed(byte[] bytes)
		{
			CoreComponent.Open(bytes, ExcelFileType == ExcelFileType.Xls);
		}


		internal void ReportCreate(ExcelVersion version)
		{
			ExcelFileType = (version == ExcelVersion.Xls) ? ExcelFileType.Xls : ExcelFileType.Xlsx;
			CoreComponent.Create(version == ExcelVersion.Xls);
		}


		internal void ReportEnd()
		{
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
			throw new NotSupportedException();
		}


		internal void SectionStart(string sheetName, bool isPageRepeat)
		{
			throw new NotSupportedException();
		}


		internal void SectionEnd()
		{
			throw new NotSupportedException();
		}


		internal void SectionHeader(string cell)
		{
			throw new NotSupportedException();
		}


		internal void SectionFooter(string cell)
		{
			throw new NotSupportedException();
		}


		internal SectionDetail SectionDetail(string cell)
		{
			throw new NotSupportedException();
		}


		internal void DetailStart()
		{
			throw new NotSupportedException();
		}


		internal Cell DetailCell(string cell)
		{
			throw new NotSupportedException();
		}


		internal Cell DetailPos(int sx, int sy)
		{
			throw new NotSupportedException();
		}


		internal void DetailNext(bool breakPage)
		{
			throw new NotSupportedException();
		}


		internal Cell FooterCell(string cell)
		{
			throw new NotSupportedException();
		}

		#endregion
		#region "出力"

		internal List<string> ReportGetHtml(WebOutputType outputType)
		{
			throw new NotSupportedException();
		}


		internal List<string> ReportGetSvg()
		{
			throw new NotSupportedException();
		}


		internal void ReportSavePdf(Stream stream)
		{
			throw new NotSupportedException();
		}


		internal void ReportSavePdf(string fileName)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
