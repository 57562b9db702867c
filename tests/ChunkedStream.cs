using System;
using System.IO;

namespace JalvoRia.VBReport.Web.Tests
{
	/// <summary>
	/// 一度の読み取りで少しずつしか返さないストリームです。
	/// </summary>
	internal class ChunkedStream : MemoryStream
	{
		/// <summary>
		/// バイト配列を読み取るストリームを初期化します。
		/// </summary>
		internal ChunkedStream(byte[] bytes) : base(bytes)
		{
		}


		/// <summary>
		/// 最大 100 バイトを読み取ります。
		/// </summary>
		public override int Read(byte[] buffer, int offset, int count)
		{
			return base.Read(buffer, offset, Math.Min(count, 100));
		}


		/// <summary>
		/// 最大 100 バイトを読み取ります。
		/// </summary>
		public override int Read(Span<byte> buffer)
		{
			return base.Read(buffer.Slice(0, Math.Min(buffer.Length, 100)));
		}
	}
}
