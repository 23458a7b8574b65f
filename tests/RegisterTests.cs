/*
 * Expects Register.checkKey to refuse every listed key, including the empty key and the
 * registration window's sample key.
 */
using Xunit;

public class RegisterTests
{
    [Theory]
    [InlineData("XR2-abcdefg-1234")]
    [InlineData("MR2-abcdefgX1234")]
    [InlineData("MR2-abcdefg-12ab")]
    [InlineData("MR2-abcdefg-1234")]
    [InlineData("")]
    public void RefusesAKeyThatBreaksAnyRule(string key)
    {
        Assert.False(new Register().checkKey(key));
    }
}
