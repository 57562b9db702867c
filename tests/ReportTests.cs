/*
 * Drives the report life cycle against templates built by Template: opening from a path or a
 * stream, writing cells by address, range and position, saving, and reading the result back with
 * NPOI. Asserts mostly inspect the saved workbook rather than the report's own state. The
 * page-attribute test also checks that ErrorNo turns nonzero on an invalid call and that the
 * earlier settings still reach the saved sheet.
 */
using System;
using System.Drawing.Printing;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace JalvoRia.VBReport.Web.Tests
{
	/// <summary>
	/// レポートの作成、セルとページ属性のテストです。
	/// </summary>
	public class ReportTests
	{
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void TemplateIsFilledSavedAndReadBack(bool xls)
		{
			// The format flag is part of the file name, so the XLS and XLSX cases write separate
			// files.
			string path = Path.Combine(Path.GetTempPath(), "template-" + xls + (xls ? ".xls" : ".xlsx"));
			File.WriteAllBytes(path, Template.Make(xls, new[] { "Title" }));
			WebCellReport report = new WebCellReport();
			report.FileName = path;
			report.Report.Start();
			report.Report.File();
			report.Cell("B2").Value = 42;
			// A range value fills every cell of A3:B4, and B4 (row 3, column 1) is read back.
			report.Cell("A3:B4").Value = "x";
			// Pos takes column then row, both zero-based, so Pos(2, 0) is C1 and Pos(3, 0) is D1,
			// as the row-0 asserts show. The null value leaves D1 blank.
			report.Pos(2, 0).Value = true;
			report.Pos(3, 0).Value = null;
			// An int written to a cell reads back as the double 42.0.
			Assert.Equal(42.0, report.Cell("B2").Value);
			report.Report.End();

			IWorkbook saved = Template.Saved(report);
			// The saved format follows the template: .xls gives HSSF and .xlsx gives XSSF.
			Assert.IsType(xls ? typeof(HSSFWorkbook) : typeof(XSSFWorkbook), saved);
			ISheet sheet = saved.GetSheetAt(0);
			// A1 still holds the template text, so cells that are not written keep their contents.
			Assert.Equal("Title", Template.Text(sheet, 0, 0));
			Assert.Equal(42, sheet.GetRow(1).GetCell(1).NumericCellValue);
			Assert.Equal("x", Template.Text(sheet, 3, 1));
			Assert.True(sheet.GetRow(0).GetCell(2).BooleanCellValue);
			Assert.Equal(CellType.Blank, sheet.GetRow(0).GetCell(3).CellType);
		}


		[Fact]
		public void StreamsAreReadWholeFromTheirPosition()
		{
			byte[] template = Template.Make(true, new[] { "Title" });
			// The template starts after three padding bytes and the stream is positioned at 3, so
			// each open call must begin at the current position. ChunkedStream returns at most 100
			// bytes per read, so a single read would truncate the workbook.
			byte[] bytes = new byte[template.Length + 3];
			template.CopyTo(bytes, 3);
			// File, _File and Embed each get the same offset, chunked input.
			Action<Report, Stream>[] opens = { (r, s) => r.File(s), (r, s) => r._File(s), (r, s) => r.Embed(s) };
			foreach (Action<Report, Stream> open in opens) {
				WebCellReport report = new WebCellReport();
				ChunkedStream stream = new ChunkedStream(bytes);
				stream.Position = 3;
				open(report.Report, stream);
				Assert.Equal("Title", report.Cell("A1").Value);
			}
		}


		[Fact]
		public void CreateMakesAnEmptyWorkbookOfTheVersion()
		{
			WebCellReport report = new WebCellReport();
			// Creating with no template yields exactly one sheet, here in XLS format.
			report.Report.Create(ExcelVersion.Xls);
			report.Pos(0, 0).Value = "made";
			report.Report.End();

			IWorkbook saved = Template.Saved(report);
			Assert.IsType<HSSFWorkbook>(saved);
			Assert.Equal(1, saved.NumberOfSheets);
			Assert.Equal("made", Template.Text(saved.GetSheetAt(0), 0, 0));
		}


		[Fact]
		public void PageAttributesAreSavedAndABadArgumentLeavesThem()
		{
			WebCellReport report = new WebCellReport();
			// Setting a page attribute before any workbook is open makes ErrorNo nonzero.
			report.PageAttr.Center = PageCenter.Both;
			Assert.NotEqual(0, report.ErrorNo);

			report.Report.Create(ExcelVersion.Xlsx);
			report.PageAttr.Center = PageCenter.Horizontal;
			report.PageAttr.PageOrder = PageOrder.OverThenDown;
			report.PageAttr.Size(PageOrientation.Landscape, 80, PaperKind.A3);
			report.PageAttr.Margin(10, 20, 30, 40, 5, 6);
			report.PageAttr.Header("L", "C", "R");
			report.PageAttr.Footer("", "Page", "");
			report.PageAttr.PrintArea(1, 1, 3, 10);
			report.PageAttr.PrintTitle(1, 2, 1, 1);
			Assert.Equal(0, report.ErrorNo);
			// Scale 500 is rejected, and the saved scale stays 80.
			report.PageAttr.Size(PageOrientation.Portrait, 500, PaperKind.A4);
			Assert.NotEqual(0, report.ErrorNo);
			// A start column of 3 after an end column of 1 is rejected, and the print area stays
			// A1:C10.
			report.PageAttr.PrintArea(3, 1, 1, 10);
			Assert.NotEqual(0, report.ErrorNo);

			ISheet sheet = Template.Saved(report).GetSheetAt(0);
			Assert.True(sheet.HorizontallyCenter);
			Assert.False(sheet.VerticallyCenter);
			// OverThenDown is saved as LeftToRight.
			Assert.True(sheet.PrintSetup.LeftToRight);
			Assert.True(sheet.PrintSetup.Landscape);
			Assert.Equal(80, sheet.PrintSetup.Scale);
			Assert.Equal((short)PaperKind.A3, sheet.PrintSetup.PaperSize);
			// Margins are given in millimetres and saved in inches, so 20 mm becomes 20 / 25.4 ≈
			// 0.787. The second Margin argument is the right margin and the sixth is the footer
			// margin.
			Assert.Equal(20 / 25.4, sheet.GetMargin(MarginType.RightMargin), 3);
			Assert.Equal(6 / 25.4, sheet.PrintSetup.FooterMargin, 3);
			Assert.Equal("C", sheet.Header.Center);
			Assert.Equal("Page", sheet.Footer.Center);
			Assert.Equal("Sheet1!$A$1:$C$10", sheet.Workbook.GetPrintArea(0));
			// PrintTitle(1, 2, 1, 1) yields repeating rows 1:2.
			Assert.Equal("1:2", sheet.RepeatingRows.FormatAsString());
		}
	}
}
