/*
 * Wraps a fixed rectangle of cells on an NPOI sheet. WebCellReport's Pos and Shifted methods
 * create instances with 0-based, inclusive bounds. Reading looks only at the top-left cell and
 * never creates rows or cells. Writing puts one value into every cell of the rectangle and creates
 * any missing rows or cells.
 */
using System;
using NPOI.SS.UserModel;

namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// シート上のセルの矩形領域を提供します。
	/// </summary>
	public class Cell
	{
		#region "フィールド"

		/// <summary>
		/// The rectangle is fixed when the cell object is made; its bounds are 0-based and inclusive.
		/// </summary>
		private ISheet sheet;
		private int firstRow;
		private int firstColumn;
		private int lastRow;
		private int lastColumn;

		#endregion
		#region "メソッド"

		/// <summary>
		/// セルクラスの新しいインスタンスを初期化します。
		/// </summary>
		internal Cell(ISheet sheet, int firstRow, int firstColumn, int lastRow, int lastColumn)
		{
			this.sheet = sheet;
			this.firstRow = firstRow;
			this.firstColumn = firstColumn;
			this.lastRow = lastRow;
			this.lastColumn = lastColumn;
		}


		/// <summary>
		/// 指定した位置のセルを取得し、なければ作成します。
		/// </summary>
		private ICell GetOrCreate(int row, int column)
		{
			// NPOI returns null for rows and cells that were never created, so both are created on
			// demand before a value is written.
			IRow sheetRow = sheet.GetRow(row) ?? sheet.CreateRow(row);
			return sheetRow.GetCell(column) ?? sheetRow.CreateCell(column);
		}

		#endregion
		#region "プロパティ"

		/// <summary>
		/// 領域のすべてのセルに値を設定し、左上のセルの値を取得します。
		/// </summary>
		public object Value {
			get {
				// A missing row or cell reads as null; nothing is created by reading.
				ICell cell = sheet.GetRow(firstRow)?.GetCell(firstColumn);
				if (cell == null) {
					return null;
				}
				// A formula cell is reported by the type of its cached result, so a formula that
				// last evaluated to 42 reads as the double 42.
				CellType type = (cell.CellType == CellType.Formula) ? cell.CachedFormulaResultType : cell.CellType;
				switch (type) {
					case CellType.String:
						return cell.StringCellValue;
					case CellType.Numeric:
						return cell.NumericCellValue;
					case CellType.Boolean:
						return cell.BooleanCellValue;
					default:
						// Blank and error cells, and other types, read as null.
						return null;
				}
			}
			set {
				// Computed once outside the loops. An enum reports its underlying type's code, so
				// enum values are written as numbers.
				TypeCode code = (value == null) ? TypeCode.Empty : Type.GetTypeCode(value.GetType());
				// Every cell in the rectangle gets the same value, so "B2:D4" writes nine cells.
				for (int row = firstRow; row <= lastRow; row++) {
					for (int column = firstColumn; column <= lastColumn; column++) {
						ICell cell = GetOrCreate(row, column);
						if (value == null) {
							cell.SetBlank();
						} else if (value is bool flag) {
							cell.SetCellValue(flag);
						} else if (value is DateTime date) {
							cell.SetCellValue(date);
						} else if ((code >= TypeCode.SByte) && (code <= TypeCode.Decimal)) {
							cell.SetCellValue(Convert.ToDouble(value));
						} else {
							// Strings and any other object are written as their ToString text.
							cell.SetCellValue(value.ToString());
						}
					}
				}
			}
		}

		#endregion
	}
}
