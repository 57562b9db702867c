namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// Excel ファイル形式を表します。
	/// </summary>
	public enum ExcelFileType
	{
		/// <summary>
		/// XLS 形式です。
		/// </summary>
		Xls = 0,

		/// <summary>
		/// XLSX 形式です。
		/// </summary>
		Xlsx = 1
	}
}
