namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// ページセンタリングの指定を表します。
	/// </summary>
	public enum PageCenter
	{
		/// <summary>
		/// センタリングしません。
		/// </summary>
		None = 0,

		/// <summary>
		/// 水平方向にセンタリングします。
		/// </summary>
		Horizontal = 1,

		/// <summary>
		/// 垂直方向にセンタリングします。
		/// </summary>
		Vertical = 2,

		/// <summary>
		/// 水平と垂直の両方にセンタリングします。
		/// </summary>
		Both = 3
	}
}
