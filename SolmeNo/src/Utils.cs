/*
 * Reads single records, lists and existence checks from database tables, and also formats ZIP
 * codes and hour values, uploads files over FTP or SFTP, writes base64 content to disk and looks
 * up resource messages. Query methods build a SQLString with bracketed placeholders, bind values
 * with addString or addInt, and run it through Connection. Every method that reads a Results calls
 * Connection.CloseResults on both its success and failure paths before returning. Single-record
 * getters return a filled DTO or null (or 0 or false), while list getters walk rows with
 * HasMoreRecords and MoveNext and return an empty list when the call reports failure. The DTO
 * classes at the end hold what these getters fill in, with ID properties preset to
 * DG.DB.Utils.Basic.IDNull.
 */
using DG.DB;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using Tamir.SharpSsh;
using SyviZo.Filters;
using System.Linq;
using DG.Resources;
using Path = System.IO.Path;

namespace SolmeNo
{
    public static class Utils
    {
        public static string ResourceMessage(string sKey)
        {
            // With two string arguments, overload resolution picks the private three-parameter
            // overload, because string is a better match than object for the second argument. So
            // sKey is passed as the key with no format arguments, not as a format argument under a
            // different key.
            return ResourceMessage("ESNService", sKey);
        }

        public static string ResourceMessage(string sKey, params object[] oParams)
        {
            // The parent name is fixed to "ESNService", so callers pick only the key and the
            // format values.
            return ResourceMessage("ESNService", sKey, oParams);
        }

        private static string ResourceMessage(string sParent, string sKey, params object[] oParams)
        {
            return Strings.MessageStringGet(sParent, sKey, oParams);
        }

        /// <summary>
        /// The argument is matched against both UserName and UserID, so passing an existing user ID
        /// returns that same ID. The result is null when the query call reports failure.
        /// </summary>
        public static string GetUserID(string sUser)
        {
            SQLString stSQL = new SQLString("SELECT UserID FROM CoUsers WHERE UserName=[@UserName] ");
            stSQL.Append("OR UserID = [@UserName] ");
            stSQL.addString("@UserName", sUser);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(stSQL, out rs))
            {
                string sUserID = rs.FieldValueString("UserID");
                Connection.CloseResults(rs);

                return sUserID;
            }

            Connection.CloseResults(rs);
            return null;
        }

        public static int GetAttachmentSecuredObjectID(string attachmentType)
        {
            // In SQL, LinkNumber > '' excludes rows whose link number is empty, and also rows
            // where it is NULL, because a comparison with NULL is not true.
            SQLString stSQL = new SQLString("SELECT DBFileLinkTypeID FROM DBFileLinkType WHERE LinkNumber > '' AND Name = [@AttachmentType]");
            stSQL.addString("@AttachmentType", attachmentType);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(stSQL, out rs))
            {
                int secObjID = rs.FieldValueInt("DBFileLinkTypeID");
                Connection.CloseResults(rs);

                return secObjID;
            }

