namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// PDF の暗号化方式を表します。
	/// </summary>
	public enum PdfEncryptionType
	{
		/// <summary>
		/// 40 ビット RC4 です。
		/// </summary>
		Rc4Bit40 = 0,

		/// <summary>
		/// 128 ビット RC4 です。
		/// </summary>
		Rc4Bit128 = 1,

		/// <summary>
		/// 128 ビット AES です。
		/// </summary>
		Aes128 = 2
	}
}
