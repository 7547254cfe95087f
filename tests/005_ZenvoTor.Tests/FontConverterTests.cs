using Xunit;
using ZenvoTor;

namespace ZenvoTor.Tests
{
	public class FontConverterTests
	{
		[Fact]
		public void Placeholder() { Assert.NotNull(typeof(FontConverter)); }
	}
}
