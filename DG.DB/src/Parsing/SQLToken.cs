using System.Web;

namespace DG.DB.Parsing
{
	/// <summary>
    /// This class stores information about a single parser token.  It is
    /// used to build the parse tree.
	/// </summary>
	class SQLToken
	{

        /// <summary>
        /// A token is the triple of type, keyword kind and source text; keyword kind stays
        /// NotSpecified unless the tokenizer recognised a keyword.
        /// </summary>
        public TokenType type;
        public TokenKeywordType keywordType;
        public string value;

        /// <summary>
        /// Empty Constructor.
        /// </summary>
        public SQLToken ()
        {

            type = TokenType.Unknown;
            keywordType = TokenKeywordType.NotSpecified;
            // Starts with an empty value rather than null so callers can compare or concatenate it
            // without a null check.
            value = "";
        }

        /// <summary>
        /// Normal Constructor.
        /// </summary>
        /// <param name="type">The token type.</param>
        /// <param name="keywordType">If this token carries a keyword, the actual keyword.</param>
        /// <param name="value">The string value of this token.</param>
        public SQLToken (TokenType type, TokenKeywordType keywordType, string value)
        {

            this.type = type;
            this.keywordType = keywordType;
            this.value = value;
        }
	}
}
