/*
 * Maps objects to database rows by reflection over members tagged with SQLField, and saves them to
 * the table named by a single SQLTable attribute on the type. LoadList runs a query and calls Load
 * once per row, and Load reads each tagged member's column by the attribute's Key. Clear writes
 * type defaults into the same members. Save builds one SQLStatement from the tagged members and
 * runs a DELETE, UPDATE or INSERT, chosen by the flag and the ID member's value. Every method
 * picks its reader, writer or default from the attribute's TypeOverride when set, and otherwise
 * from the member's full .NET type name.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using DG.DB;
using DG.DB.Utils;
using DG.DB.Attributes;
using DG.Exceptions;

namespace DG.DB
{
    /// <summary>
    /// Persistance for DB object (simple objects that map directly to DB tables or views)
    /// </summary>
    public static class Persistance
    {
        /// <summary>
        /// The returned list is never null: when ExecuteSQLStringWithRs returns false, no rows are
        /// mapped and an empty list comes back.
        /// </summary>
        public static List<T> LoadList<T>(SQLString sq)
        {
            List<T> list = null;
            Results rs;
            
            if (Connection.ExecuteSQLStringWithRs(sq, out rs))
            {
                list = LoadList<T>(rs);
            }
            else
            {
                list = new List<T>();
            }
            // Runs on both branches, so the result set is released whether or not any rows were
            // mapped.
            Connection.CloseResults(rs);

            return list;
        }

        /// <summary>
        /// Maps rows from the result set's current position to its end and leaves it past the last
        /// row; this overload does not close the set, unlike the SQLString overload above.
        /// </summary>
        public static List<T> LoadList<T>(Results rs)
        {
            List<T> list = new List<T>();
            while (rs.HasMoreRecords())
            {
                // Activator.CreateInstance needs a public parameterless constructor on T; without
                // one it throws MissingMethodException and no list is returned.
                T t = (T)Activator.CreateInstance(typeof(T));
                // Each new object is filled from the current row before MoveNext advances, so the
                // list keeps the result's row order.
                Load<T>(t, rs);
                list.Add(t);
                rs.MoveNext();
            }
            return list;
        }

        /// <summary>
        /// Fills obj from the current row only and never moves the result set. Members without
        /// SQLField are ignored, and the attribute's Key is passed as the column to every reader
        /// call.
        /// </summary>
        public static void Load<T>(T obj, Results rs)
        {
            // Instance fields and properties are scanned whether public or not; static members are
            // never loaded.
            MemberInfo[] SQLMembers = obj.GetType().GetMembers(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.GetProperty);
            for (int i = 0; i < SQLMembers.Length; i++)
            {
                object[] atts = SQLMembers[i].GetCustomAttributes(typeof(SQLField), true);
                if (atts.Length > 0)
                {
                    // get our class members that we're interested in
                    object doTemp = null;
                    Type memberType = null;
                    FieldInfo fieldMember = null;
                    PropertyInfo propMember = null;
                    if (SQLMembers[i].MemberType == MemberTypes.Field)
                    {
                        fieldMember = typeof(T).GetField(SQLMembers[i].Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetField);
                        memberType = fieldMember.FieldType;
                    }
                    else if (SQLMembers[i].MemberType == MemberTypes.Property)
                    {
                        propMember = typeof(T).GetProperty(SQLMembers[i].Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);
                        memberType = propMember.PropertyType;
                    }
                    string sType = null;

                    // When a member carries several SQLField attributes, each one reads its
                    // column, but only the last value read is left in doTemp and assigned.
                    foreach (SQLField att in atts)
                    {
                        // When TypeOverride is set, it replaces the member's full type name as the
                        // switch key; for example "ForceInt" selects FieldValueForceInt instead of
                        // FieldValueInt.
                        if (att.TypeOverride != null)
                        {
                            sType = att.TypeOverride;
                        }
                        else
                        {
                            sType = memberType.FullName;
                        }

                        // we have our SQLField attribute declarations, so we can load our member variable using the Results Recordset 
                        try
                        {
                            // Worked example: an int member whose SQLField has Key "age" and
                            // IsDBNullable true gives sType "System.Int32" and calls
                            // rs.NZFieldValueInt("age"); with IsDBNullable false it calls
                            // rs.FieldValueInt("age"). A type name that no case matches reads
                            // nothing, so doTemp stays null or keeps an earlier attribute's value.
                            switch (sType)
                            {
                                case "ForceInt":
                                    // IsDBNullable selects the NZ-prefixed reader and the plain
                                    // reader is used otherwise; every type below follows this same
                                    // pattern.
                                    if (att.IsDBNullable)
                                    {
                                        doTemp = rs.NZFieldValueForceInt(att.Key);
                                    }
                                    else
                                    {
                                        doTemp = rs.FieldValueForceInt(att.Key);
                                    }
                                    break;
                                case "System.Int32":
                                    if (att.IsDBNullable)
                                    {
                                        doTemp = rs.NZFieldValueInt(att.Key);
                                    }
                                    else
                                    {
                                        doTemp = rs.FieldValueInt(att.Key);
                                    }
                                    break;
                                case "System.String":
                                    if (att.IsDBNullable)
                                    {
                                        doTemp = rs.NZFieldValueString(att.Key);
                                    }
                                    else
                                    {
                                        doTemp = rs.FieldValueString(att.Key);
                                    }
                                    break;
                                case "System.Double":
                                    if (att.IsDBNullable)
                                    {
                                        doTemp = rs.NZFieldValueDouble(att.Key);
                                    }
                                    else
                                    {
                                        doTemp = rs.FieldValueDouble(att.Key);
                                    }
                                    break;
                                case "System.DateTime":
                                    if (att.IsDBNullable)
                                    {
                                        doTemp = rs.NZFieldValueDateTime(att.Key);
                                    }
                                    else
                                    {
                                        doTemp = rs.FieldValueDateTime(att.Key);
                                    }
                                    break;
                                // currency is matched by its full name DG.DB.currency, the same
                                // key that Clear and Save use.
                                case "DG.DB.currency":
                                    if (att.IsDBNullable)
                                    {
                                        doTemp = rs.NZFieldValueCurrency(att.Key);
                                    }
                                    else
                                    {
                                        doTemp = rs.FieldValueCurrency(att.Key);
                                    }
                                    break;
                                case "System.Boolean":
                                    if (att.IsDBNullable)
                                    {
                                        doTemp = rs.NZFieldValueBool(att.Key);
                                    }
                                    else
                                    {
                                        doTemp = rs.FieldValueBool(att.Key);
                                    }
                                    break;
                            }
                        }
                        catch (Exception exc)
                        {
                            // The caught exception is passed to ReissuedException with the column
                            // key in parentheses, so the thrown error names the failing column.
                            // Members assigned before the failure keep their new values.
                            throw DG.Exceptions.Utils.ReissuedException(exc, "( " + att.Key + ") ");
                        }
                    }

                    // finally, set the clone member variable with the value just loaded from the recordset.
                    if (propMember != null)
                    {
                        // SetValue receives doTemp even when no case matched, so such a member is
                        // assigned null.
                        propMember.SetValue(obj, doTemp, null);
                    }
                    else if (fieldMember != null)
                    {
                        fieldMember.SetValue(obj, doTemp);
                    }
                }
            }
        }

        /// <summary>
        /// Resets every SQLField member to a type default: 0 for integers, doubles and currency,
        /// "" for strings, Basic.DateNull for dates and false for booleans.
        /// </summary>
        public static void Clear<T>(T obj)
        {
            // Walks the same SQLField members as Load but assigns a fixed default per type name
            // instead of reading a row; Key and IsDBNullable are not consulted.
            MemberInfo[] atts = obj.GetType().GetMembers(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.GetProperty);
            for (int i = 0; i < atts.Length; i++)
            {
                object[] customSQLField = atts[i].GetCustomAttributes(typeof(SQLField), true);
                if (customSQLField.Length > 0)
                {
                    // get our class members that we're interested in
                    object doTemp = null;
                    Type memberType = null;
                    FieldInfo fieldMember = null;
                    PropertyInfo propMember = null;
                    if (atts[i].MemberType == MemberTypes.Field)
                    {
                        fieldMember = typeof(T).GetField(atts[i].Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetField);
                        memberType = fieldMember.FieldType;
                    }
                    else if (atts[i].MemberType == MemberTypes.Property)
                    {
                        propMember = typeof(T).GetProperty(atts[i].Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);
                        memberType = propMember.PropertyType;
                    }
                    string sType = null;

                    foreach (SQLField att in customSQLField)
                    {
                        if (att.TypeOverride != null)
                        {
                            sType = att.TypeOverride;
                        }
                        else
                        {
                            sType = memberType.FullName;
                        }

                        switch (sType)
                        {
                            // ForceInt shares the Int32 default, matching Save, which also casts a
                            // ForceInt member's value to int.
                            case "ForceInt":
                            case "System.Int32":
                                doTemp = (int)0;
                                break;
                            case "System.Double":
                                doTemp = (double)0;
                                break;
                            case "DG.DB.currency":
                                // The cast relies on a conversion from int to the currency type.
                                doTemp = (currency)0;
                                break;
                            case "System.String":
                                doTemp = "";
                                break;
                            case "System.DateTime":
                                doTemp = Basic.DateNull;
                                break;
                            case "System.Boolean":
                                doTemp = false;
                                break;
                        }
                    }

                    // finally, set the clone member variable with the cleared value.
                    if (propMember != null)
                    {
                        // A type name that no case matches leaves doTemp null, and that null is
                        // assigned unchanged.
                        propMember.SetValue(obj, doTemp, null);
                    }
                    else if (fieldMember != null)
                    {
                        fieldMember.SetValue(obj, doTemp);
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 unless an INSERT or UPDATE runs. UPDATE returns the object's existing ID and
        /// INSERT returns whatever Connection.ExecuteStatement reports. The DELETE path returns 0,
        /// and so does a type without exactly one SQLTable attribute.
        /// </summary>
        public static int Save<T>(T obj, bool bDelete)
        {
            SQLStatement sq = new SQLStatement();

            // Exactly one SQLTable attribute is required; with none or with several, nothing is
            // executed and the method falls through to return 0.
            object[] atts = typeof(T).GetCustomAttributes(typeof(SQLTable), true);
            if (atts.Length == 1)
            {
                SQLTable att = atts[0] as SQLTable;
                // Reset is given SQLTable's Key, and all WHERE text and column values below are
                // added to this same statement.
                sq.Reset(att.Key);

                if (bDelete)
                {
                    bool bFoundIDKey = false;
                    int iID = 0;
                    MemberInfo[] SQLMembers = obj.GetType().GetMembers(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.GetProperty);
                    // The scan stops at the first member that carries an SQLField with IsIDVal
                    // set, so any later ID members are ignored.
                    for (int i = 0; i < SQLMembers.Length && !bFoundIDKey; i++)
                    {
                        object[] customSQLField = SQLMembers[i].GetCustomAttributes(typeof(SQLField), true);
                        if (customSQLField.Length > 0)
                        {
                            foreach (SQLField field in customSQLField)
                            {
                                if (field.IsIDVal)
                                {
                                    bFoundIDKey = true;
                                    object doTemp = null;
                                    if (SQLMembers[i].MemberType == MemberTypes.Field)
                                    {
                                        FieldInfo fieldMember = typeof(T).GetField(SQLMembers[i].Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetField);
                                        doTemp = fieldMember.GetValue(obj);
                                    }
                                    else if (SQLMembers[i].MemberType == MemberTypes.Property)
                                    {
                                        PropertyInfo propMember = typeof(T).GetProperty(SQLMembers[i].Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);
                                        doTemp = propMember.GetValue(obj, null);
                                    }
                                    // The ID member must hold a boxed int; any other type makes
                                    // this cast throw InvalidCastException.
                                    iID = (int)doTemp;
                                    if (iID > 0) // if not previously saved, there is nothing to delete.
                                    {
                                        //add ID to where
                                        sq.Where.Append(field.Key + " = [@IDValue] ");
                                        // Example: Key "id" with a stored ID of 42 gives the WHERE
                                        // text "id = [@IDValue] " with @IDValue bound to 42 as an
                                        // int parameter.
                                        sq.Where.addInt("@IDValue", iID);
                                    }
                                    else
                                    {
                                        // An ID of 0 or below clears bDelete, so no statement is
                                        // executed for this object.
                                        bDelete = false;
                                    }
                                    // break leaves only the attribute loop; bFoundIDKey is what
                                    // ends the member loop.
                                    break;
                                }
                            }
                        }
                    }
                    if (bDelete)
                    {
                        // Runs unless an ID of 0 or below has cleared bDelete.
                        Connection.ExecuteStatement(sq, SQLStatement.StatementType.DELETE);
                    }
                    // The delete path reports 0 whether or not a row was actually removed.
                    return 0;
                }
                else
                {
                    // are we going to update or insert
                    bool bInsert = true;

                    // Every SQLField member is visited: the ID member decides between UPDATE and
                    // INSERT and supplies the WHERE clause, while every other member adds one
                    // column value.
                    MemberInfo[] SQLMembers = obj.GetType().GetMembers(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetField | BindingFlags.GetProperty);
                    int iID = 0;

                    for (int i = 0; i < SQLMembers.Length; i++)
                    {
                        object[] customSQLField = SQLMembers[i].GetCustomAttributes(typeof(SQLField), true);
                        if (customSQLField.Length > 0)
                        {
                            // get our class members that we're interested in
                            object doTemp = null;
                            Type memberType = null;
                            if (SQLMembers[i].MemberType == MemberTypes.Field)
                            {
                                FieldInfo fieldMember = typeof(T).GetField(SQLMembers[i].Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetField);
                                memberType = fieldMember.FieldType;
                                // The current value is read up front so that each attribute below
                                // can cast it to the type its case expects.
                                doTemp = fieldMember.GetValue(obj);
                            }
                            else if (SQLMembers[i].MemberType == MemberTypes.Property)
                            {
                                PropertyInfo propMember = typeof(T).GetProperty(SQLMembers[i].Name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.GetProperty);
                                memberType = propMember.PropertyType;
                                doTemp = propMember.GetValue(obj, null);
                            }
                            string sType = null;

                            foreach (SQLField field in customSQLField)
                            {
                                if (field.TypeOverride != null)
                                {
                                    sType = field.TypeOverride;
                                }
                                else
                                {
                                    sType = memberType.FullName;
                                }

                                // The ID member only feeds the WHERE clause and is never added as
                                // a column value.
                                if (field.IsIDVal)
                                {
                                    // Example: an ID of 42 adds WHERE "id = [@IDValue] " bound to
                                    // 42 and switches to UPDATE; an ID of 0 adds nothing and keeps
                                    // INSERT.
                                    iID = (int)doTemp;

                                    if (iID > 0) // if not previously saved, insert
                                    {
                                        bInsert = false;

                                        //add ID to where
                                        sq.Where.Append(field.Key + " = [@IDValue] ");
                                        sq.Where.addInt("@IDValue", iID);
                                    }
                                }
                                else
                                {
                                    // Update or Insert, add up our values
                                    switch (sType)
                                    {
                                        // ForceInt and Int32 are written the same way, so the
                                        // ForceInt distinction matters only when loading. A type
                                        // name that no case matches adds no column.
                                        case "ForceInt":
                                        case "System.Int32":
                                            if (field.IsDBNullable)
                                            {
                                                // IsDBNullable selects the addZN variant of each
                                                // writer, mirroring the NZ readers used in Load.
                                                sq.addZNInt(field.Key, (int)doTemp);
                                            }
                                            else
                                            {
                                                sq.addInt(field.Key, (int)doTemp);
                                            }
                                            break;
                                        case "System.String":
                                            if (field.IsDBNullable)
                                            {
                                                sq.addZNString(field.Key, (string)doTemp);
                                            }
                                            else
                                            {
                                                sq.addString(field.Key, (string)doTemp);
                                            }
                                            break;
                                        case "System.Double":
                                            if (field.IsDBNullable)
                                            {
                                                sq.addZNDouble(field.Key, (double)doTemp);
                                            }
                                            else
                                            {
                                                sq.addDouble(field.Key, (double)doTemp);
                                            }
                                            break;
                                        case "System.DateTime":
                                            if (field.IsDBNullable)
                                            {
                                                sq.addZNDateTime(field.Key, (DateTime)doTemp);
                                            }
                                            else
                                            {
                                                sq.addDateTime(field.Key, (DateTime)doTemp);
                                            }
                                            break;
                                        case "DG.DB.currency":
                                            if (field.IsDBNullable)
                                            {
                                                sq.addZNCurrency(field.Key, (currency)doTemp);
                                            }
                                            else
                                            {
                                                sq.addCurrency(field.Key, (currency)doTemp);
                                            }
                                            break;
                                        case "System.Boolean":
                                            // Booleans ignore IsDBNullable and always go through
                                            // addBool.
                                            sq.addBool(field.Key, (bool)doTemp);
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    // INSERT, or UPDATE executing the query we put together
                    if (bInsert)
                        iID = Connection.ExecuteStatement(sq, SQLStatement.StatementType.INSERT);
                    else
                        Connection.ExecuteStatement(sq, SQLStatement.StatementType.UPDATE);

                    // For UPDATE, iID still holds the ID read from the object, so the caller gets
                    // the same ID back; for INSERT it holds what ExecuteStatement returned.
                    return iID;
                }
            }

            // Reached only when T does not carry exactly one SQLTable attribute.
            return 0;
        }
    }
}
