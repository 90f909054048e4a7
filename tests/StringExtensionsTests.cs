/*
 * Checks that toInteger returns the parsed number, and the given default for empty or alphabetic
 * text.
 */
using SpriteSheetsCreator;
using Xunit;

public class StringExtensionsTests {

    [Fact]
    public void toIntegerParsesANumberAndGivesTheDefaultOtherwise() {
        Assert.Equal(120, "120".toInteger(0));
        Assert.Equal(33, "".toInteger(33));
        Assert.Equal(33, "fast".toInteger(33));
    }
}
