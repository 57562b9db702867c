namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// 印刷向きを表します。
	/// </summary>
	public enum PageOrientation
	{
		/// <summary>
		/// 縦向きです。
		/// </summary>
		Portrait = 0,

		/// <summary>
		/// 横向きです。
		/// </summary>
		Landscape = 1
	}
}
