namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// PDF の画像形式を表します。
	/// </summary>
	public enum ImageType
	{
		/// <summary>
		/// JPEG 形式です。
		/// </summary>
		Jpeg = 0,

		/// <summary>
		/// PNG 形式です。
		/// </summary>
		Png = 1
	}
}
