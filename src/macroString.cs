/*
 * Keeps a static table of named integer constants, each built from a definition string, and
 * resolves names, literals and simple arithmetic to integers. constValueMarco.Setup strips one
 * enclosing pair of parentheses and evaluates the rest through constValue.GetIntValue. GetIntValue
 * splits expressions on operators, substitutes table names and hex literals, and passes the text
 * to StringCalculation.Calculation. Each constant is evaluated when it is added, so it can use
 * names added before it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class constValue
{
    /// <summary>
    /// Keyed by constant name.
    /// </summary>
    private static Dictionary<string, constValueMarco> constValueTable = new Dictionary<string, constValueMarco>();

    public static void AddConst( string name, string marcoString )
    {
        constValueMarco cm = new constValueMarco();
        cm.Setup( name, marcoString );
        // A duplicate name is dropped after Setup has already evaluated it, so the first
        // definition stays.
        if( !constValueTable.ContainsKey( cm.name ) )
        {
            constValueTable.Add( cm.name, cm );
        }
    }

    /// <summary>
    /// Returns a constant's raw definition text, or a user-data value as text, or empty when
    /// neither knows the name.
    /// </summary>
    public static string GetMarcoString( string str )
    {
        string result = "";

        if( constValueTable.ContainsKey( str ) )
        {
            result = constValueTable[ str ].defString;
        }
        else if( userDataUtil.cotains( str ) )
        {
            result = userDataUtil.getValue( str ).ToString();
        }

        return result;
    }

    /// <summary>
    /// Resolution order: integer literal, constant table, saved user data, a "0x" literal read as
    /// hex ("0x1F" gives 31), then an arithmetic expression, which reads its "0x" literals the
    /// same way.
    /// </summary>
    public static int GetIntValue( string str )
    {
        int result = 0;
        // Plain integers such as "-12" return here before any lookup.
        if ( int.TryParse( str, out result ) )
        {
            return result;
        }

        // These operators do two jobs: they keep expressions out of the hex branch, and they split
        // tokens.
        char[] symbols = { '+', '-', '*', '/', '(', ')' };
        if( constValueTable.ContainsKey( str ) )
        {
            result = constValueTable[ str ].value;
        }
        else if( userDataUtil.cotains( str ) )
        {
            result = userDataUtil.getValue( str );
        }
        else if( str.StartsWith( "0x" ) && str.IndexOfAny( symbols ) < 0 )
        {
            // Parses the hex digits after the prefix; Convert.ToInt32 throws on anything else, and
            // this call sits outside the try below.
            result = Convert.ToInt32( str.Substring( 2, ( str.Length - 2 ) ), 16 );
        }
        else
        {
            List<string> list = new List<string>();
            string numString = "";
            // Splits the string into tokens: "A+0x10*(2)" becomes A, +, 0x10, *, (, 2 and ).
            // Spaces and any other characters stay inside the number tokens.
            for(int i = 0; i < str.Length; ++i )
            {
                string checkString = "";
                for( int j = 0; j < symbols.Length; ++j )
                {
                    if( str[i] == symbols[j] )
                    {
                        checkString += symbols[j];
                        break;
                    }
                }
                
                if( checkString != "" )
                {
                    if( numString != "" )
                    {
                        list.Add( numString );
                    }
                    list.Add( checkString );
                    numString = "";
                    continue;
                }

                numString += str[i];
            }

            if ( numString != "" )
            {
                list.Add( numString );
            }

            string st = "";

            for( int i = 0; i < list.Count; ++i )
            {
                // Only constant-table names and hex literals are substituted inside expressions;
                // user-data names stay as text.
                if( constValueTable.ContainsKey( list[i] ) )
                {
                    list[i] = constValueTable[ list[i] ].value.ToString();
                }
                else if( list[i].StartsWith( "0x" ) )
                {
                    // The recursive call takes the hex branch, so "0x10" becomes "16".
                    list[i] = GetIntValue( list[i] ).ToString();
                }
                st += list[i];
            }

	        //RGB()定義は、パースしない
            if (st.Length > 4 && st[0] == 'R' && st[1] == 'G' && st[2] == 'B' && st[3] == '(')
            {
                return 0;
            }

            try
            {
                // The result text is parsed as a float and truncated toward zero, so "3.5" becomes
                // 3 and "-2.7" becomes -2. Any exception is logged and gives 0.
                result = (int)float.Parse(StringCalculation.Calculation(st));
            }
            catch (System.Exception ex)
            {
                UnityEngine.Debug.Log( ex.ToString() + ":定数化できないdefine = " + str);
                result = 0;
            }

          
        }

        return result;
    }
}



/// <summary>
/// One named constant: defString keeps the text exactly as given, and value holds its evaluated
/// integer.
/// </summary>
public class constValueMarco
{
    private int type;
    
    public string name;
    public int value;
    public string defString;

    public void Setup( string _name, string marcoString )
    {
        name = _name;
        defString = marcoString;

        string useString = marcoString;
        // When one pair of parentheses encloses the whole string, that pair is removed, so "(5)"
        // becomes "5"; "(A+1)*(B+1)" stays as it is.
        bool wrapped = useString.StartsWith("(") && useString.EndsWith(")");
        int depth = 0;
        for( int i = 0; wrapped && i < useString.Length - 1; ++i )
        {
            depth += ( useString[i] == '(' ) ? 1 : ( useString[i] == ')' ) ? -1 : 0;
            // The scan stops before the last character, the closing parenthesis, so depth falling
            // to 0 earlier means the outer pair does not enclose everything.
            wrapped = depth > 0;
        }
        if( wrapped )
        {
            useString = useString.Substring( 1, useString.Length - 2 );
        }

        if( int.TryParse( useString, out value ) )
        {
            return;
        }
       
        // Evaluated as soon as the constant is added, so any names it uses must already be in the
        // table or in user data.
        value = constValue.GetIntValue(useString);

    }
}
