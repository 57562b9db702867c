namespace JalvoRia.VBReport.Web
{
	/// <summary>
	/// Web オプションを提供します。
	/// </summary>
	public class WebOption
	{
		#region "フィールド"

		/// <summary>
		/// These properties are write-only and store their values on the parent for HTML output.
		/// </summary>
		private WebCellReport parentComponent;
		
		#endregion
		#region "メソッド"

		/// <summary>
		/// Webオプションクラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="parent">親コンポーネントの参照。</param>
		public WebOption(WebCellReport parent)
		{
			parentComponent = parent;
		}

		#endregion
		#region "プロパティ"
		
		/// <summary>
		/// スクリプトのあるパスを設定する。
		/// </summary>
		public string ScriptPath {
			set {
				// The path is stored as given; this code does not check it or change its form.
				parentComponent.WebScriptPath = value;
			}
		}

		
		/// <summary>
		/// 画像のあるパスを設定する。
		/// </summary>
		public string ImagePath {
			set {
				parentComponent.WebImagePath = value;
			}
		}

		/// <summary>
		/// ヘッダ・フッタ指示を行います。
		/// </summary>
		public bool ShowHeaderFooter {
			set
			{
				parentComponent.ShowWebHeaderFooter = value;
			}
		}

		/// <summary>
		/// ハイパーリンクを有効化する場合は "true" を指定してください。
		/// </summary>
		public bool HyperlinkEnabled
		{
			set
			{
				// This writes the parent's HyperlinkEnabled directly; the other properties here
				// write to Web-prefixed members.
				parentComponent.HyperlinkEnabled = value;
			}
		}
		#endregion
	}
}
