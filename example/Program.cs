/*
 * Builds a sales report from template.xlsx next to the executable and writes it as XLSX, HTML, SVG
 * and PDF into the folder named by the first argument. It fills two heading cells and sets up the
 * page, then lays out a paged list on the List sheet. A running quantity total is reset when each
 * page starts and written into the page footer when the page ends. The report is started and its
 * file read before any cell is written, and it is ended before any output is saved.
 */
using System;
using System.Drawing.Printing;
using System.IO;

namespace JalvoRia.VBReport.Web.Example
{
	/// <summary>
	/// テンプレートからレポートを作成して保存する例です。
	/// </summary>
	internal static class Program
	{
		/// <summary>
		/// 引数のフォルダにレポートを保存します。
		/// </summary>
		private static void Main(string[] args)
		{
			// With no argument the output goes to the current directory.
			string folder = (args.Length > 0) ? args[0] : ".";
			// Does nothing if the folder already exists, so the program can be run again on the
			// same folder.
			Directory.CreateDirectory(folder);
			WebCellReport report = new WebCellReport();
			report.FileName = Path.Combine(AppContext.BaseDirectory, "template.xlsx");
			report.Report.Start();
			report.Report.File();

			report.Cell("B2").Value = DateTime.Today.ToString("yyyy-MM-dd");
			report.Cell("B3").Value = "Example Trading Co.";
			report.PageAttr.Size(PageOrientation.Portrait, 100, PaperKind.A4);
			report.PageAttr.Margin(20, 20, 25, 25, 10, 10);
			report.PageAttr.Header("", "Sales report", "");
			report.PageAttr.Footer("Example Trading Co.", "", "");

			// A section over sample records on the List sheet: header A1:C2, detail A3:C3 and the
			// page total in the margin at E1:F1.
			string[] names = { "Apples", "Pears", "Plums", "Figs", "Dates" };
			int total = 0;
			// A new page starts when the first detail value is written after the previous page
			// closed, so this reset comes before that record's quantity is added.
			report.SectionNewPage += (sender, e) => total = 0;
			// F1 is given in template coordinates and placed on the footer row of the page just
			// closed. With three records a page, the footers read 1+2+3 = 6 and 4+5 = 9.
			report.SectionEndPage += (sender, e) => e.Footer.Cell("F1").Value = total;
			report.Section.Start("List", true);
			report.Section.Header("A1:C2");
			report.Section.Footer("E1:F1");
			// Five names with three details a page give two pages, three rows and two rows.
			report.Section.MaxDetailCount = 3;
			SectionDetail detail = report.Section.Detail("A3:C3");
			detail.Start();
			for (int i = 0; i < names.Length; i++) {
				detail.Pos(0, 0).Value = names[i];
				detail.Pos(1, 0).Value = i + 1;
				detail.Pos(2, 0).Value = (i + 1) * 120;
				total += i + 1;
				detail.Next();
			}
			report.Section.End();

			report.Report.End();
			report.Report.SaveAs(Path.Combine(folder, "report.xlsx"));
			report.WebOption.ShowHeaderFooter = true;
			// GetHtml returns one string per page, so the pages are separated by a rule.
			// ShowHeaderFooter is set first so that this HTML includes each page's print header
			// and footer.
			File.WriteAllText(Path.Combine(folder, "report.html"), "<html><body>\n" + string.Join("<hr>\n", report.Report.GetHtml()) + "</body></html>\n");
			// Only the first page's svg element is written.
			File.WriteAllText(Path.Combine(folder, "report.svg"), report.Report.GetSvg()[0]);
			report.PdfOption.Title = "Sales report";
			report.Report.SavePdf(Path.Combine(folder, "report.pdf"));
			Console.WriteLine("saved to " + Path.GetFullPath(folder));
		}
	}
}
