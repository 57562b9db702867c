using System;
using System.Drawing.Printing;
using System.IO;
using JalvoRia.VBReport.Web;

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
			string folder = (args.Length > 0) ? args[0] : ".";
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
			report.PageAttr.Footer("", "&P / &N", "");

			report.Report.End();
			report.Report.SaveAs(Path.Combine(folder, "report.xlsx"));
			Console.WriteLine("saved to " + Path.GetFullPath(folder));
		}
	}
}
