using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// レポートを提供します。
	/// </summary>
	public class Report
	{
		/// <summary>
		/// Each method forwards to the parent; the underscore-prefixed methods do the same thing as
		/// their unprefixed versions.
		/// </summary>
		private WebCellReport parentComponent;


		/// <summary>
		/// レポートクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="parent">親コンポーネントの参照。</param>
		public Report(WebCellReport parent)
		{
			parentComponent = parent;
		}


		/// <summary>
		/// <para>指定したファイルを使ってレポートを作成する指示をします。</para>
		/// <para>ファイル名はビューの設定から取得します。</para>
		/// </summary>
		public void Start()
		{
			// An empty file name is passed, so the template name comes from the view settings.
			parentComponent.ReportStart(ViewMode.None, "");
		}


		/// <summary>
		/// <para>指定したファイルを使ってレポートを作成する指示をします。</para>
		/// <para>ファイル名はビューの設定から取得します。</para>
		/// </summary>
		/// <param name="viewMode">ビューモードを指定します。</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Start(ViewMode viewMode)
		{
			parentComponent.ReportStart(viewMode, "");
		}


		/// <summary>
		/// <para>既存のワークにデータをフィルを使ってレポートを作成する指示をします。</para>
		/// </summary>
		public void File()
		{
			parentComponent.ReportFile();
		}


		/// <summary>
		/// <para>既存のワークにデータをフィルを使ってレポートを作成する指示をします。</para>
		/// </summary>
		public void _File()
		{
			parentComponent.ReportFile();
		}


		/// <summary>
		/// <para>指定したファイルを使ってレポートを作成する指示をします。</para>
		/// </summary>
		/// <param name="stream">ストリームデータを指定します。</param>
		public void File(Stream stream)
		{
			// The stream is read from its position to its end, however many reads that takes, so
			// it must be seekable and hold no more than int.MaxValue bytes. An empty stream makes
			// bytes[0] throw.
			byte[] bytes = new byte[(int)(stream.Length - stream.Position)];
			stream.ReadExactly(bytes, 0, bytes.Length);
			// If the first two bytes are 208 and 207 (0xD0 0xCF), the file is taken as a
			// compound-document XLS; anything else, including a non-spreadsheet file, is treated
			// as XLSX.
			if ((bytes[0] == 208) && (bytes[1] == 207)) {
				// Compound Document File - XLS形式
				parentComponent.ExcelFileType = ExcelFileType.Xls;
			} else {
				// XLSX形式
				parentComponent.ExcelFileType = ExcelFileType.Xlsx;
			}
			// ExcelFileType must be set before the bytes are handed over, because the parent reads
			// the format from it.
			parentComponent.ReportStream(bytes);
		}


		/// <summary>
		/// <para>指定したファイルを使ってレポートを作成する指示をします。</para>
		/// </summary>
		/// <param name="stream">ストリームデータを指定します。</param>
		public void _File(Stream stream)
		{
			// This method does the same as File(Stream): the rest of the stream is read and the
			// file type is detected before the bytes are passed on.
			byte[] bytes = new byte[(int)(stream.Length - stream.Position)];
			stream.ReadExactly(bytes, 0, bytes.Length);
			if ((bytes[0] == 208) && (bytes[1] == 207)) {
				// Compound Document File - XLS形式
				parentComponent.ExcelFileType = ExcelFileType.Xls;
			} else {
				// XLSX形式
				parentComponent.ExcelFileType = ExcelFileType.Xlsx;
			}
			parentComponent.ReportStream(bytes);
		}


		/// <summary>
		/// <para>テンプレートファイルなしでレポートを作成する指示をします。</para>
		/// </summary>
		/// <param name="version">バージョンの指定。</param>
		public void Create(ExcelVersion version)
		{
			parentComponent.ReportCreate(version);
		}


		/// <summary>
		/// <para>テンプレートファイルなしでレポートを作成する指示をします。</para>
		/// </summary>
		/// <param name="version">バージョンの指定。</param>
		public void _Create(ExcelVersion version)
		{
			parentComponent.ReportCreate(version);
		}


		/// <summary>
		/// <para>テンプレートファイルをバイト配列から作成する指示をします。</para>
		/// </summary>
		/// <param name="bytes">配列を指定します。</param>
		public void Embed(Byte[] bytes)
		{
			// An empty or one-byte array throws here, because the check reads two bytes without
			// testing the length first.
			if ((bytes[0] == 208) && (bytes[1] == 207)) {
				// Compound Document File - XLS形式
				parentComponent.ExcelFileType = ExcelFileType.Xls;
			} else {
				// XLSX形式
				parentComponent.ExcelFileType = ExcelFileType.Xlsx;
			}
			parentComponent.ReportEmbed(bytes);
		}


		/// <summary>
		/// <para>テンプレートファイルをストリームから作成する指示をします。</para>
		/// </summary>
		/// <param name="stream">ストリームを指定します。</param>
		public void Embed(Stream stream)
		{
			// The stream is read the same way as in File(Stream), but the bytes go to ReportEmbed
			// instead of ReportStream.
			byte[] bytes = new byte[(int)(stream.Length - stream.Position)];
			stream.ReadExactly(bytes, 0, bytes.Length);
			if ((bytes[0] == 208) && (bytes[1] == 207)) {
				// Compound Document File - XLS形式
				parentComponent.ExcelFileType = ExcelFileType.Xls;
			} else {
				// XLSX形式
				parentComponent.ExcelFileType = ExcelFileType.Xlsx;
			}
			parentComponent.ReportEmbed(bytes);
		}


		/// <summary>
		/// レポート終了指示を行います。
		/// </summary>
		public void End()
		{
			parentComponent.ReportEnd();
		}


		/// <summary>
		/// ファイル出力終了指示を行います。
		/// </summary>
		public void _End()
		{
			parentComponent.ReportEnd();
		}


		/// <summary>
		/// 指定したファイル名でレポートを保存する指示をします。
		/// </summary>
		/// <param name="stream">ストリームを指定します。</param>
		public void SaveAs(Stream stream)
		{
			parentComponent.ReportSaveAs(stream);
		}


		/// <summary>
		/// 指定したファイル名でレポートを保存する指示をします。
		/// </summary>
		/// <param name="fileName">保存場所とファイル名を指定します。</param>
		public void SaveAs(string fileName)
		{
			parentComponent.ReportSaveAs(fileName);
		}


		/// <summary>
		/// レポートを取得します。
		/// </summary>
		/// <returns>レポートの取得</returns>
		public List<String> GetHtml()
		{
			// This overload is GetHtml with WebOutputType.Normal.
			return parentComponent.ReportGetHtml(WebOutputType.Normal);
		}


		/// <summary>
		/// HTMLタグ形式の配列を取得します。
		/// </summary>
		/// <param name="outputType">出力形式</param>
		/// <returns>HTMLタグ形式の配列</returns>
		public List<String> GetHtml(WebOutputType outputType)
		{
			return parentComponent.ReportGetHtml(outputType);
		}


		/// <summary>
		/// svgタグ形式の配列を出力します。
		/// </summary>
		/// <returns>svgタグ形式の配列</returns>
		public List<String> GetSvg()
		{
			return parentComponent.ReportGetSvg();
		}


		/// <summary>
		/// 指定したファイル名でPDFを保存する指示をします。
		/// </summary>
		/// <param name="stream">ストリームを指定します。</param>
		public void SavePdf(Stream stream)
		{
			parentComponent.ReportSavePdf(stream);
		}


		/// <summary>
		/// 指定したファイル名でPDFを保存する指示をします。
		/// </summary>
		/// <param name="fileName">保存場所とファイル名を指定します。</param>
		public void SavePdf(string fileName)
		{
			parentComponent.ReportSavePdf(fileName);
		}
	}
}
