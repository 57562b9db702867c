/*
 * Builds test workbooks in memory and reads saved reports back with NPOI. Make writes string rows
 * into Sheet1, skipping null cells and merging A1:B1. Open loads those bytes into a new
 * WebCellReport. Saved writes the report to memory and parses it again, detecting XLS or XLSX, and
 * Text gives a cell's displayed text, or null when the row or cell is missing.
 */
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace JalvoRia.VBReport.Web.Tests
{
	/// <summary>
	/// テスト用のテンプレートを作成し、保存されたレポートを読み戻します。
	/// </summary>
	internal static class Template
	{
		/// <summary>
		/// 文字列の行からテンプレートを作成します。null のセルは作らず、A1:B1 を結合します。
		/// </summary>
		internal static byte[] Make(bool xls, params string[][] rows)
		{
			IWorkbook workbook = xls ? new HSSFWorkbook() : new XSSFWorkbook();
			ISheet sheet = workbook.CreateSheet("Sheet1");
			for (int r = 0; r < rows.Length; r++) {
				IRow row = sheet.CreateRow(r);
				for (int c = 0; c < rows[r].Length; c++) {
					if (rows[r][c] != null) {
						row.CreateCell(c).SetCellValue(rows[r][c]);
					}
				}
			}
			// The merge is added for every template, so each one starts with a single merged
			// region.
			sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 1));
			MemoryStream stream = new MemoryStream();
			workbook.Write(stream, true);
			return stream.ToArray();
		}


		/// <summary>
		/// テンプレートを開いたレポートを返します。
		/// </summary>
		internal static WebCellReport Open(bool xls, params string[][] rows)
		{
			WebCellReport report = new WebCellReport();
			report.Report.File(new MemoryStream(Make(xls, rows)));
			return report;
		}


		/// <summary>
		/// 保存したレポートを読み戻します。
		/// </summary>
		internal static IWorkbook Saved(WebCellReport report)
		{
			MemoryStream stream = new MemoryStream();
			report.Report.SaveAs(stream);
			// Rewind so that WorkbookFactory parses from the first byte.
			stream.Position = 0;
			return WorkbookFactory.Create(stream);
		}


		/// <summary>
		/// セルの表示文字列を返します。
		/// </summary>
		internal static string Text(ISheet sheet, int row, int column)
		{
			ICell cell = sheet.GetRow(row)?.GetCell(column);
			// DataFormatter returns the text as displayed, so a numeric 7 becomes "7" and tests
			// can compare strings.
			return (cell == null) ? null : new DataFormatter().FormatCellValue(cell);
		}
	}
}
