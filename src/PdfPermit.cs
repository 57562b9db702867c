namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// PDF のアクセス権限を表します。
	/// </summary>
	[System.Flags]
	public enum PdfPermit
	{
		/// <summary>
		/// 印刷を許可します。
		/// </summary>
		Print = 1,

		/// <summary>
		/// 変更を許可します。
		/// </summary>
		Modify = 2,

		/// <summary>
		/// 内容のコピーを許可します。
		/// </summary>
		Copy = 4,

		/// <summary>
		/// 注釈を許可します。
		/// </summary>
		Annotation = 8
	}
}
