namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// ビューモードを表します。
	/// </summary>
	public enum ViewMode
	{
		/// <summary>
		/// ビューモードなしです。
		/// </summary>
		None = 0
	}
}
