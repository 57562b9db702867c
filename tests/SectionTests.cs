/*
 * Lays out header, detail and footer row blocks from a template sheet through report.Section, then
 * checks the saved rows, values, row breaks and merged regions. Rows puts header text in rows 1–2,
 * a "-" detail marker in A3, and "Total" in E1 as the footer block. Template.Make also merges
 * A1:B1, so the merged-region count follows the number of header copies. The SectionNewPage and
 * SectionEndPage handlers fill cells on each page.
 */
using System.Linq;
using NPOI.SS.UserModel;
using Xunit;

namespace JalvoRia.VBReport.Web.Tests
{
	/// <summary>
	/// セクションのページ割りのテストです。
	/// </summary>
	public class SectionTests
	{
		/// <summary>
		/// Header A1:C2, detail A3:C3 and a footer E1:F1 in the sheet's margin.
		/// </summary>
		private static readonly string[][] Rows = {
			new[] { "Title", null, null, null, "Total", null },
			new[] { "Name", "Qty", "Page" },
			new[] { "-" },
		};


		[Fact]
		public void SectionLaysOutRecordsAcrossPages()
		{
			WebCellReport report = Template.Open(false, Rows);
			int page = 0;
			double total = 0;
			// Each new page gets a page number in C2 and a reset running total, which the end-page
			// handler then writes into the footer.
			report.SectionNewPage += (sender, e) => {
				Assert.Same(report, sender);
				e.Header.Cell("C2").Value = "p" + ++page;
				total = 0;
			};
			report.SectionEndPage += (sender, e) => e.Footer.Cell("F1").Value = total;
			report.Section.Start("Sheet1", true);
			report.Section.Header("A1:C2");
			report.Section.Footer("E1:F1");
			// With a limit of 2, the five records split into pages of 2, 2 and 1. Each page is two
			// header rows, its details and one footer row.
			report.Section.MaxDetailCount = 2;
			SectionDetail detail = report.Section.Detail("A3:C3");
			detail.Start();
			for (int i = 1; i <= 5; i++) {
				detail.Cell("A3").Value = "item" + i;
				detail.Pos(1, 0).Value = i;
				total += i;
				detail.Next();
			}
			report.Section.End();
			report.Report.End();

			ISheet sheet = Template.Saved(report).GetSheetAt(0);
			// Page one fills rows 0–4 and page two starts at row 5, so "p2" lands at row 6, column
			// C.
			Assert.Equal(new[] { "Title", "Name", "item1", "item2", "Total", "Title", "Name", "item3", "item4", "Total", "Title", "Name", "item5", "Total" },
				Enumerable.Range(0, 14).Select(row => Template.Text(sheet, row, 0)));
			Assert.Equal("p2", Template.Text(sheet, 6, 2));
			// The footer is copied from column A, with the page total in column B: 3 + 4 = 7 on
			// page two and 5 on page three.
			Assert.Equal("7", Template.Text(sheet, 9, 1));
			Assert.Equal("5", Template.Text(sheet, 13, 1));
			// Column E of the first footer row stays empty, because the footer block is moved to
			// column A.
			Assert.Null(Template.Text(sheet, 4, 4));
			// The breaks fall on the last row of each page.
			Assert.Equal(new[] { 4, 9, 13 }, sheet.RowBreaks);
			// Three merged regions, one per copied header.
			Assert.Equal(3, sheet.NumMergedRegions);
		}


		[Fact]
		public void BreakAndFillAndNoRepeatShapeThePages()
		{
			WebCellReport report = Template.Open(false, Rows);
			report.Section.Start(false);
			report.Section.Header("A1:C2");
			report.Section.Footer("E1:F1");
			report.Section.MaxDetailCount = 3;
			// ReportToFill pads each page to MaxDetailCount with template detail rows, which
			// appear as the "-" markers.
			report.Section.ReportToFill = true;
			SectionDetail detail = report.Section.Detail("A3:C3");
			detail.Start();
			detail.Pos(0, 0).Value = "first";
			// Next(true) ends the page after the first record.
			detail.Next(true);
			detail.Pos(0, 0).Value = "second";
			report.Report.End();

			ISheet sheet = Template.Saved(report).GetSheetAt(0);
			// Only page one carries the header: page two starts straight with "second" at row 6,
			// and the breaks fall at rows 5 and 9.
			Assert.Equal(new[] { "Title", "Name", "first", "-", "-", "Total", "second", "-", "-", "Total" },
				Enumerable.Range(0, 10).Select(row => Template.Text(sheet, row, 0)));
			Assert.Equal(new[] { 5, 9 }, sheet.RowBreaks);
		}


		[Fact]
		public void SecondSectionContinuesBelowTheFirstAndEndRemovesTemplates()
		{
			WebCellReport report = Template.Open(true, Rows);
			report.Section.Start("Sheet1", true);
			report.Section.Header("A1:C1");
			SectionDetail detail = report.Section.Detail("A3:C3");
			detail.Start();
			detail.Pos(0, 0).Value = "one";
			report.Section.End();
			report.Section.Start("Sheet1", true);
			// Empty strings give the second section no header and no footer, so it consists of its
			// detail alone.
			report.Section.Header("");
			report.Section.Footer("");
			detail = report.Section.Detail("A2:C2");
			detail.Start();
			// Next on an unwritten record outputs the A2:C2 template row unchanged, which holds
			// "Name".
			detail.Next();
			report.Report.End();

			IWorkbook saved = Template.Saved(report);
			ISheet sheet = saved.GetSheetAt(0);
			Assert.Equal(1, saved.NumberOfSheets);
			// The first section takes rows 0–1 and the second continues at row 2. The template
			// rows below are not kept, and each section ends with a break, at rows 1 and 2.
			Assert.Equal(new[] { "Title", "one", "Name" }, Enumerable.Range(0, 3).Select(row => Template.Text(sheet, row, 0)));
			Assert.Equal(new[] { 1, 2 }, sheet.RowBreaks);
		}
	}
}