            Connection.CloseResults(rs);
            // Zero is the value callers get when the query call reports failure.
            return 0;
        }

        /// <summary>
        /// Values shorter than 5 or longer than 10 characters return empty. Values with a listed
        /// letter are returned as given. Other values are reduced to digits and, for display, split
        /// into 5+4 form; for example "12345 6789" becomes "123456789", or "12345-6789" when
        /// forDisplay is true.
        /// </summary>
        public static string FormatZip(string zip, bool forDisplay)
        {
            char[] zipLetterArray = {'A', 'B', 'C', 'E', 'G', 'H', 'J', 'K', 'L', 'M', 'N', 'P', 'R', 'S', 'T', 'V', 'W', 'X', 'Y', 'Z'};

            if (string.IsNullOrEmpty(zip) || zip.Length > 10 || zip.Length < 5)
            {
                return string.Empty;
            }

            // The search runs from index 0 over Length-1 characters, so it covers every character
            // except the last. Lowercase input is matched because the search runs on the
            // uppercased copy.
            if (zip.ToUpper().IndexOfAny(zipLetterArray, 0, zip.Length - 1) == -1)
            {
                zip = StripNonNumeric(zip);
                if (forDisplay)
                {
                    // The trailing empty alternative lets the match succeed even when the digits
                    // don't fit. "1234 " strips to "1234", group 1 is empty and the method returns
                    // "". The pattern is not anchored at the end, so "1234567" yields "12345" and
                    // the extra "67" is dropped.
                    Regex zipRegex = new Regex(@"^(\d{5})(( |-)?\d{4})?|");
                    Match m = zipRegex.Match(zip);
                    zip = m.Groups[1].Value;
                    // Group 2 cannot hold a space or hyphen here, because the separator was
                    // already stripped, so the hyphen is added here.
                    if (m.Groups[2].Value.Length > 0)
                    {
                        zip = zip + "-" + m.Groups[2].Value;
                    }
                }
            }
            
            return zip;
        }

        public static string StripNonNumeric(string input)
        {
            // Trim has no effect on the result, because whitespace is a non-digit and is removed
            // by the replace anyway.
            if (string.IsNullOrEmpty(input) || input.Length == 0)
            {
                return string.Empty;
            }
            // [0-9] keeps only ASCII digits, unlike StripNonDigits below, which uses char.IsDigit
            // and keeps any Unicode decimal digit.
            return System.Text.RegularExpressions.Regex.Replace(input.Trim(), @"[^0-9]+", String.Empty);
        }

        /// <summary>
        /// Turns decimal hours into an "HHMM" string. For example, 1.5 gives hours 1 and minutes
        /// round(30) = 30, so the result is "0130".
        /// </summary>
        public static string ConvertToHHMM(double time)
        {
            string sTime;
            int iHours = (int)time;
            double dMins = time - iHours;
            int iMins = (int)Math.Round(dMins * 60);
            // Rounding can reach a full hour: 2.999 gives round(59.94) = 60, which carries over to
            // "0300".
            if (iMins == 60)
            {
                iHours++;
                iMins = 0;
            }

            //To cap at 99 hours
            string hours = iHours >= 99 ? "99" : iHours.ToString("00");

            // Minutes are kept after the hours cap, so 120.25 becomes "99" + "15" = "9915".
            sTime = iMins.ToString("00");
            
            return hours + sTime;
        }
        public static void FtpDataFiles(string filePath, string fileName, string ftpSite, string ftpUserID, string ftpPassword)
        {
            // The path and file name are joined with no separator, so filePath must already end
            // with one.
            FileInfo fileInfo = new FileInfo(filePath + fileName);
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri("ftp://" + ftpSite + "//" + fileInfo.Name));

            request.Credentials = new NetworkCredential(ftpUserID, ftpPassword);
            request.KeepAlive = false;
            request.UseBinary = true;
            // ContentLength is set to the file's size on disk before the request stream is opened.
            request.ContentLength = fileInfo.Length;
            request.Method = WebRequestMethods.Ftp.UploadFile;

            // The file is copied in 16 KB blocks, so large files are never fully loaded into
            // memory.
            int bufferLength = 16384;
            byte[] buffer = new byte[bufferLength];

            FileStream fileStream = fileInfo.OpenRead();
            Stream stream = request.GetRequestStream();
            int readBytes;
            while ((readBytes = fileStream.Read(buffer, 0, bufferLength)) != 0)
            {
                stream.Write(buffer, 0, readBytes);
            }

            stream.Close();
            fileStream.Close();
        }

        /// <summary>
        /// Tries to connect and upload for up to one minute and returns true only after a Put
        /// completes. errorMessage is left as it was on a first-try success, and otherwise holds
        /// the message of the most recent failed attempt.
        /// </summary>
        public static bool FileUploadUsingSftp(string ftpAddress, string ftpUserName, string ftpPassword, string filePath, string fileName, string sourceFile, ref string errorMessage)
        {
            Sftp sftp = null;
            bool bUploadComplete = false;
            try
            {
                // This constructor sits outside the retry loop, so an exception here goes straight
                // to the caller after the finally block runs.
                sftp = new Sftp(ftpAddress, ftpUserName, ftpPassword);

                // The deadline is checked only before each attempt, so an attempt started just
                // before the minute ends runs to completion.
                DateTime dtLimit = DateTime.Now.AddMinutes(1);
                while (DateTime.Now < dtLimit)
                {
                    try
                    {
                        // A connection left open by an earlier attempt is reused, and Connect runs
                        // only when the client is not connected.
                        if (!sftp.Connected)
                        {
                            sftp.Connect();
                        }
                        // The remote path is filePath joined directly to fileName, so filePath
                        // needs its own trailing separator.
                        sftp.Put(sourceFile, filePath + fileName);
                        bUploadComplete = true;
                        break;
                    }
                    catch (Exception ex)
                    {
                        errorMessage = ex.Message;
                    }
                    // The one-second pause runs only after a failed attempt, because success
                    // breaks out of the loop first.
                    Tamir.SharpSsh.java.lang.Thread.Sleep(1000);
                }

                sftp.Close();
            }
            finally
            {
                if (sftp != null)
                {
                    sftp.Close();
                }
            }

            return bUploadComplete;
        }

        /// <summary>
        /// Decodes base64 content and writes it beside the file named by path. For path
        /// C:\in\report.pdf and dbFileID 42, it writes C:\in\report_42_0.pdf. Invalid base64 raises
        /// FormatException to the caller, and an existing file with that name is overwritten.
        /// </summary>
        public static void MoveFile(string path, string file, int dbFileID)
        {
            try
            {
                // Create a byte buffer from the base 64 encoded string, save it as a single 'chunk' with the original filename + 0 padded chunkID appended
                byte[] buffer = Convert.FromBase64String(file);
                File.WriteAllBytes(string.Format("{0}\\{1}_{2}_0{3}", Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path), dbFileID.ToString(), Path.GetExtension(path)), buffer);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The result is null when the query call reports failure, and otherwise holds the fields
        /// of the current row.
        /// </summary>
        public static ESN_Term GetTerm(string sTerm)
        {
            SQLString stSQL = new SQLString("SELECT TermID, Term, Description FROM ShTerms ");
            stSQL.Append("WHERE Term = [@Term] ");
            stSQL.addString("@Term", sTerm);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(stSQL, out rs))
            {
                ESN_Term currentTerm = new ESN_Term();
                currentTerm.TermID = rs.FieldValueID("TermID");
                currentTerm.Term = rs.FieldValueString("Term");
                currentTerm.Description = rs.FieldValueString("Description");

                Connection.CloseResults(rs);
                
                return currentTerm;
            }

            Connection.CloseResults(rs);
            return null;
        }

        #region Get Methods
        public static ESN_ShipMethod GetShipMethod(string sShipMethod)
        {
            SQLString stSQL = new SQLString("SELECT ShipMethodID, ShipMethod, Description FROM ShShipMethods ");
            stSQL.Append("WHERE ShipMethod = [@ShipMethod] ");
            stSQL.addString("@ShipMethod", sShipMethod);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(stSQL, out rs))
            {
                ESN_ShipMethod currentShipMethod = new ESN_ShipMethod();
                currentShipMethod.ShipMethodID = rs.FieldValueID("ShipMethodID");
                currentShipMethod.ShipMethod = rs.FieldValueString("ShipMethod");
                currentShipMethod.Description = rs.FieldValueString("Description");

                Connection.CloseResults(rs);
                
                return currentShipMethod;
            }

            Connection.CloseResults(rs);
            return null;
        }

        /// <summary>
        /// Only rows with Active = 1 are returned. The LEFT JOIN keeps shipping methods that have
        /// no matching shipping company.
        /// </summary>
        public static List<ESN_ShipMethods> GetLiveShipMethods()
        {
            List<ESN_ShipMethods> liveShipMethods = new List<ESN_ShipMethods>();
            SQLString stSQL = new SQLString(@"SELECT ShippingMethodDescription = sm.Description, ShippingMethod = sm.ShipMethod, ShippingCompany = sc.ShippingCompany ");
            stSQL.Append("FROM ShShipMethods sm LEFT JOIN ShShippingCompanies sc ON sm.ShippingCompanyID = sc.ShippingCompanyID ");
            stSQL.Append("WHERE sm.Active = 1");

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(stSQL, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    ESN_ShipMethods shipMethod = new ESN_ShipMethods();
                    shipMethod.ShippingMethodDescription = rs.NZFieldValueString("ShippingMethodDescription");
                    shipMethod.ShippingMethod = rs.NZFieldValueString("ShippingMethod");
                    shipMethod.ShippingCompany = rs.NZFieldValueString("ShippingCompany");
                    // Both amounts start at zero here, and AdditionalParameters is left unset.
                    shipMethod.FixedRate = 0m;
                    shipMethod.Total = 0m;
                    
                    liveShipMethods.Add(shipMethod);
                    rs.MoveNext();
                }
            }

            Connection.CloseResults(rs);
            return liveShipMethods;
        }

        public static ESN_OnHoldCode GetOnHoldCode(string sOnHoldCode, int iBitwiseTypeFilter = 0)
        {
            SQLString stSQL = new SQLString("SELECT OnHoldCodeID, OnHoldCode, Description FROM ShOnHoldCodes ");
            stSQL.Append("WHERE OnHoldCode = [@OnHoldCode] ");
            stSQL.addString("@OnHoldCode", sOnHoldCode);

            // Zero or negative filters skip the bit test. Otherwise every bit in the filter must
            // be set in TypeID: filter 6 accepts TypeID 7 (7 & 6 = 6) and rejects TypeID 2 (2 & 6
            // = 2).
            if (iBitwiseTypeFilter > 0)
            {
                stSQL.Append("AND TypeID & [@BitwiseTypeFilter] = [@BitwiseTypeFilter] ");
                stSQL.addInt("@BitwiseTypeFilter", iBitwiseTypeFilter);
            }

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(stSQL, out rs))
            {
                ESN_OnHoldCode currentOnHoldCode = new ESN_OnHoldCode();
                currentOnHoldCode.OnHoldCodeID = rs.FieldValueID("OnHoldCodeID");
                currentOnHoldCode.OnHoldCode = rs.FieldValueString("OnHoldCode");
                currentOnHoldCode.Description = rs.FieldValueString("Description");

                Connection.CloseResults(rs);
        
                return currentOnHoldCode;
            }

            Connection.CloseResults(rs);
            return null;
        }

        public static ESN_Contact GetContact(string sContactNumber)
        {
            SQLString stSQL = new SQLString("SELECT ContactID, ContactNumber, PrefFullName, Phone1, Fax, Email FROM CMContacts ");
            // The sContactNumber argument is compared with the PrefFullName column, not with
            // ContactNumber.
            stSQL.Append("WHERE PrefFullName = [@ContactNumber] ");
            stSQL.addString("@ContactNumber", sContactNumber);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(stSQL, out rs))
            {
                ESN_Contact currentContact = new ESN_Contact();
                currentContact.ContactID = rs.FieldValueID("ContactID");
                currentContact.ContactNumber = rs.FieldValueString("ContactNumber");
                currentContact.PrefFullName = rs.FieldValueString("PrefFullName");
                currentContact.Phone1 = rs.FieldValueString("Phone1");
                currentContact.Fax = rs.FieldValueString("Fax");
                currentContact.Email = rs.FieldValueString("Email");

                Connection.CloseResults(rs);
                
                return currentContact;
            }

            Connection.CloseResults(rs);
            return null;
        }

        public static List<CoGroups> GetCoGroups()
        {
            List<CoGroups> liveGroups = new List<CoGroups>();
            Results rs;

            // Only groups whose Active column equals 'true' are listed.
            if (Connection.ExecuteSQLStringWithRs(new SQLString("SELECT GroupID, Description FROM CoGroups where Active = 'true' "), out rs))
            {
                while (rs.HasMoreRecords())
                {
                    CoGroups i = new CoGroups();
                    i.GroupID = rs.NZFieldValueString("GroupID");
                    i.Description = rs.NZFieldValueString("Description");

                    liveGroups.Add(i);
                    rs.MoveNext();
                }
            }

            Connection.CloseResults(rs);
            return liveGroups;
        }

        public static List<QuaroVik.Models.ESN_CustomProperty> GetCustomProperties(CustomPropertyFilters filters)
        {
            List<QuaroVik.Models.ESN_CustomProperty> customProperties = new List<QuaroVik.Models.ESN_CustomProperty>();
            Command cmd = new Command();
            // Runs a stored procedure with the filter's group name and its two key values, then
            // maps the ID, AttributeName and TextVal columns to ID, Name and Value.
            cmd.SetProcedure("_esn.ESN_GetCustomPropertyValues");
            cmd.AddString("@vs_CustomPropertyGroup", filters.CustomPropertyGroup);
            cmd.AddString("@vs_KeyValue1", filters.KeyValue1);
            cmd.AddString("@vs_KeyValue2", filters.KeyValue2);

            Results rs;
            if (Connection.ExecuteCommandWithRs(cmd, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    QuaroVik.Models.ESN_CustomProperty customProperty = new QuaroVik.Models.ESN_CustomProperty
                    {
                        ID = rs.NZFieldValueID("ID"),
                        Name = rs.NZFieldValueString("AttributeName"),
                        Value = rs.NZFieldValueString("TextVal")
                    };
                   customProperties.Add(customProperty);
                    rs.MoveNext();
                }
            }

            Connection.CloseResults(rs);
            return customProperties;
        }
        #endregion Get Methods

        #region GenericMethods
        /// <summary>
        /// Looks up the ID column of any table by a code value. Table and column names go through
        /// addPreparedString, while the code value is bound as a string.
        /// </summary>
        public static int getIDFromNumber(string EntityTable, string EntityID, string EntityCode, string EntityCodeValue)
        {
            SQLString stSQL = new SQLString();

            // LIKE lets wildcards in the code value match patterns, so "AB%" matches any code that
            // starts with AB.
            stSQL.Append("SELECT [@EntityID] FROM [@EntityTable] WHERE [@EntityCode] LIKE [@EntityCodeValue]");

            stSQL.addPreparedString("@EntityID", EntityID);
            stSQL.addPreparedString("@EntityTable", EntityTable);
            stSQL.addPreparedString("@EntityCode", EntityCode);
            stSQL.addString("@EntityCodeValue", EntityCodeValue);
            
            try
            {
                // Any exception in building or running the lookup makes the method return 0.
                return Connection.GetSingleDBValueInt(stSQL.getSQLString());
            }
            catch
            {
                return 0;
            }
        }

        public static string getNumberFromID(string EntityTable, string EntityID, string EntityCode, int EntityIDValue)
        {
            SQLString stSQL = new SQLString();

            // Works in the reverse direction from getIDFromNumber: it matches an exact integer ID
            // and returns the code column. Any exception gives string.Empty.
            stSQL.Append("SELECT [@EntityCode] FROM [@EntityTable] WHERE [@EntityID] = [@EntityIDValue]");

            stSQL.addPreparedString("@EntityCode", EntityCode);
            stSQL.addPreparedString("@EntityTable", EntityTable);
            stSQL.addPreparedString("@EntityID", EntityID);
            stSQL.addInt("@EntityIDValue", EntityIDValue);

            try
            {
                return Connection.GetSingleDBValueString(stSQL.getSQLString());
            }
            catch
            {
                return string.Empty;
            }
        }

        public static bool AttributeExists(string attributeName)
        {
            SQLString stSQL = new SQLString("SELECT SHAttributeID FROM SHAttributes WHERE AttributeName = [@AttributeName]");
            stSQL.addString("@AttributeName", attributeName);

            Results rs;
            // One or more matching rows are enough to return true.
            if (Connection.ExecuteSQLStringWithRs(stSQL, out rs))
            {
                if (rs.HasMoreRecords())
                {
                    Connection.CloseResults(rs);
                    return true;
                }
            }

            Connection.CloseResults(rs);
            return false;
        }

        /// <summary>
        /// Turns DateTime.MinValue, the default for an unset DateTime, into null; every other value
        /// is returned as a nullable.
        /// </summary>
        public static DateTime? SetDateTimeToNullIfDateTimeMin(this DateTime dateTime)
        {
            return dateTime == DateTime.MinValue ? null : (DateTime?)dateTime;
        }

        #region Entity Checks
        public static bool AgentExists(string agentNumber)
        {
            SQLString stSQL = new SQLString("SELECT COUNT(*) FROM SHAgents WHERE AgentNumber=[@AgentNumber]");
            stSQL.addString("@AgentNumber", agentNumber);

            Results rs;
            Connection.ExecuteSQLStringWithRs(stSQL, out rs);
            // The count is read by ordinal 0 and is true when positive, so duplicate agent numbers
            // also count as existing.
            bool retVal = 0 < rs.FieldValueInt(0);
            Connection.CloseResults(rs);

            return retVal;
        }

        public static bool SalesRepExists(string salesRep)
        {
            // The agent also needs an ARSalesReps row whose SalesRepID equals its AgentID.
            SQLString stSQL = new SQLString("SELECT COUNT(*) FROM SHAgents a INNER JOIN ARSalesReps sr ON a.AgentID = sr.SalesRepID WHERE AgentNumber=[@AgentNumber]");
            stSQL.addString("@AgentNumber", salesRep);

            Results rs;
            Connection.ExecuteSQLStringWithRs(stSQL, out rs);
            bool retVal = 0 < rs.FieldValueInt(0);
            Connection.CloseResults(rs);

            return retVal;
        }

        public static bool RecordIsValid(string entityTable, string entityNumber, string entityValue)
        {
            Results rs;
            // The table and column names become part of the SQL text as given, so they must be
            // valid identifiers. A null value is compared as an empty string.
            SQLString stSQL = new SQLString("SELECT COUNT(*) FROM " + entityTable + " WHERE " + entityNumber + " = [@EntityValue]");
            stSQL.addString("@EntityValue", entityValue ?? string.Empty);
            
            Connection.ExecuteSQLStringWithRs(stSQL, out rs);
            bool retVal = 0 < rs.FieldValueInt(0);
            Connection.CloseResults(rs);

            return retVal;
        }

        public static bool RecordIsValid(string entityTable, string entityNumber, string entityValue, string filterString)
        {
            Results rs;
            // filterString is added after AND as a raw SQL condition, so it must be a complete
            // boolean expression.
            SQLString stSQL = new SQLString("SELECT COUNT(*) FROM " + entityTable + " WHERE " + entityNumber + " = [@EntityValue] AND " + filterString);
            stSQL.addString("@EntityValue", entityValue ?? string.Empty);

            Connection.ExecuteSQLStringWithRs(stSQL, out rs);
            bool retVal = 0 < rs.FieldValueInt(0);
            Connection.CloseResults(rs);

            return retVal;
        }
        #endregion Entity Checks
        #endregion GenericMethods

        public static bool ValidateGetCustomPropertiesKeys(CustomPropertyFilters filters)
        {
            // The match on group names is case-sensitive, and any group not listed, including
            // "contract" in lowercase, falls through to true.
            switch (filters.CustomPropertyGroup)
            {
                case "Contract":
                    return ServiceUtils.ContractExists(filters.KeyValue1);
                case "ContractDetail":
                    // ContractDetail and Model are the only groups here that also check KeyValue2.
                    return ServiceUtils.ContractDetailExists(filters.KeyValue1, filters.KeyValue2);
                case "Customer":
                    return CustomerUtils.CustomerExists(filters.KeyValue1);
                case "Employee":
                    // Employee keys are checked against SHAgents agent numbers.
                    return AgentExists(filters.KeyValue1);
                case "Equipment":
                    return EquipmentUtils.EquipmentExists(filters.KeyValue1);
                case "GLAccount":
                    return GLUtils.GLAccountExists(filters.KeyValue1);
                case "InventoryRequest":
                    return ItemUtils.InventoryRequestExists(filters.KeyValue1);
                case "Item":
                    return ItemUtils.ItemExists(filters.KeyValue1);
                case "Make":
                    return ItemUtils.MakeExists(filters.KeyValue1);
                case "Model":
                    return ItemUtils.ModelExists(filters.KeyValue1, filters.KeyValue2);
                case "PurchaseOrder":
                    return PurchasingUtils.PurchaseOrderExists(filters.KeyValue1);
                case "SalesOrder":
                    return SalesUtils.ActiveSalesOrderExists(filters.KeyValue1);
                case "Vendor":
                    return VendorUtils.VendorExists(filters.KeyValue1);
                case "Warehouse":
                    return ItemUtils.WarehouseExists(filters.KeyValue1);
                default:
                    return true;
            }
        }

        public static bool IsTaxCodeVAT(string taxCode)
        {
            // True when the tax code has at least one detail row whose tax authority has
            // TaxConsumptionTypeID 2.
            SQLString stSQL = new SQLString("SELECT 1 FROM ShTaxCodes tc INNER JOIN ShTaxCodeDetails tcd ON tcd.TaxCodeID = tc.TaxCodeID INNER JOIN ShTaxAuthorities ta ON ta.TaxAuthorityID = tcd.TaxAuthorityID AND ta.TaxConsumptionTypeID = 2  WHERE TaxCode = [@TaxCode]");
            stSQL.addString("@TaxCode", taxCode);

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(stSQL, out rs))
            {
                if (rs.HasMoreRecords())
                {
                    Connection.CloseResults(rs);
                    return true;
                }
            }

            Connection.CloseResults(rs);
            return false;
        }
    }

    public class ESN_Term
    {
        public ESN_Term()
        {
            // TermID holds the IDNull value until a getter assigns one.
            this.TermID = DG.DB.Utils.Basic.IDNull;
        }
        public int TermID { get; set; }
        public string Term { get; set; }
        public string Description { get; set; }
    }

    public class ESN_ShipMethod
    {
        public ESN_ShipMethod()
        {
            this.ShipMethodID = DG.DB.Utils.Basic.IDNull;
        }

        public int ShipMethodID { get; set; }
        public string ShipMethod { get; set; }
        public string Description { get; set; }
    }

    public class ESN_OnHoldCode
    {
        public ESN_OnHoldCode()
        {
            this.OnHoldCodeID = DG.DB.Utils.Basic.IDNull;
        }

        public int OnHoldCodeID { get; set; }
        public string OnHoldCode { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// Email starts as an empty string, while the other string fields start as null. GetContact
    /// overwrites all of them from the row.
    /// </summary>
    public class ESN_Contact
    {
        public ESN_Contact()
        {
            this.ContactID = DG.DB.Utils.Basic.IDNull;
            this.Email = string.Empty;
        }

        public int ContactID { get; set; }
        public string ContactNumber { get; set; }
        public string PrefFullName { get; set; }
        public string Phone1 { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
    }

    /// <summary>
    /// Has the same shape and defaults as ESN_Contact.
    /// </summary>
    public class ESN_PurchaseContact
    {
        public ESN_PurchaseContact()
        {
            this.ContactID = DG.DB.Utils.Basic.IDNull;
            this.Email = string.Empty;
        }

        public int ContactID { get; set; }
        public string ContactNumber { get; set; }
        public string PrefFullName { get; set; }
        public string Phone1 { get; set; }
        public string Fax { get; set; }
        public string Email { get; set; }
    }

    public class ESN_PhoneNumber
    {
        public string PhoneNumber { get; set; }
        public string Type { get; set; }
    }

    public class CoGroups
    {
        public string GroupID { get; set; }
        public string Description { get; set; }
    }

    public static class ESN_Extensions
    {
        public static string StripNonDigits(this string str)
        {
            // A null string throws ArgumentNullException from Where. Digits from other scripts
            // pass char.IsDigit and are kept.
            return new string(str.Where(char.IsDigit).ToArray());
        }

        /// <summary>
        /// Returns the DescriptionAttribute text of the enum member, or the member name when it has
        /// none. The value must be a single named member, because the field is looked up by
        /// value.ToString().
        /// </summary>
        public static string DescriptiveText(this Enum value)
        {
            var attribute = Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(System.ComponentModel.DescriptionAttribute)) as System.ComponentModel.DescriptionAttribute;
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }

    public class ESN_ShipMethods
    {
        public string ShippingMethodDescription { get; set; }
        public string ShippingMethod { get; set; }
        public string ShippingCompany { get; set; }
        public decimal FixedRate { get; set; }
        public decimal Total { get; set; }
        /// <summary>
        /// GetLiveShipMethods never sets this list, so it stays null for those items.
        /// </summary>
        public List<KeyValuePair<string, string>> AdditionalParameters { get; set; }
    }
}
