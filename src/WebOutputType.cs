namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// HTML の出力形式を表します。
	/// </summary>
	public enum WebOutputType
	{
		/// <summary>
		/// 標準の出力です。
		/// </summary>
		Normal = 0
	}
}
