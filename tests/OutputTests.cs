/*
 * Builds a small two-page XLSX workbook in memory, loads it into a WebCellReport, and checks the
 * HTML, SVG and PDF renderings against it. Every test calls Open, so option changes made in one
 * test never reach another. Within a test, options are changed after a first render and the same
 * report is rendered again. This checks that output follows the current options, not the ones set
 * earlier.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;

namespace JalvoRia.VBReport.Web.Tests
{
	/// <summary>
	/// HTML、SVG と PDF 出力のテストです。
	/// </summary>
	public class OutputTests
	{
		/// <summary>
		/// Two pages, split after row 2: text to escape and a number, then a hyperlink and a backslash.
		/// </summary>
		private static WebCellReport Open()
		{
			XSSFWorkbook workbook = new XSSFWorkbook();
			ISheet sheet = workbook.CreateSheet("Sheet1");
			IRow row = sheet.CreateRow(0);
			row.CreateCell(0).SetCellValue("a<b");
			row.CreateCell(1).SetCellValue(1.5);
			ICell link = sheet.CreateRow(2).CreateCell(0);
			link.SetCellValue("link");
			link.Hyperlink = new XSSFHyperlink(HyperlinkType.Url) { Address = "https://example.com/" };
			sheet.CreateRow(3).CreateCell(0).SetCellValue(@"C:\dir");
			// SetRowBreak(1) breaks after zero-based row 1, so rows 0–1 form page one and rows 2–3
			// form page two; row 1 itself is left empty.
			sheet.SetRowBreak(1);
			MemoryStream stream = new MemoryStream();
			workbook.Write(stream, true);
			// Rewind so the report reads the workbook from its first byte.
			stream.Position = 0;
			WebCellReport report = new WebCellReport();
			report.Report.File(stream);
			// Only the centre part of the header and footer is set, and that centre text is what
			// the HTML and SVG asserts look for.
			report.PageAttr.Header("", "Head", "");
			report.PageAttr.Footer("", "Foot", "");
			return report;
		}


		[Fact]
		public void HtmlFollowsEachWebOption()
		{
			WebCellReport report = Open();
			report.WebOption.ScriptPath = "report.js";
			report.WebOption.ImagePath = "images/";
			report.WebOption.ShowHeaderFooter = true;
			report.WebOption.HyperlinkEnabled = true;
			List<string> pages = report.Report.GetHtml();
			Assert.Equal(2, pages.Count);
			// The '<' in A1 must come out escaped as &lt;, and the number must come out as plain
			// 1.5.
			Assert.Contains("<td>a&lt;b</td><td>1.5</td>", pages[0]);
			// The hyperlink cell is on page two, so its text must not leak into page one.
			Assert.DoesNotContain("link", pages[0]);
			Assert.Contains("<script src=\"report.js\"></script>", pages[1]);
			Assert.Contains("<span>Head</span>", pages[1]);
			Assert.Contains("<span>Foot</span>", pages[1]);
			Assert.Contains("<a href=\"https://example.com/\">link</a>", pages[1]);

			// Clearing the script path and turning headers and hyperlinks off must drop the script
			// tag and the header text, and must write the link as a plain cell.
			report.WebOption.ScriptPath = "";
			report.WebOption.ShowHeaderFooter = false;
			report.WebOption.HyperlinkEnabled = false;
			string page = report.Report.GetHtml(WebOutputType.Normal)[1];
			Assert.DoesNotContain("<script", page);
			Assert.DoesNotContain("Head", page);
			Assert.Contains("<td>link</td>", page);
		}


		[Fact]
		public void SvgPagesHaveThePaperSizeAndTheText()
		{
			WebCellReport report = Open();
			report.PageAttr.Size(PageOrientation.Landscape, PaperKind.A4);
			// Judging by the A1:C10 print area asserted in ReportTests, PrintArea(1, 1, 1, 4)
			// selects A1:A4. That is why the 1.5 in column B is absent from the SVG.
			report.PageAttr.PrintArea(1, 1, 1, 4);
			List<string> pages = report.Report.GetSvg();
			Assert.Equal(2, pages.Count);
			// Landscape A4 swaps the portrait dimensions to 297mm wide by 210mm high.
			Assert.Contains("width=\"297mm\" height=\"210mm\"", pages[0]);
			Assert.Contains(">a&lt;b</text>", pages[0]);
			Assert.Contains(">Head</text>", pages[0]);
			Assert.DoesNotContain("1.5", pages[0]);
			Assert.Contains(">link</text>", pages[1]);

			// SizeFree gives a custom size in millimetres, and the SVG must use it for both width
			// and height.
			report.PageAttr.SizeFree(100, 150, "Card");
			Assert.Contains("width=\"100mm\" height=\"150mm\"", report.Report.GetSvg()[1]);
		}


		[Fact]
		public void PdfHasItsInformationPasswordAndPermissions()
		{
			WebCellReport report = Open();
			report.PdfOption.Title = "Sales";
			report.PdfOption.Author = "Tester";
			report.PdfOption.Subject = "Report";
			report.PdfOption.Application = "Example";
			report.PdfOption.Producer = "Maker";
			report.PdfOption.IsReplaceYenSign = true;
			report.PdfOption.OwnerPassword = "owner";
			report.PdfOption.UserPassword = "user";
			report.PdfOption.EncryptionType = PdfEncryptionType.Aes128;
			report.PdfOption.Permit = PdfPermit.Print | PdfPermit.Copy;
			MemoryStream stream = new MemoryStream();
			report.Report.SavePdf(stream);

			// Opening without a password must fail, which shows the user password was applied.
			Assert.ThrowsAny<Exception>(() => PdfReader.Open(new MemoryStream(stream.ToArray()), PdfDocumentOpenMode.Import));
			PdfDocument document = PdfReader.Open(new MemoryStream(stream.ToArray()), "user", PdfDocumentOpenMode.Import);
			Assert.Equal(2, document.PageCount);
			Assert.Equal("Sales", document.Info.Title);
			Assert.Equal("Tester", document.Info.Author);
			Assert.Equal("Report", document.Info.Subject);
			Assert.Equal("Example", document.Info.Creator);
			// PDFsharp keeps its own name as Producer and records the requested producer in
			// parentheses.
			Assert.Matches("^PDFsharp .*\\(Original: Maker\\)$", document.Info.Producer);
			// Print | Copy grants printing and content extraction, while modification and
			// annotations stay denied.
			Assert.True(document.SecuritySettings.PermitPrint);
			Assert.False(document.SecuritySettings.PermitModifyDocument);
			Assert.True(document.SecuritySettings.PermitExtractContent);
			Assert.False(document.SecuritySettings.PermitAnnotations);
		}
	}
}
