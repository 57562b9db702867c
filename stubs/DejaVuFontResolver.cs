// Part of the stand-in for the core report engine: a PDFsharp font resolver that serves DejaVu Sans,
// from Debian's fonts-dejavu-core, for every face the plain renderer asks for.
using System.IO;
using PdfSharp.Fonts;

namespace JalvoRia.VBReport
{
	/// <summary>
	/// すべての書体に DejaVu Sans を返すフォントリゾルバを提供します。
	/// </summary>
	public class DejaVuFontResolver : IFontResolver
	{
		/// <summary>
		/// 書体名に対応するフォントを返します。
		/// </summary>
		public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
		{
			return new FontResolverInfo("DejaVuSans");
		}


		/// <summary>
		/// フォントファイルの内容を返します。
		/// </summary>
		public byte[] GetFont(string faceName)
		{
			return File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf");
		}
	}
}
