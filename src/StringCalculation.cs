/*
 * A recursive-descent evaluator that shares one position across its calls. Sum handles + and - and
 * calls Product for * and /, which in turn calls Factor for unary minus, parentheses and numbers,
 * so deeper calls bind tighter. Each step skips whitespace through Peek, which returns '\0' at the
 * end of the text.
 */
using System;
using System.Globalization;

/// <summary>
/// Evaluates + - * / with the usual precedence, parentheses, unary minus and decimals. The
/// result is text that float.Parse reads ("79/10" gives "7.9"); malformed text throws
/// FormatException.
/// </summary>
public static class StringCalculation
{
    public static string Calculation(string expression)
    {
        int at = 0;
        double value = Sum(expression, ref at);
        // Anything left after a full parse, such as the ')' in "2)", throws.
        if (Peek(expression, ref at) != '\0')
        {
            throw new FormatException("Unexpected '" + expression[at] + "' in " + expression);
        }
        // The result is narrowed to float and printed in the current culture, so it matches what
        // float.Parse reads in that same culture.
        return ((float)value).ToString(CultureInfo.CurrentCulture);
    }

    private static char Peek(string text, ref int at)
    {
        while (at < text.Length && char.IsWhiteSpace(text[at]))
        {
            at++;
        }
        return (at < text.Length) ? text[at] : '\0';
    }

    private static double Sum(string text, ref int at)
    {
        double value = Product(text, ref at);
        // Operators of one level fold left to right: 8-3-2 gives (8-3)-2 = 3.
        for (char op = Peek(text, ref at); op == '+' || op == '-'; op = Peek(text, ref at))
        {
            at++;
            double right = Product(text, ref at);
            value = (op == '+') ? value + right : value - right;
        }
        return value;
    }

    private static double Product(string text, ref int at)
    {
        double value = Factor(text, ref at);
        for (char op = Peek(text, ref at); op == '*' || op == '/'; op = Peek(text, ref at))
        {
            at++;
            double right = Factor(text, ref at);
            // Division by zero follows double arithmetic and gives infinity or NaN, not an
            // exception.
            value = (op == '*') ? value * right : value / right;
        }
        return value;
    }

    private static double Factor(string text, ref int at)
    {
        char first = Peek(text, ref at);
        if (first == '-')
        {
            at++;
            // Recursion allows stacked signs (--2 gives 2), and the sign binds tighter than *:
            // -2*3 is (-2)*3.
            return -Factor(text, ref at);
        }
        if (first == '(')
        {
            at++;
            double value = Sum(text, ref at);
            if (Peek(text, ref at) != ')')
            {
                throw new FormatException("Missing ')' in " + text);
            }
            at++;
            return value;
        }
        int start = at;
        while (at < text.Length && (char.IsDigit(text[at]) || text[at] == '.'))
        {
            at++;
        }
        // A run with no digits, as at a letter or the end of the text, or one with two points such
        // as 1.2.3, makes double.Parse throw FormatException.
        return double.Parse(text.Substring(start, at - start), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture);
    }
}
