/*
 * Breaks a SQL query string into SQLToken values one at a time. setQuery stores the text and
 * rewinds; each nextToken call then skips whitespace, classifies the next character and consumes
 * the matching symbol, operator, literal, keyword or identifier. Position is kept as an index into
 * the original text together with the remaining suffix, and every consuming helper advances both
 * through moveForwardChar. peekNextToken runs the same scanner and then restores the saved
 * position, so lookahead leaves no trace. Keywords are the names TokenKeywordType declares, and a
 * few of them are merged with the following word into one token, such as ORDER BY or LEFT OUTER
 * JOIN.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace DG.DB.Parsing
{
	/// <summary>
    /// This class scans SQL queries and breaks them into a list of tokens.
    /// This class is used by the SQLParser class.
	/// </summary>
    /// 
	class SQLTokenizer
	{
        #region Vars

        /// <summary>
        /// Names of every TokenKeywordType member. A scanned word is a keyword when its upper-cased
        /// form is in this list.
        /// </summary>
        List<string> SQLKeywords;

        #endregion

        #region Constants
        /// <summary>
        /// These are ASCII codes used as exclusive bounds: codes strictly between 64 and 91 are 'A'
        /// to 'Z', and codes strictly between 47 and 58 are '0' to '9'. Characters are upper-cased
        /// before these tests, so lower-case letters pass too.
        /// </summary>
        private const int minascii = 64;
        private const int maxascii = 91;
        private const int minnumeric = 47;
        private const int maxnumeric = 58;
        /// <summary>
        /// The full query text, left unchanged while scanning; every rebuild of the remaining text
        /// is cut from it.
        /// </summary>
        private string _sQuery;

        /// <summary>
        /// Kept equal to the suffix of _sQuery starting at _iLocation; moveForwardChar and
        /// peekNextToken both rebuild it from those two values.
        /// </summary>
        private string _sRemaining;

        private int _iLocation;
        /// <summary>
        /// Set once the EndOfQuery token has been handed out, so that a further request past the
        /// end throws.
        /// </summary>
        private bool _bEmpty;

        #endregion	

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// 
        public SQLTokenizer ()
        {

            // Enum.GetNames returns member names exactly as declared, and matching compares them
            // with upper-cased words, so a member not spelled in upper case could never be found.
            SQLKeywords = new List<string> ( Enum.GetNames ( typeof ( TokenKeywordType ) ) );

        }

        #region Functions

        /// <summary>
        /// Advances the private location and content strings past one character.  
        /// </summary>
        private void moveForwardChar ()
        {

            // Single-character steps are used by every extractor that consumes text one character
            // at a time.
            moveForwardChar ( 1 );
        }

        /// <summary>
        /// Advances the private location and content strings past the given number of characters.  
        /// </summary>
        /// <param name="iChars">The number of characters to skip ahead.</param>
        private void moveForwardChar ( int iChars )
        {
            // The index and the suffix move together. Advancing exactly to the end leaves an empty
            // suffix, which isRemaining reports as finished.
            _iLocation += iChars;
            _sRemaining = _sQuery.Substring ( _iLocation );
        }

        /// <summary>
        /// Retrieves the private location string.  Since the location index is updated
        /// as tokens are nibbled off the private query string, this function can be used
        /// to access that location, although the function `` will also do this 
        /// for you and it returns a short text snippet with a flag to indicate the location
        /// of the tokenizer in the current query.
        /// </summary>
        /// <returns></returns>
        public int getLocation ()
        {
            // This is a character offset into the text given to setQuery, counting consumed
            // whitespace as well as tokens.
            return _iLocation;
        }

        /// <summary>
        /// Consumes the longest run of digits and '.' characters at the front, so "12.5" becomes
        /// one word and scanning stops at the first other character. The result is empty if the
        /// first character is not numeric.
        /// </summary>
        private string extractNumber ()
        {
            string sChar;
            int th;

            string word = "";

            for ( ; ; )
            {
                if ( _sRemaining.Length > 0 )
                {
                    sChar = _sRemaining[0].ToString ().ToUpper ();
                    th = (int) (sChar[0]);

                    if ( !checkForNumeric ( th ) )
                    {
                        break;
                    }

                    word = word + sChar;
                    moveForwardChar ();

                }
                else
                {
                    break;
                }
            }

            return word;
        }

        /// <summary>
        /// Returns the upper-cased run of identifier characters at the front without moving the
        /// position. internalnextToken uses it to look at the word after INNER, LEFT, ORDER or
        /// GROUP before deciding whether to consume it.
        /// </summary>
        private string peekString ()
        {
            string sChar;

            string word = "";

            int th;

            // <summary>
            // Store length & search for the next space. 
            // Then start the substring at the place we found the white space
            // </summary>

            int pointer = 0;

            for ( ; ; )
            {
                if ( _sRemaining.Length > 0 )
                {
                    // The pointer walks forward through the remaining text without moving the
                    // position itself, so peekString leaves the tokenizer where it was.
                    sChar = _sRemaining[pointer++].ToString ().ToUpper ();
                    th = (int) (sChar[0]);

                    if ( !checkForIdentChar ( th ) )
                    {
                        break;
                    }

                    word = word + sChar;

                }
                else
                {
                    break;
                }
            }

            return word;
        }

        /// <summary>
        /// Consumes a run of letters, digits and underscores and returns it in its original case.
        /// The upper-cased copy is used only for the character test.
        /// </summary>
        private string extractString ()
        {
            string sChar;
            int th;

            string word = "";

            for ( ; ; )
            {
                if ( isRemaining () )
                {
                    sChar = _sRemaining[0].ToString ();
                    // The character is tested upper-cased, while its original case is what gets
                    // appended to the word.
                    th = (int) (sChar.ToUpper ()[0]);

                    if ( !checkForIdentChar ( th ) )
                    {
                        break;
                    }

                    word = word + sChar;
                    moveForwardChar ();

                }
                else
                {
                    break;
                }
            }

            return word;
        }

        /// <summary>
        /// Returns the literal's content without its outer quotes; internalnextToken puts them back
        /// around the token value.
        /// </summary>
        private string extractStringLiteral ()
        {
            return extractWithin ( "'", "'" );
        }

        /// <summary>
        /// Returns the text between '[' and ']' without the brackets. A doubled ']' gets no special
        /// handling, so the first ']' ends the name.
        /// </summary>
        private string extractBracketedIdentifier ()
        {
            return extractWithin ( "[", "]" );
        }

        /// <summary>
        /// Consumes a delimited run and returns what lies between the delimiters. If the first
        /// character is not sBeginChar, nothing is consumed and the result is empty. For the
        /// apostrophe, a doubled quote stays in the value as two quotes and scanning goes on, so
        /// 'It''s' yields It''s.
        /// </summary>
        private string extractWithin ( string sBeginChar, string sEndChar )
        {
            string sChar, peek;

            string value = "";

            sChar = _sRemaining[0].ToString ();
            if ( sChar == sBeginChar )
            {
                moveForwardChar ();

                /// <summary>
                /// Find the end of the string literal.
                /// If the END char is not found, the whole remainder of the queyr will
                /// be swallowed up...this was a change from the old code, which kept swallowing
                /// up the string like this until the beg char was found again.
                /// </summary>
                do
                {
                    sChar = _sRemaining[0].ToString ();
                    if ( sChar != sEndChar )
                    {
                        value = value + sChar;
                        moveForwardChar ();
                    }
                    else
                    {
                        // For the `'` character, check that the next character isn't the same
                        // (which would indicate an escaped apostrophe).
                        if ( sEndChar == "'" )
                        {
                            // A closing quote that is the last character of the query is consumed,
                            // and the loop then ends because nothing remains.
                            if ( _sRemaining.Length > 1 )
                            {
                                peek = _sRemaining[1].ToString ();
                                if ( peek == "'" )
                                {
                                    // If we find it, move past the escaped char
                                    // and continue scanning.
                                    value = value + "''";
                                    moveForwardChar ( 2 );
                                }
                                else
                                {
                                    moveForwardChar ();
                                    break;
                                }
                            }
                            else
                            {
                                // We found end of query after the string literal - that's fine!
                                moveForwardChar ();
                            }
                        }
                        else
                        {

                            // For anything else, stop and move on!
                            moveForwardChar ();
                            break;
                        }
                    }

                } while ( isRemaining () );
            }

            return value;
        }

        /// <summary>
        /// Extends an identifier already read as sPrime across dot-separated parts, including
        /// bracketed ones. A run of dots is consumed only when an identifier character or '['
        /// follows it. So "dbo..Orders" is read as one word, while dots with nothing usable after
        /// them are left for the next token.
        /// </summary>
        private string extractMultiPartIdentifier ( string sPrime )
        {
            string sChar;
            int th;

            string word = sPrime;

            int iScanDots = 0;

            while ( isRemaining () )
            {

                sChar = _sRemaining[0].ToString ();
                th = (int) (sChar.ToUpper ()[0]);

                // Reset for each character, so the count covers only the current run of dots.
                iScanDots = 0;

                if ( th == (int) ("."[0]) )
                {
                    bool bContinue = false;
                    // Counts the dots ahead one by one. For "a..b", the first pass sees the second
                    // '.', and the second pass sees 'b'. At that point both dots and the 'b' are
                    // appended and consumed.
                    while ( th == (int) ("."[0]) )
                    {
                        iScanDots++;

                        string sCharPrime = _sRemaining[iScanDots].ToString ();
                        int thprime = (int) (sCharPrime.ToUpper ()[0]);

                        if ( sCharPrime == "[" )
                        {

                            for ( int ix = 0; ix < iScanDots; ix++ )
                            {
                                word = word + ".";
                                moveForwardChar ();
                            }

                            word = word + "[" + extractBracketedIdentifier () + "]";
                            bContinue = true;

                            break;
                        }

                        if ( checkForIdentChar ( thprime ) )
                        {
                            for ( int ix = 0; ix < iScanDots; ix++ )
                            {
                                word = word + ".";
                                moveForwardChar ();
                            }

                            word = word + sCharPrime;
                            moveForwardChar ();

                            bContinue = true;
                            break;

                        }

                        th = thprime;
                    }

                    // The dots led to neither a name nor a bracket, so the word ends here and the
                    // dots stay unconsumed.
                    if ( !bContinue )
                    {
                        return word;
                    }

                }
                else
                {
                    if ( !checkForIdentChar ( th ) )
                    {
                        break;
                    }

                    word = word + sChar;
                    moveForwardChar ();
                }
            }

            return word;
        }

        /// <summary>
        /// Compares the specified value against the remaining query string.
        /// The comparison is case sensitive.
        /// This function is used to scan for keywords.
        /// </summary>
        /// <param name="sValue">The string value to compare.</param>
        /// <returns></returns>
        private bool checkFor ( string sValue )
        {

            string c1, c2;
            int imax;
            bool bfound = false;

            // The comparison is done character by character against the front of the remaining
            // text, and only when enough text is left to hold sValue.
            imax = sValue.Length;

            if ( _sRemaining.Length >= imax )
            {

                bfound = true;

                for ( int ix = 0; ix < imax; ix++ )
                {
                    c1 = _sRemaining.Substring ( ix, 1 );
                    c2 = sValue.Substring ( ix, 1 );

                    // Once a mismatch has been seen, the next pass leaves the loop.
                    if ( !bfound )
                    {
                        break;
                    }

                    if ( c1 != c2 )
                    {
                        bfound = false;
                    }
                }

                // Test to make sure next char isn't an alpha-numeric.  I.E.
                // we don't want to match when the user did `GET LIKEYTHIS`.
                if ( bfound )
                {

                    // A match counts only when the character at index imax + 1 of the remaining
                    // text is not an identifier character; only then is the matched text consumed.
                    if ( checkForNonIdent ( imax + 1 ) )
                    {
                        moveForwardChar ( imax );
                    }
                    else
                    {
                        bfound = false;
                    }

                }
            }
            return bfound;

        }

        /// <summary>
        /// Reports whether the character iLookAhead positions into the remaining text is not a
        /// letter, digit or underscore. The index must lie inside the remaining text, since
        /// Substring throws otherwise.
        /// </summary>
        private bool checkForNonIdent ( int iLookAhead )
        {
            string sChar = _sRemaining.Substring ( iLookAhead, 1 ).ToUpper ();
            int th;
            th = (int) (sChar[0]);

            bool bret = true;
            bret = !checkForIdentChar ( th );

            return bret;
        }

        /// <summary>
        /// Checks whether the given character is a number.
        /// </summary>
        /// <param name="iChar">Single character.</param>
        /// <returns>True if the character is a number.</returns>
        private bool checkForNumeric ( int iChar )
        {
            // Digits '0' to '9' from the bounds above, plus code 46, which is '.', so a decimal
            // point stays inside a number.
            bool bIsNumber = (iChar > minnumeric
                    && iChar < maxnumeric);
            bIsNumber = bIsNumber || iChar == 46;
            return bIsNumber;
        }

        private bool checkForIdentChar ( int iChar )
        {
            // Letters 'A' to 'Z', the digits, and code 95, which is the underscore. Lower-case
            // letters fail this test, so callers upper-case the character first.
            bool bIsChar = (iChar > minascii
                    && iChar < maxascii) || (iChar > minnumeric && iChar < maxnumeric);

            bIsChar = bIsChar || iChar == 95;

            return bIsChar;
        }

        #endregion		// Functions

        #region Public Functions

        /// <summary>
        /// Gets the remaining part of the query that still has not been tokenized.
        /// </summary>
        /// <returns>The remaining portion of the query.s</returns>
        public string getRemaining ()
        {
            return _sRemaining;
        }

        /// <summary>
        /// Sets the query to tokenize.
        /// </summary>
        /// <param name="sVal"></param>
        public void setQuery ( string sVal )
        {

            // Setting a query always rewinds, so one tokenizer can be reused for another query.
            _sQuery = sVal;
            reset ();
        }

        /// <summary>
        /// Checks whether the tokenizer still has un-tokenized text remaining.
        /// </summary>
        /// <returns></returns>
        public bool isRemaining ()
        {

            return _sRemaining.Length > 0;
        }

        /// <summary>
        /// Resets the tokenizer back to the beginning of the query string.
        /// Use this function after setting the query to start tokenizing.
        /// </summary>
        public void reset ()
        {
            // Clearing _bEmpty lets the new scan hand out EndOfQuery once more.
            _sRemaining = _sQuery;

            _iLocation = 0;
            _bEmpty = false;
        }

        /// <summary>
        /// Peeks at the next token.
        /// </summary>
        /// <returns></returns>
        public SQLToken peekNextToken ()
        {
            return peekNextToken ( 1 );
        }

        /// <summary>
        /// Returns the token iSkips positions ahead without consuming anything. For "a , b",
        /// peekNextToken(2) returns the ',' token. Reaching EndOfQuery stops the skipping early,
        /// and that token is returned.
        /// </summary>
        public SQLToken peekNextToken ( int iSkips )
        {

            if ( iSkips <= 0 )
            {
                throw new System.ApplicationException ( "peekNextToken requires skips of at least 1." );
            }

            // Keep info about what to restore things to...
            int iTempLocation = _iLocation;
            // _bEmpty is saved as well, because peeking at the end sets it. Left set, the real
            // nextToken call at the end would throw instead of returning EndOfQuery.
            bool bTempEmpty = _bEmpty;

            SQLToken ret = new SQLToken ( TokenType.EndOfQuery, TokenKeywordType.NotSpecified, "" );
            for ( int ix = 0; ix < iSkips; ix++ )
            {
                if ( isRemaining () )
                {
                    ret = nextToken ();
                }
                else
                {
                    // Return end of query token.
                    ret = new SQLToken ( TokenType.EndOfQuery, TokenKeywordType.NotSpecified, "" );
                }

                // If we've found the end...no need to continue skipping, return end here!
                if ( ret.type == TokenType.EndOfQuery )
                {
                    break;
                }
            }

            // Restore values...
            _iLocation = iTempLocation;
            _bEmpty = bTempEmpty;


            // Restore hacked things..
            _sRemaining = _sQuery.Substring ( _iLocation );

            return ret;
        }

        /// <summary>
        /// Builds a snippet of at most 100 characters, starting up to 20 characters before the
        /// current position, with " [!!!ERROR!!!] " inserted at the position. With the position at
        /// 50 in a 200-character query, the snippet is characters 30 to 129 with the marker after
        /// the first 20. At position 5, it starts at 0 with the marker after 5.
        /// </summary>
        public string getErrorMarker ()
        {
            int iSnipStart = Math.Min ( _iLocation, 20 );
            return _sQuery.Substring ( _iLocation - iSnipStart, Math.Min ( 100, _sQuery.Length - (_iLocation - iSnipStart) ) ).Insert ( iSnipStart, " [!!!ERROR!!!] " );
        }

        /// <summary>
        /// Public function that searches for a next token, and returns the result to the caller.  It then sets the
        /// tokenizer counter to begin looking for the next token after that one.
        /// </summary>
        /// <returns></returns>
        public SQLToken nextToken ()
        {

            return internalnextToken ();
        }
        #endregion

        /// <summary>
        /// Skips line feeds, carriage returns, spaces and tabs (codes 10, 13, ' ' and 9), recursing
        /// once per character. Returns true if at least one was skipped. Any other whitespace
        /// character is left in place and later reaches the unknown-token exception.
        /// </summary>
        private bool eatWhiteSpace ()
        {
            if ( _sRemaining.Length == 0 )
            {
                return false;
            }

            string sChar;

            sChar = (_sRemaining[0]).ToString ();

            switch ( sChar[0] )
            {

                case (char) 10:
                    moveForwardChar ();
                    eatWhiteSpace ();
                    return true;
                case (char) 13:
                    moveForwardChar ();
                    eatWhiteSpace ();
                    return true;

                case (' '):
                    moveForwardChar ();
                    eatWhiteSpace ();
                    return true;

                case ( (char) 9):
                    moveForwardChar ();
                    eatWhiteSpace ();
                    return true;

                default:
                    return false;
            }

        }

        /// <summary>
        /// Internal function that searches for a 
        /// next token in the Query and advances the location
        /// marker past it.
        /// </summary>
        /// <returns></returns>
        private SQLToken internalnextToken ()
        {

            // Whitespace is skipped before the end check, so trailing blanks still lead to
            // EndOfQuery.
            eatWhiteSpace ();

            string sChar, sChar2;
            int th;

            if ( _sRemaining.Length == 0 )
            {

                sChar = "";
                // The first call at the end returns EndOfQuery; any further call before reset or
                // setQuery throws.
                if ( _bEmpty )
                {
                    throw new System.ApplicationException ( "Nothing Remaining." );
                }

                _bEmpty = true;
                return new SQLToken ( TokenType.EndOfQuery, TokenKeywordType.NotSpecified, sChar );
            }

            // Upper-casing here lets the letter test in the default branch accept both cases.
            sChar = (_sRemaining[0]).ToString ().ToUpper ();

            switch ( sChar[0] )
            {

                case '(':
                    moveForwardChar ();
                    return new SQLToken ( TokenType.Symbol, TokenKeywordType.NotSpecified, "(" );

                case ')':
                    moveForwardChar ();
                    return new SQLToken ( TokenType.Symbol, TokenKeywordType.NotSpecified, ")" );

                case '.':
                    moveForwardChar ();
                    return new SQLToken ( TokenType.Symbol, TokenKeywordType.NotSpecified, "." );

                case ',':
                    moveForwardChar ();
                    return new SQLToken ( TokenType.Symbol, TokenKeywordType.NotSpecified, "," );

                case '%':
                    moveForwardChar ();
                    return new SQLToken ( TokenType.ArithmeticOp, TokenKeywordType.NotSpecified, "%" );

                case '-':
                    moveForwardChar ();
                    return new SQLToken ( TokenType.ArithmeticOp, TokenKeywordType.NotSpecified, "-" );

                case '+':
                    moveForwardChar ();
                    return new SQLToken ( TokenType.ArithmeticOp, TokenKeywordType.NotSpecified, "+" );

                case '*':
                    moveForwardChar ();
                    return new SQLToken ( TokenType.ArithmeticOp, TokenKeywordType.NotSpecified, "*" );

                case '/':
                    moveForwardChar ();
                    return new SQLToken ( TokenType.ArithmeticOp, TokenKeywordType.NotSpecified, "/" );

                // Two-character forms are tried first. "=<" and "=>" are returned as "<=" and
                // ">=", and a lone '=' consumes one character.
                case '=':
                    sChar2 = _sRemaining.Substring ( 1, 1 );

                    if ( sChar2 == "<" )
                    {
                        moveForwardChar ( 2 );
                        return new SQLToken ( TokenType.RelationalOp, TokenKeywordType.NotSpecified, "<=" );
                    }
                    else if ( sChar2 == ">" )
                    {
                        moveForwardChar ( 2 );
                        return new SQLToken ( TokenType.RelationalOp, TokenKeywordType.NotSpecified, ">=" );

                    }

                    moveForwardChar ();
                    return new SQLToken ( TokenType.RelationalOp, TokenKeywordType.NotSpecified, "=" );

                case '<':
                    sChar2 = _sRemaining.Substring ( 1, 1 );

                    if ( sChar2 == ">" )
                    {
                        moveForwardChar ( 2 );
                        return new SQLToken ( TokenType.RelationalOp, TokenKeywordType.NotSpecified, "<>" );
                    }
                    else if ( sChar2 == "=" )
                    {
                        moveForwardChar ( 2 );
                        return new SQLToken ( TokenType.RelationalOp, TokenKeywordType.NotSpecified, "<=" );

                    }

                    moveForwardChar ();
                    return new SQLToken ( TokenType.RelationalOp, TokenKeywordType.NotSpecified, "<" );

                // '!' is accepted only as part of "!="; on its own it throws.
                case '!':
                    sChar2 = _sRemaining.Substring ( 1, 1 );

                    if ( sChar2 == "=" )
                    {
                        moveForwardChar ( 2 );
                        return new SQLToken ( TokenType.RelationalOp, TokenKeywordType.NotSpecified, "!=" );
                    }

                    throw new System.ApplicationException ( "Found unknown token while scanning near `" + sChar + "`." );

                case '>':
                    sChar2 = _sRemaining.Substring ( 1, 1 );

                    if ( sChar2 == "=" )
                    {
                        moveForwardChar ( 2 );
                        return new SQLToken ( TokenType.RelationalOp, TokenKeywordType.NotSpecified, ">=" );
                    }

                    moveForwardChar ();
                    return new SQLToken ( TokenType.RelationalOp, TokenKeywordType.NotSpecified, ">" );

                // The opening apostrophe is left in place for extractWithin, which checks for it
                // and consumes it.
                case '\'':
                    return new SQLToken ( TokenType.StringLiteral, TokenKeywordType.NotSpecified, "'" + extractStringLiteral () + "'" );


                default:

                    // Only a letter may start a word. '_', '@' and other characters fall through
                    // to the numeric and bracket tests and otherwise to the exception below.
                    th = (int) (sChar[0]);

                    if ( th > minascii
                        && th < maxascii )
                    {

                        string word = extractString ();


                        // The keyword test uses the whole word, so "ORDERS" becomes an identifier
                        // rather than ORDER.
                        if ( SQLKeywords.Contains ( word.ToUpper () ) )
                        {

                            word = word.ToUpper ();

                            // INNER, LEFT, ORDER and GROUP look at the next word through
                            // peekString and fold it into a single token when it completes a
                            // compound keyword. The added word keeps its original case, so "order
                            // by" yields "ORDER by".
                            if ( word.Contains ( "INNER" ) )
                            {
                                eatWhiteSpace ();
                                string sPeek = peekString ();

                                if ( sPeek.Contains ( "JOIN" ) )
                                {
                                    word = word + " " + extractString ();
                                    return new SQLToken ( TokenType.Keyword, TokenKeywordType.INNERJOIN, word );
                                }
                                else
                                {
                                    return new SQLToken ( TokenType.Keyword, TokenKeywordType.INNER, word );
                                }
                            }

                            // LEFT may be followed by OUTER and then JOIN. When JOIN follows, the
                            // token value is padded with a space on each side, as in " LEFT OUTER
                            // JOIN ". When only OUTER follows, a LEFT token carrying "LEFT OUTER"
                            // is returned.
                            if ( word.Contains ( "LEFT" ) )
                            {
                                eatWhiteSpace ();
                                string sPeek = peekString ();

                                if ( sPeek.Contains ( "OUTER" ) )
                                {
                                    word = word + " " + extractString ();
                                    eatWhiteSpace ();
                                    sPeek = peekString ();
                                }

                                if ( sPeek.Contains ( "JOIN" ) )
                                {
                                    word = word + " " + extractString ();
                                    return new SQLToken ( TokenType.Keyword, TokenKeywordType.LEFTJOIN, " " + word + " " );
                                }
                                else
                                {
                                    return new SQLToken ( TokenType.Keyword, TokenKeywordType.LEFT, word );
                                }
                            }

                            if ( word.Contains ( "ORDER" ) )
                            {
                                eatWhiteSpace ();
                                string n = peekString ();

                                if ( n.Contains ( "BY" ) )
                                {
                                    word = word + " " + extractString ();
                                    return new SQLToken ( TokenType.Keyword, TokenKeywordType.ORDERBY, word );
                                }
                                else
                                {
                                    return new SQLToken ( TokenType.Keyword, TokenKeywordType.ORDER, word );
                                }
                            }

                            if ( word.Contains ( "GROUP" ) )
                            {
                                eatWhiteSpace ();
                                string n = peekString ();

                                if ( n.Contains ( "BY" ) )
                                {
                                    word = word + " " + extractString ();
                                    return new SQLToken ( TokenType.Keyword, TokenKeywordType.GROUPBY, word );
                                }
                                else
                                {
                                    return new SQLToken ( TokenType.Keyword, TokenKeywordType.GROUP, word );
                                }
                            }

                            // IN, IS, LIKE and BETWEEN are returned as RelationalOp tokens rather
                            // than Keyword tokens, with their keyword type still set.
                            if ( word == "IN" )
                            {
                                return new SQLToken ( TokenType.RelationalOp, TokenKeywordType.IN, word );
                            }

                            if ( word == "IS" )
                            {
                                return new SQLToken ( TokenType.RelationalOp, TokenKeywordType.IS, word );
                            }

                            if ( word.Contains ( "LIKE" ) )
                            {
                                return new SQLToken ( TokenType.RelationalOp, TokenKeywordType.LIKE, word );
                            }

                            if ( word.Contains ( "BETWEEN" ) )
                            {
                                return new SQLToken ( TokenType.RelationalOp, TokenKeywordType.BETWEEN, word );
                            }


                            // Any other keyword maps to the enum member of the same name. The word
                            // has already matched SQLKeywords, so Parse finds it.
                            TokenKeywordType kw = (TokenKeywordType) Enum.Parse ( typeof ( TokenKeywordType ), word.ToUpper () );
                            return new SQLToken ( TokenType.Keyword, kw, word );

                        }
                        else if ( Enum.IsDefined ( typeof ( LogicalOps ), word.ToUpper () ) )
                        {

                            // A word naming a LogicalOps member, matched in upper case, becomes a
                            // logical operator that keeps its original text.
                            return new SQLToken ( TokenType.LogicalOp, TokenKeywordType.NotSpecified, word );
                        }
                        else if ( word.ToUpper () == "TRUE" || word.ToUpper () == "FALSE" )
                        {
                            // TRUE and FALSE, in any case, become boolean literals.
                            return new SQLToken ( TokenType.BooleanLiteral, TokenKeywordType.NotSpecified, word );
                        }
                        else
                        {

                            // Anything else is an identifier, extended across dots and bracketed
                            // parts.
                            word = extractMultiPartIdentifier ( word );

                            return new SQLToken ( TokenType.Identifier, TokenKeywordType.NotSpecified, word );
                        }

                    }
                    else if ( checkForNumeric ( th ) )
                    {
                        // Reached only for a leading digit, since a leading '.' is already
                        // returned as a symbol above.
                        string word = extractNumber ();
                        return new SQLToken ( TokenType.NumericLiteral, TokenKeywordType.NotSpecified, word );
                    }
                    else if ( th == (int) ('[') )
                    {
                        // A leading '[' starts a bracketed identifier, and the brackets are kept
                        // in the token value.
                        string word = "[" + extractBracketedIdentifier () + "]";
                        return new SQLToken ( TokenType.Identifier, TokenKeywordType.NotSpecified, word );
                    }

                    // The message shows only the upper-cased offending character; getErrorMarker
                    // can show the surrounding text.
                    throw new System.ApplicationException ( "Found unknown token while scanning near `" + sChar + "`." );
            }

        }

    }
}
