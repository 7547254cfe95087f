using System;
using System.Text;
using Xunit;
using ZenvoTor;

namespace ZenvoTor.Tests
{
	// Expected TCVN3 (ABC) and VNI-Windows values are taken from the published code tables:
	// TCVN3 à=B5 ộ=E9 ắ=BE ừ=F5 ê=AA ế=D5 ư=AD ớ=ED ĩ=DC ỵ=FE ó=E3, Đ=A7 Ê=A3; its capitals with
	// tone marks use the small letters' codes. VNI: tone marks ù ø û õ ï, circumflex â á à å ã ä,
	// breve ê é è ú ü ë (capitals Ù Ø …), ơ=ô ư=ö đ=ñ ĩ=ó ỵ=î, Đ=Ñ.
	public class FontConverterTests
	{
		[Theory]
		[InlineData("Hà Nội", "H\u00b5 N\u00e9i")]
		[InlineData("Đắk Lắk", "\u00a7\u00bek L\u00bek")]
		[InlineData("THỪA THIÊN HUẾ", "TH\u00f5A THI\u00a3N HU\u00d5")]
		[InlineData("ÁNH nước", "\u00b8NH n\u00ad\u00edc")]
		public void UniToTcvn_WritesTcvn3Codes(string uni, string tcvn)
		{
			Assert.Equal(tcvn, FontConverter.UniToTcvn(uni));
		}

		[Theory]
		[InlineData("H\u00b5 N\u00e9i", "Hà Nội")]
		[InlineData("\u00a7\u00bek L\u00bek", "Đắk Lắk")]
		[InlineData("Th\u00f5a Thi\u00aan Hu\u00d5", "Thừa Thiên Huế")]
		[InlineData("TH\u00f5A THI\u00a3N", "THừA THIÊN")]
		public void TcvnToUni_ReadsTcvn3Codes(string tcvn, string uni)
		{
			Assert.Equal(uni, FontConverter.TcvnToUni(tcvn));
		}

		[Theory]
		[InlineData("Hà Nội", "Ha\u00f8 No\u00e4i")]
		[InlineData("Đắk Lắk", "\u00d1a\u00e9k La\u00e9k")]
		[InlineData("THỪA THIÊN HUẾ", "TH\u00d6\u00d8A THIE\u00c2N HUE\u00c1")]
		[InlineData("nước, nghĩa, quỵ", "n\u00f6\u00f4\u00f9c, ngh\u00f3a, qu\u00ee")]
		public void UniToVni_WritesVniStrings(string uni, string vni)
		{
			Assert.Equal(vni, FontConverter.UniToVni(uni));
		}

		// Cases of the VNI scan: two-character letters (öø, ôù), a one-character letter that may
		// begin a pair (ö before ô), a mark after a base (uî), a mark after other text (hó, Ñ),
		// and a base at the end of the input (Hoa).
		[Theory]
		[InlineData("Th\u00f6\u00f8a Thie\u00e2n Hue\u00e1", "Thừa Thiên Huế", "Th\u00f5a Thi\u00aan Hu\u00d5")]
		[InlineData("n\u00f6\u00f4\u00f9c", "nước", "n\u00ad\u00edc")]
		[InlineData("qu\u00ee ngh\u00f3a", "quỵ nghĩa", "qu\u00fe ngh\u00dca")]
		[InlineData("\u00d1a\u00e9k La\u00e9k, Thanh Ho\u00f9a", "Đắk Lắk, Thanh Hóa", "\u00a7\u00bek L\u00bek, Thanh H\u00e3a")]
		[InlineData("A\u00d9NH HA\u00d8 NO\u00c4I", "ÁNH HÀ NỘI", "\u00b8NH H\u00b5 N\u00e9I")]
		public void VniToUniAndTcvn_ScanPairsAndMarks(string vni, string uni, string tcvn)
		{
			Assert.Equal(uni, FontConverter.VniToUni(vni));
			Assert.Equal(tcvn, FontConverter.VniToTcvn(vni));
		}

		[Fact]
		public void TcvnToVni_WritesVniStrings()
		{
			Assert.Equal("\u00d1a\u00e9k La\u00e9k, Ha\u00f8 No\u00e4i", FontConverter.TcvnToVni("\u00a7\u00bek L\u00bek, H\u00b5 N\u00e9i"));
		}

		[Fact]
		public void ToUns_StripsMarks()
		{
			Assert.Equal("Thua Thien Hue, Dak Lak", FontConverter.UniToUns("Thừa Thiên Huế, Đắk Lắk"));
			Assert.Equal("Thua Thien Hue", FontConverter.TcvnToUns("Th\u00f5a Thi\u00aan Hu\u00d5"));
			Assert.Equal("Dak Lak", FontConverter.VniToUns("\u00d1a\u00e9k La\u00e9k"));
		}

		[Fact]
		public void TextWithoutVietnameseLetters_PassesUnchanged()
		{
			Func<string, string>[] all = { FontConverter.UniToVni, FontConverter.VniToUni, FontConverter.UniToTcvn,
				FontConverter.TcvnToUni, FontConverter.TcvnToVni, FontConverter.VniToTcvn,
				FontConverter.UniToUns, FontConverter.TcvnToUns, FontConverter.VniToUns };
			foreach (var convert in all)
			{
				Assert.Equal("Hello, World 2024! (a-z)", convert("Hello, World 2024! (a-z)"));
				Assert.Equal("", convert(""));
			}
		}

		// Every Vietnamese letter, built from base letters and combining marks.
		private static string Letters(bool upper)
		{
			var sb = new StringBuilder("đ ");
			foreach (var b in "aăâeêioôơuưy")
				foreach (var tone in new[] { "", "\u0301", "\u0300", "\u0309", "\u0303", "\u0323" })
					sb.Append((b + tone).Normalize(NormalizationForm.FormC)).Append(' ');
			return upper ? sb.ToString().ToUpperInvariant() : sb.ToString();
		}

		[Fact]
		public void RoundTrips_KeepEveryLetter()
		{
			string lower = Letters(false), upper = Letters(true);
			Assert.Equal(lower + upper, FontConverter.VniToUni(FontConverter.UniToVni(lower + upper)));
			// TCVN3 keeps case only for Ă Â Ê Ô Ơ Ư Đ; other capitals come back small.
			string tcvnSafe = lower + "Ă Â Ê Ô Ơ Ư Đ";
			string tcvn = FontConverter.UniToTcvn(tcvnSafe);
			Assert.Equal(tcvnSafe, FontConverter.TcvnToUni(tcvn));
			Assert.Equal(tcvn, FontConverter.VniToTcvn(FontConverter.TcvnToVni(tcvn)));
			// VNI writes ơ ư Ơ Ư as ô ö Ô Ö, which are base letters too; the last one of the text is converted.
			foreach (var end in new[] { "Gửi thư cho cô Thơ", "Ông Lê Văn Tư", "THƠ", "TƯ" })
			{
				Assert.Equal(end, FontConverter.VniToUni(FontConverter.UniToVni(end)));
				Assert.Equal(FontConverter.UniToTcvn(end), FontConverter.VniToTcvn(FontConverter.UniToVni(end)));
			}
		}
	}
}
