namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// 作成する Excel のバージョンを表します。
	/// </summary>
	public enum ExcelVersion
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
