/*
 * Checks how constValue turns text into an int: literal numbers, hex, named constants, saved user
 * data, and arithmetic with precedence, parentheses and unary minus. It also checks the 0 it gives
 * for text it cannot read.
 */
using Xunit;

public class ConstValueTests : EngineTest
{
    [Fact]
    public void ResolvesLiteralsConstantsUserDataHexAndExpressions()
    {
        constValue.AddConst("CV_A", "3");
        // Adding CV_A a second time leaves the first value in place, so it still reads 3.
        constValue.AddConst("CV_A", "9");
        constValue.AddConst("CV_B", "(4)");
        constValue.AddConst("CV_DOUBLE", "(CV_A*2)");
        // Constants nest: CV_DOUBLE is 3*2 = 6, and CV_PRODUCT is (3+1)*(6+1) = 28.
        constValue.AddConst("CV_PRODUCT", "(CV_A+1)*(CV_DOUBLE+1)");
        userDataUtil.setValue("CV_SAVED", "set", "12");

        Assert.Equal(-5, constValue.GetIntValue("-5"));
        Assert.Equal(3, constValue.GetIntValue("CV_A"));
        Assert.Equal(12, constValue.GetIntValue("CV_SAVED"));
        Assert.Equal(31, constValue.GetIntValue("0x1F"));
        Assert.Equal(19, constValue.GetIntValue("CV_A+0x10"));
        Assert.Equal(17, constValue.GetIntValue("0x10+1"));
        Assert.Equal(11, constValue.GetIntValue("CV_A+2*(CV_B)"));
        Assert.Equal(28, constValue.GetIntValue("CV_PRODUCT"));
        Assert.Equal("3", constValue.GetMarcoString("CV_A"));
        Assert.Equal("12", constValue.GetMarcoString("CV_SAVED"));
        Assert.Equal("", constValue.GetMarcoString("CV_NONE"));
    }

    [Fact]
    public void RgbAndMalformedTextGiveZero()
    {
        Assert.Equal(0, constValue.GetIntValue("RGB(1,2,3)"));
        Assert.Equal(0, constValue.GetIntValue("2*(3"));
    }

    [Fact]
    public void CalculationKeepsPrecedenceParenthesesAndUnaryMinus()
    {
        Assert.Equal(-6, constValue.GetIntValue("-(1+2)*2"));
        Assert.Equal(1, constValue.GetIntValue("10-6-3"));
        Assert.Equal(7, constValue.GetIntValue("79/10"));
        // 79/10 alone gives 7, but 79/10*10 gives 79 and 1.5*2 gives 3, so fractions are kept
        // until the final result becomes an int.
        Assert.Equal(79, constValue.GetIntValue("79/10*10"));
        Assert.Equal(3, constValue.GetIntValue("1.5*2"));
    }
}
