using System;
using System.Collections.Generic;

namespace DG.DB.Parsing
{
    /// <summary>
    ///     <para>This SQLParser class is the class that you will use to parse 
    ///            SQL queries.  It represents a basic query parser and parser.
    ///            It allows you to use string queries to create query objects, 
    ///            so you can represent them internally in object form.  It also allows
    ///            you to take query objects and turn them into strings, so that you
    ///            can send them to a database and get them to execute.</para>
    /// </summary>
    /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="classStart"]/*'/>
    public class SQLParser
    {
        #region Private members

        /// <summary>
        ///     <para>This is the internal holder for the _SQLTokenizer being used by
        ///            the query parser.</para>
        /// </summary>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="_oToker"]/*'/>
        private SQLTokenizer _oToker;

        /// <summary>
        ///     <para>This is the internal holder for the query object that is being
        ///            used by the SQLParser.</para>
        /// </summary>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name=
        ///"SQLParser"]/item[@name="_oQuery"]/*'/>
        private QueryPart _oQuery;

        /// <summary>
        ///     <para>This is the internal holder for the query string that was passed
        ///            in to be parsed.</para>
        /// </summary>
        private string _sQuery = "";

        /// <summary>
        ///     <para>This is an external accessor for the query object that is being
        ///            used by the SQLParser.</para>
        /// </summary>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name=
        ///"SQLParser"]/item[@name="oQuery"]/*'/>
        public QueryPart oQuery
        {
            get
            {
                return _oQuery;
            }
            internal set
            {
                _oQuery = value;
            }
        }
        #endregion

        #region Public members
        /// <summary>
        ///     <para>This method resets the parser object, allowing you to start over
        ///            afresh with a new query for the parser.</para>
        /// </summary>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name=
        ///"SQLParser"]/item[@name="Reset"]/*'/>
        public void Reset()
        {
            _sQuery = "";
            _oToker = new SQLTokenizer();
            _oQuery = new QueryPart();
        }

        /// <summary>
        ///     <para>This method allows you to parse a text sql string into component
        ///            tokens, which are then split into a form that the parser can
        ///            use.</para>
        /// </summary>
        /// <param name="sSQLBit"><para>The string that the method parses</para></param>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="Tokenize"]/*'/>
        public List<string> Tokenize(string sSQLBit)
        {
            List<string> lstRes = new List<string>();
            SQLTokenizer toker = new SQLTokenizer();
            toker.setQuery(sSQLBit);
            while (toker.isRemaining())
            {
                SQLToken t = toker.nextToken();
                if (t.type != TokenType.EndOfQuery)
                    lstRes.Add(t.value);
            }
            return lstRes;
        }

        /// <summary>
        ///     <para>This method is the main method of the SQLParser.  You pass it a
        ///            SQL query, and it breaks the query into its component tokens and
        ///            turns them into a QueryPart which represents the query.</para>
        /// </summary>
        /// <param name="sQuery">The complete text sql string to be parsed</param>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="Parse"]/*'/>
        public void Parse(string sQuery)
        {
            Parse(sQuery, false);
        }

        /// <summary>
        ///     <para>This method is called when you only want to rebuild a part of the query.
        ///            You pass it a collection of NamedQueryParts, or QueryParts, and it proceeds to rebuild a
        ///            sql query that consists only of the parts that specified QueryParts cover.</para>
        /// </summary>
        /// <param name="parts">The list of QueryParts that denote the parts from the
        ///                    previously parsed query you want the method to hand back.</param>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="PartialQuery"]/*'/>
        public string PartialQuery(QueryParts parts)
        {
            return _oQuery.Reconstitute(parts);
        }

        /// <summary>
        ///     <para>This property gives us access to the query string that was passed
        ///            in to be parsed.</para>
        /// </summary>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="Query"]/*'/>
        public string Query
        {
            get
            {
                return _sQuery;
            }
        }


        /// <summary>
        ///     <para>This method is an additional method that allows you to parse a
        ///            query, in case you are parsing a partial query.</para>
        /// </summary>
        /// <param name="sQuery">The complete query string to be parsed</param>
        /// <param name="bAcceptPartial">Whether to accept a partial query or not</param>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="Parse2"]/*'/>
        public void Parse(string sQuery, bool bAcceptPartial)
        {
            Reset();
            _sQuery = sQuery;
            _oToker.setQuery(_sQuery);
            ParseQuery(bAcceptPartial);
        }

        #endregion

        #region Exception handling methods
        /// <summary>
        ///     <para>This internal method is called when we want to generate an
        ///            exception due to a parse error.</para>
        /// </summary>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="GenerateParseException"]/*'/>
        private void GenerateParseException(string sExtraInfo)
        {
            // The error marker is read only while tokens remain, since at the end of input there
            // is no position to show.
            if (_oToker.isRemaining())
                throw new ApplicationException(
                    "SQL parse error near `" + _oToker.getErrorMarker() + "`.  " + sExtraInfo);
            else
                throw new ApplicationException(
                    "SQL parse error.  " + sExtraInfo);
        }

        /// <summary>
        ///     <para>This internal method is called when we encounter an error that
        ///            generates one of the unexpected exceptions from the parser.  It
        ///            encapsulates those exceptions in an ApplicationException to keep
        ///            things clean and readable.</para>
        /// </summary>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="GenerateGeneralException"]/*'/>
        private void GenerateGeneralException(Exception inner)
        {
            if (_oToker.isRemaining())
                throw new ApplicationException(
                     "Unexpected error in sql parse.  Next token:  `" + _oToker.nextToken() + "`", inner);
            else
                throw new ApplicationException(
                     "Unexpected error in sql parse.", inner);
        }
        #endregion

        #region Query subsections parsers
        /// <summary>
        ///     <para>This is the main parsing method for the parser.  This method 
        ///            oversees the parsing of the individual query components and sets
        ///            up the object structure that represents the query.</para>
        /// </summary>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="ParseQuery"]/*'/>
        private void ParseQuery(bool bAcceptPartial)
        {
            try
            {
                SQLToken oTok = _oToker.peekNextToken();

                #region 'SELECT' SelectCriteria SelectFields
                // When bAcceptPartial is set, a query may start at any later clause and the SELECT
                // part keeps its default indexes.
                if (oTok.keywordType != TokenKeywordType.SELECT && !bAcceptPartial)
                {
                    GenerateParseException("Expected 'SELECT'");
                }
                else if (oTok.keywordType == TokenKeywordType.SELECT)
                {
                    // Start and end offsets are taken around each clause so PartialQuery can later
                    // rebuild only chosen parts of the text.
                    oQuery.selectPart.StartIndex = _oToker.getLocation();
                    oTok = _oToker.nextToken();  //  SELECT

                    SelectCriteria();

                    SelectFields();
                    oQuery.selectPart.EndIndex = _oToker.getLocation();
                }
                #endregion

                #region ('FROM' FromSources)
                if (_oToker.isRemaining())
                {
                    oTok = _oToker.peekNextToken();
                    if (oTok.keywordType == TokenKeywordType.FROM)
                    {
                        oQuery.fromPart.StartIndex = _oToker.getLocation();
                        oTok = _oToker.nextToken();  //  FROM 
                        FromSources();
                        oQuery.fromPart.EndIndex = _oToker.getLocation();
                    }
                }
                #endregion

                #region ('WHERE' WhereCriteria)
                if (_oToker.isRemaining())
                {
                    oTok = _oToker.peekNextToken();
                    if (oTok.keywordType == TokenKeywordType.WHERE)
                    {
                        oQuery.wherePart.StartIndex = _oToker.getLocation();
                        oTok = _oToker.nextToken();  //  WHERE 
                        WhereCriteria();
                        oQuery.wherePart.EndIndex = _oToker.getLocation();
                    }
                }
                #endregion

                #region ('ORDER' 'BY' OrderByFields | 'GROUP' 'BY' GroupByFields )
                // The ORDER BY/GROUP BY check runs twice so the two clauses can appear in either
                // order; a third such clause is left unparsed.
                if (_oToker.isRemaining())
                {
                    oTok = _oToker.peekNextToken();
                    if (oTok.keywordType == TokenKeywordType.ORDERBY)
                    {
                        oQuery.orderPart.StartIndex = _oToker.getLocation();
                        oTok = _oToker.nextToken(); // ORDER BY 
                        OrderByFields();
                        oQuery.orderPart.EndIndex = _oToker.getLocation();
                    }
                    else if (oTok.keywordType == TokenKeywordType.GROUPBY)
                    {
                        oQuery.groupPart.StartIndex = _oToker.getLocation();
                        oTok = _oToker.nextToken(); //  GROUP BY
                        GroupByFields();
                        oQuery.groupPart.EndIndex = _oToker.getLocation();
                    }
                }
                #endregion

                #region ('ORDER' 'BY' OrderByFields | 'GROUP' 'BY' GroupByFields )
                if (_oToker.isRemaining())
                {
                    oTok = _oToker.peekNextToken();
                    if (oTok.keywordType == TokenKeywordType.ORDERBY)
                    {
                        oQuery.orderPart.StartIndex = _oToker.getLocation();
                        oTok = _oToker.nextToken(); // ORDER BY 
                        OrderByFields();
                        oQuery.orderPart.EndIndex = _oToker.getLocation();
                    }
                    else if (oTok.keywordType == TokenKeywordType.GROUPBY)
                    {
                        oQuery.groupPart.StartIndex = _oToker.getLocation();
                        oTok = _oToker.nextToken(); //  GROUP BY
                        GroupByFields();
                        oQuery.groupPart.EndIndex = _oToker.getLocation();
                    }
                }
                #endregion
            }
            catch (System.ApplicationException e)
            {
                // Parse errors from GenerateParseException are already ApplicationException and
                // are reissued as they are, while anything else is wrapped with context below.
                throw DG.Exceptions.Utils.ReissuedException(e);
            }
            catch (Exception e)
            {
                GenerateGeneralException(e);
            }
        }

        /// <summary>
        ///     <para>This method handles the "select" criteria「<#txt(...)#>」 that can appear in a query.</para>
        /// </summary>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="SelectCriteria"]/*'/>
        private void SelectCriteria()
        {
            SQLToken oTok = _oToker.peekNextToken();
            // TOP and DISTINCT may come in either order and repeat, since each case calls this
            // method again for the next token.
            switch (oTok.value)
            {
                case "TOP":
                    oTok = _oToker.nextToken();  //  TOP
                    // TOP is only accepted with a numeric literal; a parenthesised or variable
                    // count is a parse error.
                    oTok = _oToker.nextToken();  //  Integer
                    if (oTok.type != TokenType.NumericLiteral)
                    {
                        GenerateParseException("Expected integer.");
                        return;
                    }
                    _oQuery.selectPart.selectCriteria += " TOP " + oTok.value;
                    SelectCriteria();
                    break;
                case "DISTINCT":
                    oTok = _oToker.nextToken();  //  DISTINCT
                    _oQuery.selectPart.selectCriteria += " DISTINCT ";
                    SelectCriteria();
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        ///     <para>This method handles the select fields「<#txt(field[,field])#>」
        ///            part of a query.</para>
        /// </summary>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="SelectFields"]/*'/>
        private void SelectFields()
        {
            SQLToken oTok = _oToker.peekNextToken();
            // ")" ends the list as well as FROM and end of input, so a subquery's SELECT list
            // stops at its closing paren.
            while (oTok.keywordType != TokenKeywordType.FROM &&
                    oTok.type != TokenType.EndOfQuery && oTok.value != ")")
            {
                SelectField fld = FieldSpec();
                _oQuery.selectPart.selectFields.Add(fld);

                oTok = _oToker.peekNextToken();
                // A comma is optional between fields here, so fields placed side by side without
                // one are still read as separate fields.
                if (oTok.value == ",")
                {
                    oTok = _oToker.nextToken();
                    oTok = _oToker.peekNextToken();
                }
            }
        }

        /// <summary>
        ///     <para>This method handles the "between" range「<#txt(...)#>」 that can appear
        ///            in a criteria clause in a query.</para>
        /// </summary>
        /// <returns>The string 「<#txt(start between_range_value and end between_range_value)#>」</returns>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="BetweenRange"]/*'/>
        private SelectField BetweenRange()
        {
            SelectField ret = new SelectField();
            // Each bound must be a single token; an expression such as "x + 1" as a bound is
            // reported as an error.
            SQLToken oTok = _oToker.nextToken();
            switch (oTok.type)
            {
                case TokenType.Identifier:
                case TokenType.StringLiteral:
                case TokenType.BooleanLiteral:
                case TokenType.NumericLiteral:
                    ret.value = oTok.value;
                    break;
                default:
                    {
                        GenerateParseException("Unexpected value in BETWEEN list " + oTok.value);
                    }
                    break;
            }

            oTok = _oToker.nextToken();
            // The AND separator is compared without regard to case, unlike most keyword checks
            // here that match the exact text.
            if (oTok.value.ToUpper() == "AND")
            {
                ret.value = ret.value + " " + oTok.value + " ";
            }
            else
            {
                GenerateParseException("Parse error in BETWEEN statement, expected 'AND', but got: " + oTok.value);
            }

            oTok = _oToker.nextToken();
            switch (oTok.type)
            {
                case TokenType.Identifier:
                case TokenType.StringLiteral:
                case TokenType.BooleanLiteral:
                case TokenType.NumericLiteral:
                    ret.value = ret.value + oTok.value;
                    break;
                default:
                    {
                        GenerateParseException("Unexpected value in BETWEEN list " + oTok.value);
                    }
                    break;
            }

            return ret;
        }


        #region Case handling
        /// <summary>
        ///     <para>This method handles the database 「<#txt(CASE...WHEN...THEN...ELSE...END)#>」
        ///            operator.  It checks to see which type we have, the "simple case" or the "searched
        ///            case", and then calls the appropriate function to handle it.</para>
        /// </summary>
        /// <returns>The full string for the case statement.</returns>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="Case"]/*'/>
        private SelectField Case()
        {
            SQLToken oTok = _oToker.nextToken();
            // The token is consumed before the check, so on failure the tokenizer has already
            // moved past it.
            if (oTok.value != "CASE")
            {
                GenerateParseException("Parser error when handling CASE statement.");
                return null;
            }
            oTok = _oToker.peekNextToken();
            // A WHEN right after CASE means a searched CASE; anything else is the input expression
            // of a simple CASE.
            if (oTok.value != "WHEN") return SimpleCase();
            // The first WHEN is consumed here because SearchedCase calls WhenPart directly and
            // expects the tokenizer past it.
            oTok = _oToker.nextToken();
            return SearchedCase();
        }


        /// <summary>
        ///     <para>This method handles the database 「<#txt(CASE...WHEN...THEN...ELSE...END)#>」
        ///            operator, in the case that we have passed it a structure like 「<#txt(CASE
        ///            [fieldname] WHEN [value] THEN [value] ELSE [value] END)#>」.</para>
        /// </summary>
        /// <returns>The full string for the case statement.</returns>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="SimpleCase"]/*'/>
        private SelectField SimpleCase()
        {
            SelectField f;

            SQLToken oTok;
            SelectField fld = FieldExpression(false);
            fld.nodeType = NodeType.TRUNK;
            fld.value = "CASE " + fld.value + " ";
            oTok = _oToker.nextToken();
            // Each loop reads the next token, so on exit oTok already holds ELSE, END or the
            // offending token.
            while (oTok.value == "WHEN")
            {
                WhenPart(fld);
                oTok = _oToker.nextToken();
            }

            if (oTok.value == "ELSE")
            {
                f = FieldExpression(false);
                fld.value = fld.value + " ELSE " + f.value;
                fld.subNodes.Add(f);
                oTok = _oToker.nextToken();
            }

            // END is required; a CASE cut off by end of input or another token is reported here.
            if (oTok.value == "END")
            {
                fld.value = fld.value + " END ";
            }
            else
            {
                GenerateParseException("Expected END.");
                return null;
            }
            return fld;
        }


        /// <summary>
        ///     <para>This method handles the database 「<#txt(CASE...WHEN...THEN...ELSE...END)#>」
        ///            operator, in the case that we have passed it a structure like 「<#txt(CASE
        ///            WHEN [criteria] THEN [value] ELSE [value] END)#>」.</para>
        /// </summary>
        /// <returns>The full string for the case statement.</returns>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="SearchedCase"]/*'/>
        private SelectField SearchedCase()
        {
            SQLToken oTok;
            SelectField fld = new SelectField();

            fld.nodeType = NodeType.TRUNK;
            fld.value = "CASE ";

            // The first WHEN part is required; a searched CASE with no WHEN already failed in
            // Case.
            WhenPart(fld);
            oTok = _oToker.nextToken();
            while (oTok.value == "WHEN")
            {
                WhenPart(fld);
                oTok = _oToker.nextToken();
            }
            if (oTok.value == "ELSE")
            {
                SelectField f = FieldExpression(false);
                fld.value = fld.value + " ELSE " + f.value;
                fld.subNodes.Add(f);
                oTok = _oToker.nextToken();
            }

            if (oTok.value == "END")
            {
                fld.value = fld.value + " END ";
            }
            else
            {
                GenerateParseException("Expected END.");
                return null;
            }

            return fld;
        }

        /// <summary>
        ///     <para>This method handles a single 「<#txt(WHEN [criteria] THEN [value])#>」
        ///            part of a CASE statement, adding it to the given field.</para>
        /// </summary>
        /// <param name="field">The CASE field the WHEN part belongs to</param>
        private void WhenPart(SelectField field)
        {
            field.value += " WHEN ";
            // The WHEN condition is parsed as a full expression, so AND/OR products are kept as
            // children of the CASE field.
            List<IQueryNode> oLst = Expression();
            Criteria criteria = new Criteria();
            criteria.subNodes = oLst;
            field.subNodes.Add(criteria);
            field.value += criteria.value;

            SQLToken oTok = _oToker.nextToken();
            if (oTok.value != "THEN")
            {
                GenerateParseException("Expected THEN.");
                return;
            }
            field.value += " THEN ";
            SelectField f = FieldExpression(false);
            field.value += f.value;
            field.subNodes.Add(f);
        }
        #endregion


        /// <summary>
        ///     <para>This method checks for "expressions" that appear in 
        ///            query components as literal values, which have a different 
        ///            contect than the expressions that appear in criteria 
        ///            components.</para>
        ///     <para>It handles the expressions, as defined below, by parsing
        ///            them out as trees, with the childs node being terminating
        ///            operands, and the operators showing the exact ordering
        ///            of how to process the tree to get to the end value.</para>
        ///     <para>The way of get things at the lowest level is by setting up
        ///            a tree that maintains juust itself until such time as we 
        ///            can process those values into the hierarchical tree structure
        ///            we need in order to fully maintain the structure.</para>
        /// </summary>
        /// <returns>The parsed query object, ready to maintain itself.</returns>
        /// <remarks>
        /// <pre>Examples:   "Name as Week_Due_Date"
        ///           "Sum(Name) as Week_Due_Date"
        ///           "Sum(10 + X.Name) as Week_Due_Date"
        ///           "(Account and ApplicationName) as Week_Due_Date"</pre> 
        /// </remarks>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="Expression"]/*'/>
        private List<IQueryNode> Expression()
        {
            ExpressionParser exPar = new ExpressionParser();
            return exPar.Expression(this, _oToker);
        }


        class ExpressionParser
        {
            /// <summary>
            ///     <para>A trick to allow us to use multi-char values in Comp, Logic, and Arith classes on a single
        ///             char (Instead of a HashMap) - Used only in WriteComp/WriteLogic/WriteArith</para>
            ///</summary>
            private string[] names ={ "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T",
        "U", "V", "W", "X", "Y", "Z" };

            /// <summary>The next operand to fill to complete the expression.</summary>
            private int _iUsed;

            /// <summary>The values stack - used to arrange operators by precedence.</summary>
            private Stack<SelectField> _valStack = new Stack<SelectField>();

            /// <summary>The operators stack - used to arrange operators by precedence.</summary>
            private Stack<SQLToken> _opStack = new Stack<SQLToken>();

            /// <summary>The completed products of the parsed expression.</summary>
            private List<IQueryNode> _lstProducts = new List<IQueryNode>();

            /// <summary>The holder for th query parser being used.</summary>
            private SQLParser _oPrs;

            /// <summary>The reference to the token parser being used for the expression.</summary>
            private SQLTokenizer _oToker;

            /// <summary>
            ///     <para>This is the main entry point for the expression parser.  It parses off the 
            ///             expression that we just came across in the sql statement being parsed.</para>
            /// </summary>
            public List<IQueryNode> Expression(SQLParser prs, SQLTokenizer toker)
            {
                _oToker = toker;
                _oPrs = prs;
                // The same instance could be reused, so the stacks, products and marker counter
                // are cleared before each expression.
                ResetExpression();

                Initial();

                // Draining with -2 applies every operator still pending once the input gives no
                // further operator or closing paren.
                ProduceDown(-2);

                // A well-formed expression leaves exactly one value and no operators; an unmatched
                // "(" stays on the operator stack and lands here.
                if (_opStack.Count != 0 || _valStack.Count != 1)
                {
                    prs.GenerateParseException("Invalid expression.");
                }

                // The final value goes after the logical products, so callers such as
                // FieldExpression that expect a single node reject any expression that held AND or
                // OR.
                SelectField val = _valStack.Pop();
                
                _lstProducts.Add(val);

                return _lstProducts;
            }


            /// <summary>
            ///     <para>This method clears out the internal stacks, allowing a new
            ///             expression to be processed.</para>
            ///</summary>
            private void ResetExpression()
            {
                _valStack.Clear();
                _opStack.Clear();
                _lstProducts.Clear();
                _iUsed = 0;
            }

            /// <summary>
            ///     <para>This method is used by the expression parser to get the next marker
            ///             (operator) for the logical handling of an expression.</para>
            ///</summary>
            /// <returns>The next marker value, used by the expression parsing engine.</returns>
            private string GetMarker()
            {
                // Each call consumes one letter of names, so a single expression can emit at most
                // 26 logical markers before the index runs past the array.
                return "[PxRs " + names[_iUsed++] + "]";
            }

            /// <summary>
            ///     <para>This method 'pops' things off our stack and precedence queue, according
            ///             to our rules as defined above.</para>
            ///</summary>
            private void ProduceDown(int iCount)
            {
                // iCount carries a mode as well as a count: -1 pops back to the matching "(" and
                // -2 drains the whole operator stack, while a positive value pops exactly that
                // many operators.
                bool parenExpected = false;

                if (iCount == -1)
                {
                    parenExpected = true;
                    iCount = _opStack.Count;
                }
                else if (iCount == -2)
                {
                    iCount = _opStack.Count;
                }

                bool bParenFound = false;   // Make sure that we can complement parens

                // With parenExpected set, the loop stops at the first "(" it pops and leaves older
                // operators on the stack for the enclosing level.
                while (!bParenFound && iCount-- > 0)
                {
                    SQLToken op = _opStack.Pop();

                    //  Find the match to our left paren by conting down it, if we are
                    //  releasing a paren token.
                    if (parenExpected && op.value == "(")
                    {
                        // The "(" is dropped here without consuming values, so a parenthesised
                        // group yields only the values produced inside it.
                        bParenFound = true;                        
                        continue;
                    }

                    // errors
                    if (_valStack.Count < 2)
                    {
                        _oPrs.GenerateParseException("Invalid expression.");
                    }
                    SelectField right = _valStack.Pop();
                    SelectField left = _valStack.Pop();

                    // Logical operators become separate QueryCondition products named by a marker,
                    // so the WHERE list holds one entry per AND/OR and the final value refers to
                    // them by marker text.
                    if (op.type == TokenType.LogicalOp)
                    {
                        String mark = GetMarker();
                        // For example, left "a = 1", op "AND" and right "b = 2" give "[PxRs A]: (a
                        // = 1 AND b = 2)", and the surviving value becomes just "[PxRs A]".
                        String value = mark + ": (" + left.value + " " + op.value + " " + right.value + ")";

                        QueryCondition value1 = new QueryCondition();
                        value1.value = value;
                        value1.subNodes.Add(new LogicExpressionOp(op.value));
                        // left is cloned because its own value and subNodes are overwritten just
                        // below to point at value1, and the condition must keep the operand as it
                        // was.
                        value1.subNodes.Add(left.Clone()); 
                        value1.subNodes.Add(right);

                        _lstProducts.Add(value1);

                        left.value = mark;
                        left.subNodes.Clear();
                        left.subNodes.Add(value1);
                        left.nodeType = NodeType.TRUNK;
                    }
                    else
                    {
                        // not a logic value
                        //  For arithmetic, comparison, or function, just combine into one 
                        //  hierarchical structure, and go from there.
                        var leftCopy = left.Clone();
                        left.subNodes.Clear();
                        // The operator, a copy of the left operand and the right operand are
                        // stored in that order, so a walker reads subNodes[0] as the operator and
                        // [1] and [2] as operands.
                        left.subNodes.Add(new SelectField(op.value));
                        // The clone is taken before Clear, so the copy carries the left operand's
                        // value and its child nodes.
                        left.subNodes.Add(leftCopy);
                        left.subNodes.Add(right);
                        left.value = left.value + " " + op.value + " " + right.value;
                        left.nodeType = NodeType.LEAF;
                    }

                    // The combined node goes back on the value stack so it can serve as an operand
                    // for the next, lower-precedence operator.
                    _valStack.Push(left);
                }
            }


            /// <summary>
            ///     <para>
            ///             Initial -> unary_op NeedValue | lparen Initial | NeedValue
            ///             unary_op -> '!' | '-'
            ///     </para>
            ///</summary>
            private void Initial()
            {
                SQLToken pk = _oToker.peekNextToken();
                // A leading "-" is read as unary here because Initial runs only where an operand
                // is expected; in WantOpOrEnd the same token is a binary operator.
                if (pk.type == TokenType.Symbol ||
                    (pk.type == TokenType.ArithmeticOp && pk.value == "-"))
                {
                    if (pk.value == "(")
                    {
                        // The "(" is pushed as an operator with level 0, below every real
                        // operator, so precedence checks never pop past it.
                        _opStack.Push(_oToker.nextToken()); //  Read lparen from tokenizer
                        Initial();
                    }
                    else if (pk.value == "-")
                    {
                        pk = _oToker.nextToken();   // Read unaryOp from tokenizer
                        // The unary sign is folded into the operand's text rather than made an
                        // operator, so "-x" stays one value.
                        NeedValue("-");
                    }
                }
                else if (pk.value == "NOT")
                {
                    pk = _oToker.nextToken();   // Read unaryOp from tokenizer
                    NeedValue("NOT ");
                }
                else
                {
                    NeedValue("");
                }
            }

            /// <summary>
            ///     <para><pre>NeedValue -> EXPRVAL WantOpOrEnd
            ///            EXPRVAL -> '-' EXPRVAL | Token
            ///            Token is: ID | Value | Value2 | '-' EXPRVAL | '*' | Function
            ///            Must be able to handle: NOT </pre>
            ///     </para>
            ///</summary>
            private void NeedValue(string op)
            {
                bool added = false;
                SQLToken pk = _oToker.peekNextToken();
                switch (pk.type)
                {
                    case TokenType.Identifier:
                        /* Token -> ID */
                        pk = _oToker.nextToken();
                        
                        SelectField newToken = new SelectField();
                        newToken.value = op + pk.value;
                        newToken._tokenType= pk.type;
                        added = true;
                        _valStack.Push(newToken);
                        WantOpOrEnd();
                        break;

                    case TokenType.StringLiteral:
                        /* Token -> Value | Value2 */
                        if (op.Length > 0)
                        {
                            _oPrs.GenerateParseException("Unexpected " + op + " in expression.");
                        }
                        newToken = new SelectField();
                        newToken.value = _oToker.nextToken().value;
                        newToken._tokenType = pk.type;
                        _valStack.Push(newToken);
                        WantOpOrEnd();
                        break;
                    case TokenType.BooleanLiteral:
                    case TokenType.NumericLiteral:
                        /* Token -> Value | Value2 */
                        pk = _oToker.nextToken();

                        newToken = new SelectField();
                        newToken.value = op + pk.value;
                        newToken._tokenType = pk.type;
                        added = true;
                        _valStack.Push(newToken);
                        WantOpOrEnd();
                        break;
                    case TokenType.Keyword:
                        /* Token -> SubQuery | Count | Avg | Min | Max | Sum | Distinct
                             | '*' tok | GetDate | DateTime | IsNull */
                        //  Float into the sub query handling, if that is what we are doing
                        if (pk.keywordType == TokenKeywordType.SELECT)
                        {
                            // The nested ParseQuery writes into oQuery, so the outer query is
                            // saved and put back in finally even when the subquery throws.
                            QueryPart save = _oPrs.oQuery;
                            try
                            {
                                _oPrs.oQuery = new QueryPart();
                                // The subquery is parsed on the shared tokenizer, and its SELECT
                                // list and ORDER BY stop at ")" so the closing paren is left for
                                // the expression's own paren matching.
                                _oPrs.ParseQuery(false);
                                newToken = new SelectField();
                                // Only the rebuilt subquery text is kept on the field; its
                                // QueryPart is dropped once the outer query is restored.
                                newToken.value = op + "(" + _oPrs.oQuery.Reconstitute() + ")";
                                newToken._tokenType = pk.type;
                                newToken.nodeType = NodeType.TRUNK;
                            }
                            finally
                            {
                                _oPrs.oQuery = save;
                            }
                            added = true;
                            _valStack.Push(newToken);
                            WantOpOrEnd();
                        }
                        else if (pk.keywordType == TokenKeywordType.CASE)
                        {
                            newToken = _oPrs.Case();
                            newToken.value = op + newToken.value;
                            newToken._tokenType = pk.type;
                            added = true;
                            _valStack.Push(newToken);
                            WantOpOrEnd();
                        }
                        else if (pk.keywordType == TokenKeywordType.NULL)
                        {
                            pk = _oToker.nextToken();   //  Get the NULL token
                            newToken = new SelectField();
                            newToken.value = op + pk.value;
                            newToken._tokenType = pk.type;
                            added = true;
                            _valStack.Push(newToken);
                            WantOpOrEnd();
                        }
                        else if (_oPrs.IsSQLFunction(pk))
                        {
                            newToken = _oPrs.GetSQLFunctionField();
                            newToken.value = op + newToken.value;
                            newToken._tokenType = pk.type;
                            added = true;
                            _valStack.Push(newToken);
                            WantOpOrEnd();
                        }
                        break;
                    case TokenType.ArithmeticOp:
                        // A bare "*" is taken only with no unary prefix and is pushed without
                        // calling WantOpOrEnd, so it always ends the expression.
                        if (pk.value == "*" && op.Length == 0)
                        {
                            /* Token -> '*' tok */
                            pk = _oToker.nextToken();
                            newToken = new SelectField();
                            newToken.value = pk.value;
                            _valStack.Push(newToken);
                        }
                        break;
                }

                // Unsupported keywords fall through without pushing anything; without a prefix
                // this is caught later by the single-value check in Expression.
                if (op.Length > 0 && !added)
                {
                    _oPrs.GenerateParseException("Unary Operator found but no field or value was found to apply it to.");
                }
            }


            #region Handling ends of expressions, either the string or the parens
            /// <summary>
            ///     <para>This method checks to see if we expect there to be a right paren to complete
            ///             the expression we are trying to parse.</para>
            ///</summary>
            private bool IsRParenExpected()
            {
                // Stack enumeration walks every pending operator, so a ")" is accepted whenever
                // any "(" is open at this nesting level.
                foreach (SQLToken s in _opStack)
                {
                    if (s.value == "(") return true;
                }
                return false;
            }

            /// <summary>
            ///     <para><pre>WantOpOrEnd -> BINARYOP Initial WantOpOrEnd
            ///                 -> EOT | rparen WantOpOrEnd
            ///            BINARYOP -> 'and' | 'or' | '!=' | '>=' | ... and so on</pre>
            ///     </para>
            ///</summary>
            private void WantOpOrEnd()
            {
                SQLToken tk = _oToker.peekNextToken();
                switch (tk.type)
                {
                    case TokenType.Keyword:
                        // NOT followed by IN, LIKE or BETWEEN is a negated operator, not a unary
                        // prefix, so it is appended to the left operand's text before the operator
                        // is handled.
                        if (tk.keywordType == TokenKeywordType.NOT)
                        {
                            // Lookahead of 2 looks past the NOT without consuming it, so a plain
                            // NOT falls through and ends the expression.
                            SQLToken oTok2 = _oToker.peekNextToken(2);
                            if (oTok2.keywordType == TokenKeywordType.IN ||
                                oTok2.keywordType == TokenKeywordType.LIKE ||
                                oTok2.keywordType == TokenKeywordType.BETWEEN)
                            {
                                _oToker.nextToken();    //  Eat the bogus 'NOT'
                                SelectField oField = _valStack.Pop();
                                oField.value += " NOT ";
                                _valStack.Push(oField);
                                WantOpOrEnd();
                                break;
                            }
                        }
                        break;
                    case TokenType.Symbol:
                        {
                            //  Check to see if we should accept this at this point in our
                            //  handling of things.
                            // If we find a rparen, close the paren  ***if needed***
                            string sValue = tk.value;
                            // A ")" with no open "(" belongs to an outer construct such as a
                            // subquery or function call, so it is left unread and ends this
                            // expression.
                            if (sValue == ")" && IsRParenExpected())
                            {
                                _oToker.nextToken();
                                ProduceDown(-1);
                                WantOpOrEnd();
                                break;
                            }
                        }
                        break;
                    case TokenType.RelationalOp:
                    case TokenType.LogicalOp:
                    case TokenType.ArithmeticOp:
                        // IN is read as a function-style call, so its whole parenthesised list
                        // becomes text on the left operand instead of a binary operator.
                        if (tk.keywordType == TokenKeywordType.IN)
                        {
                            SelectField oField = _valStack.Pop();
                            SelectField oFld = _oPrs.GetSQLFunctionField();
                            oField.value = oField.value + " " + oFld.value;
                            _valStack.Push(oField);
                            WantOpOrEnd();
                            break;
                        }

                        // Both branches push the operator the same way; this one first pops every
                        // stacked operator of higher or equal precedence so they bind before the new one.
                        if (_opStack.Count > 0 && !NewerIsLesserPrecedence(_opStack.Peek().value, tk.value))
                        {
                            // Operators of equal level are popped too, so chains like "a - b - c"
                            // group from the left as "(a - b) - c".
                            while (_opStack.Count > 0 && !NewerIsLesserPrecedence(_opStack.Peek().value, tk.value))
                            {
                                // ProduceDown(1) applies only the top operator, and the loop
                                // repeats until the stack top no longer outranks the new operator.
                                ProduceDown(1);
                            }
                            _opStack.Push(tk);  //  binaryOp
                            _oToker.nextToken();
                            // BETWEEN takes its "x AND y" range as one pushed value, so the AND
                            // inside the range is never treated as a logical operator.
                            if (tk.keywordType == TokenKeywordType.BETWEEN)
                            {
                                SelectField oField = _oPrs.BetweenRange();
                                _valStack.Push(oField);
                                WantOpOrEnd();
                            }
                            else
                            {
                                Initial();
                            }
                        }
                        else
                        {
                            _opStack.Push(tk);  //  binaryOp
                            _oToker.nextToken();
                            if (tk.keywordType == TokenKeywordType.BETWEEN)
                            {
                                SelectField oField = _oPrs.BetweenRange();
                                _valStack.Push(oField);
                                WantOpOrEnd();
                            }
                            else
                            {
                                Initial();
                            }
                        }
                        break;
                }
            }
            #endregion


            #region Operator difference compares
            /// <summary>
            ///     <para>This method is used to get the level of different operators to see if
            ///             we should continue processing or not.</para>
            ///</summary>
            /// <param name="op">The operator that we want to get the level for</param>
            /// <returns>The relative level of the given operator, for comparision purposes</returns>
            private int GetLevelFor(string op)
            {
                // Levels run from "(" at 0 up to multiplicative at 8; anything not listed,
                // including IN, NOT and "=<"-style variants not shown, returns -1 and ranks below
                // all.
                switch (op)
                {
                    case "(":
                        return 0;
                    case "OR":
                        return 3;
                    case "AND":
                        return 4;
                    case "IS":
                    case "LIKE":
                    case "BETWEEN":
                        return 5;
                    case "<":
                    case ">":
                    case "=":
                    case "<>":
                    case "!=":
                    case ">=":
                    case "<=":
                    case "=>":
                    case "=<":
                        return 6;
                    case "+":
                    case "-":
                        return 7;
                    case "*":
                    case "/":
                    case "%":
                        return 8;
                }
                return -1;
            }

            /// <summary>
            ///     <para>This method checks the "new operator" against the "current
            ///             operator", to see if we can proceed and process "down the operator
            ///             stack".  If it is a new high level item, we can't process down,
            ///             so we return false.  If it is a new level item, we can process
            ///             down the stack, so we return true.</para>
            ///</summary>
            /// <param name="newer">The next operator to check against</param>
            /// <param name="older">The operator currently in the operator stack</param>
            /// <returns>True/false depending upon whether we can process or not</returns>
            private bool NewerIsLesserPrecedence(string newer, string older)
            {
                // For example, with "*" at level 8 on the stack, a new "+" at 7 returns true and
                // forces "*" to be applied first.
                return GetLevelFor(newer) < GetLevelFor(older);
            }
        }
        #endregion


        /// <summary>
        ///     <para>This method parses the next select field out of the query.
        ///            A select field is one of the items: "name", "name as alter_name",
        ///            "sum(value)", or "sum(distinct value) as some_value".  You can put
        ///            any number of combinations of complicated stuff in there, so long
        ///            as it is not a "plumb box" formu「<#txt(stuff)#>」 that uses quotes and
        ///            brackets in complicated weird ways that are difficult to parse.</para>
        /// </summary>
        /// <returns>The next select field from the query</returns>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="FieldSpec"]/*'/>
        private SelectField FieldSpec()
        {
            SelectField oFld = null;
            // Check for identifier = expression

            SQLToken oTok1 = _oToker.peekNextToken();
            // NoToken is checked alongside end of input so an empty field slot, as after a
            // trailing comma, reports a clear error.
            if (oTok1.type == TokenType.EndOfQuery || oTok1.type == TokenType.NoToken)
            {
                GenerateParseException("Invalid field specification in select list.");
            }
            else if (oTok1.type == TokenType.Identifier)
            {
                SQLToken oTok2 = _oToker.peekNextToken(2);
                // Two-token lookahead tells "name = expression" aliasing apart from a field that
                // merely starts with an identifier.
                if (oTok2.value == "=")
                {
                    oTok1 = _oToker.nextToken();
                    oTok2 = _oToker.nextToken();
                    oFld = FieldExpression(true);
                    oFld.name = oTok1.value;
                    // In the "name = expr" form no trailing AS alias is read, so GetColumnName is
                    // skipped.
                    oFld.alias = "";
                }
            }

            // Odd case of a field like 'SD.RECID AS [sch_sche_recid]'
            // Take the 'AS' and then set the currently process Field to the name given
            // in same stuff.
            if (oFld == null)
            {
                oFld = FieldExpression(true);

                GetColumnName(oFld);
            }

            return oFld;
        }

        /// <summary>
        ///     <para>This is just a wrapper to allow us to generate the expression parser
        ///            from within itself.</para>
        /// </summary>
        /// <returns>The complete field as a SelectField</returns>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="FieldExpression"]/*'/>
        private SelectField FieldExpression(bool bInSelectList)
        {
            List<IQueryNode> oLst = Expression();
            // More than one node means the expression held logical operators, which a single field
            // cannot hold.
            if (oLst.Count != 1)
            {
                GenerateParseException("Invalid Expression in field list.");
                return null;
            }
            return (SelectField)oLst[0];
        }


        /// <summary>
        ///     <para>This method takes the select field and parses the column name out 
        ///         for use in other parts of the parser.  This serves to provide a mechanism
        ///         for parsing out the "as something" field names that can come up in 
        ///         queries.</para>
        /// </summary>
        /// <param name="field">The field we are trying to parse the column name off of</param>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="GetColumnName"]/*'/>
        private void GetColumnName(SelectField field)
        {
            SQLToken oTok1 = _oToker.peekNextToken();
            // AS is optional; the recursive call reads the name that follows it, so "x AS AS y" is
            // also accepted.
            if (oTok1.value == "AS")
            {
                oTok1 = _oToker.nextToken();
                GetColumnName(field);
            }
            else if (oTok1.value == "[")
            {
                GenerateParseException("Unexpected '['.");
            }
            else if (oTok1.type == TokenType.Identifier)
            {
                oTok1 = _oToker.nextToken();
                field.name = oTok1.value; //  Name of this field...
                field.alias = "";
            }
            else
            {
                // With no explicit name, a plain qualified column takes its unqualified name;
                // computed values keep the name they already had.
                if (field.value.StartsWith(field.alias + "."))
                {
                    // Any sign of a computed value in the text keeps the name unset, so "a.x + 1"
                    // is not named "x + 1".
                    bool useAlias = field.nodeType != NodeType.LEAF ||
                                    field.value.Contains("CASE") || field.value.Contains("*") ||
                                    field.value.Contains("(") || field.value.Contains("+") ||
                                    field.value.Contains("-") || field.value.Contains("/");
                    if (!useAlias)
                        field.name = field.value.Replace(field.alias + ".", "");
                }
            }
        }


        /// <summary>
        ///     <para>This method gets the internal info for a SQL statement and returns it
        ///         as a single query part, as if it were a simple select field.</para>
        /// </summary>
        /// <returns>The complete function as a SelectField</returns>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="GetSQLFunctionField"]/*'/>
        private SelectField GetSQLFunctionField()
        {
            SQLToken tok = _oToker.nextToken();

            SelectField ret = new SelectField();

            // IN is allowed though its token type may not be Keyword, since WantOpOrEnd routes IN
            // lists through this method.
            if (tok.keywordType != TokenKeywordType.IN && tok.type != TokenType.Keyword)
            {
                GenerateParseException("SQL Function not handled correctly in parser.");
                return null;
            }

            ret.value = tok.value;
            tok = _oToker.nextToken();  //  Should be a left paren
            if (tok.value != "(")
            {
                GenerateParseException("Expected '('.");
            }
            else
            {
                ret.value = ret.value + " " + tok.value;
                // The counter starts at 1 for the opening paren; for example "SUM( (a) )" goes 1,
                // 2, 1, 0 and stops after the last ")".
                int cnt = 1;    //  For keeping track of parens
                while (cnt > 0)
                {
                    tok = _oToker.nextToken();
                    if (tok.type != TokenType.EndOfQuery)
                    {
                        // Tokens are joined with single spaces, so the rebuilt function text may
                        // differ in spacing from the input.
                        ret.value = ret.value + " " + tok.value;
                        if (tok.type == TokenType.Symbol && tok.value == "(")
                            cnt++;
                        if (tok.type == TokenType.Symbol && tok.value == ")")
                            cnt--;
                    }
                    else
                    {
                        // Reaching end of input before the parens balance throws here, which also
                        // ends the loop.
                        GenerateParseException("Unterminated SQL Function.");
                    }
                }
            }
            return ret;
        }

        /// <summary>
        ///     <para>This method lets us check a token to see if it is one of the 
        ///         known SQL functions.</para>
        /// </summary>
        /// <param name="oTok">The token to check out as a SQL function</param>
        /// <returns>True if it is a function, false if it is not</returns>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="IsSQLFunction"]/*'/>
        private bool IsSQLFunction(SQLToken oTok)
        {
            /*
             *  Doing this func this way allows us multiple ways to tokenize and handle
             *  things so that we have a choke-point for figuring out what stuff
             *  really is a SQL function.
             *  
             *  If you find you need to handle any more SQL functions, just figure out
             *  how to detect it in here, and then add it as another case.
             */
            switch (oTok.keywordType)
            {
                case TokenKeywordType.COUNT: return true;
                case TokenKeywordType.MIN: return true;
                case TokenKeywordType.MAX: return true;
                case TokenKeywordType.AVG: return true;
                case TokenKeywordType.SUM: return true;
                case TokenKeywordType.ABS: return true;
                case TokenKeywordType.IN: return true;
                case TokenKeywordType.ISNULL: return true;
                case TokenKeywordType.ISDATE: return true;
                case TokenKeywordType.ISNUMERIC: return true;
                case TokenKeywordType.COALESCE: return true;
                case TokenKeywordType.CAST: return true;
                case TokenKeywordType.LEFT: return true;
                case TokenKeywordType.RIGHT: return true;
                case TokenKeywordType.CONVERT: return true;
                case TokenKeywordType.CSTR: return true;
                case TokenKeywordType.SUBSTRING: return true;
                case TokenKeywordType.TRIM: return true;
                case TokenKeywordType.REPLACE: return true;
                case TokenKeywordType.DATEDIFF: return true;
                case TokenKeywordType.DATEADD: return true;
                case TokenKeywordType.DATEPART: return true;
                case TokenKeywordType.GETDATE: return true;
                case TokenKeywordType.ROUND: return true;
                case TokenKeywordType.LTRIM: return true;
                case TokenKeywordType.RTRIM: return true;
                case TokenKeywordType.LEN: return true;
                default: return false;
            }
        }

        /// <summary>
        ///     <para>This is a simple predictor method used to figure out if we
        ///         encountered a field terminator while parsing things in the 
        ///         query.</para>
        /// </summary>
        /// <param name="oTok">The token to check for termination by</param>
        /// <returns>True if the token is a field terminator, false if it is not</returns>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="IsFieldTerminator"]/*'/>
        private bool IsFieldTerminator(SQLToken oTok)
        {
            switch (oTok.type)
            {
                case TokenType.EndOfQuery:
                    return true;

                case TokenType.Keyword:
                    switch (oTok.keywordType)
                    {
                        case TokenKeywordType.FROM:
                        case TokenKeywordType.WHERE:
                        case TokenKeywordType.ORDER:
                        case TokenKeywordType.ORDERBY:
                        case TokenKeywordType.GROUP:
                        case TokenKeywordType.GROUPBY:
                        case TokenKeywordType.INNER:
                        case TokenKeywordType.OUTER:
                        case TokenKeywordType.JOIN:
                        case TokenKeywordType.INNERJOIN:
                        case TokenKeywordType.LEFTJOIN:
                        case TokenKeywordType.THEN:
                        case TokenKeywordType.ELSE:
                        case TokenKeywordType.END:
                        // LEFT is listed as a terminator though IsSQLFunction also treats it as a
                        // function; which one wins depends on the caller.
                        case TokenKeywordType.LEFT:
                            return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        ///     <para>This method is a predictor method that lets us check a token
        ///         to see if it is a valid field token given the constraints we
        ///         have on it at the time this is called.</para>
        /// </summary>
        /// <param name="oTok">The token to check as a valid field type</param>
        /// <param name="bAllowBoolean">Whether or not to try to allow the token to be a
        ///                                         boolean value</param>
        /// <param name="bAllowParens">True if we want to allow parens, false if not</param>
        /// <returns>True if the token is a valid field part, false if it is not</returns>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="IsValidFieldType"]/*'/>
        private bool IsValidFieldType(SQLToken oTok, bool bAllowBoolean, bool bAllowParens)
        {
            switch (oTok.type)
            {
                case TokenType.BooleanLiteral:
                    if (bAllowBoolean) return true;
                    break;
                case TokenType.Identifier:
                case TokenType.StringLiteral:
                case TokenType.NumericLiteral:
                    return true;
                case TokenType.Symbol:
                    if (bAllowParens && (oTok.value == "(" || oTok.value == ")"))
                        return true;
                    break;
                case TokenType.Keyword:
                    switch (oTok.keywordType)
                    {
                        case TokenKeywordType.NOT:
                        case TokenKeywordType.IS:
                        case TokenKeywordType.LIKE:
                        case TokenKeywordType.NULL:
                        case TokenKeywordType.SELECT:   //  Sub query
                        case TokenKeywordType.CASE:
                        case TokenKeywordType.IN:
                            return true;
                    }
                    if (IsSQLFunction(oTok)) return true;
                    break;
            }
            return false;
        }
        #endregion

        #region FROM part parsing methods
        /// <summary>
        ///     <para>This method handles the initial "from" sources.</para>
        /// </summary>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="FromSources"]/*'/>
        private void FromSources()
        {
            FromSource fs = null;

            SQLToken peek = _oToker.peekNextToken();
            // The first source is optional, so a FROM list may start directly with a join.
            if (peek.type == TokenType.Identifier || peek.value == "(")
            {
                fs = Source();
                fs.nodeType = NodeType.LEAF;
                _oQuery.fromPart.fromSources.Add(fs);
            }

            peek = _oToker.peekNextToken();
            while (peek.keywordType == TokenKeywordType.JOIN
                || peek.keywordType == TokenKeywordType.INNERJOIN
                || peek.keywordType == TokenKeywordType.LEFTJOIN)
            {
                SQLToken jn = _oToker.nextToken();
                // This marks the previous source before replacing it; it needs a first source, so
                // a list starting with a join fails here.
                fs.nodeType = NodeType.LEAF;
                fs = Source();
                // The join keyword's text becomes the start of the source's value, and the ON
                // clause is appended to it below.
                fs.value = jn.value;
                // The token after the source is consumed even when it is not ON, so a join without
                // ON loses that token.
                peek = _oToker.nextToken();
                if (peek.keywordType == TokenKeywordType.ON)
                {
                    List<IQueryNode> oLst = Expression();
                    Criteria criteria = new Criteria();
                    criteria.subNodes = oLst;
                    fs.criteria = criteria;
                    // Table sources rebuild their join text from source and alias; subquery
                    // sources rebuild from the parsed subquery.
                    if (fs.nodeType == NodeType.LEAF)
                    {
                        fs.value = fs.value + " " + fs.source + " " + fs.alias + " ON " + criteria.value;
                    }
                    else
                    {
                        fs.value = fs.value + " (" + fs.subquerysource.Reconstitute() + ") " + fs.alias + " ON " + criteria.value;
                    }
                }
                _oQuery.fromPart.fromSources.Add(fs);
                peek = _oToker.peekNextToken();
            }
        }


        /// <summary>
        ///     <para>This method handles parsing of an individual FromSource object.</para>
        /// </summary>
        /// <returns>The appropriate FromSource for the current point in the parse</returns>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="Source"]/*'/>
        private FromSource Source()
        {
            FromSource fs = null;
            SQLToken tok;

            tok = _oToker.nextToken();

            if (tok.value == "(")
            {
                // A subquery...
                //  Swap in a temp one, and restore it when we're done.
                QueryPart oSave = _oQuery;

                // ParseQuery fills _oQuery, so the outer query is swapped out and restored in
                // finally even if the subquery fails.
                _oQuery = new QueryPart();
                try
                {
                    // Parse it
                    ParseQuery(false);
                    // and pull it off
                    tok = _oToker.peekNextToken();
                    // The closing paren is optional here; if missing, parsing just goes on at the
                    // next token.
                    if (tok.value == ")")
                    {
                        _oToker.nextToken();
                    }

                    // hang it off into a FromSource
                    fs = new FromSource();
                    fs.source = "subquery";
                    fs.subquerysource = _oQuery;
                    fs.nodeType = NodeType.TRUNK;
                    fs.value = "(" + _oQuery.Reconstitute() + ")";
                }
                finally
                {
                    _oQuery = oSave;
                }

                tok = _oToker.peekNextToken();
                // AS is kept in the rebuilt text only when written, so the output keeps the
                // input's form.
                if (tok.keywordType == TokenKeywordType.AS)
                {
                    tok = _oToker.nextToken();
                    tok = _oToker.peekNextToken();
                    fs.value = fs.value + " AS";
                }

                if (tok.type == TokenType.Identifier)
                {
                    tok = _oToker.nextToken();
                    fs.alias = tok.value;
                    fs.value = fs.value + " " + tok.value;
                    tok = _oToker.peekNextToken();
                }

                if (tok.keywordType == TokenKeywordType.WITH)
                {
                    tok = _oToker.nextToken();
                    fs.value = fs.value + " WITH" + GetTableHints();
                }
            }
            else if (tok.type == TokenType.Identifier)
            {
                // Handle sources like: 
                //  some_table as alias
                //  some_table alias
                //  some_table
                fs = new FromSource();
                fs.source = tok.value;
                fs.value = tok.value;
                fs.nodeType = NodeType.LEAF;
                tok = _oToker.peekNextToken();
                if (tok.keywordType == TokenKeywordType.AS)
                {
                    tok = _oToker.nextToken();
                    tok = _oToker.peekNextToken();
                    fs.value = fs.value + " AS";
                }
                if (tok.type == TokenType.Identifier)
                {
                    tok = _oToker.nextToken();
                    fs.alias = tok.value;
                    fs.value = fs.value + " " + tok.value;
                    tok = _oToker.peekNextToken();
                }

                if (tok.keywordType == TokenKeywordType.WITH)
                {
                    tok = _oToker.nextToken();
                    fs.value = fs.value + " WITH" + GetTableHints();
                }
            }
            else
            {
                GenerateParseException("Unexpected value found in FROM source list.");
            }
            return fs;
        }

        /// <summary>
        ///     <para>This method handles parsing of table hints into a string in FromSource.</para>
        /// </summary>
        /// <returns>The appropriate table hint string value parsed from the input string
        ///         being parsed</returns>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="GetTableHints"]/*'/>
        private string GetTableHints()
        {
            String ret = "";
            SQLToken tok;

            tok = _oToker.nextToken();
            // Hints must be a parenthesised, comma-separated list of keyword tokens; any
            // identifier or literal inside is an error.
            if (tok.value == "(")
            {
                tok = _oToker.nextToken();
                ret += "(";
                if (tok.type == TokenType.Keyword)
                {
                    ret += tok.value;
                    tok = _oToker.nextToken();
                    // The loop stops only on ")", so end of input inside the list depends on each
                    // iteration raising a parse error.
                    while (!(tok.type == TokenType.Symbol && tok.value == ")"))
                    {
                        if (tok.type == TokenType.Symbol && tok.value == ",")
                        {
                            tok = _oToker.nextToken();
                            ret += ",";
                        }

                        if (tok.type == TokenType.Keyword)
                        {
                            ret = ret + " " + tok.value;
                            tok = _oToker.nextToken();
                        }
                        else
                        {
                            GenerateParseException("Unexpected value found in FROM source list.");
                        }
                    }
                    tok = _oToker.peekNextToken();
                    ret += ")";
                }
                else
                {
                    GenerateParseException("Unexpected value found in FROM source list.");
                }
            }
            else
            {
                GenerateParseException("Unexpected value found in FROM source list.");
            }
            return ret;
        }
        #endregion


        #region WHERE clause parser methods

        /// <summary>
        ///     <para>This method parses the complete criteria「<#txt(...)#>」 out for a WHERE clause
        ///             in a query.</para>
        ///</summary>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="WhereCriteria"]/*'/>
        private void WhereCriteria()
        {
            List<IQueryNode> oLst = Expression();
            // All expression products go into the WHERE criteria: one QueryCondition per AND/OR
            // followed by the final value.
            _oQuery.wherePart.whereCriteria.subNodes = oLst;
        }
        #endregion


        #region Group by parse methods
        /// <summary>
        ///     <para>This method handles the list of GROUP BY fields, which in SQl query is the field list, 
        ///             consisting of: "field[,field]*", where field is of the format: "name [as alias]".</para>
        /// </summary>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="GroupByFields"]/*'/>
        private void GroupByFields()
        {
            SQLToken oTok1 = _oToker.peekNextToken();
            // Only bare identifiers are accepted, so a GROUP BY on an expression or function ends
            // the list early.
            while (oTok1.type == TokenType.Identifier)
            {
                SQLToken oTok2 = _oToker.nextToken();
                GroupCondition orderCondition = new GroupCondition();
                orderCondition.value = oTok1.value;
                if (oTok1.value.Contains("."))
                {
                    // The alias is the text before the first dot; for example "t.col" gives alias
                    // "t", with name kept as "t.col".
                    orderCondition.alias = oTok1.value.Substring(0, oTok1.value.IndexOf("."));
                }
                orderCondition.name = oTok1.value;
                _oQuery.groupPart.groupConditions.Add(orderCondition);

                oTok1 = _oToker.peekNextToken();
                if (oTok1.value == ",")
                {
                    oTok2 = _oToker.nextToken();  //  Eat comma
                    oTok1 = _oToker.peekNextToken();
                }
            }
        }
        #endregion


        #region Order by parse methods
        /// <summary>
        ///     <para>This method handles the array of "order by" fields that form a query.</para>
        /// </summary>
        /// <include file='../tmp/DocIndex.xml' path='DataParsing/SQLParser/class[@name="SQLParser"]/item[@name="OrderByFields"]/*'/>
        private void OrderByFields()
        {
            SQLToken oTok1 = _oToker.peekNextToken();
            // ORDER BY stops at GROUP BY so the second ORDER/GROUP pass in ParseQuery can pick it
            // up.
            while (oTok1.keywordType != TokenKeywordType.GROUPBY &&
                    oTok1.type != TokenType.EndOfQuery && oTok1.value != ")")
            {
                SelectField fld = FieldSpec();

                OrderCondition orderCondition = new OrderCondition();
                orderCondition.value = fld.value;
                // Only simple fields with no child nodes get a name and alias; expressions keep
                // only their text value.
                if (fld.subNodes == null || fld.subNodes.Count == 0)
                {
                    if (fld.value.Contains("."))
                    {
                        orderCondition.alias = fld.value.Substring(0, fld.value.IndexOf("."));
                    }
                    orderCondition.name = fld.value;
                }

                oTok1 = _oToker.peekNextToken();
                if (oTok1.keywordType == TokenKeywordType.ASC || 
                    oTok1.keywordType == TokenKeywordType.DESC)
                {
                    SQLToken oTok2 = _oToker.nextToken();
                    orderCondition.direction = oTok1.keywordType == TokenKeywordType.ASC ? OrderDirection.ASC : OrderDirection.DESC;
                }
                else
                {
                    // With no direction given ASC is assumed, and it is always written into the
                    // value, so the rebuilt text always names a direction.
                    orderCondition.direction = OrderDirection.ASC;
                }
                orderCondition.value = orderCondition.value + " " + orderCondition.direction.ToString();
                _oQuery.orderPart.orderConditions.Add(orderCondition);

                oTok1 = _oToker.peekNextToken();
                if (oTok1.value == ",")
                {
                    oTok1 = _oToker.nextToken();  //  Eat comma
                    oTok1 = _oToker.peekNextToken();
                }
            }
        }
    #endregion
    }
}
