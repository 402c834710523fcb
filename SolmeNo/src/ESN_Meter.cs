/*
 * Reads meter data for equipment through stored procedures and shapes it into plain data objects
 * for callers. ESN_Meter runs one procedure per method and walks the result set row by row. It
 * builds either a flat MeterReadList, a flat list of equipment numbers, or a three-level tree
 * (MeterDueSummary to customer to equipment to meter detail) from rows grouped by customer and
 * equipment. MeterReading.Validate sends one reading to a validation procedure and turns its
 * output parameters into a status and a localized message. The remaining classes only carry values
 * between the database and callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace SolmeNo
{
    /// <summary>
    /// Holds no fields. Each method builds a DG.DB command for one stored procedure, reads every
    /// row of the result and returns a new object, so one instance can serve any number of calls.
    /// </summary>
    public class ESN_Meter
    {
        /// <summary>
        /// Used by the meter entry page.
        /// </summary>
        public MeterReadList GetMeterReadInfo(int iEquipmentID)
        {
            try
            {
                // Returns one MeterReadDetail per row for the given equipment ID. When the call
                // yields no result set, the list is still returned, but its Details is null
                // because AddDetail was never called.
                MeterReadList list = new MeterReadList();
                DG.DB.Command cmd = new DG.DB.Command();
                cmd.SetProcedure("ESN_GetMeterReadInfo");
                cmd.AddInt("@vi_equipId", iEquipmentID);

                DG.DB.Results rs;
                // ExecuteCommandWithRs reports through its return value whether a result set was
                // produced; on false the loop is skipped and an empty list comes back.
                if (DG.DB.Connection.ExecuteCommandWithRs(cmd, out rs))
                {
                    while (rs.HasMoreRecords())
                    {
                        MeterReadDetail dt = new MeterReadDetail();
                        // Column names differ from the property names: LastMeterDisplay and
                        // LastMeterDate land in LastReadDisplay and LastReadDate.
                        dt.MeterID              = rs.NZFieldValueID("MeterID");
                        dt.MeterType            = rs.NZFieldValueString("MeterType");
                        dt.MeterDescription     = rs.NZFieldValueString("MeterDescription");
                        dt.LastReadDisplay      = rs.NZFieldValueInt("LastMeterDisplay");
                        dt.LastReadDate         = rs.NZFieldValueDateTime("LastMeterDate");

                        list.AddDetail(dt);
                        // MoveNext is the loop's only advance, and HasMoreRecords is checked
                        // against the position it leaves.
                        rs.MoveNext();
                    }
                }
                DG.DB.Connection.CloseResults(rs);
                return list;
            }
            catch (Exception ex)
            {
                // Only the message text is kept, prefixed with the method name; the caught
                // exception is not attached as an inner exception.
                throw new Exception("ESN_Meter.GetMeterReadInfo, " + ex.Message);
            }
        }
        /// <summary>
        ///  Gets a list of Equipment that is due.
        /// </summary>
        public List<MeterDueEquipmentDetail> GetMeterInfo(int customerID, DateTime billingCutoff)
        {
            try
            {
                // Collects the equipment of one customer whose rows carry a true Change flag;
                // @vi_InfoType is passed as the fixed value 2, as in GetMeterDueList.
                var equipmentList = new List<MeterDueEquipmentDetail>();
                DG.DB.Command cmd = new DG.DB.Command();
                cmd.SetProcedure("ESN_DRABENEX_GetMeterInfo");
                cmd.AddInt("@vi_CustomerID", customerID);
                cmd.AddInt("@vi_InfoType", 2);
                cmd.AddDateTime("@vd_BillingDate", billingCutoff);

                DG.DB.Results rs;
                if (DG.DB.Connection.ExecuteCommandWithRs(cmd, out rs))
                {
                    MeterDueEquipmentDetail equipment = null;
                    while (rs.HasMoreRecords())
                    {
                        // Rows whose Change flag reads false are skipped. From a matching row only
                        // EquipmentNumber is taken, so the other fields keep their defaults
                        // (EquipmentID 0, strings null, Details null).
                        if (rs.NZFieldValueBool("Change"))
                        {
                            equipment = new MeterDueEquipmentDetail()
                            {                               
                                EquipmentNumber = rs.NZFieldValueString("EquipmentNumber"),
                            };
                            // Rows are not merged: two flagged rows with the same EquipmentNumber
                            // give two list entries.
                            equipmentList.Add(equipment);
                        }

                        rs.MoveNext();
                    }
                }
                DG.DB.Connection.CloseResults(rs);
                return equipmentList;
            }
            catch (Exception ex)
            {
                throw new Exception("ESN_Meter.GetMeterInfo, " + ex.Message);
            }
        }

        /// <summary>
        ///  Gets a list of Equipment that is due.
        /// </summary>
        public MeterDueSummary GetMeterDueList(
            string sCustomerNumber, DateTime dtBegDate, DateTime dtEndDate)
        {
            try
            {
                // Builds the tree by control break. Rows must arrive so that all rows of one
                // customer, and within it of one equipment, are consecutive. A change of
                // CustomerID or EquipmentID from the previous row starts a new node, and every row
                // adds one MeterDueDetail to the current equipment.
                MeterDueSummary summary = new MeterDueSummary();

                DG.DB.Command cmd = new DG.DB.Command();
                cmd.SetProcedure("ESN_GetMeterInfo");
                cmd.AddString("@vs_CustomerNumber", sCustomerNumber);
                cmd.AddDate("@dt_begDate",          dtBegDate);
                cmd.AddDate("@dt_endDate",          dtEndDate);
                cmd.AddInt("@vi_InfoType", 2);

                DG.DB.Results rs;
                if (DG.DB.Connection.ExecuteCommandWithRs(cmd, out rs))
                {
                    // customer and equipment hold the nodes currently being filled; null means no
                    // row has been read yet.
                    MeterDueCustomerDetail customer = null;
                    MeterDueEquipmentDetail equipment = null;
                    while (rs.HasMoreRecords())
                    {
                        // Create a new customer record.
                        if (customer == null || rs.NZFieldValueID("CustomerID") != customer.CustomerID)
                        {
                            // Example: rows with CustomerID 7, 7, 9 create customer 7 on row one,
                            // reuse it on row two and create customer 9 on row three; if 7 came
                            // back after 9, it would become a second, separate node.
                            customer = new MeterDueCustomerDetail()
                            {
                                CustomerID = rs.NZFieldValueID("CustomerID"),
                                CustomerNumber = rs.NZFieldValueString("CustomerNumber"),
                                CustomerName = rs.NZFieldValueString("CustomerName"),
                                Address = rs.NZFieldValueString("Address"),
                                City = rs.NZFieldValueString("City"),
                                State = rs.NZFieldValueString("State"),
                                Zip = rs.NZFieldValueString("Zip"),
                                Phone = rs.NZFieldValueString("Phone1"),
                                Fax = rs.NZFieldValueString("Fax"),
                                Email = rs.NZFieldValueString("Email"),
                            };
                            summary.AddDetail(customer);
                        }
                        // Example: EquipmentID 3, 3, 5 on consecutive rows gives equipment 3 with
                        // two meters and equipment 5 with one.
                        if (equipment == null || rs.NZFieldValueID("EquipmentID") != equipment.EquipmentID)
                        {
                            equipment = new MeterDueEquipmentDetail()
                            {
                                EquipmentID = rs.NZFieldValueID("EquipmentID"),
                                EquipmentNumber = rs.NZFieldValueString("EquipmentNumber"),
                                Model = rs.NZFieldValueString("Model"),
                                SerialNumber = rs.NZFieldValueString("SerialNumber"),
                                Contact = rs.NZFieldValueString("EquipmentContact"),
                                ContractType = rs.NZFieldValueString("ContractType"),
                            };
                            // customer is not null here, because the block above assigns it on the
                            // first row.
                            customer.AddDetail(equipment);
                        }

                        MeterDueDetail dtl = new MeterDueDetail()
                        {
                            MeterID             = rs.NZFieldValueID("MeterID"),
                            MeterType           = rs.NZFieldValueString("MeterType"),
                            MeterDescription    = rs.NZFieldValueString("MeterDescription"),  
                            LastMeterDisplay    = rs.NZFieldValueInt("LastMeterDisplay"),
                            LastMeterDate       = rs.NZFieldValueDateTime("LastMeterDate"),                  
                            MeterDueDate        = rs.FieldValueDateTime("MeterDueDate"),
                        };
                        // Every row, including the first row of a new customer or equipment,
                        // contributes exactly one meter detail.
                        equipment.AddDetail(dtl);

                        rs.MoveNext();
                    }
                }               
                DG.DB.Connection.CloseResults(rs);
                // If no rows came back, summary.Details is null rather than an empty array.
                return summary;
            }
            catch (Exception ex)
            {
                throw new Exception("ESN_Meter.GetMeterDueList, " + ex.Message);
            }
        }
    }
    /// <summary>
    /// Root of the due-meter tree, holding customer nodes. The same collection pattern repeats in
    /// MeterDueCustomerDetail, MeterDueEquipmentDetail and MeterReadList, each with its own child
    /// type.
    /// </summary>
    public class MeterDueSummary
    {
        /// <summary>
        /// Stays null until the first AddDetail, and ClearDetails sets it back to null, so Details
        /// returns null rather than an empty array in both states.
        /// </summary>
        private System.Collections.ArrayList _details = null;
        /// <summary>
        /// Clears the detail array
        /// </summary>
        public void ClearDetails()
        {
            if (_details != null)
            {
                _details.Clear();
            }
            _details = null;
        }
        /// <summary>
        /// Adds a detail object to the collection
        /// </summary>
        public int AddDetail(MeterDueCustomerDetail dt)
        {
            if (_details == null) { _details = new System.Collections.ArrayList(); }
            // Returns the index that ArrayList.Add assigned, which equals the count before the add
            // (0 for the first customer).
            return (_details.Add(dt));
        }
        /// <summary>
        /// Equipment Collection
        /// </summary>
        public MeterDueCustomerDetail[] Details
        {
            get
            {
                if (_details != null)
                {
                    // ToArray copies the references into a new typed array. Changing that array
                    // does not change the collection, but the customer objects themselves are
                    // shared.
                    return ((MeterDueCustomerDetail[])_details.ToArray(typeof(MeterDueCustomerDetail)));
                }
                return null;
            }
            set
            {
                // The setter replaces rather than appends: existing entries are dropped first, and
                // assigning null leaves the collection null.
                ClearDetails();

                if (value != null)
                {
                    _details = new System.Collections.ArrayList();
                    // Elements go one by one into a fresh ArrayList, so later changes to the
                    // caller's array do not reach this collection.
                    foreach (MeterDueCustomerDetail n in value)
                    {
                        _details.Add(n);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Customer node of the due tree. Its contact fields come from the first row of each customer
    /// group in GetMeterDueList, and it holds the customer's equipment.
    /// </summary>
    public class MeterDueCustomerDetail
    {
        public int CustomerID;
        public string CustomerNumber;
        public string CustomerName;
        public string Address;
        public string City;
        public string State;
        public string Zip;
        public string Fax;
        /// <summary>
        /// Filled from the Phone1 column.
        /// </summary>
        public string Phone;
        public string Email;
        private System.Collections.ArrayList _details = null;

        /// <summary>
        /// Clears the detail array
        /// </summary>
        public void ClearDetails()
        {
            if (_details != null)
            {
                _details.Clear();
            }
            _details = null;
        }
        /// <summary>
        /// Adds a detail object to the collection
        /// </summary>
        public int AddDetail(MeterDueEquipmentDetail dt)
        {
            if (_details == null) { _details = new System.Collections.ArrayList(); }
            // The returned index is the equipment's position within this customer, counting from
            // 0.
            return (_details.Add(dt));
        }
        /// <summary>
        /// Equipment Collection
        /// </summary>
        public MeterDueEquipmentDetail[] Details
        {
            get
            {
                if (_details != null)
                {
                    return ((MeterDueEquipmentDetail[])_details.ToArray(typeof(MeterDueEquipmentDetail)));
                }
                return null;
            }
            set
            {
                ClearDetails();

                if (value != null)
                {
                    _details = new System.Collections.ArrayList();
                    foreach (MeterDueEquipmentDetail n in value)
                    {
                        _details.Add(n);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Equipment node. GetMeterDueList fills every field and its meters, while GetMeterInfo sets
    /// only EquipmentNumber and leaves the meter list null.
    /// </summary>
    public class MeterDueEquipmentDetail
    {
        public int EquipmentID;
        public string EquipmentNumber;
        public string Contact;
        public string Model;
        public string SerialNumber;
        public string ContractType;
        private System.Collections.ArrayList _details = null;

        /// <summary>
        /// Clears the detail array
        /// </summary>
        public void ClearDetails()
        {
            if (_details != null)
            {
                _details.Clear();
            }
            _details = null;
        }
        /// <summary>
        /// Adds a detail object to the collection
        /// </summary>
        public int AddDetail(MeterDueDetail dt)
        {
            if (_details == null) { _details = new System.Collections.ArrayList(); }
            // Returns the meter's index within this equipment, counting from 0.
            return (_details.Add(dt));
        }
        /// <summary>
        /// Equipment Collection
        /// </summary>
        public MeterDueDetail[] Details
        {
            get
            {
                if (_details != null)
                {
                    return ((MeterDueDetail[])_details.ToArray(typeof(MeterDueDetail)));
                }
                return null;
            }
            set
            {
                ClearDetails();

                if (value != null)
                {
                    _details = new System.Collections.ArrayList();
                    foreach (MeterDueDetail n in value)
                    {
                        _details.Add(n);
                    }
                }
            }
        }
    }
    /// <summary>
    /// One meter of the due tree. GetMeterDueList fills only MeterID, MeterType, MeterDescription,
    /// LastMeterDisplay, LastMeterDate and MeterDueDate; the other fields keep their defaults on
    /// that path.
    /// </summary>
    public class MeterDueDetail
    {
        public string MeterType;
        public int MeterID;
        public string MeterDescription;
        public bool Required;
        public int MeterDigits;

        public int LastMeterDisplay;
        public DateTime LastMeterDate;
        public DateTime MeterDueDate;

        public bool MeterDue;
        public bool MeterOverDue;
        
        public int ContractID;
        public string ContractNumber;
        public bool MeterOnContract;
        public bool EquipmentOnContract;
    }
    /// <summary>
    /// Flat list of meters returned by GetMeterReadInfo, using the same null-until-first-add
    /// collection as the due-tree classes.
    /// </summary>
    public class MeterReadList
    {
        private System.Collections.ArrayList _details = null;
        /// <summary>
        /// Clears the detail array
        /// </summary>
        public void ClearDetails()
        {
            if (_details != null)
            {
                _details.Clear();
            }
            _details = null;
        }
        /// <summary>
        /// Adds a detail object to the collection
        /// </summary>
        public int AddDetail(MeterReadDetail dt)
        {
            if (_details == null) { _details = new System.Collections.ArrayList(); }
            return (_details.Add(dt));
        }
        /// <summary>
        /// EquipmentExtreme Collection
        /// </summary>
        public MeterReadDetail[] Details
        {
            get
            {
                if (_details != null)
                {
                    return ((MeterReadDetail[])_details.ToArray(typeof(MeterReadDetail)));
                }
                return null;
            }
            set
            {
                ClearDetails();

                if (value != null)
                {
                    _details = new System.Collections.ArrayList();
                    foreach (MeterReadDetail n in value)
                    {
                        _details.Add(n);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Property bag describing a meter source, with IsSystemSource and IsSelectable flags and no
    /// logic attached.
    /// </summary>
    public class MeterSource
    {
        public int Id { get; set; }
        public string Source { get; set; }
        public string Description { get; set; }
        public bool IsSystemSource { get; set; }
        public bool IsSelectable { get; set; }

    }

    /// <summary>
    /// Last known reading of one meter, as filled by GetMeterReadInfo.
    /// </summary>
    public class MeterReadDetail
    {
        public int MeterID;
        public string MeterType;
        public string MeterDescription;
        public DateTime LastReadDate;
        public int LastReadDisplay; 
    }

    /// <summary>
    /// IsSuccess starts false, so a response counts as failed until something sets it.
    /// </summary>
    public class InsertMetersResponse
    {
        public bool IsSuccess = false;
        public string ResponseMessage;
    }

    /// <summary>
    /// One entered reading. Validate sends MeterID, DisplayReading and ReadingDate to the database
    /// and fills the computed and result properties from the reply.
    /// </summary>
    public class MeterReading
    {
        /// <summary>
        /// Meter this reading is for
        /// </summary>
        public int MeterID { get; set; }
        /// <summary>
        /// MeterReadingID (returned from the issuing of the proc)
        /// </summary>
        public int MeterReadingID { get; set; }
        /// <summary>
        /// EquipmentID this reading is for
        /// </summary>
        public int EquipmentID { get; set; }
        /// <summary>
        /// Value displayed on the meter
        /// </summary>
        public long DisplayReading { get; set; }
        /// <summary>
        /// Calculated reading equuivilent independent of the meter type
        /// </summary>
        public long ActualReading { get; set; }
        /// <summary>
        /// Portion of Actual that has credits in it
        /// </summary>
        public long Credits { get; set; }

        /// <summary>
        /// Meter Type
        /// </summary>
        public string MeterType { get; set; }
        /// <summary>
        /// Meter Description
        /// </summary>
        public string MeterDescription { get; set; }

        /// <summary>
        /// Date of the meter reading
        /// </summary>
        public DateTime ReadingDate { get; set; }
        /// <summary>
        /// Ture If this meter is due to be entered w/in the next cycle(s) 
        /// </summary>
        public bool IsDue { get; set; }
        /// <summary>
        /// True if this reading is past due and should havebeen entered 
        /// </summary>
        public bool IsPastDue	 { get; set; }
        /// <summary>
        /// True if reading is required for invoicing
        /// </summary>
        public bool IsRequired { get; set; }

        /// <summary>
        /// Both come from the validation procedure's output parameters in Validate, and
        /// SeverityType selects the message there.
        /// </summary>
        public int Severity { get; set; }
        public int SeverityType { get; set; }

        /// <summary>
        /// Set by Validate from output parameters; they decide the message when SeverityType is 0
        /// or below.
        /// </summary>
        public bool IsWithinSanityCheck { get; set; }
        public bool IsValid { get; set; }

        /// <summary>
        /// Validate reads IsMissing but never sets it; when it is true, Validate swaps the message
        /// and keeps the status.
        /// </summary>
        public bool IsMissing { get; set; }
        public bool IsRollover	{ get; set; }

        public int ValidationStatus { get; set; }
        public string ValidationMessage { get; set; }
        public string Notes	 { get; set; }
        /// <summary>
        /// Past due wins over due: IsPastDue true gives OVERDUE even when IsDue is false. Otherwise
        /// IsDue false gives NOT_CURRENTLY_DUE and IsDue true gives NOW_DUE.
        /// </summary>
        public string Status
        {
            get
            {
                if (IsPastDue)
                {
                    return SolmeNo.Resources.ResStrings.OVERDUE;
                }
                else if (!IsDue)
                {
                    return SolmeNo.Resources.ResStrings.NOT_CURRENTLY_DUE;
                }
                else
                {
                    return SolmeNo.Resources.ResStrings.NOW_DUE;
                }
            }
        }
            
        /// <summary>
        /// Validates the reading as a new one (MeterReadingID 0), copies the procedure's outputs
        /// onto this object, then sets ValidationMessage and ValidationStatus. Returns true for
        /// status 0 or 1 and false for status 2.
        /// </summary>
        public bool Validate()
        {
            DG.DB.Command cmd = new DG.DB.Command();
            cmd.SetProcedure("MT_MeterReadings_Validate_Ex");
            cmd.AddInt("@vi_MeterID", MeterID);
            cmd.AddInt("@vi_MeterReadingID", 0);    // Note: a MeterReadingID of 0 means a new reading
            // The long display value is converted to decimal for the procedure; rollover
            // calculation is always requested and the reading is always sent as not estimated.
            cmd.AddDecimal("@vd_Display", Convert.ToDecimal(this.DisplayReading), 4, 14, DG.DB.Command.ParameterDirection.Input);
            cmd.AddBool("@vb_CalcRollover", true);
            // Output parameters start at 0 or false and are read back only after ExecuteCommand.
            cmd.AddDecimal("@rd_Actual", Convert.ToDecimal(0), 4, 14, DG.DB.Command.ParameterDirection.Output);
            cmd.AddDate("@vd_Date", ReadingDate);
            cmd.AddBool("@vb_IsEstimate", false);
            cmd.AddBool("@rb_IsValid", false, DG.DB.Command.ParameterDirection.Output);
            cmd.AddInt("@ri_Severity", 0, DG.DB.Command.ParameterDirection.Output);
            cmd.AddBool("@rb_WithinSanityCheck", false, DG.DB.Command.ParameterDirection.Output);
            cmd.AddInt("@ri_SeverityType", 0, DG.DB.Command.ParameterDirection.Output);
            cmd.AddBool("@rb_IsRollOver", false, DG.DB.Command.ParameterDirection.Output);
            DG.DB.Connection.ExecuteCommand(cmd);

            Severity = cmd.ParameterID("@ri_Severity");
            SeverityType = cmd.ParameterID("@ri_SeverityType");
            IsWithinSanityCheck = cmd.ParameterBool("@rb_WithinSanityCheck");
            IsValid = cmd.ParameterBool("@rb_IsValid");
            // Convert.ToInt64 rounds a fractional decimal to the nearest integer, with halves
            // going to the even neighbour, so 12.5 becomes 12 and 13.5 becomes 14.
            ActualReading = Convert.ToInt64(cmd.ParameterDecimal("@rd_Actual"));
            IsRollover = cmd.ParameterBool("@rb_IsRollOver");

            // Starts from the OK state, then the first matching branch below changes it:
            // SeverityType takes precedence, then the sanity check, then validity.
            ValidationMessage = SolmeNo.Resources.ResStrings.OK;
            ValidationStatus = 0;

            // Example: SeverityType 2 gives the less-than-previous message with status 1, so
            // Validate still returns true; 6 gives status 2 and false; any value above 6 gives the
            // contact-dealer message with the type number as a format argument.
            if (SeverityType > 0)
            {
                switch (SeverityType)
                {
                    case 0:
                        ValidationMessage = SolmeNo.Resources.ResStrings.OK;
                        ValidationStatus = 0;
                        break;
                    case 1:
                        ValidationMessage = Utils.ResourceMessage("ThisMeterReadingIsGreaterThanAnExistingFutureRead");
                        ValidationStatus = 1;
                        break;
                    case 2:
                        ValidationMessage = Utils.ResourceMessage("ThisMeterReadingIsLessThanThePreviousRead");
                        ValidationStatus = 1;
                        break;
                    case 3:
                        ValidationMessage = Utils.ResourceMessage("ThisMeterReadingIsLessThanThePreviousRead");
                        ValidationStatus = 1;
                        break;
                    case 4:
                        ValidationMessage = Utils.ResourceMessage("ThisMeterReadingIsGreaterThanAnExistingFutureRead");
                        ValidationStatus = 1;
                        break;
                    case 5:
                        ValidationMessage = Utils.ResourceMessage("TheMeterReadingDateProvidedIsInTheFuture");
                        ValidationStatus = 2;
                        break;
                    case 6:
                        ValidationMessage = Utils.ResourceMessage("TheEquipmentMeterDoesNotAllowThisManyDigits");
                        ValidationStatus = 2;
                        break;
                    default:
                        ValidationMessage = Utils.ResourceMessage("ThereIsAProblemWithTheEnteredMeterContactDealer", new object[] { SeverityType });
                        ValidationStatus = 2;
                        break;
                }
            }
            else if (!IsWithinSanityCheck)
            {
                ValidationMessage = Utils.ResourceMessage("ThisMeterReadingIsUnreasonablyHigh", new object[] { SeverityType });
                ValidationStatus = 1;
            }
            else if (!IsValid)
            {
                ValidationMessage = Utils.ResourceMessage("ThisMeterReadingIsNotValid", new object[] { SeverityType });
                ValidationStatus = 2;
            }

            // Overrides only the message set above; ValidationStatus, and so the return value,
            // still follow the earlier branches.
            if (IsMissing)
            {
                ValidationMessage = Utils.ResourceMessage("ThisMeterIsARequiredMemberOfAMeterGroup", new object[] { SeverityType });
            }
            return (ValidationStatus < 2);
        }
    }
    /// <summary>
    /// Past reading as a data record; Actual and Display are doubles here, while MeterReading uses
    /// long.
    /// </summary>
    public class HistoricalMeterReading
    {
        public string MeterType;
        public string MeterTypeCategory;
        public bool IsVirtual;
        public DateTime ReadingDate;

        /// <summary>
        /// Calculated Meter Reading Value (Equivilent Regardless of the Meter Type)
        /// </summary>
        public double Actual;
        /// <summary>
        /// Display Value on the Meter 
        /// </summary>
        public double Display;
        /// <summary>
        /// True is the reading was calculated rather than actual
        /// </summary>
        public bool IsEstimate;
        /// <summary>
        /// True when this reading was used to generate an actual volume charge on an invoice
        /// </summary>
        public bool WasUsedForBilling;
    }

    /// <summary>
    /// Data record for one reading and four neighbouring readings (previous, previous real, next,
    /// next real). Each neighbour is described by the same eight fields, and the record adds usage
    /// averages over several periods and validation result fields.
    /// </summary>
    public class FMAMeterValidation
    {
        public int EquipmentID;
        public string EquipmentNumber;
        public int MeterTypeID;
        public string MeterType;
        public int MeterID;
        public int MeterDigits;
        public DateTime MeterDueDate;
        public bool RequireReading;
        public bool IncludeInMeterRequests;
        public bool SequentialMeter;
        public string MeterFormula;
        public bool IsDefault;
        public double Average3Mo;
        public double Average6Mo;
        public double Average12Mo;
        public double AverageInstall;
        public double AverageMfg;
        public double AverageMfgModel;
        public double AverageTarget;
        public string Remarks;

        public int PrevReadingID;
        public DateTime PrevReadingDate;
        public double PrevReadingActual;
        public double PrevReadingDisplay;
        public bool PrevReadingWasReset;
        public double PrevReadingResetValue;
        public bool PrevReadingIsEstimate;
        public bool PrevReadingUsedForBilling;

        public int PrevRealReadingID;
        public DateTime PrevRealReadingDate;
        public double PrevRealReadingActual;
        public double PrevRealReadingDisplay;
        public bool PrevRealReadingWasReset;
        public double PrevRealReadingResetValue;
        public bool PrevRealReadingIsEstimate;
        public bool PrevRealReadingUsedForBilling;

        public int NextReadingID;
        public DateTime NextReadingDate;
        public double NextReadingActual;
        public double NextReadingDisplay;
        public bool NextReadingWasReset;
        public double NextReadingResetValue;
        public bool NextReadingIsEstimate;
        public bool NextReadingUsedForBilling;

        public int NextRealReadingID;
        public DateTime NextRealReadingDate;
        public double NextRealReadingActual;
        public double NextRealReadingDisplay;
        public bool NextRealReadingWasReset;
        public double NextRealReadingResetValue;
        public bool NextRealReadingIsEstimate;
        public bool NextRealReadingUsedForBilling;

        public bool LastActualUsedForBillingExists;
        public double LastActualUsedForBilling;

        public double Actual;
        public double Display;
        public DateTime ReadingDate;


        public bool IsRollover;
        public bool SanityChecked;
        public bool IsValid;
        public bool IsValidForBilling;
        public bool IsEstimate;

        public int Severity;
        public int SeverityType;

    }
}
