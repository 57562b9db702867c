using System.ComponentModel;

namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// PDF オプションを提供します。
	/// </summary>
	public class PdfOption
	{
		#region "フィールド"

		/// <summary>
		/// Every property is write-only and stores its value on the parent, where the PDF save
		/// reads it; setting it again replaces the earlier value.
		/// </summary>
		private WebCellReport parentComponent;
		
		#endregion
		#region "メソッド"

		/// <summary>
		/// PDFオプションクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="parent">親コンポーネントの参照。</param>
		public PdfOption(WebCellReport parent)
		{
			parentComponent = parent;
		}

		#endregion
		#region "プロパティ"
		
		/// <summary>
		/// PDF の タイトルを設定する。
		/// </summary>
		public string Title {
			set {
				parentComponent.PdfTitle = value;
			}
		}

		
		/// <summary>
		/// PDFの作成者を設定する。
		/// </summary>
		public string Author {
			set {
				parentComponent.PdfAuthor = value;
			}
		}


		/// <summary>
		/// PDFのテーマを設定する。
		/// </summary>
		public string Subject {
			set {
				parentComponent.PdfSubject = value;
			}
		}


		/// <summary>
		/// PDFの作成アプリを設定する。
		/// </summary>
		public string Application {
			set {
				parentComponent.PdfApplication = value;
			}
		}
		
		
		/// <summary>
		/// PDFの変換ソフトを設定する。
		/// </summary>
		public string Producer {
			set {
				parentComponent.PdfProducer = value;
			}
		}
		
		
		/// <summary>
		/// PDFの画像形式を設定する。
		/// </summary>
		public ImageType ImageType {
			set {
				parentComponent.PdfImageType = value;
			}
		}


		/// <summary>
		/// PDFの埋め込みフォント名を指定する。
		/// </summary>
		public string[] EmbedFonts {
			set {
				// The array reference is handed over as it is, so changes the caller makes to it
				// afterwards may still reach the parent.
				parentComponent.PdfEmbedFonts = value;
			}
		}
		
		
		/// <summary>
		/// PDFの画像品質を設定する。
		/// </summary>
		public int Quality {
			set {
				parentComponent.PdfQuality = value;
			}
		}
		
		
		/// <summary>
		/// PDFのパターン画像品質を設定する。
		/// </summary>
		public int PatternQuality {
			set {
				parentComponent.PdfPatternQuality = value;
			}
		}
		
		
		/// <summary>
		/// PDFの円記号を変換するかどうかを設定する。
		/// </summary>
		[Browsable(false)]
		public bool IsReplaceYenSign {
			set {
				parentComponent.PdfIsReplaceYenSign = value;
			}
		}


		/// <summary>
		/// PDFのオーナーパスワードを設定する。
		/// </summary>
		public string OwnerPassword {
			set {
				// The owner and user passwords are stored as separate values; the encryption type
				// and the permissions are set through their own properties.
				parentComponent.PdfOwnerPassword = value;
			}
		}


		/// <summary>
		/// PDFのユーザパスワードを設定する。
		/// </summary>
		public string UserPassword {
			set {
				parentComponent.PdfUserPassword = value;
			}
		}
		
		
		/// <summary>
		/// PDFの暗号化方式を設定する。
		/// </summary>
		public PdfEncryptionType EncryptionType {
			set {
				parentComponent.PdfEncryptionType = value;
			}
		}


		/// <summary>
		/// PDFのアクセス権限を設定する。
		/// </summary>
		public PdfPermit Permit {
			set {
				parentComponent.PdfPermit = value;
			}
		}


		/// <summary>
		/// PDFに埋め込むユーザー定義文字を含んでいる TrueType フォントファイル名を指定する。
		/// </summary>
		public string[][] EUDCFiles {
			set {
				// Each inner array is one group of font file names; the jagged shape is passed
				// through unchanged.
				parentComponent.PdfEUDCFiles = value;
			}
		}

		#endregion
	}
}
