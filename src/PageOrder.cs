namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// ページ印刷順序を表します。
	/// </summary>
	public enum PageOrder
	{
		/// <summary>
		/// 上から下へ印刷してから右へ進みます。
		/// </summary>
		DownThenOver = 0,

		/// <summary>
		/// 左から右へ印刷してから下へ進みます。
		/// </summary>
		OverThenDown = 1
	}
}
