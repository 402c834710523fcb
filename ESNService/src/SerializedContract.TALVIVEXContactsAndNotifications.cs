/*
 * Exposes database-backed service operations for file settings, contacts, customer search,
 * notifications, labor detail, file headers, ticket notes and technician groups. Every operation
 * follows the same sequence. It resolves a company ID from dataBaseInstance or the
 * DefaultDataBaseInstance app setting, checks rights through SolmeNo.DBUtils.ValidateRights, and
 * runs one stored procedure through DG.DB.Command and DG.DB.Connection. It maps any returned rows
 * into a result item and adds that item to a collection wrapper that is returned to the caller.
 * Most operations also reject blank required arguments before any procedure runs. Any exception is
 * logged through the shared _oLog field and turned into a FAILURE entry, and every path ends with
 * SolmeNo.DBUtils.CloseConnection in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Configuration;


namespace PriviLix.GARBERO.ESNService
{
    public partial class SerializedContract : ISerializedContract
    {



        /// <summary>
        /// Reads two result sets from DHD_GetFileSettings. The first row of the first set supplies
        /// DBFileID, and each row of the second set becomes a name/value pair. The caller always
        /// receives a collection with one entry: SUCCESS with the data, or FAILURE with the
        /// exception message when anything throws.
        /// </summary>
        public TALVIVEXGetFileSettings TALVIVEXGetFileSettings(string pgmid, string userid, string password, string dataBaseInstance, List<KeyValuePair<string, string>> additionalParameters)
        {
            // A null, empty or whitespace-only dataBaseInstance falls back to the configured
            // default, so "  " and null both resolve to the DefaultDataBaseInstance setting, while
            // any other value is used unchanged. The result is used only as the CompanyID in the
            // rights check.
            string sCompanyID = string.IsNullOrWhiteSpace(dataBaseInstance)
                ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                : dataBaseInstance;

            // The wrapper is created before the try block so that both the success path and the
            // catch path can add their entry to it, and the single return at the end hands it
            // back.
            TALVIVEXGetFileSettings talvivexGetFileSettings = new TALVIVEXGetFileSettings();

            try
            {
                // The rights check runs before any command is built, so no procedure runs until it
                // completes. If it throws, the catch below turns its message into the FAILURE
                // entry.
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo()
                {
                    User = userid,
                    CompanyID = sCompanyID,
                    Password = password,
                    Version = "8.5.0"
                }, "TALVIVEXGetFileSettings", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                DG.DB.Command cmd = new DG.DB.Command();
                // No parameters are added; the procedure is called without arguments.
                cmd.SetProcedure("[DHD_GetFileSettings]");

                DG.DB.Results reDefaults;
                // The results object carries two result sets, which are consumed strictly in order
                // below: DBFileID from the first, then the name/value rows from the second.
                DG.DB.Connection.ExecuteCommandWithRs(cmd, out reDefaults);

                talviVexGetFileSettings fields = new talviVexGetFileSettings();
                TALVIVEXGetFileSettingsArray fieldArray = new TALVIVEXGetFileSettingsArray();

                // Only the first row of the first set is read. If that set has no rows, DBFileID
                // keeps the value the new item was created with.
                if (reDefaults.HasMoreRecords())
                {
                    fields.DBFileID = reDefaults.FieldValueInt("DBFileID");
                }

                // Moves to the second result set. DBFileID must be read before this call, because
                // afterwards the first set is no longer current.
                reDefaults.NextResults();

                // Each pass reads the current row and then advances with MoveNext. The loop ends
                // when HasMoreRecords reports no further rows.
                while (reDefaults.HasMoreRecords())
                {
                    try
                    {
                        talviVexGetFileSettingsArray field = new talviVexGetFileSettingsArray();
                        field.Name = reDefaults.FieldValueString("name");
                        field.Value = reDefaults.FieldValueString("value");
                        fieldArray.Add(field);
                    }
                    catch
                    {
                        // A failure reading a row ends the loop instead of failing the call. Pairs
                        // collected so far are kept and Status still becomes SUCCESS. For example,
                        // if the third row throws, the result holds two pairs.
                        break;
                    }
                    reDefaults.MoveNext();
                }

                // The array is attached even when it is empty, so a successful result always has a
                // FileInfoArray.
                fields.FileInfoArray = fieldArray;

                fields.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                talvivexGetFileSettings.Add(fields);
                // The result sets are released after the entry has been added. The connection
                // itself is closed in the finally block on every path.
                DG.DB.Connection.CloseResults(reDefaults);

            }
            catch (Exception sqlex)
            {
                // The exception message is written to the debug log and also returned in
                // StatusDescription. The FAILURE entry carries no DBFileID and no pairs.
                _oLog.Debug(sqlex.Message);
                talviVexGetFileSettings fields = new talviVexGetFileSettings();

                fields.Status = SolmeNo.Resources.ResStrings.FAILURE;
                fields.StatusDescription = sqlex.Message;

                talvivexGetFileSettings.Add(fields);
            }
            finally
            {
                // Runs after the success path, after the catch, and after early returns from
                // inside the try block, so the connection is closed in each case.
                SolmeNo.DBUtils.CloseConnection();
            }
            return talvivexGetFileSettings;
        }

        /// <summary>
        /// Checks the required arguments in a fixed order, then sends every contact field to
        /// DHD_AddContact. It returns one entry holding the ContactNumber read from the procedure's
        /// result. Any failed check returns a FAILURE entry with a specific message and does not
        /// touch the database.
        /// </summary>
        public TALVIVEXAddContact TALVIVEXAddContact(string pgmid, string userid, string password, string dataBaseInstance, string contactNumber, string customerNumber, string lastName, string firstName, string middleName, string prefName, string prefFullName, string address, string city, 
            string state, string zip, string country, string phone1, string phone2, string fax, string email, string remarks, bool active, string preferredContactMethod, bool emailType, string creatorID, string contactType, string tempPassword, List<KeyValuePair<string, string>> additionalParameters)
        {
            string sCompanyID = string.IsNullOrWhiteSpace(dataBaseInstance)
                ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                : dataBaseInstance;

            TALVIVEXAddContact fieldArray = new TALVIVEXAddContact();

            try
            {
                // Passes the numeric rights code 1, whereas the read operations in this class pass
                // RightsCode.ViewRights.
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo()
                {
                    User = userid,
                    CompanyID = sCompanyID,
                    Password = password,
                    Version = "8.5.0"
                }, "TALVIVEXAddContact", 1, true);

                // The checks run in order, and only the first failing one is reported. For
                // example, if contactNumber and lastName are both blank, the caller sees only
                // CONTACT_NUMBER_IS_REQUIRED.
                if (string.IsNullOrWhiteSpace(contactNumber)) // contactNumber is required.
                {
                    talviVexAddContact r = new talviVexAddContact();
                    r.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    r.StatusDescription = SolmeNo.Resources.ResErrors.CONTACT_NUMBER_IS_REQUIRED;
                    fieldArray.Add(r);
                    // Returning inside the try block still runs the finally block, so
                    // CloseConnection is called even though no command was executed.
                    return fieldArray;
                }
                if (string.IsNullOrWhiteSpace(customerNumber)) // customerNumber is required.
                {
                    talviVexAddContact r = new talviVexAddContact();
                    r.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    r.StatusDescription = SolmeNo.Resources.ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                    fieldArray.Add(r);
                    return fieldArray;
                }
                // Only these six fields, together with the two numbers above, are required.
                // middleName, address, city, state, zip, country, phone1, phone2, fax, email,
                // remarks, contactType and tempPassword are not checked and go to the procedure as
                // given.
                if (string.IsNullOrWhiteSpace(lastName) ||
                    string.IsNullOrWhiteSpace(firstName) ||
                    string.IsNullOrWhiteSpace(prefName) ||
                    string.IsNullOrWhiteSpace(prefFullName) ||
                    string.IsNullOrWhiteSpace(preferredContactMethod) ||
                    string.IsNullOrWhiteSpace(creatorID)) // Required fields are present?
                {
                    talviVexAddContact r = new talviVexAddContact();
                    r.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    r.StatusDescription = SolmeNo.Resources.ResErrors.CONTACT_INFO_MISSING;
                    fieldArray.Add(r);
                    return fieldArray;
                }
                
                DG.DB.Command cmd = new DG.DB.Command();
                // Each argument maps to one named procedure parameter. The booleans active and
                // emailType use AddBool and everything else uses AddString, so a rename on either
                // side must be matched here.
                cmd.SetProcedure("[DHD_AddContact]");
                cmd.AddString("@vs_ContactNumber", contactNumber);
                cmd.AddString("@vs_CustomerNumber", customerNumber);
                cmd.AddString("@vs_LastName", lastName);
                cmd.AddString("@vs_FirstName", firstName);
                cmd.AddString("@vs_MiddleName", middleName);
                cmd.AddString("@vs_PrefName", prefName);
                cmd.AddString("@vs_PrefFullName", prefFullName);
                cmd.AddString("@vs_Address", address);
                cmd.AddString("@vs_City", city);
                cmd.AddString("@vs_State", state);
                cmd.AddString("@vs_Zip", zip);
                cmd.AddString("@vs_Country", country);
                cmd.AddString("@vs_Phone1", phone1);
                cmd.AddString("@vs_Phone2", phone2);
                cmd.AddString("@vs_Fax", fax);
                cmd.AddString("@vs_Email", email);
                cmd.AddString("@vs_Remarks", remarks);
                cmd.AddBool("@vb_Active", active);
                cmd.AddString("@vi_PreferredContactMethod", preferredContactMethod);
                cmd.AddBool("@vb_EmailType", emailType);
                cmd.AddString("@vs_CreatorID", creatorID);
                cmd.AddString("@vi_ContactType", contactType);
                cmd.AddString("@vs_TempPassword", tempPassword);

                DG.DB.Results re;
                // The procedure is expected to return a row. The ContactNumber below is read from
                // that row, so the caller gets the value the procedure reports rather than the
                // contactNumber argument echoed back.
                DG.DB.Connection.ExecuteCommandWithRs(cmd, out re);

                talviVexAddContact fields = new talviVexAddContact();
                fields.ContactNumber = re.FieldValueString("ContactNumber");
                fields.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                // A successful entry has an explicitly empty StatusDescription, which
                // distinguishes it from FAILURE entries that carry a message.
                fields.StatusDescription = string.Empty;
                fieldArray.Add(fields);
            }
            catch (Exception sqlex)
            {
                // This catch receives failures from the rights check, from executing the procedure
                // and from reading ContactNumber, and produces a single FAILURE entry with the
                // message.
                _oLog.Debug(sqlex.Message);
                talviVexAddContact fields = new talviVexAddContact();

                fields.Status = SolmeNo.Resources.ResStrings.FAILURE;
                fields.StatusDescription = sqlex.Message;

                fieldArray.Add(fields);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
            return fieldArray;
        }

        /// <summary>
        /// Applies the same validation pattern as adding a contact, but also requires contactType.
        /// It then runs DHD_EditContact without reading any result set. Success means only that no
        /// exception was raised; the returned entry carries a status and nothing else.
        /// </summary>
        public TALVIVEXEditContact TALVIVEXEditContact(string pgmid, string userid, string password, string dataBaseInstance, string contactNumber, string lastName, string firstName, string prefName, string prefFullName, string address, string city, string state, string zip, string phone1,
            string email, string fax, string preferredContactMethod, bool emailType, string customerNumber, string contactType, string creatorID, string tempPassword, List<KeyValuePair<string, string>> additionalParameters)
        {
            string sCompanyID = string.IsNullOrWhiteSpace(dataBaseInstance)
                ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                : dataBaseInstance;

            TALVIVEXEditContact fieldArray = new TALVIVEXEditContact();

            try
            {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo()
                {
                    User = userid,
                    CompanyID = sCompanyID,
                    Password = password,
                    Version = "8.5.0"
                }, "TALVIVEXEditContact", 1, true);

                // Checks are ordered contactNumber, then customerNumber, then the group of name
                // and contact fields. The first blank one decides the returned message.
                if (string.IsNullOrWhiteSpace(contactNumber)) // contactNumber is required.
                {
                    talviVexEditContact r = new talviVexEditContact();
                    r.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    r.StatusDescription = SolmeNo.Resources.ResErrors.CONTACT_NUMBER_IS_REQUIRED;
                    fieldArray.Add(r);
                    return fieldArray;
                }
                if (string.IsNullOrWhiteSpace(customerNumber)) // customerNumber is required.
                {
                    talviVexEditContact r = new talviVexEditContact();
                    r.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    r.StatusDescription = SolmeNo.Resources.ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                    fieldArray.Add(r);
                    return fieldArray;
                }
                // contactType is required here, whereas adding a contact accepts it blank.
                if (string.IsNullOrWhiteSpace(lastName) ||
                    string.IsNullOrWhiteSpace(firstName) ||
                    string.IsNullOrWhiteSpace(prefName) ||
                    string.IsNullOrWhiteSpace(prefFullName) ||
                    string.IsNullOrWhiteSpace(preferredContactMethod) ||
                    string.IsNullOrWhiteSpace(contactType) ||
                    string.IsNullOrWhiteSpace(creatorID)) // Required fields are present?
                {
                    talviVexEditContact r = new talviVexEditContact();
                    r.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    r.StatusDescription = SolmeNo.Resources.ResErrors.CONTACT_INFO_MISSING;
                    fieldArray.Add(r);
                    return fieldArray;
                }

                DG.DB.Command cmd = new DG.DB.Command();
                cmd.SetProcedure("[DHD_EditContact]");
                // The parameter set differs from the add call: it has no middle name, country,
                // second phone, remarks or active flag, so those values cannot be changed through
                // this method.
                cmd.AddString("@vs_ContactNumber", contactNumber);
                cmd.AddString("@vs_LastName", lastName);
                cmd.AddString("@vs_FirstName", firstName);
                cmd.AddString("@vs_PrefName", prefName);
                cmd.AddString("@vs_PrefFullName", prefFullName);
                cmd.AddString("@vs_Address", address);
                cmd.AddString("@vs_City", city);
                cmd.AddString("@vs_State", state);
                cmd.AddString("@vs_Zip", zip);
                cmd.AddString("@vs_Phone1", phone1);
                cmd.AddString("@vs_Email", email);
                cmd.AddString("@vs_Fax", fax);
                cmd.AddString("@vi_PreferredContactMethod", preferredContactMethod);
                cmd.AddBool("@vb_EmailType", emailType);
                cmd.AddString("@vs_CustomerNumber", customerNumber);
                cmd.AddString("@vi_ContactType", contactType);
                cmd.AddString("@vs_CreatorID", creatorID);
                cmd.AddString("@vs_TempPassword", tempPassword);
                // ExecuteCommand opens no result set, so there is nothing to close before the
                // connection is closed in the finally block.
                DG.DB.Connection.ExecuteCommand(cmd);

                talviVexEditContact fields = new talviVexEditContact();
                // StatusDescription is left unset on success, unlike the add and labor-update
                // paths, which set it to an empty string.
                fields.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                fieldArray.Add(fields);
            }
            catch (Exception sqlex)
            {
                // A failure in the rights check or the procedure is reported as one FAILURE entry
                // holding the exception message.
                _oLog.Debug(sqlex.Message);
                talviVexEditContact fields = new talviVexEditContact();

                fields.Status = SolmeNo.Resources.ResStrings.FAILURE;
                fields.StatusDescription = sqlex.Message;

                fieldArray.Add(fields);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
            return fieldArray;
        }

        /// <summary>
        /// Passes searchString to DHD_FindCustomersByFilter and maps each returned row to a
        /// customer item. When the command reports no result set, the caller gets SUCCESS with a
        /// NO_DATA_RETURNED description rather than a failure.
        /// </summary>
        public TALVIVEXFindCustomers TALVIVEXFindCustomers(string pgmid, string userid, string password, string dataBaseInstance, string searchString, List<KeyValuePair<string, string>> additionalParameters)
        {
            string sCompanyID = string.IsNullOrWhiteSpace(dataBaseInstance)
                ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                : dataBaseInstance;    

            TALVIVEXFindCustomers talvivexFindCustomers = new TALVIVEXFindCustomers();

            try
            {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo()
                {
                    User = userid,
                    CompanyID = sCompanyID,
                    Password = password,
                    Version = "8.5.0"
                }, "TALVIVEXFindCustomers", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                DG.DB.Command cmd = new DG.DB.Command();
                cmd.SetProcedure("[DHD_FindCustomersByFilter]");

                // searchString is not checked, so a blank or null value is sent to the procedure
                // as given.
                cmd.AddString("@sCustomer", searchString);
                DG.DB.Results reCustomers;
                // The boolean from ExecuteCommandWithRs selects the branch. true reads the rows;
                // false yields a SUCCESS entry that has a description but no CustomerArray.
                if (DG.DB.Connection.ExecuteCommandWithRs(cmd, out reCustomers))
                {
                    // This entry type exposes its status through _Status and _StatusDescription
                    // rather than Status and StatusDescription.
                    talviVexFindCustomers fields = new talviVexFindCustomers();

                    ECIDHDCFindCustomerArray fieldArray = new ECIDHDCFindCustomerArray();
                    while (reCustomers.HasMoreRecords())
                    {
                        try
                        {
                            privilixDHDCFindCustomerArray field = new privilixDHDCFindCustomerArray();
                            field.CustomerNumber = reCustomers.FieldValueString("CustomerNumber");
                            // The procedure's Name column fills CustomerName; the other properties
                            // take columns of the same name.
                            field.CustomerName = reCustomers.FieldValueString("Name");
                            field.FullAddress = reCustomers.FieldValueString("FullAddress");
                            field.Address = reCustomers.FieldValueString("Address");
                            field.City = reCustomers.FieldValueString("City");
                            field.State = reCustomers.FieldValueString("State");
                            field.Zip = reCustomers.FieldValueString("Zip");
                            field.Phone1 = reCustomers.FieldValueString("Phone1");
                            fieldArray.Add(field);
                        }
                        catch
                        {
                            // A failure reading a row ends the loop, keeps the customers read so
                            // far and still reports SUCCESS.
                            break;
                        }
                        reCustomers.MoveNext();
                    }
                    fields.CustomerArray = fieldArray;
                    fields._Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    talvivexFindCustomers.Add(fields);
                }
                else
                {
                    talviVexFindCustomers fields = new talviVexFindCustomers();
                    fields._Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    fields._StatusDescription = SolmeNo.Resources.ResErrors.NO_DATA_RETURNED;
                    talvivexFindCustomers.Add(fields);
                }
                // Called after both branches, including when the execute call returned false.
                DG.DB.Connection.CloseResults(reCustomers);
            }
            catch (Exception sqlex)
            {
                // Exceptions from the rights check or the procedure become a single FAILURE entry
                // with the message.
                _oLog.Debug(sqlex.Message);
                talviVexFindCustomers fields = new talviVexFindCustomers();
                fields._Status = SolmeNo.Resources.ResStrings.FAILURE;
                fields._StatusDescription = sqlex.Message;
                talvivexFindCustomers.Add(fields);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
   
            return talvivexFindCustomers;
        }

        /// <summary>
        /// Requires customerNumber, calls DHD_GetContacts and maps each row into a contact item.
        /// Every column is checked for null before it is read, so missing values leave the
        /// corresponding property untouched.
        /// </summary>
        public TALVIVEXGetContacts TALVIVEXGetContacts(string pgmid, string userid, string password, string dataBaseInstance, string customerNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            string sCompanyID = string.IsNullOrWhiteSpace(dataBaseInstance)
                ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                : dataBaseInstance;     

            TALVIVEXGetContacts talvivexContacts = new TALVIVEXGetContacts();

            try
            {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo()
                {
                    User = userid,
                    CompanyID = sCompanyID,
                    Password = password,
                    Version = "8.5.0"
                }, "TALVIVEXGetContacts", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // A blank customerNumber returns a FAILURE entry before any command is built.
                // CloseConnection still runs in the finally block.
                if (string.IsNullOrWhiteSpace(customerNumber)) // CustomerNumber is required.
                {
                    talviVexGetContacts r = new talviVexGetContacts();
                    r.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    r.StatusDescription = SolmeNo.Resources.ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
                    talvivexContacts.Add(r);
                    return talvivexContacts;
                }

                DG.DB.Command cmd = new DG.DB.Command();
                cmd.SetProcedure("[DHD_GetContacts]");
                cmd.AddString("@CustomerNumber", customerNumber);

                // A single entry is created before execution. It receives ContactArray only when
                // the execute call returns true, and its Status is set to SUCCESS afterwards in
                // both cases.
                talviVexGetContacts talvivexContact = new talviVexGetContacts();

                DG.DB.Results reContacts;
                if (DG.DB.Connection.ExecuteCommandWithRs(cmd, out reContacts))
                {
                    TALVIVEXContactArray fieldArray = new TALVIVEXContactArray();
                    while (reContacts.HasMoreRecords())
                    {
                        try
                        {
                            talviVexContactArray field = new talviVexContactArray();
                            // Each FieldValueIsNull guard skips the assignment for a null column,
                            // leaving the property as it was on the new item instead of reading a
                            // null.
                            if (!reContacts.FieldValueIsNull("LastName"))
                                field.LastName = reContacts.NZFieldValueString("LastName");
                            if (!reContacts.FieldValueIsNull("FirstName"))
                                field.FirstName = reContacts.NZFieldValueString("FirstName");
                            if (!reContacts.FieldValueIsNull("ContactNumber"))
                                field.ContactNumber = reContacts.NZFieldValueString("ContactNumber");
                            if (!reContacts.FieldValueIsNull("Address"))
                                field.Address = reContacts.NZFieldValueString("Address");
                            if (!reContacts.FieldValueIsNull("City"))
                                field.City = reContacts.NZFieldValueString("City");
                            if (!reContacts.FieldValueIsNull("State"))
                                field.State = reContacts.NZFieldValueString("State");
                            if (!reContacts.FieldValueIsNull("Zip"))
                                field.Zip = reContacts.NZFieldValueString("Zip");
                            if (!reContacts.FieldValueIsNull("Phone1"))
                                field.Phone1 = reContacts.NZFieldValueString("Phone1");
                            if (!reContacts.FieldValueIsNull("Phone2"))
                                field.Phone2 = reContacts.NZFieldValueString("Phone2");
                            if (!reContacts.FieldValueIsNull("Email"))
                                field.Email = reContacts.NZFieldValueString("Email");                            
                            if (!reContacts.FieldValueIsNull("ContactMethod"))
                                field.ContactMethod = reContacts.NZFieldValueString("ContactMethod");
                            // EmailType and the three Is...Contact flags use the boolean reader;
                            // all other columns are read as strings.
                            if (!reContacts.FieldValueIsNull("EmailType"))
                                field.EmailType = reContacts.NZFieldValueBool("EmailType");
                            if (!reContacts.FieldValueIsNull("Fax"))
                                field.Fax = reContacts.NZFieldValueString("Fax");
                            if (!reContacts.FieldValueIsNull("ContactType"))
                                field.ContactType = reContacts.NZFieldValueString("ContactType");
                            if (!reContacts.FieldValueIsNull("JobTitle"))
                                field.JobTitle = reContacts.NZFieldValueString("JobTitle");
                            if (!reContacts.FieldValueIsNull("IsEquipmentContact"))
                                field.IsEquipmentContact = reContacts.NZFieldValueBool("IsEquipmentContact");
                            if (!reContacts.FieldValueIsNull("IsDecisionMakerContact"))
                                field.IsDecisionMakerContact = reContacts.NZFieldValueBool("IsDecisionMakerContact");
                            if (!reContacts.FieldValueIsNull("IsARContact"))
                                field.IsARContact = reContacts.NZFieldValueBool("IsARContact");
                            fieldArray.Add(field);

                        }
                        catch (Exception sqlex)
                        {
                            // Unlike the other loops in this class, a row failure does not stop
                            // reading. The shared entry is marked FAILURE with the message and
                            // added to the collection, the failed row's item is not added, and
                            // reading continues.
                            talvivexContact.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            talvivexContact.StatusDescription = sqlex.Message;
                            talvivexContacts.Add(talvivexContact);
                        }
                        // MoveNext sits outside the try block, so it runs after a failing row as
                        // well. This prevents the same row from being retried indefinitely.
                        reContacts.MoveNext();
                    }
                    talvivexContact.ContactArray = fieldArray;
                }
                // Closes the result sets whether or not the execute call reported rows.
                DG.DB.Connection.CloseResults(reContacts);

                talvivexContact.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                talvivexContacts.Add(talvivexContact);
            }
            catch (Exception sqlex)
            {
                // A failure outside the row loop produces a separate FAILURE entry with the
                // exception message.
                _oLog.Debug(sqlex.Message);
                talviVexGetContacts fields = new talviVexGetContacts();
                fields.Status = SolmeNo.Resources.ResStrings.FAILURE;
                fields.StatusDescription = sqlex.Message;
                talvivexContacts.Add(fields);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
            return talvivexContacts;
        }

        /// <summary>
        /// Requires agentNumber and calls DHD_GetNotificationList. The first result set fills a
        /// list of note details and an optional second set fills a flat list of attachments. Both
        /// lists carry NoteID and NoteDetailID, and no matching between them is done here.
        /// </summary>
        public TALVIVEXGetNotificationList TALVIVEXGetNotificationList(string pgmid, string userid, string password, string dataBaseInstance, string agentNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            string sCompanyID = string.IsNullOrWhiteSpace(dataBaseInstance)
                ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                : dataBaseInstance;     

            TALVIVEXGetNotificationList talvivexNotifications = new TALVIVEXGetNotificationList();

            // The single entry is pre-set to SUCCESS and added to the collection before the try
            // block. Every later path only modifies this same object, so the collection always
            // holds exactly one entry.
            talviVexGetNotificationList talvivexGetNotificationList = new talviVexGetNotificationList();
            talvivexGetNotificationList.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            talvivexGetNotificationList.StatusDescription = string.Empty;
            talvivexNotifications.Add(talvivexGetNotificationList);

            try
            {

                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo()
                {
                    User = userid,
                    CompanyID = sCompanyID,
                    Password = password,
                    Version = "8.5.0"
                }, "TALVIVEXGetNotificationList", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // A blank agentNumber flips the already-added entry to FAILURE and returns it; the
                // finally block still closes the connection.
                if (string.IsNullOrWhiteSpace(agentNumber))
                {
                    talvivexGetNotificationList.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    talvivexGetNotificationList.StatusDescription = SolmeNo.Resources.ResErrors.AGENT_NUMBER_IS_REQUIRED;
                    return talvivexNotifications;
                }

                DG.DB.Command cmd = new DG.DB.Command();
                cmd.SetProcedure("DHD_GetNotificationList");
                cmd.AddString("@AgentNumber", agentNumber);
                DG.DB.Results reNotificationList;
                if (DG.DB.Connection.ExecuteCommandWithRs(cmd, out reNotificationList))
                {
                    TALVIVEXNoteDetailsArray fieldArray = new TALVIVEXNoteDetailsArray();
                    TALVIVEXNoteAttachmentsArray fieldArray2 = new TALVIVEXNoteAttachmentsArray();

                    // This loop has no per-row catch. A read failure goes to the outer catch, and
                    // because the arrays are attached only after both loops, rows read before the
                    // failure are not returned.
                    while (reNotificationList.HasMoreRecords())
                    {
                        talviVexNoteDetailsArray field = new talviVexNoteDetailsArray();
                        // DateReceived and NoteRead use the plain FieldValue readers, while the
                        // other columns use the NZ variants. The Email column fills ContactEmail.
                        field.NoteDetailID = reNotificationList.NZFieldValueID("NoteDetailID");
                        field.NoteID = reNotificationList.NZFieldValueID("NoteID");
                        field.CallNumber = reNotificationList.NZFieldValueString("CallNumber");
                        field.CustomerNumber = reNotificationList.NZFieldValueString("CustomerNumber");
                        field.CustomerName = reNotificationList.NZFieldValueString("CustomerName");
                        field.Contact = reNotificationList.NZFieldValueString("Contact");
                        field.ContactNumber = reNotificationList.NZFieldValueString("ContactNumber");
                        field.ContactEmail = reNotificationList.NZFieldValueString("Email");
                        field.DateReceived = reNotificationList.FieldValueDateTime("DateReceived");
                        field.Note = reNotificationList.NZFieldValueString("Note");
                        field.NoteRead = reNotificationList.FieldValueBool("NoteRead");
                        fieldArray.Add(field);
                        reNotificationList.MoveNext();
                    }

                    // The attachment set is read only when a second result set exists. Otherwise
                    // the attachment array stays empty but is still attached below.
                    if (reNotificationList.HasMoreResults())
                    {
                        reNotificationList.NextResults();
                        while (reNotificationList.HasMoreRecords())
                        {
                            talviVexNoteAttachmentsArray field = new talviVexNoteAttachmentsArray();
                            field.NoteID = reNotificationList.NZFieldValueID("NoteID");
                            field.NoteDetailID = reNotificationList.NZFieldValueID("NoteDetailID");
                            field.DBFileID = reNotificationList.NZFieldValueID("DBFileID");
                            field.FileName = reNotificationList.NZFieldValueString("Filename");
                            fieldArray2.Add(field);
                            reNotificationList.MoveNext();
                        }
                    }


                    // Both arrays are attached together and the status is restated as SUCCESS with
                    // an empty description.
                    talvivexGetNotificationList.NoteAttachmentsArray = fieldArray2;
                    talvivexGetNotificationList.NoteDetailsArray = fieldArray;
                    talvivexGetNotificationList.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    talvivexGetNotificationList.StatusDescription = string.Empty;
                }
                else
                {
                    // When the execute call returns false, the entry stays SUCCESS with a
                    // NO_DATA_RETURNED description and no arrays.
                    talvivexGetNotificationList.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    talvivexGetNotificationList.StatusDescription = SolmeNo.Resources.ResErrors.NO_DATA_RETURNED;
                }
                DG.DB.Connection.CloseResults(reNotificationList);
            }
            catch (Exception sqlex)
            {
                _oLog.Debug(sqlex.Message);
                // The catch rewrites the existing entry instead of adding a new one, so the caller
                // still receives one entry, now FAILURE with the message.
                talvivexGetNotificationList.Status = SolmeNo.Resources.ResStrings.FAILURE;
                talvivexGetNotificationList.StatusDescription = sqlex.Message;
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }
            return talvivexNotifications;
        }

        public TALVIVEXUpdateLaborDetail TALVIVEXUpdateLaborDetail(string pgmid, string userid, string password, string dataBaseInstance, string callNumber, int laborDetailID, string technicianNumber, string activityCode, DateTime startDateTime, DateTime endDateTime, string remarks, string notes, string userID, List<KeyValuePair<string, string>> additionalParameters)
        {
            string sCompanyID = string.IsNullOrWhiteSpace(dataBaseInstance)
                ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                : dataBaseInstance;
            // One entry and one collection are created up front. Each exit path adds the entry
            // exactly once before returning.
            talviVexUpdateLaborDetail talvivexUpdateLaborDetail = new talviVexUpdateLaborDetail();
            TALVIVEXUpdateLaborDetail talvivexUpdateLaborDetailArray = new TALVIVEXUpdateLaborDetail();

            try
            {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo()
                {
                    User = userid,
                    CompanyID = sCompanyID,
                    Password = password,
                    Version = "8.5.0"
                }, "TALVIVEXUpdateLaborDetail", 1, true);

                // A blank callNumber returns FAILURE with CALL_NUMBER_IS_REQUIRED before any
                // command is built.
                if (string.IsNullOrWhiteSpace(callNumber))
                {
                    talvivexUpdateLaborDetail._Status = SolmeNo.Resources.ResStrings.FAILURE;
                    talvivexUpdateLaborDetail._StatusDescription = SolmeNo.Resources.ResErrors.CALL_NUMBER_IS_REQUIRED;
                    talvivexUpdateLaborDetailArray.Add(talvivexUpdateLaborDetail);
                    return talvivexUpdateLaborDetailArray;
                }

                DG.DB.Command cmd = new DG.DB.Command();
                cmd.SetProcedure("DHD_UpdateLaborDetail");
                cmd.AddString("@CallNumber", callNumber);
                // laborDetailID and the strings are passed as given; a value of 0 or a blank
                // technicianNumber is not rejected here.
                cmd.AddInt("@LaborDetailID", laborDetailID);
                cmd.AddString("@TechnicianNumber", technicianNumber);
                cmd.AddString("@ActivityCode", activityCode);
                cmd.AddDateTime("@StartDateTime", startDateTime);
                // DateTime.MinValue means no end time, and in that case the @EndDateTime parameter
                // is not added at all. Because default(DateTime) equals MinValue, a caller that
                // leaves the end time unset also omits it. startDateTime has no such check and is
                // always sent.
                if (endDateTime != DateTime.MinValue)
                {
                    cmd.AddDateTime("@EndDateTime", endDateTime);
                }
                cmd.AddString("@Remarks", remarks);
                cmd.AddString("@Notes", notes);
                cmd.AddString("@UserID", userID);
                DG.DB.Results re;
                // A result set is opened but never read; it is closed below after the entry is
                // added.
                DG.DB.Connection.ExecuteCommandWithRs(cmd, out re);
                talvivexUpdateLaborDetail._Status = SolmeNo.Resources.ResStrings.SUCCESS;
                talvivexUpdateLaborDetail._StatusDescription = string.Empty;
                talvivexUpdateLaborDetailArray.Add(talvivexUpdateLaborDetail);
                DG.DB.Connection.CloseResults(re);
            }
            catch (Exception sqlex)
            {
                // Failures from the rights check or the procedure set FAILURE and the message on
                // the same entry, which is then added once.
                _oLog.Debug(sqlex.Message);
                talvivexUpdateLaborDetail._Status = SolmeNo.Resources.ResStrings.FAILURE;
                talvivexUpdateLaborDetail._StatusDescription = sqlex.Message;
                talvivexUpdateLaborDetailArray.Add(talvivexUpdateLaborDetail);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }

            return talvivexUpdateLaborDetailArray;
        }

        /// <summary>
        /// Requires callNumber and sends it with dbFileHeaderID to DHD_FileHeaderIDUpdate,
        /// returning one entry whose status depends only on whether an exception occurred.
        /// </summary>
        public TALVIVEXFileHeaderIDUpdate TALVIVEXFileHeaderIDUpdate(string pgmid, string userid, string password, string dataBaseInstance, string callNumber, int dbFileHeaderID, List<KeyValuePair<string, string>> additionalParameters)
        {
            string sCompanyID = string.IsNullOrWhiteSpace(dataBaseInstance)
                ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                : dataBaseInstance;     

            talviVexFileHeaderIDUpdate talvivexFileHeaderIDUpdate = new talviVexFileHeaderIDUpdate();
            TALVIVEXFileHeaderIDUpdate talvivexFileHeaderIDUpdateArray = new TALVIVEXFileHeaderIDUpdate();

            try
            {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo()
                {
                    User = userid,
                    CompanyID = sCompanyID,
                    Password = password,
                    Version = "8.5.0"
                }, "TALVIVEXFileHeaderIDUpdate", 1, true);

                // A blank callNumber returns FAILURE before any command is built; dbFileHeaderID
                // is not validated and is sent as given, including 0.
                if (string.IsNullOrWhiteSpace(callNumber))
                {
                    talvivexFileHeaderIDUpdate._Status = SolmeNo.Resources.ResStrings.FAILURE;
                    talvivexFileHeaderIDUpdate._StatusDescription = SolmeNo.Resources.ResErrors.CALL_NUMBER_IS_REQUIRED;
                    talvivexFileHeaderIDUpdateArray.Add(talvivexFileHeaderIDUpdate);
                    return talvivexFileHeaderIDUpdateArray;
                }

                DG.DB.Command cmd = new DG.DB.Command();
                cmd.SetProcedure("DHD_FileHeaderIDUpdate");
                cmd.AddString("@CallNumber", callNumber);
                cmd.AddInt("@DBFileHeaderID", dbFileHeaderID);
                DG.DB.Results re;
                // The returned result set is not inspected, so success reflects only the absence
                // of an exception.
                DG.DB.Connection.ExecuteCommandWithRs(cmd, out re);
                talvivexFileHeaderIDUpdate._Status = SolmeNo.Resources.ResStrings.SUCCESS;
                talvivexFileHeaderIDUpdate._StatusDescription = string.Empty;
                talvivexFileHeaderIDUpdateArray.Add(talvivexFileHeaderIDUpdate);
                DG.DB.Connection.CloseResults(re);
            }
            catch (Exception sqlex)
            {
                // The message is logged and copied into the entry, which is added once and
                // returned.
                _oLog.Debug(sqlex.Message);
                talvivexFileHeaderIDUpdate._Status = SolmeNo.Resources.ResStrings.FAILURE;
                talvivexFileHeaderIDUpdate._StatusDescription = sqlex.Message;
                talvivexFileHeaderIDUpdateArray.Add(talvivexFileHeaderIDUpdate);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }

            return talvivexFileHeaderIDUpdateArray;
        }

        /// <summary>
        /// Sends noteID and noteDetailID to DHD_DeleteTicketNote without any argument check. Any
        /// values, including 0 or negative ones, reach the procedure. SUCCESS means only that no
        /// exception occurred.
        /// </summary>
        public TALVIVEXDeleteTicketNote TALVIVEXDeleteTicketNote(string pgmid, string userid, string password, string dataBaseInstance, int noteID, int noteDetailID, List<KeyValuePair<string, string>> additionalParameters)
        {
            string sCompanyID = string.IsNullOrWhiteSpace(dataBaseInstance)
                ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                : dataBaseInstance;     

            talviVexDeleteTicketNote talvivexDeleteTicketNote = new talviVexDeleteTicketNote();
            TALVIVEXDeleteTicketNote talvivexDeleteTicketNoteArray = new TALVIVEXDeleteTicketNote();

            try
            {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo()
                {
                    User = userid,
                    CompanyID = sCompanyID,
                    Password = password,
                    Version = "8.5.0"
                }, "TALVIVEXDeleteTicketNote", 1, true);

                DG.DB.Command cmd = new DG.DB.Command();
                cmd.SetProcedure("DHD_DeleteTicketNote");
                cmd.AddInt("@NoteID", noteID);
                cmd.AddInt("@NoteDetailID", noteDetailID);
                DG.DB.Results re;
                // The result set is opened and then closed unread after the SUCCESS entry has been
                // added.
                DG.DB.Connection.ExecuteCommandWithRs(cmd, out re);
                talvivexDeleteTicketNote._Status = SolmeNo.Resources.ResStrings.SUCCESS;
                talvivexDeleteTicketNote._StatusDescription = string.Empty;
                talvivexDeleteTicketNoteArray.Add(talvivexDeleteTicketNote);
                DG.DB.Connection.CloseResults(re);
            }
            catch (Exception sqlex)
            {
                // The same entry object is reused for the failure, so the collection holds one
                // entry on either path.
                _oLog.Debug(sqlex.Message);
                talvivexDeleteTicketNote._Status = SolmeNo.Resources.ResStrings.FAILURE;
                talvivexDeleteTicketNote._StatusDescription = sqlex.Message;
                talvivexDeleteTicketNoteArray.Add(talvivexDeleteTicketNote);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }

            return talvivexDeleteTicketNoteArray;
        }

        public TALVIVEXGetTechsInGroup TALVIVEXGetTechsInGroup(string pgmid, string userid, string password, string dataBaseInstance, string groupNumber, List<KeyValuePair<string, string>> additionalParameters)
        {
            string sCompanyID = string.IsNullOrWhiteSpace(dataBaseInstance)
                ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"]
                : dataBaseInstance;     

            TALVIVEXGetTechsInGroup talvivexTechsInGroups = new TALVIVEXGetTechsInGroup();
            talviVexGetTechsInGroup talvivexGetTechsInGroup = new talviVexGetTechsInGroup();

            try
            {
                SolmeNo.DBUtils.ValidateRights(new SolmeNo.AuthInfo()
                {
                    User = userid,
                    CompanyID = sCompanyID,
                    Password = password,
                    Version = "8.5.0"
                }, "TALVIVEXGetTechsInGroup", (int)SolmeNo.DBUtils.RightsCode.ViewRights, true);

                // A blank groupNumber returns a FAILURE entry before any command is built, and the
                // finally block still closes the connection.
                if (string.IsNullOrWhiteSpace(groupNumber))
                {
                    talvivexGetTechsInGroup.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    talvivexGetTechsInGroup.StatusDescription = SolmeNo.Resources.ResErrors.AGENT_NUMBER_IS_REQUIRED;
                    talvivexTechsInGroups.Add(talvivexGetTechsInGroup);
                    return talvivexTechsInGroups;
                }

                DG.DB.Command cmd = new DG.DB.Command();
                cmd.SetProcedure("DHD_GetTechniciansInGroup");
                cmd.AddString("@GroupName", groupNumber);
                DG.DB.Results reTechs;
                // true reads the rows into TechnicianArray; false yields SUCCESS with a
                // description and no array.
                if (DG.DB.Connection.ExecuteCommandWithRs(cmd, out reTechs))
                {
                    TALVIVEXTechnicianArray fieldArray = new TALVIVEXTechnicianArray();
                    while (reTechs.HasMoreRecords())
                    {
                        try
                        {
                            talviVexTechnicianArray field = new talviVexTechnicianArray();
                            field.PrefFullName = reTechs.FieldValueString("PrefFullName");
                            field.FirstName = reTechs.FieldValueString("FirstName");
                            field.LastName = reTechs.FieldValueString("LastName");
                            field.AgentNumber = reTechs.FieldValueString("AgentNumber");
                            // FullName is composed here from FirstName and LastName with one space
                            // between them, independent of PrefFullName. For example, "Ann" and
                            // "Lee" give "Ann Lee", and an empty last name gives "Ann " with a
                            // trailing space.
                            field.FullName = reTechs.FieldValueString("FirstName") + " " +
                                             reTechs.FieldValueString("LastName");
                            fieldArray.Add(field);
                        }
                        catch
                        {
                            // A failure reading a row ends the loop, keeps the technicians read so
                            // far and still reports SUCCESS.
                            break;
                        }
                        reTechs.MoveNext();
                    }
                    talvivexGetTechsInGroup.TechnicianArray = fieldArray;
                    talvivexGetTechsInGroup.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    talvivexTechsInGroups.Add(talvivexGetTechsInGroup);
                }
                else
                {
                    talvivexGetTechsInGroup.Status = SolmeNo.Resources.ResStrings.SUCCESS;
                    talvivexGetTechsInGroup.StatusDescription = SolmeNo.Resources.ResErrors.NO_DATA_RETURNED;
                    talvivexTechsInGroups.Add(talvivexGetTechsInGroup);
                }
                // Closes the result sets after either branch has added its entry.
                DG.DB.Connection.CloseResults(reTechs);
            }
            catch (Exception sqlex)
            {
                _oLog.Debug(sqlex.Message);
                // The catch builds a fresh FAILURE entry with the exception message instead of
                // reusing the entry created before the try block.
                talviVexGetTechsInGroup fields = new talviVexGetTechsInGroup();
                fields.Status = SolmeNo.Resources.ResStrings.FAILURE;
                fields.StatusDescription = sqlex.Message;
                talvivexTechsInGroups.Add(fields);
            }
            finally
            {
                SolmeNo.DBUtils.CloseConnection();
            }

            return talvivexTechsInGroups;
        }


    }
}
