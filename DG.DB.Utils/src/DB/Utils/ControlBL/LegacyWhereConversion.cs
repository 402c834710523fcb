/*
 * Turns a legacy SQL WHERE string into an XML filter document. The document has a root filter
 * element and, in simple mode, one row element per display line, each holding field, relation,
 * values and logic children. Complex mode keeps the WHERE text whole. Simple mode drops the first
 * five characters and wraps the text so every condition sits in an inner pair of parentheses
 * inside an outer pair; GetWhereRowCount then gives the number of rows and
 * ParseWhereStringIntoFilterDisplayRows their text. Each line is read from the front through a
 * shared ref string: GetFieldComboInfo takes the column alias, GetOptionComboInfo the operator,
 * and GetFromValue or GetSingleValue the value or values.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using DG.Exceptions;

namespace DG.DB.Utils.ControlBL
{

    /// <summary>
    /// All members are static and keep no state between calls; each conversion works only on its
    /// arguments and locals.
    /// </summary>
    public class LegacyWhereConversion
    {
        #region Consts

        /// <summary>
        /// Control-character pair that ReplaceIgnoreCase places on both sides of every inserted
        /// replacement, marking where substituted text begins and ends.
        /// </summary>
        private const string DESC_DELIM = "\a\0";

        #endregion

        #region Public Methods

        /// <summary>
        /// Simple-mode conversion with no filter name; same as passing false and null to the full
        /// overload.
        /// </summary>
        public static XmlDocument GetFilterStateFromQuery (CoListDialogFilterSet oFilterSet, string sWhere)
        {
            return GetFilterStateFromQuery(oFilterSet, sWhere, false, null);
        }

        /// <summary>
        /// Lets the caller choose complex mode while leaving the name attribute off.
        /// </summary>
        public static XmlDocument GetFilterStateFromQuery (CoListDialogFilterSet oFilterSet, string sWhere, bool bComplex)
        {
            return GetFilterStateFromQuery(oFilterSet, sWhere, bComplex, null);
        }

        public static XmlDocument GetFilterStateFromQuery (CoListDialogFilterSet oFilterSet, string sWhere,
            bool bComplex, string sFilterName)
        {
            XmlDocument oFilterDoc = new XmlDocument();

            try
            {
                XmlElement oFilterNode = oFilterDoc.CreateElement("filter");
                oFilterDoc.AppendChild(oFilterNode);

                // XmlConvert writes the flag as "true" or "false", so the root always carries this
                // attribute whatever happens later.
                oFilterNode.SetAttribute("complex", XmlConvert.ToString(bComplex));

                if (!string.IsNullOrEmpty(sFilterName))
                {
                    oFilterNode.SetAttribute("name", sFilterName);
                }

                // Complex filters are not broken into rows: the WHERE text is stored verbatim in
                // one where element and nothing else is parsed.
                if (bComplex)
                {
                    XmlElement oWhere2Node = oFilterDoc.CreateElement("where");

                    oFilterNode.AppendChild(oWhere2Node);
                    oWhere2Node.SetAttribute("value", sWhere);

                    return oFilterDoc;
                }

                // Anything shorter than the five characters removed next yields a filter with no
                // rows. A null sWhere throws here and is reported through the catch block.
                if (sWhere.TrimStart().Length < 5)
                {
                    return oFilterDoc;
                }

                sWhere = sWhere.TrimStart();

                // Removes the first five characters and the blanks after them, e.g. "WHERE (A =
                // 1)" becomes "(A = 1)".
                sWhere = Right(sWhere, sWhere.Length - 5).TrimStart();

                string sTest = sWhere;

                sTest = sTest.Replace(" ", "");

                // Both scanners need an outer pair around the whole clause and an inner pair
                // around each condition; spaces are ignored so "( (" counts as a double
                // parenthesis. "A = 1" becomes "((A = 1))", "(A = 1)" becomes "((A = 1))", and
                // text already containing "((" is left alone.
                if (sTest.IndexOf("((", 0) == -1)
                {
                    if (sTest.IndexOf("(", 0) == -1)
                    {
                        sWhere = "((" + sWhere + "))";
                    }
                    else
                    {
                        sWhere = "(" + sWhere + ")";
                    }
                }

                //  first determine how many filters are displayed
                int iDisplayRows = GetWhereRowCount(oFilterSet, sWhere);
                // The count and the line list come from two separate scans that apply the same
                // connector rules, and the loop indexes the list up to the count. Example: "((NAME
                // = 'X') AND (AGE = 2))" gives 2 and the lines "((NAME = 'X') AND" and "((AGE =
                // 2))", all upper-cased.
                List<string> axFilterDisplayLines = ParseWhereStringIntoFilterDisplayRows(oFilterSet, sWhere);

                for (int iRow = 0; iRow < iDisplayRows; iRow++)
                {
                    // Each row element is appended before its contents are known, so an early
                    // return still leaves it in the document.
                    XmlElement oRowNode = oFilterDoc.CreateElement("row");

                    oFilterNode.AppendChild(oRowNode);

                    string sLeftPar = "";
                    string sFrom = "";
                    string sTo = "";
                    string sOp;

                    // At most 13 rows (indexes 0 to 12) are filled; reaching index 13 returns with
                    // that newly appended row empty.
                    if (string.IsNullOrEmpty(sWhere) || iRow > 12)
                    {
                        return oFilterDoc;
                    }

                    string sIn = axFilterDisplayLines[iRow];

                    sTest = sIn;

                    // A bare AND or OR line is a connector between outer groups and becomes a row
                    // holding only a logic element.
                    if (sTest == "AND")
                    {
                        XmlElement oLogicNode = oFilterDoc.CreateElement("logic");

                        oRowNode.AppendChild(oLogicNode);
                        oLogicNode.SetAttribute("value", "AND");

                        continue;
                    }
                    
                    if (sTest == "OR")
                    {
                        XmlElement oLogicNode = oFilterDoc.CreateElement("logic");
                        
                        oRowNode.AppendChild(oLogicNode);
                        oLogicNode.SetAttribute("value", "OR");
                        
                        continue;
                    }

                    // The parser writes a trailing connector in place of the line's last ')', so
                    // whatever follows the last ')' is that connector. For "((NAME = 'X') AND" the
                    // tail is " AND" and sLeftPar becomes "AND".
                    int iP2 = sTest.LastIndexOf(')');

                    if (iP2 != -1)
                    {
                        sTest = sTest.Substring(iP2 + 1, sTest.Length - iP2 - 1);
                    }

                    sTest = sTest.ToUpper().Trim();

                    if (sTest == "AND")
                    {
                        sLeftPar = "AND";
                    }
                    else if (sTest == "OR")
                    {
                        sLeftPar = "OR";
                    }

                    // With all parentheses removed and the connector cut off, the example line
                    // becomes "NAME = 'X'"; the helpers below consume field, operator and value
                    // from the front of sTest in that order.
                    sTest = sIn.Replace("(", "").Replace(")", "").Trim();

                    if (!string.IsNullOrEmpty(sLeftPar))
                    {
                        sTest = sTest.Substring(0, sTest.Length - sLeftPar.Length).TrimEnd();
                    }

                    // For the example, sTest is "= 'X'" after this call and "'X'" with relation
                    // EQUAL after the next.
                    CoListDialogFilterColumn oColumn = GetFieldComboInfo(oFilterSet, ref sTest);
                    CoListDialogFilterSet.enmRelationType enmRelType = GetOptionComboInfo(oColumn, ref sTest, out sOp);

                    // Relation values above 100 are the two-value kinds; GetFromValue consumes the
                    // first value and leaves the second in sTest. GetSingleValue may change
                    // enmRelType when a string pattern carries % wildcards.
                    if ((int)enmRelType > 100)
                    {
                        sFrom = GetFromValue(oColumn, ref sTest);
                        sTo = sTest;
                    }
                    else
                    {
                        sFrom = GetSingleValue(oColumn, sTest, ref enmRelType);
                    }


                    XmlElement oFieldNode = oFilterDoc.CreateElement("field");

                    oRowNode.AppendChild(oFieldNode);
                    // With an empty column list oColumn is null, so the helpers or this line throw
                    // and the catch reissues the error.
                    oFieldNode.SetAttribute("value", oColumn.ColumnKey);
                    oFieldNode.SetAttribute("alias", oColumn.SQLAlias);


                    XmlElement oRelationNode = oFilterDoc.CreateElement("relation");

                    oRowNode.AppendChild(oRelationNode);
                    oRelationNode.SetAttribute("value", enmRelType.ToString());
                    oRelationNode.SetAttribute("datatype", oColumn.FilterDataType);


                    XmlElement oValuesNode = oFilterDoc.CreateElement("values");

                    oRowNode.AppendChild(oValuesNode);
                    oValuesNode.SetAttribute("from", sFrom.ToString());

                    // The to attribute is written only when a second value was found, so
                    // single-value rows carry just from.
                    if (!string.IsNullOrEmpty(sTo))
                    {
                        oValuesNode.SetAttribute("to", sTo.ToString());
                    }

                    // Every condition row ends with a logic element, empty when its line had no
                    // trailing connector.
                    XmlElement oLogicNode2 = oFilterDoc.CreateElement("logic");


                    oRowNode.AppendChild(oLogicNode2);
                    oLogicNode2.SetAttribute("value", sLeftPar);
                }
            }
            catch (Exception oEx)
            {
                // Any exception, including index errors from the line list or helpers, is wrapped
                // with the WHERE text in the message; for longer strings this is the trimmed,
                // shortened and wrapped text, since sWhere was reassigned above.
                throw DG.Exceptions.Utils.ReissuedException(oEx, "Failed to process SQL WHERE:  " + sWhere);
            }

            return oFilterDoc;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Splits a two-value condition: returns the first value and leaves only the second in sIn.
        /// Quoted: "'A''B' AND 'C'" returns "A'B" and leaves "C", because a quote followed by
        /// another quote is an escaped quote and the search skips past both. Unquoted: "1 AND 5"
        /// returns the text before the first space, "1", and keeps the text after the last space,
        /// "5".
        /// </summary>
        private static string GetFromValue(CoListDialogFilterColumn oColumn, ref string sIn)
        {
            string sValue;
            int iP;

            if (sIn.Substring(0, 1) == "'")
            {
                sIn = Right(sIn, sIn.Length - 1);

                iP = sIn.IndexOf("'", 0);

                while (sIn[iP + 1] == '\'')
                {
                    iP = sIn.IndexOf("'", iP + 2);
                }

                sValue = sIn.Substring(0, iP);
                sValue = sValue.Replace("''", "'");


                sIn = Right(sIn, sIn.Length - iP - 1);

                if (Right(sIn, 1) == "'")
                {
                    sIn = sIn.Substring(0, sIn.Length - 1);
                }

                // The connector between the values is skipped by jumping past the second value's
                // opening quote.
                iP = sIn.IndexOf('\'', 0);

                sIn = Right(sIn, sIn.Length - iP - 1);
                sIn = sIn.Replace("''", "'");
            }
            else
            {
                iP = sIn.IndexOf(" ", 0);
                sValue = sIn.Substring(0, iP);

                iP = sIn.LastIndexOf(' ');

                sIn = Right(sIn, sIn.Length - iP - 1);
            }

            return sValue;
        }

        /// <summary>
        /// Strips at most one quote from each end, then reads the value by the column's data type;
        /// data types not listed in the switch return an empty string.
        /// </summary>
        private static string GetSingleValue (CoListDialogFilterColumn oColumn, string sIn,
            ref CoListDialogFilterSet.enmRelationType enmRelType)
        {
            string sOut = "";

            if (!string.IsNullOrEmpty(sIn) && sIn[0] == '\'')
            {
                sIn = Right(sIn, sIn.Length - 1);
            }

            if (!string.IsNullOrEmpty(sIn) && Right(sIn, 1) == "'")
            {
                sIn = sIn.Substring(0, sIn.Length - 1);
            }

            switch (oColumn.enmDataType)
            {
                case CoListDialogFilterSet.enmColumnType.STRING:

                    if (string.IsNullOrEmpty(sIn))
                    {
                        sOut = "";
                    }
                    else if (sIn[0] == '%' && sIn[sIn.Length - 1] == '%' && sIn.Length != 1)
                    {
                        enmRelType = 
                            (CoListDialogFilterSet.enmRelationType) (enmRelType == 
                                CoListDialogFilterSet.enmRelationType.NOTCONTAINS ? 8 : 5);
                        sIn = Right(sIn, sIn.Length - 1);
                        sOut = sIn.Substring(0, sIn.Length - 1);
                    }
                    else if (sIn[(sIn.Length - 1)] == '%')
                    {
                        enmRelType =  
                            (CoListDialogFilterSet.enmRelationType) (enmRelType == 
                                CoListDialogFilterSet.enmRelationType.NOTCONTAINS ? 9 : 6);
                        sOut = sIn.Substring(0, sIn.Length - 1);
                    }
                    else if (sIn[0] == '%')
                    {
                        enmRelType = 
                            (CoListDialogFilterSet.enmRelationType) (enmRelType == 
                                CoListDialogFilterSet.enmRelationType.NOTCONTAINS ? 10 : 7);
                        sOut = Right(sIn, sIn.Length - 1);
                    }
                    else
                    {
                        sOut = sIn;
                    }

                    // Doubled quotes become single ones only for strings; dates and numbers come
                    // back as read.
                    sOut = sOut.Replace("''", "'");

                    break;

                case CoListDialogFilterSet.enmColumnType.DATE:
                    sOut = sIn;
                    break;

                case CoListDialogFilterSet.enmColumnType.MONEY:

                case CoListDialogFilterSet.enmColumnType.BOOLEAN:

                case CoListDialogFilterSet.enmColumnType.INTEGER:

                case CoListDialogFilterSet.enmColumnType.NUMBER:

                    // A trailing % left by LIKE on a numeric column is dropped here, since
                    // GetOptionComboInfo maps LIKE on these types to EQUAL.
                    if (sIn.Length > 0 && Right(sIn, 1) == "%")
                    {
                        sIn = sIn.Substring(0, sIn.Length - 1);
                    }

                    sOut = sIn;
                    break;
            }

            return sOut;
        }

        /// <summary>
        /// Finds the first column, in FilterColumns order, whose SQLAlias (parentheses removed,
        /// compared in upper case) is a prefix of sIn, and consumes that prefix plus following
        /// blanks. Parentheses are removed because the caller already stripped them from the line.
        /// With no match the last column examined is returned and sIn is unchanged; with no columns
        /// the result is null.
        /// </summary>
        private static CoListDialogFilterColumn GetFieldComboInfo (CoListDialogFilterSet oFilterSet, ref string sIn)
        {
            CoListDialogFilterColumn oColumn = null;

            {
                int iCount = oFilterSet.FilterColumns.Count;
                int i;
                string sDisplay;
                string sHistory;
                
                for (i = 0; i < iCount; i++)
                {
                    oColumn = oFilterSet.FilterColumns[i];

                    sHistory = oColumn.SQLAlias.Replace("(", "").Replace(")", "").ToUpper();

                    sDisplay =
                        sIn.Substring(0, Math.Min(sIn.Length, sHistory.Length)).ToUpper();

                    if (sDisplay == sHistory)
                    {
                        sIn = Right(sIn, sIn.Length - sDisplay.Length).TrimStart();

                        break;
                    }
                }
            }

            return oColumn;
        }

        /// <summary>
        /// Returns the last iCount characters; an iCount outside 0 to sIn.Length throws from
        /// Substring.
        /// </summary>
        private static string Right(string sIn, int iCount)
        {
            return sIn.Substring(sIn.Length - iCount, iCount);
        }

        /// <summary>
        /// Case-insensitive replacement that turns every match into DESC_DELIM + sReplace +
        /// DESC_DELIM while keeping the casing of the untouched text.
        /// </summary>
        private static string ReplaceIgnoreCase(string sIn, string sFind, string sReplace)
        {
            string sTest = sIn;
            string sReplaceTest = sReplace;
            string sOut = sIn;

            sTest = sTest.ToUpper();

            sFind = sFind.ToUpper();
            sReplaceTest = sReplaceTest.ToUpper();

            //  how do you replace with the same string?
            //  you get an infinite loop since you never find the end
            if (sReplaceTest == sFind)
            {
                return sIn;
            }

            int iInx = sTest.IndexOf(sFind, 0);
            int iS;
            string sLeft, sRight;

            while (iInx > -1)
            {
                sLeft = sOut.Substring(0, iInx);
                sRight = Right(sOut, sOut.Length - iInx - sFind.Length);

                sOut = sLeft + DESC_DELIM + sReplace + DESC_DELIM;

                // The next search starts after the inserted text, so the replacement and its
                // delimiters are never searched again.
                iS = sOut.Length;
                sOut += sRight;

                sTest = sOut.ToUpper();
                iInx = sTest.IndexOf(sFind, iS);
            }

            return sOut;
        }

        /// <summary>
        /// Matches the start of sIn, in upper case, against each operator in turn; the first match
        /// is consumed, sIn is trimmed and the loop ends. With no match the result is EQUAL, sOp
        /// stays empty and sIn is unchanged.
        /// </summary>
        private static CoListDialogFilterSet.enmRelationType GetOptionComboInfo(
            CoListDialogFilterColumn oColumn, ref string sIn, out string sOp)
        {
            //  this one order very important due to testing method. don't change
            string[] axOpts = {"BETWEEN", "NOT LIKE", "LIKE", ">=", "<=", "<>", "=", "<", ">"};
            
            sOp = "";
            CoListDialogFilterSet.enmRelationType enmRelType =
                CoListDialogFilterSet.enmRelationType.EQUAL;

            int iCount = axOpts.Length;
            int iInx;

            // Because matching is by prefix, ">=", "<=" and "<>" must be tried before "=", "<" and
            // ">"; otherwise ">= 1" would match ">" and leave "= 1".
            for (iInx = 0; iInx < iCount; iInx++)
            {
                string sTest =
                    sIn.Substring(0, Math.Min(sIn.Length, axOpts[iInx].Length)).ToUpper();

                if (sTest == axOpts[iInx])
                {
                    sOp = axOpts[iInx];	//  recordset option
                    sIn = Right(sIn, sIn.Length - sTest.Length).Trim();		//  get rid of option

                    if (axOpts[iInx] == "=")
                    {
                        enmRelType = CoListDialogFilterSet.enmRelationType.EQUAL;
                        break;
                    }

                    if (axOpts[iInx] == "<>")
                    {
                        enmRelType = CoListDialogFilterSet.enmRelationType.NOTEQUAL;
                        break;
                    }

                    // On string columns LIKE and NOT LIKE become CONTAINS and NOTCONTAINS, which
                    // GetSingleValue refines by where the % signs sit; every other listed type
                    // reads LIKE as EQUAL.
                    if ((axOpts[iInx] == "LIKE") || (axOpts[iInx] == "NOT LIKE"))
                    {
                        switch (oColumn.enmDataType)
                        {
                            case CoListDialogFilterSet.enmColumnType.STRING:
                            {
                                if (axOpts[iInx] == "LIKE")
                                {
                                    enmRelType = CoListDialogFilterSet.enmRelationType.CONTAINS;
                                }
                                else
                                {
                                    enmRelType = CoListDialogFilterSet.enmRelationType.NOTCONTAINS;
                                }
                            } break;

                            case CoListDialogFilterSet.enmColumnType.DATE:
                            {
                                enmRelType = CoListDialogFilterSet.enmRelationType.EQUAL;
                            } break;

                            case CoListDialogFilterSet.enmColumnType.BOOLEAN:
                            {
                                enmRelType = CoListDialogFilterSet.enmRelationType.EQUAL;
                            } break;

                            case CoListDialogFilterSet.enmColumnType.MONEY:
                            case CoListDialogFilterSet.enmColumnType.INTEGER:
                            case CoListDialogFilterSet.enmColumnType.NUMBER:
                            {
                                enmRelType = CoListDialogFilterSet.enmRelationType.EQUAL;
                            } break;
                        }
                        
                        break;
                    }

                    if (axOpts[iInx] == "BETWEEN")
                    {
                        enmRelType = CoListDialogFilterSet.enmRelationType.RANGE;
                        break;
                    }

                    if (axOpts[iInx] == ">")
                    {
                        enmRelType = CoListDialogFilterSet.enmRelationType.GREATER;
                        break;
                    }

                    // A "<" followed later by " OR " is read as an outside-range test, e.g. "< 1
                    // OR X > 5" gives NOTRANGE.
                    if (axOpts[iInx] == "<")
                    {
                        if (sIn.IndexOf(" OR ", 0) != -1)
                        {
                            enmRelType = CoListDialogFilterSet.enmRelationType.NOTRANGE;
                            break;
                        }

                        enmRelType = CoListDialogFilterSet.enmRelationType.LESS;
                        break;
                    }

                    // ">=" and "<=" both map to RANGE: "X >= 1 AND X <= 5" leaves "1 AND X <= 5",
                    // from which GetFromValue takes 1 and 5.
                    if (axOpts[iInx] == "<=")
                    {
                        enmRelType = CoListDialogFilterSet.enmRelationType.RANGE;
                        break;
                    }

                    if (axOpts[iInx] == ">=")
                    {
                        enmRelType = CoListDialogFilterSet.enmRelationType.RANGE;
                        break;
                    }
                }
            }
    
            return enmRelType;
        }

        /// <summary>
        /// Counts the lines ParseWhereStringIntoFilterDisplayRows will produce, with the same
        /// nesting rules on a simplified copy. The copy is upper case with all spaces removed, and
        /// every column alias is replaced by XXXX so its parentheses and letters are not scanned.
        /// Each closed inner group is one row; connectors between outer groups add or remove a row
        /// as in the parser.
        /// </summary>
        private static int GetWhereRowCount (CoListDialogFilterSet oFilterSet, string sWhere)
        {
            string sTest = sWhere.ToUpper();

            for (int i = 0; i < oFilterSet.FilterColumns.Count; i++)
            {
                sTest = sTest.Replace(oFilterSet.FilterColumns[i].SQLAlias.ToUpper(), "XXXX");
            }

            int iEntries = 0;
			sTest = sTest.Replace(" ","");
            int iLen = sTest.Length;
            int iInx;

            bool bInPars = false;
            bool bInSubPars = false;
            bool bInFunction = false;
            int iHowMany = 0;
            int iLast = 0;

            for (iInx = 0; iInx < iLen; iInx++)
            {
                // Only two levels are tracked. The first '(' opens the outer group and any further
                // one marks an inner group. A '(' right after ISNULL, CAST or CONVERT opens a
                // function call whose ')' does not close a group.
                if (sTest[iInx] == '(')
                {
                    if ((iInx > 6 && sTest.Substring(iInx - 6, 6) == "ISNULL") || 
                        (iInx > 5 && sTest.Substring(iInx - 4, 4) == "CAST") || 
                        (iInx > 7 && sTest.Substring(iInx - 7, 7) == "CONVERT"))
                    {
                        bInFunction = true;
                    }
                    else if (bInPars)
                    {
                        bInSubPars = true;
                    }
                    else
                    {
                        bInPars = true;
                        iHowMany = 0;
                    }
                }
                else if (sTest[iInx] == ')')
                {
                    if (bInFunction)
                    {
                        bInFunction = false;
                    }
                    else if (bInSubPars)
                    {
                        bInSubPars = false;
                        iEntries++;
                        iHowMany++;
                    }
                    else if (bInPars)
                    {
                        bInPars = false;
                    }
                }
                else if (!bInSubPars && !bInPars)
                {
                    // most filters look like this:
                    // ((((filter 1) and (filter 2)) or (filter 3)) or (filter 4)) 
                    // therefore, we never have the condition where ('AND' *OR* 'AND')
                    // main issue, when (filter 1) or (filter 2) == NULL
                    if (sTest[iInx] == 'A' && sTest[iInx + 1] == 'N' && sTest[iInx + 2] == 'D')
                    {
                        // With "((A=1))OR((B=2))" the OR adds a row because iLast is 0, giving 3.
                        // With a further "AND((C=3))" both sides held one condition, so the
                        // earlier connector row is taken back.
                        if ((iLast == 0 || iHowMany > 1) || (iLast != iHowMany))
                        {
                            iEntries++;
                        }
                        else if (iLast == 1 && iHowMany == 1)
                        {
                            // this condition covers when PARS are trimmed on one side.
                            // this is a case of AND then OR, but no NOT on the AND.
                            // AND counts as an added, so this covers one case
                            iEntries--;
                        }

                        iLast = iHowMany;
                        // Skips the remaining letters of the connector.
                        iInx += 2;
                        continue;
                    }

                    if (sTest[iInx] == 'O' && sTest[iInx + 1] == 'R')
                    {
                        if ((iLast == 0 || iHowMany > 1) || (iLast != iHowMany))
                        {
                            iEntries++;
                        }
                        else if (iLast == 1 && iHowMany == 1)
                        {
                            // this condition covers when PARS are trimmed on one side.
                            // this is a case of OR then AND, but no NOT on the OR.
                            // OR counts as an added, so this covers one case
                            iEntries--;
                        }

                        iLast = iHowMany;
                        iInx += 1;
                        continue;
                    }
                }
            }

            return iEntries;
        }

        /// <summary>
        /// Splits the wrapped WHERE into upper-case lines. Each inner group becomes
        /// "((condition))". A connector inside an outer group replaces the last line's final ')'
        /// with " AND" or " OR", and a connector between outer groups becomes its own line.
        /// iRowCount holds the index of the latest standalone connector line, or -1.
        /// </summary>
        private static List<string> ParseWhereStringIntoFilterDisplayRows (
            CoListDialogFilterSet oFilterSet, string sWhere)
        {
            List<string> xFilterLines = new List<string>();
            string sWhereUpper;

            int iRowCount = -1;
            int iLen;
            int iInx;

            bool bInPars = false;
            bool bInSubPars = false;
            bool bInFunction = false;
            int iPThisWhereClause = 0;
            int iPLastWhereClause = 0;
            int iStartSubPar = 0;

            string sHoldFrag = null;

            sWhereUpper = sWhere.ToUpper();

            iLen = sWhereUpper.Length;

            for (iInx = 0; iInx < iLen; iInx++)
            {
                if (sWhereUpper[iInx] == '(')
                {
                    if ((iInx > 6 && sWhereUpper.Substring(iInx - 6, 6) == "ISNULL") ||
                        (iInx > 5 && sWhereUpper.Substring(iInx - 4, 4) == "CAST") ||
                        (iInx > 7 && sWhereUpper.Substring(iInx - 7, 7) == "CONVERT"))
                    {
                        bInFunction = true;
                    }
                    else if (bInPars)
                    {
                        bInSubPars = true;
                        iStartSubPar = iInx + 1;
                    }
                    else
                    {
                        bInPars = true;
                        iPThisWhereClause = 0;                                    // we are in the where clause AND|OR AND|OR xxxx = 'value'..., count the ANDs and ORs
                    }
                }
                else if (sWhereUpper[iInx] == ')')
                {
                    if (bInFunction)
                    {
                        bInFunction = false;
                    }
                    else if (bInSubPars)
                    {
                        bInSubPars = false;
                        // The inner text is rewrapped in two pairs, so the caller's parenthesis
                        // stripping and last-')' test work the same for every line.
                        xFilterLines.Add("((" + sWhereUpper.Substring(iStartSubPar, iInx - iStartSubPar) + "))");
                        iPThisWhereClause++;
                    }
                    else if (bInPars)
                    {
                        bInPars = false;
                        // this is a hack, but it takes care of the most common case:
                        // ((filter1) and ((filter2) or (filter3))) where filter2 and filter3 are set to equal
                        // a string constant, clears the 'and' giving:
                        // '((filter1) AND (filter2 or filter3)' which looks wrong, but isn't by logic
                        if (iInx == iLen - 1 && iRowCount < xFilterLines.Count - 2)
                        {
                            // check if 2 filter lines ago (actual filter) doesn't end with the AND, as above
                            if (!xFilterLines[xFilterLines.Count - 2].EndsWith(sHoldFrag))
                            {
                                // remove ')' and add on " AND)" or " OR)"
                                string temp = xFilterLines[xFilterLines.Count - 2];
                                xFilterLines[xFilterLines.Count - 2] = temp.Substring(0,temp.Length - 1) + sHoldFrag;
                            }
                        }
                    }
                }
                else if (sWhereUpper[iInx] == 'A' && sWhereUpper[iInx + 1] == 'N' && sWhereUpper[iInx + 2] == 'D')
                {
                    // Connector between inner groups of one outer group: the preceding condition
                    // line carries it. iInx is not advanced, so N and D are scanned as ordinary
                    // characters.
                    if (bInPars && !bInSubPars && !bInFunction)
                    {
                        //  neither AND or OR occurred inside parentheses, no subparentheses
                        string sAppend = xFilterLines[(xFilterLines.Count - 1)];
                        sHoldFrag = " AND";
                        xFilterLines[(xFilterLines.Count - 1)] = sAppend.Substring(0,sAppend.Length - 1) + sHoldFrag;
                    }
                    else if (!bInSubPars && !bInPars)
                    {
                        //  boolean between different where clause parentheses
                        if ((iPLastWhereClause == 0 || iPThisWhereClause > 1) || (iPLastWhereClause != iPThisWhereClause))
                        {
                            //  add the boolean (no completed where clause to the right or more than one parenthe set to the left)
                            iRowCount = xFilterLines.Count;
                            // The first connector between outer groups becomes its own line, as
                            // does one whose neighbouring groups differ in size or hold several
                            // conditions; iRowCount records its index.
                            xFilterLines.Add("AND");
                        }
                        else if (iPLastWhereClause == 1 && iPThisWhereClause == 1 && iRowCount >= 0)
                        {
                            //  this test prevents stored nulls in 'to' value of filter string
                            xFilterLines.RemoveAt(iRowCount);
                            // When both neighbouring outer groups held exactly one condition, the
                            // earlier connector line is removed and this connector goes on the
                            // line two from the end. For "((A=1)) OR ((B=2)) AND" the lines
                            // "((A=1))", "OR", "((B=2))" become "((A=1) AND", "((B=2))".
                            iRowCount = -1;

                            string sAppend = xFilterLines[(xFilterLines.Count - 2)];
                            sHoldFrag = " AND";
                            xFilterLines[(xFilterLines.Count - 2)] = sAppend.Substring(0,sAppend.Length - 1) + sHoldFrag;
                        }

                        // Remembers how many conditions the previous outer group held, for the
                        // next connector's test.
                        iPLastWhereClause = iPThisWhereClause;
                        iInx += 2;
                    }
                }
                else if (sWhereUpper[iInx] == 'O' && sWhereUpper[iInx + 1] == 'R')
                {
                    // The OR branch mirrors the AND branch, including the merge case, with " OR"
                    // as the fragment and a one-letter skip.
                    if (bInPars && !bInSubPars && !bInFunction)
                    {
                        //  neither AND or OR occurred inside parentheses
                        string sAppend = xFilterLines[(xFilterLines.Count - 1)];
                        sHoldFrag = " OR";
                        xFilterLines[(xFilterLines.Count - 1)] = sAppend.Substring(0, sAppend.Length - 1) + sHoldFrag;
                    }
                    else if (!bInSubPars && !bInPars)
                    {
                        if ((iPLastWhereClause == 0 || iPThisWhereClause > 1) || (iPLastWhereClause != iPThisWhereClause))
                        {
                            //  add the boolean (no completed where clause to the right or more than one parenthe set to the left)
                            iRowCount = xFilterLines.Count;
                            xFilterLines.Add("OR");
                        }
                        else if (iPLastWhereClause == 1 && iPThisWhereClause == 1 && iRowCount >= 0)
                        {
                            //  this test prevents stored nulls in 'to' value of filter string
                            xFilterLines.RemoveAt(iRowCount);
                            iRowCount = -1;

                            string sAppend = xFilterLines[(xFilterLines.Count - 2)];
                            sHoldFrag = " OR";
                            xFilterLines[(xFilterLines.Count - 2)] = sAppend.Substring(0, sAppend.Length - 1) + sHoldFrag;
                        }

                        iPLastWhereClause = iPThisWhereClause;
                        iInx += 1;
                    }
                }
            }

            // Lines are returned in text order; the caller reads them by row index up to
            // GetWhereRowCount's result.
            return xFilterLines;
        }

        #endregion
    }
}
