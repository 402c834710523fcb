/*
 * Receives one batch of meter readings for a single piece of equipment from an external audit
 * source, validates them against the stored meter history and saves them as one meter reading
 * group. The public method checks rights, then resolves the equipment by auxiliary ID, then asset
 * ID, then make/model/serial. It records IP/MAC and a 'Last FMAudit' date property, loads the
 * equipment's meters and matches each submitted reading to a meter by code. Sequential readings go
 * through rollover detection, actual-value conversion, neighbour, sanity, tolerance-window and
 * duplicate checks that set severity codes and status messages. The three private helpers share
 * the base-reading arithmetic: the estimate helper projects a reading from a daily volume and uses
 * the display helper to turn actual values into display values. Outcomes reach the caller through
 * a single status entry in the returned response rather than through exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using QuaroVik.Models;
using SolmeNo;
using System.Configuration;
using System.Security.Cryptography;
using log4net;
using log4net.Core;
using DG.DB;
using DG.Common.Utils;
using DG.Common.Utils.Encryption;
namespace PriviLix.GARBERO.ESNService {
    /// <summary>
    /// Serialized contract class for WCF and other services.
    /// Notes: this class is passing serialized data to most of the underlying methods
    /// which mimics JSON services, however for improved performance, the serialization/deserialization 
    /// should be dropped, and an object passed instead.
    /// </summary>
    public partial class SerializedContract : ISerializedContract {

        #region FMAudit Methods

        /// <summary>
        /// Inserts a set of meter readings from a third party source (FMAudit)
        /// </summary>
        public DRABENEXInsertMeterReadings DRABENEXInsertMeterReadings(string pgmid, string userid, string password, string dataBaseInstance, string assetID, string auxiliaryID, string make, string model, string serialNumber, string macAddress, string ipAddress, DateTime meterDate, string sourceApplication, string user, MeterReadInfo[] meterReadings, List<KeyValuePair<string, string>> additionalParameters) {
            // A blank instance name falls back to the DefaultDataBaseInstance app setting, and the
            // chosen value becomes the company ID used for the rights check below.
            string _databaseInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
            // The response carries exactly one meterReadings entry, created here with SUCCESS.
            // Every failure path below rewrites its Status and StatusDescription and returns this
            // same response object, so callers read the outcome from that entry.
            DRABENEXInsertMeterReadings response = new DRABENEXInsertMeterReadings();
            meterReadings responseReadings = new meterReadings();
            responseReadings.MeterDate = meterDate;
            responseReadings.Status = SolmeNo.Resources.ResStrings.SUCCESS;
            responseReadings.StatusDescription = string.Empty;
            response.Add(responseReadings);

            // Any exception raised inside this block ends in the outer catch, which turns it into
            // a FAILURE status carrying the exception message.
            try {
                var auth = new AuthInfo() { User = userid, CompanyID = _databaseInstance, Password = password, Version = "8.5.0" };
                DBUtils.ValidateRights(auth, "DRABENEXInsertMeterReadings", 1, true);

                //---------------------------the processing of the assetID -----------
                if (string.IsNullOrWhiteSpace(auxiliaryID) && (string.IsNullOrWhiteSpace(assetID) &&
                     string.IsNullOrWhiteSpace(make) && string.IsNullOrWhiteSpace(model) &&
                     string.IsNullOrWhiteSpace(serialNumber))) {
                    // All five identifying fields are blank, so no lookup could run. Returning
                    // here guarantees that at least one of the lookups below is attempted.
                    responseReadings.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    responseReadings.StatusDescription = SolmeNo.Resources.ResErrors.AT_LEAST_ONE_ASSET_FIELD_REQUIRED;
                    return response;
                }

                // Lookups run in priority order and stop at the first one that has input:
                // auxiliary ID, then asset ID, then make/model/serial. A lookup that has input but
                // finds nothing returns FAILURE at once instead of falling through to the next
                // identifier, so an unknown auxiliary ID fails the call even when a valid serial
                // number is also supplied.
                ESN_Equipment foundEquipment = null;
                if (!string.IsNullOrWhiteSpace(auxiliaryID)) {
                    foundEquipment = EquipmentUtils.GetEquipment(auxiliaryID);
                    if (foundEquipment == null)// asset not found
                    {
                        responseReadings.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        responseReadings.StatusDescription = SolmeNo.Resources.ResErrors.ASSET_NOT_FOUND_BY_AUXILIARY_ID;
                        return response;
                    }
                }

                //try asset id next
                if (foundEquipment == null && !string.IsNullOrWhiteSpace(assetID)) {
                    // Reached only when no auxiliary ID was given, because a supplied but unknown
                    // auxiliary ID has already returned.
                    foundEquipment = EquipmentUtils.GetEquipment(assetID);
                    if (foundEquipment == null)// asset not found
                    {
                        responseReadings.Status = SolmeNo.Resources.ResStrings.FAILURE;
                        responseReadings.StatusDescription = SolmeNo.Resources.ResErrors.ASSET_NOT_FOUND_BY_ASSET_ID;
                        return response;
                    }
                }

                //Try make model and serial number if nothing found yet.
                if (foundEquipment == null) {
                    if (!string.IsNullOrWhiteSpace(make) || !string.IsNullOrWhiteSpace(model) || !string.IsNullOrWhiteSpace(serialNumber)) {
                        // One non-blank value among make, model and serial is enough to run this
                        // search. The other two are passed as they are, even when they are blank.
                        foundEquipment = EquipmentUtils.FindDistinctEquipment(make, model, serialNumber);
                        if (foundEquipment == null) {
                            responseReadings.Status = SolmeNo.Resources.ResStrings.FAILURE;
                            responseReadings.StatusDescription = SolmeNo.Resources.ResErrors.ASSET_NOT_FOUND_BY_QUALIFIERS;
                            return response;
                        }
                    }
                }

                // foundEquipment cannot be null here. The guard above returned when every
                // identifier was blank, and each lookup that ran returned on a miss.
                responseReadings.AssetID = foundEquipment.EquipmentNumber;

                // Both meter source IDs are resolved before anything is written, so a missing
                // source row fails the call before the asset is touched. A result below 1 is
                // treated as not found.
                int fmaMTSource = Utils.getIDFromNumber("MTMeterSources", "MeterSourceID", "MeterSource", "FMAudit");
                if (fmaMTSource < 1) {
                    responseReadings.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    responseReadings.StatusDescription = string.Format(SolmeNo.Resources.ResErrors.INVALID_METER_SOURCE, "FMAudit");
                    return response;
                }

                // The group insert uses this 'Ext Interface' source when the validated list holds
                // a meter with a formula. Otherwise it uses the 'FMAudit' source.
                int extMTSource = Utils.getIDFromNumber("MTMeterSources", "MeterSourceID", "MeterSource", "Ext Interface");
                if (extMTSource < 1) {
                    responseReadings.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    responseReadings.StatusDescription = string.Format(SolmeNo.Resources.ResErrors.INVALID_METER_SOURCE, "Ext Interface");
                    return response;
                }

                // The 'Last FMAudit' attribute must exist before its value is saved later in this
                // method. The asset's existing custom properties are loaded now, so the update
                // below changes the matching entry within the current list.
                if (EquipmentUtils.ValidateLastFMAuditAttribute()) {
                    foundEquipment.CustomProperties = EquipmentUtils.LoadEquipmentCustomProperties(foundEquipment.EquipmentID);
                } else {
                    responseReadings.Status = SolmeNo.Resources.ResStrings.FAILURE;
                    responseReadings.StatusDescription = "The 'Last FMAudit' Attribute does not exist. Please create the 'Last FMAudit' Attribute. To create, access e-automate > Tools > List and codes > Attributes.";
                    return response;
                }

                // The three registry settings are read once per call. MeterValidationBuffer is the
                // fractional allowance in the sanity maximum (0.2 means 20% above the projected
                // usage), and a value that is not positive turns the estimate-based checks off.
                // The two billing tolerances are day counts compared with the gap between the
                // reading date and a meter's due date.
                double meterValidationBuffer = Convert.ToDouble(DG.DB.Utils.Core.GetRegValue(0, "Config\\S/C", "MeterValidationBuffer"));
                double meterToleranceBefore = Convert.ToDouble(DG.DB.Utils.Core.GetRegValue(0, "Config\\S/C", "BillingMeterToleranceBefore"));
                double meterToleranceAfter = Convert.ToDouble(DG.DB.Utils.Core.GetRegValue(0, "Config\\S/C", "BillingMeterToleranceAfter"));

                #region save IP MAC
                // IP and MAC are saved only when at least one of them is supplied. Each field on
                // the equipment object is overwritten only when its own value is non-empty, so a
                // call with just an IP leaves the object's current MacAddress unchanged.
                if (!string.IsNullOrWhiteSpace(macAddress) || !string.IsNullOrWhiteSpace(ipAddress)) {
                    if (!string.IsNullOrEmpty(macAddress)) {
                        foundEquipment.MacAddress = macAddress;
                    }
                    if (!string.IsNullOrEmpty(ipAddress)) {
                        foundEquipment.IPAddress = ipAddress;
                    }
                    EquipmentUtils.saveEquipmentIPMacAddresses(foundEquipment);
                }
                #endregion

                #region set FMAudit date on asset

                // Guards against a null property list so that the search and the add below can
                // run.
                if (foundEquipment.CustomProperties == null) {
                    foundEquipment.CustomProperties = new List<ESN_CustomProperty>();
                }

                // Only the first property named exactly 'Last FMAudit' (case-sensitive) is
                // updated, and one is appended when none exists. The value is the meter date as a
                // short date string in the current culture's format.
                bool exists = false;

                foreach (ESN_CustomProperty p in foundEquipment.CustomProperties) {
                    if (p.Name == "Last FMAudit") {
                        exists = true;
                        p.Value = meterDate.ToShortDateString();
                        break;
                    }
                }

                if (!exists) {
                    ESN_CustomProperty p = new ESN_CustomProperty();
                    p.Name = "Last FMAudit";
                    p.Value = meterDate.ToShortDateString();
                    foundEquipment.CustomProperties.Add(p);
                }

                // This save happens before any meter is validated, so the asset's 'Last FMAudit'
                // date and its IP/MAC change even when the readings later fail validation or the
                // insert rolls back.
                EquipmentUtils.SaveEquipmentCustomProperties(foundEquipment, userid);

                #endregion

                #region load meters
                // The connection string is stored encrypted and is decrypted with RijndaelHelper.
                // The meter load and the transaction below share the connection, which is disposed
                // at the end of the using block.
                string cnInfo = Connection.GetEncryptedConnectionString("YOUR_ENCRYPTION_KEY");
                using (SqlConnection cn = new SqlConnection(new RijndaelHelper("YOUR_ENCRYPTION_KEY").Decrypt(cnInfo))) {
                    //load all the meters
                    List<FMAMeterValidation> meters = MeterUtils.LoadMetersForEquipment(foundEquipment.EquipmentID, meterDate, cn);

                    #region invalid reading marker
                    // Set when a required meter has no submitted reading. It forces the group's
                    // IsValid flag to false at save time.
                    bool pInvalidFlag = false;
                    #endregion

                    // Holds one entry per meter without a formula. Formula meters are left out,
                    // and repeated rows for the same MeterID are merged into one.
                    List<FMAMeterValidation> realMetersForValidation = new List<FMAMeterValidation>();

                    #region fully populate meters

                    // When LoadMetersForEquipment returns several rows for one MeterID, the first
                    // row is kept and its MeterDueDate is raised to the latest due date among
                    // them. For example, rows for meter 7 due in 10 and in 40 days leave one entry
                    // for meter 7 due in 40 days.
                    foreach (FMAMeterValidation fmav in meters) {
                        if (string.IsNullOrEmpty(fmav.MeterFormula)) {
                            bool found = false;
                            foreach (FMAMeterValidation fmav2 in realMetersForValidation) {
                                if (fmav2.MeterID == fmav.MeterID) {
                                    found = true;
                                    if (fmav.MeterDueDate > fmav2.MeterDueDate) {
                                        fmav2.MeterDueDate = fmav.MeterDueDate;
                                    }
                                    break;
                                }
                            }

                            if (!found) {
                                realMetersForValidation.Add(fmav);
                            }
                        }
                    }
                    #endregion


                    // Each kept meter starts as valid and billable. The branches below only
                    // downgrade these flags, or mark an unmatched optional meter with Severity -1
                    // so that it is skipped at save time.
                    foreach (FMAMeterValidation fmav in realMetersForValidation) {

                        #region set valid as initial for all
                        fmav.IsValid = true;
                        fmav.IsValidForBilling = true;
                        #endregion

                        if (string.IsNullOrEmpty(fmav.MeterFormula)) {


                            MeterReadingResponse currentMeterReadingResponse = new MeterReadingResponse();

                            // Only the first submitted reading whose meterCode equals the meter's
                            // MeterType is used. The comparison is ordinal and case-sensitive, and
                            // readings whose code matches no meter are ignored without an error. A
                            // null meterReadings array makes this query throw, and the outer catch
                            // reports that as FAILURE.
                            MeterReadInfo matchingInfo = (from mr in meterReadings
                                                          where mr.meterCode == fmav.MeterType
                                                          select mr).FirstOrDefault();

                            //set default values for no match
                            bool newComment = false;

                            if (currentMeterReadingResponse == null) {
                                newComment = true;
                                currentMeterReadingResponse = new MeterReadingResponse();
                            }

                            // newComment ends up true exactly when no reading matched this meter,
                            // and it selects among the three outcomes below.
                            if (matchingInfo == null) {
                                newComment = true;
                                currentMeterReadingResponse = new MeterReadingResponse();
                            } else {
                                if (!string.IsNullOrEmpty(matchingInfo.meterCode)) {
                                    currentMeterReadingResponse.MeterCode = matchingInfo.meterCode;
                                    currentMeterReadingResponse.MeterReading = matchingInfo.meterReading;
                                }
                            }

                            // The entry is added before its StatusMessage is set. Later
                            // assignments still appear in the response because the list holds the
                            // same object.
                            responseReadings.MeterList.Add(currentMeterReadingResponse);

                            // A required meter with no reading fails the whole response with
                            // METER_READINGS_SUBMIT_ALL_REQUIRED. The loop still goes on, so every
                            // other meter gets its own status message.
                            if (newComment && fmav.RequireReading && string.IsNullOrEmpty(fmav.MeterFormula)) {
                                currentMeterReadingResponse.StatusMessage = string.Format(SolmeNo.Resources.ResErrors.REQUIRED_METER_TYPE_NOT_PROVIDED, fmav.MeterType);
                                fmav.IsValid = false;
                                pInvalidFlag = true;
                                responseReadings.Status = SolmeNo.Resources.ResStrings.FAILURE;
                                responseReadings.StatusDescription = SolmeNo.Resources.ResErrors.METER_READINGS_SUBMIT_ALL_REQUIRED;
                            } else if (!newComment || fmav.RequireReading || !string.IsNullOrEmpty(fmav.MeterFormula)) {
                                // Non-sequential meters store the submitted value as both Actual
                                // and Display and skip every history, rollover and tolerance
                                // check.
                                if (!fmav.SequentialMeter) {
                                    #region process a non sequential meter reading
                                    fmav.Actual = currentMeterReadingResponse.MeterReading;
                                    fmav.Display = currentMeterReadingResponse.MeterReading;
                                    fmav.Remarks = matchingInfo.comments;
                                    fmav.ReadingDate = meterDate;
                                    fmav.IsRollover = false;
                                    fmav.SanityChecked = true; //this is not checked but must be set as the update for the procedure checks this flag
                                    fmav.IsValid = true;
                                    fmav.IsValidForBilling = true;
                                    fmav.Severity = 0; // no severity
                                    fmav.SeverityType = 0; //no sevirity type
                                    currentMeterReadingResponse.StatusMessage = "Non-sequential meter reading accepted.";
                                    responseReadings.MeterList.Add(currentMeterReadingResponse);
                                    #endregion
                                } else {
                                    #region Sequential Meter Validation
                                    // Sequential meters start from the raw submitted value. Actual
                                    // is then recomputed from the display and the previous reading
                                    // further down.
                                    fmav.Display = currentMeterReadingResponse.MeterReading;
                                    fmav.Actual = currentMeterReadingResponse.MeterReading;
                                    fmav.ReadingDate = meterDate;
                                    fmav.Remarks = matchingInfo.comments;

                                    double avg = 0;
                                    {
                                        // avg is the first positive value among the 3-month,
                                        // 6-month, 12-month and since-install averages. It is then
                                        // raised to the manufacturer average (AverageMfg, else
                                        // AverageMfgModel) when that is larger. Example:
                                        // Average3Mo 0, Average6Mo 2000 and AverageMfg 2500 give
                                        // avg 2500. When every average is 0, avg stays 0 and the
                                        // estimate and sanity checks are skipped.
                                        if (fmav.Average3Mo > 0) { avg = fmav.Average3Mo; } else if (fmav.Average6Mo > 0) { avg = fmav.Average6Mo; } else if (fmav.Average12Mo > 0) { avg = fmav.Average12Mo; } else if (fmav.AverageInstall > 0) { avg = fmav.AverageInstall; }
                                        double mfg = 0;
                                        if (fmav.AverageMfg > 0) { mfg = fmav.AverageMfg; } else if (fmav.AverageMfgModel > 0) { mfg = fmav.AverageMfgModel; }
                                        if (avg < mfg) { avg = mfg; }
                                    }

                                    // These flags record whether the new actual fits after the
                                    // previous reading and before the next one, and the
                                    // RealReading variants record the fallback used when that
                                    // neighbour is an estimate. The saneMax, estimated and
                                    // isRollover values are filled only by the estimate step below
                                    // and stay 0 or false when it does not run.
                                    bool isValidForPrevious = false;
                                    bool isValidForNext = false;
                                    bool isValidForPreviousRealReading = false;
                                    bool isValidForNextRealReading = false;
                                    double saneMaxActual = 0;
                                    double saneMaxDisplay = 0;
                                    bool saneMaxIsRollover = false;
                                    double estimatedActual = 0;
                                    double estimatedDisplay = 0;
                                    bool estimatedIsRollover = false;
                                    bool isRollover = false;

                                    //run calculations if tolerance specified and there is an average
                                    if (meterValidationBuffer > 0 && avg > 0) {
                                        // Projects the reading expected at meterDate from the
                                        // average monthly volume, along with the sane maximum
                                        // allowed for it, both as actual values and as display
                                        // values.
                                        DRABENEXCalculateEstimatedReading(meterDate, avg,
                                            fmav.PrevRealReadingDate, //use the most recent REAL reading rather than the estimated one.
                                            fmav.PrevRealReadingActual, fmav.PrevRealReadingDisplay,
                                            fmav.PrevRealReadingWasReset, fmav.PrevRealReadingResetValue,
                                            fmav.MeterDigits, meterValidationBuffer, ref estimatedActual, ref estimatedDisplay,
                                            ref estimatedIsRollover, ref saneMaxActual, ref saneMaxDisplay, ref saneMaxIsRollover);

                                        //if rollover then set value since no need to reprocess everything below
                                        if ((fmav.Display < fmav.PrevRealReadingDisplay) && estimatedIsRollover && estimatedDisplay > fmav.Display) {
                                            // A rollover is assumed only when the submitted
                                            // display is below the previous real display and the
                                            // projection itself wrapped to a value above the
                                            // submission. Example with 5 digits: previous real
                                            // display 99000 and a projected display of 1500 after
                                            // wrapping make a submitted 800 a rollover. A
                                            // submitted 2000 is not a rollover, because it lies
                                            // above the projection.
                                            isRollover = true;
                                            fmav.IsRollover = isRollover;
                                        }
                                    }

                                    // Converts the submitted display into an actual value relative
                                    // to the previous reading, which may be an estimate, adding
                                    // one full display range when IsRollover is set. The result is
                                    // written straight into fmav.Actual through the ref argument.
                                    DRABENEXCalculateActualBase(meterDate, fmav.Display, fmav.IsRollover,
                                        fmav.PrevReadingDisplay, fmav.PrevReadingActual, fmav.PrevReadingWasReset, fmav.PrevReadingResetValue,
                                         fmav.MeterDigits, ref fmav.Actual);

                                    //check previous if previous is not estimated
                                    if (fmav.PrevReadingID > 0) {
                                        // An actual at or above the previous reading passes. When
                                        // the actual is lower and the previous reading was an
                                        // estimate, the check is retried against the last real
                                        // reading. A lower value after a real previous reading
                                        // leaves both flags false.
                                        if (fmav.Actual >= fmav.PrevReadingActual) {
                                            isValidForPrevious = true;
                                        } else if (fmav.PrevReadingIsEstimate) {
                                            if (fmav.PrevRealReadingID > 0) {
                                                // This second conversion overwrites fmav.Actual, so
                                                // the value checked and saved from here on is based
                                                // on the last real reading rather than on the
                                                // estimate.
                                                DRABENEXCalculateActualBase(meterDate, fmav.Display, fmav.IsRollover,
                                                    fmav.PrevRealReadingDisplay, fmav.PrevRealReadingActual, fmav.PrevRealReadingWasReset, fmav.PrevRealReadingResetValue,
                                                     fmav.MeterDigits, ref fmav.Actual);

                                                if (fmav.Actual >= fmav.PrevRealReadingActual) { isValidForPreviousRealReading = true; }
                                            } else {
                                                // When no real reading comes before the estimate,
                                                // the lower value is accepted on the previous side,
                                                // and Actual stays based on the estimate.
                                                isValidForPreviousRealReading = true;
                                            }
                                        }
                                    } else {
                                        // A meter with no previous reading has nothing to compare
                                        // against, so the previous side passes.
                                        isValidForPrevious = true;
                                    }

                                    //check next if next is not estimated
                                    if (fmav.NextReadingID > 0) {
                                        // The next side mirrors the previous side for readings
                                        // dated after this one, except that Actual is compared
                                        // with NextRealReadingActual directly and is not
                                        // recomputed.
                                        if (fmav.Actual <= fmav.NextReadingActual) {
                                            isValidForNext = true;
                                        } else if (fmav.NextReadingIsEstimate) {
                                            if (fmav.NextRealReadingID > 0) {
                                                if (fmav.Actual <= fmav.NextRealReadingActual) { isValidForNextRealReading = true; }
                                            } else {
                                                isValidForNextRealReading = true;
                                            }
                                        }

                                    } else {
                                        isValidForNext = true;
                                    }

                                    // One past the largest display a meter with MeterDigits digits
                                    // can show, for example 100000 for 5 digits. It is used only
                                    // when MeterDigits is positive.
                                    double meterMax = Math.Pow(10, fmav.MeterDigits);
                                    if (!fmav.IsValid) {
                                        fmav.IsValidForBilling = false;
                                        fmav.Severity = 2;
                                        fmav.SeverityType = 7; // not valid must have reading
                                    }

                                    // From here the checks form a chain in which the first
                                    // matching rule wins: a future date on a non-estimate reading
                                    // (type 5), a display beyond the meter's capacity (type 6), or
                                    // an actual below the last billed actual without rollover
                                    // (type 13). Only when none of these match are the neighbour
                                    // results used.
                                    if (fmav.ReadingDate.Date > DateTime.Today && !fmav.IsEstimate) {
                                        fmav.IsValid = false;
                                        fmav.IsValidForBilling = false;
                                        fmav.Severity = 2;
                                        fmav.SeverityType = 5; // future reading
                                    } else if (fmav.MeterDigits > 0 && fmav.Display > meterMax && meterMax > 0) {
                                        fmav.IsValid = false;
                                        fmav.IsValidForBilling = false;
                                        fmav.Severity = 2;
                                        fmav.SeverityType = 6;
                                    } else if (fmav.LastActualUsedForBillingExists && fmav.Actual < fmav.LastActualUsedForBilling && !fmav.IsRollover) {
                                        fmav.IsValid = true;
                                        fmav.IsValidForBilling = false;
                                        fmav.Severity = 2;
                                        fmav.SeverityType = 13;
                                    } else {
                                        // Neighbour outcomes: fitting both sides gives severity 0.
                                        // Fitting the previous side but only the next real reading
                                        // gives type 1, and fitting the next side but only the
                                        // previous real reading gives type 2, both as warnings.
                                        // Failing a side with no real-reading fallback gives type
                                        // 3 or 4 as errors. Any other combination, such as failing
                                        // both sides, ends with severity 0.
                                        if (isValidForPrevious && isValidForNext) {
                                            fmav.IsValid = true;
                                            fmav.IsValidForBilling = true;
                                            fmav.Severity = 0;
                                            fmav.SeverityType = 0;
                                        } else if (isValidForPrevious && !isValidForNext && isValidForNextRealReading) {
                                            fmav.IsValid = true;
                                            fmav.IsValidForBilling = true;
                                            fmav.Severity = 1;
                                            fmav.SeverityType = 1;
                                        } else if (!isValidForPrevious && isValidForNext && isValidForPreviousRealReading) {
                                            fmav.IsValid = true;
                                            fmav.IsValidForBilling = true;
                                            fmav.Severity = 1;
                                            fmav.SeverityType = 2;
                                        } else if (!isValidForPrevious && isValidForNext && !isValidForPreviousRealReading) {
                                            fmav.IsValid = false;
                                            fmav.IsValidForBilling = false;
                                            fmav.Severity = 2;
                                            fmav.SeverityType = 3;
                                        } else if (isValidForPrevious && !isValidForNext && !isValidForNextRealReading) {
                                            fmav.IsValid = false;
                                            fmav.IsValidForBilling = false;
                                            fmav.Severity = 2;
                                            fmav.SeverityType = 4;
                                        } else {//just grab everything else
                                            fmav.IsValid = true;
                                            fmav.IsValidForBilling = true;
                                            fmav.Severity = 0;
                                            fmav.SeverityType = 0;
                                        }
                                    }

                                    //check if can use the sanity
                                    if (saneMaxActual > 0 && fmav.IsValid && fmav.Actual > saneMaxActual) {
                                        fmav.SanityChecked = false;
                                        fmav.IsValid = true;
                                        fmav.IsValidForBilling = false;
                                        fmav.Severity = 1;
                                        fmav.SeverityType = 8;
                                    } else {
                                        fmav.SanityChecked = true;
                                    }


                                    //done actual computations

                                    if (fmav.MeterDueDate > DateTime.MinValue) {
                                        // The tolerance-window checks run after the sanity check
                                        // and overwrite its severity, and they also set IsValid
                                        // back to true. Example: with BillingMeterToleranceBefore
                                        // 5, a due date 9 days after the reading gives 9 > 5 and
                                        // type 9. A reading 9 days after the due date is tested
                                        // against BillingMeterToleranceAfter instead. An unset due
                                        // date (DateTime.MinValue) skips both checks.
                                        if ((fmav.MeterDueDate - fmav.ReadingDate).TotalDays > meterToleranceBefore) {
                                            fmav.IsValid = true;
                                            fmav.IsValidForBilling = false;
                                            fmav.Severity = 1;
                                            fmav.SeverityType = 9;
                                        }

                                        if ((fmav.ReadingDate - fmav.MeterDueDate).TotalDays > meterToleranceAfter) {
                                            fmav.IsValid = true;
                                            fmav.IsValidForBilling = false;
                                            fmav.Severity = 1;
                                            fmav.SeverityType = 10;
                                        }
                                    }

                                    // A reading with the same actual on the same calendar day as
                                    // the previous reading is treated as a resubmission. Severity
                                    // -1 keeps it out of the insert, and when every meter ends
                                    // with -1 no group is written.
                                    if (fmav.Actual == fmav.PrevReadingActual && fmav.ReadingDate.Date == fmav.PrevReadingDate.Date) {
                                        fmav.Severity = -1;
                                        fmav.IsValid = false;
                                        fmav.IsValidForBilling = false;
                                        fmav.SeverityType = 12;
                                    }


                                    // The status text follows the last SeverityType assigned
                                    // above, so a later check such as the tolerance window
                                    // replaces the message of an earlier one.
                                    switch (fmav.SeverityType) {
                                        case 1: currentMeterReadingResponse.StatusMessage = string.Format(@"This meter reading for {0} is greater than the next meter of {1} entered on {2}.", fmav.MeterType, fmav.NextReadingActual, fmav.NextReadingDate.ToShortDateString()); break;
                                        case 2: currentMeterReadingResponse.StatusMessage = string.Format(@"This meter reading for {0} is less than the previous meter of {1} entered on {2}.", fmav.MeterType, fmav.PrevReadingActual, fmav.PrevReadingDate.ToShortDateString()); break;
                                        case 3: currentMeterReadingResponse.StatusMessage = string.Format(@"The meter reading {0}: {1} is less than the previous meter of {2} entered on {3}.", fmav.MeterType, fmav.Actual, fmav.PrevReadingActual, fmav.PrevReadingDate.ToShortDateString()); break;
                                        case 4: currentMeterReadingResponse.StatusMessage = string.Format(@"The meter reading {0}: {1} is greater than the existing meter of {2} entered on {3}.", fmav.MeterType, fmav.Actual, fmav.NextReadingActual, fmav.NextReadingDate.ToShortDateString()); break;
                                        case 5: currentMeterReadingResponse.StatusMessage = string.Format(@"The meter reading of {1} provided for {0} is in the future ({2}) and can't be accepted.", fmav.MeterType, fmav.Actual, fmav.ReadingDate.ToShortDateString()); break;
                                        case 6: currentMeterReadingResponse.StatusMessage = string.Format(@"There is a problem with the {0} meter reading you entered.  Contact your dealer for more information.", fmav.MeterType); break;
                                        case 7: currentMeterReadingResponse.StatusMessage = string.Format(@"The required meter reading for {0} was not provided.", fmav.MeterType); break;
                                        case 8: currentMeterReadingResponse.StatusMessage = string.Format(@"The meter reading {0}: {1} is unreasonably high.", fmav.MeterType, fmav.Actual); break;
                                        case 9: currentMeterReadingResponse.StatusMessage = string.Format(@"The meter reading {0}: {1} on {2} is prior to the allowable billing tolerance window.", fmav.MeterType, fmav.Actual, fmav.ReadingDate.ToShortDateString()); break;
                                        case 10: currentMeterReadingResponse.StatusMessage = string.Format(@"The meter reading {0}: {1} on {2} is later than the allowable billing tolerance window.", fmav.MeterType, fmav.Actual, fmav.ReadingDate.ToShortDateString()); break;
                                        case 12: currentMeterReadingResponse.StatusMessage = string.Format(@"The meter reading {0}: {1} is appears to be a duplicate reading for the date {2}.", fmav.MeterType, fmav.Actual, fmav.ReadingDate.ToShortDateString()); break;
                                        case 13: currentMeterReadingResponse.StatusMessage = string.Format(@"The meter reading {0}: {1} is less than the last billed meter reading {2}.", fmav.MeterType, fmav.Actual, fmav.LastActualUsedForBilling); break;
                                        default:
                                            // SeverityType 0 means that no rule fired.
                                            // SanityChecked then tells an accepted reading apart
                                            // from one that exceeded the sanity limit.
                                            if (fmav.SanityChecked) {
                                                currentMeterReadingResponse.StatusMessage = string.Format("The {0} meter reading  of {1} was accepted.", fmav.MeterType, fmav.Actual);
                                            } else {
                                                if (!fmav.IsValid) {
                                                    currentMeterReadingResponse.StatusMessage = string.Format(@"The meter reading {0}: {1} is not valid.", fmav.MeterType, fmav.Actual);
                                                    fmav.IsValidForBilling = false;
                                                } else {
                                                    currentMeterReadingResponse.StatusMessage = string.Format(@"The meter reading {0}: {1} is unreasonably high.", fmav.MeterType, fmav.Actual);
                                                    fmav.IsValid = false;
                                                    fmav.IsValidForBilling = false;
                                                    fmav.Severity = 2;
                                                }
                                            }
                                            break;
                                    }
                                    // This replaces the submitted comments assigned earlier, so
                                    // the remarks saved with a sequential reading hold only the
                                    // status text.
                                    fmav.Remarks = "FMAudit status: " + currentMeterReadingResponse.StatusMessage;
                                    #endregion
                                }
                            } else {
                                // An optional meter with no submitted reading gets Severity -1,
                                // which excludes it from the insert and from the isOverallEmpty
                                // test.
                                fmav.Severity = -1;
                            }
                        }
                    }

                    // Collapses the per-meter results into group-level flags. Meters with Severity
                    // -1 still count toward the validity flags, because only isOverallEmpty skips
                    // them. For example, a same-day duplicate (Severity -1, not valid) makes the
                    // whole group invalid even though that meter is not inserted.
                    try {
                        bool isOverallValid = true;
                        bool isOverallEmpty = true;
                        bool isOverallValidForBilling = true;
                        bool hasVirtuals = false;

                        foreach (FMAMeterValidation fmav in realMetersForValidation) {
                            if (!fmav.IsValidForBilling) { isOverallValidForBilling = false; }
                            if (fmav.Severity != -1) { isOverallEmpty = false; }
                            if (!fmav.IsValid) { isOverallValid = false; }
                            if (!string.IsNullOrEmpty(fmav.MeterFormula)) { hasVirtuals = true; }
                        }
                        // A missing required reading invalidates the group even when every saved
                        // meter passed.
                        if (pInvalidFlag) { isOverallValid = false; }

                        //if not all estimates save
                        if (!isOverallEmpty) {
                            // When every meter ended with Severity -1 nothing is written, and the
                            // response keeps whatever status the loop left.
                            int newGroupID = 0;
                            // The group row and all its readings share one transaction. If any
                            // command throws, Commit is never reached, and disposing the
                            // transaction rolls back the group together with any readings already
                            // inserted.
                            using (SqlTransaction sqlTR = cn.BeginTransaction()) {
                                //create the meter reading group
                                using (SqlCommand sqlCMD = new SqlCommand("MT_MeterReadingGroups_Insert", cn, sqlTR)) {
                                    sqlCMD.CommandType = CommandType.StoredProcedure;

                                    // The new group's ID comes back through this output parameter
                                    // and is read after ExecuteScalar.
                                    SqlParameter sqlPARM = sqlCMD.Parameters.Add("@vi_MeterReadingGroupID", SqlDbType.Int);
                                    sqlPARM.Direction = ParameterDirection.Output;
                                    sqlPARM = sqlCMD.Parameters.Add("@vi_EquipmentID", SqlDbType.Int);
                                    sqlPARM.Value = foundEquipment.EquipmentID;
                                    sqlPARM = sqlCMD.Parameters.Add("@vi_MeterSourceID", SqlDbType.Int);
                                    if (hasVirtuals) {
                                        sqlPARM.Value = extMTSource;
                                    } else {
                                        sqlPARM.Value = fmaMTSource;
                                    }
                                    sqlPARM = sqlCMD.Parameters.Add("@vd_ReadingDate", SqlDbType.DateTime);
                                    sqlPARM.Value = meterDate;
                                    sqlPARM = sqlCMD.Parameters.Add("@vi_ReferenceID", SqlDbType.Int);
                                    sqlPARM.Value = DG.DB.Utils.Basic.IDNull;
                                    sqlPARM = sqlCMD.Parameters.Add("@vs_Reference", SqlDbType.VarChar);
                                    sqlPARM.Value = "";
                                    sqlPARM = sqlCMD.Parameters.Add("@vs_SubReference", SqlDbType.VarChar);
                                    sqlPARM.Value = "";
                                    sqlPARM = sqlCMD.Parameters.Add("@vi_TransactionTypeID", SqlDbType.Int);
                                    sqlPARM.Value = 52;
                                    sqlPARM = sqlCMD.Parameters.Add("@vb_IsValid", SqlDbType.Bit);
                                    sqlPARM.Value = isOverallValid;
                                    sqlPARM = sqlCMD.Parameters.Add("@vs_UpdatorID", SqlDbType.VarChar);
                                    sqlPARM.Value = userid;
                                    sqlPARM = sqlCMD.Parameters.Add("@vb_UsedByWarranty", SqlDbType.Bit);
                                    sqlPARM.Value = false;
                                    sqlPARM = sqlCMD.Parameters.Add("@vd_OverrideBillingDate", SqlDbType.DateTime);
                                    sqlPARM.Value = SqlDateTime.Null;

                                    sqlCMD.ExecuteScalar();

                                    // The output value is parsed from its string form. The
                                    // resulting group ID links every reading insert below.
                                    newGroupID = int.Parse(sqlCMD.Parameters["@vi_MeterReadingGroupID"].Value.ToString());
                                }

                                foreach (FMAMeterValidation fmav in realMetersForValidation) {
                                    // Only meters that have a reading to save are inserted.
                                    // Severity -1 marks unmatched optional meters and same-day
                                    // duplicates.
                                    if (fmav.Severity != -1) {
                                        using (SqlCommand sqlCMD = new SqlCommand("MT_MeterReadings_Insert", cn, sqlTR)) {
                                            sqlCMD.CommandType = CommandType.StoredProcedure;

                                            SqlParameter sqlPARM = sqlCMD.Parameters.Add("@vi_MeterReadingID", SqlDbType.Int);
                                            sqlPARM.Direction = ParameterDirection.Output;
                                            sqlPARM = sqlCMD.Parameters.Add("@vi_MeterReadingGroupID", SqlDbType.Int);
                                            sqlPARM.Value = newGroupID;
                                            sqlPARM = sqlCMD.Parameters.Add("@vi_MeterID", SqlDbType.Int);
                                            sqlPARM.Value = fmav.MeterID;
                                            sqlPARM = sqlCMD.Parameters.Add("@vd_Display", SqlDbType.Float);
                                            sqlPARM.Value = fmav.Display;
                                            sqlPARM = sqlCMD.Parameters.Add("@vd_Actual", SqlDbType.Float);
                                            sqlPARM.Value = fmav.Actual;
                                            sqlPARM = sqlCMD.Parameters.Add("@vd_Credits", SqlDbType.Float);
                                            sqlPARM.Value = 0;
                                            sqlPARM = sqlCMD.Parameters.Add("@vs_Remarks", SqlDbType.VarChar);
                                            sqlPARM.Value = fmav.Remarks;
                                            sqlPARM = sqlCMD.Parameters.Add("@vb_IsValidForBilling", SqlDbType.Bit);
                                            // Billing validity comes from the group-wide flag
                                            // rather than the meter's own, so one non-billable
                                            // meter makes every reading in the group non-billable.
                                            sqlPARM.Value = isOverallValidForBilling;
                                            sqlPARM = sqlCMD.Parameters.Add("@vb_IsEstimate", SqlDbType.Bit);
                                            sqlPARM.Value = fmav.IsEstimate;
                                            sqlPARM = sqlCMD.Parameters.Add("@vb_IsOverEstimate", SqlDbType.Bit);
                                            sqlPARM.Value = false; //always false
                                            sqlPARM = sqlCMD.Parameters.Add("@vb_WasReset", SqlDbType.Bit);
                                            sqlPARM.Value = false; //always false
                                            sqlPARM = sqlCMD.Parameters.Add("@vb_ResetValue", SqlDbType.Float);
                                            sqlPARM.Value = 0; //always 0
                                            sqlPARM = sqlCMD.Parameters.Add("@vb_IsRollOver", SqlDbType.Bit);
                                            sqlPARM.Value = fmav.IsRollover;
                                            sqlPARM = sqlCMD.Parameters.Add("@vb_IsValid", SqlDbType.Bit);
                                            // The meter's own IsValid is passed both for the
                                            // validity column and for all three Post parameters
                                            // below.
                                            sqlPARM.Value = fmav.IsValid;
                                            sqlPARM = sqlCMD.Parameters.Add("@vs_UpdatorID", SqlDbType.VarChar);
                                            sqlPARM.Value = userid;
                                            sqlPARM = sqlCMD.Parameters.Add("@vb_PostGeneral", SqlDbType.Bit);
                                            sqlPARM.Value = fmav.IsValid;
                                            sqlPARM = sqlCMD.Parameters.Add("@vb_PostToMTMeters", SqlDbType.Bit);
                                            sqlPARM.Value = fmav.IsValid;
                                            sqlPARM = sqlCMD.Parameters.Add("@vb_PostToSCContractDetailMeters", SqlDbType.Bit);
                                            sqlPARM.Value = fmav.IsValid;

                                            sqlCMD.ExecuteScalar();
                                        }

                                        // MT_CalculateVirtuals runs after each reading insert
                                        // inside the same transaction. It therefore runs once per
                                        // inserted reading, each time with the same group ID and
                                        // the same zeroed input values.
                                        using (SqlCommand sqlCMD = new SqlCommand("MT_CalculateVirtuals", cn, sqlTR)) {
                                            sqlCMD.CommandType = CommandType.StoredProcedure;

                                            SqlParameter sqlPARM = sqlCMD.Parameters.Add("@vi_MeterReadingGroupID", SqlDbType.Int);
                                            sqlPARM.Value = newGroupID;
                                            sqlPARM = sqlCMD.Parameters.Add("@ri_VirtualSeverity", SqlDbType.Int);
                                            sqlPARM.Value = 0; //initial severity always set to 0
                                            sqlPARM = sqlCMD.Parameters.Add("@rb_VirtualIsValid", SqlDbType.Bit);
                                            sqlPARM.Value = false; //initial validation is always false
                                            sqlPARM = sqlCMD.Parameters.Add("@rb_VirtualWithinSanityCheck", SqlDbType.Bit);
                                            sqlPARM.Value = false; //initial sanity check is always false
                                            sqlPARM = sqlCMD.Parameters.Add("@ri_VirtualSeverityType", SqlDbType.Int);
                                            sqlPARM.Value = 0; //initial severity type is always 0;

                                            sqlCMD.ExecuteScalar();

                                        }
                                    }

                                }
                                // The commit is reached only after every insert and virtual
                                // calculation has succeeded.
                                sqlTR.Commit();
                            }

                        }
                    } catch (Exception x) {
                        throw x;
                    }
                    DBUtils.CloseConnection();
                }
                #endregion

            } catch (Exception ex) {
                // Exceptions are logged at Debug level and reported to the caller as FAILURE with
                // the exception message. The response entry keeps any per-meter statuses that were
                // added before the failure.
                _oLog.Debug(ex.Message);
                DBUtils.CloseConnection();
                responseReadings.Status = SolmeNo.Resources.ResStrings.FAILURE;
                responseReadings.StatusDescription = ex.Message;
            } finally {
                DBUtils.CloseConnection();
            }
            return response;
        }

        /// <summary>
        /// Projects the actual reading expected at readingDate from the base reading and a monthly
        /// average, plus a sane maximum when variance is positive. Both values are then converted
        /// to display values with rollover. Example: 15 days after a base actual of 10000 with
        /// averageVolume 3025 gives 100 per day (3025 / 30.25) and an estimatedActual of 11500.
        /// </summary>
        private void DRABENEXCalculateEstimatedReading(DateTime readingDate, double averageVolume,
                        DateTime baseReadingDate, double baseActual, double baseDisplay,
                        bool baseReset, double baseResetValue, int baseMeterDigits, double variance,
                        ref double estimatedActual, ref double estimatedDisplay, ref bool estimatedRollover,
                        ref double saneMaxActual, ref double saneMaxDisplay, ref bool saneRollover) {
            //calculate days since
            double estDays = (readingDate - baseReadingDate).TotalDays;
            // A reading date on the same day as the base, or earlier, still projects one day of
            // volume, so the estimate never falls below the base actual.
            if (estDays < 1) { estDays = 1; }

            //calculate vloume per day
            double volumePerDay = averageVolume / 30.25; //30.25 avg month length

            //calculate the actual estimate
            estimatedActual = baseActual + (estDays * volumePerDay);

            //calculate the top and bottom threshold for sanity checking
            if (variance > 0) {
                // The allowance is the projected volume scaled by 1 + variance. For gaps under 31
                // days, a share of one month's average is added, and that share is largest for the
                // shortest gaps. Continuing the example with variance 0.2: 15 × 100 × 1.2 = 1800,
                // plus 3025 × 15.25 / 30.25 = 1525, gives 3325 and a saneMaxActual of 13325.
                double newVariance = estDays * volumePerDay * (1 + variance);
                if (estDays < 31) {
                    newVariance += (averageVolume * (30.25 - estDays) / 30.25);
                }


                saneMaxActual = baseActual + newVariance;


                //calculate the display threshold
                DRABENEXCalculateDisplayBase(baseDisplay, baseActual, baseReset, baseResetValue, baseMeterDigits, saneMaxActual, ref saneMaxDisplay, ref saneRollover);
            }
            //calculate the estimate display based on the calc'ed actual reading
            DRABENEXCalculateDisplayBase(baseDisplay, baseActual, baseReset, baseResetValue, baseMeterDigits, estimatedActual, ref estimatedDisplay, ref estimatedRollover);
        }

        /// <summary>
        /// calc display
        /// </summary>
        private void DRABENEXCalculateDisplayBase(double baseDisplay, double baseActual, bool baseReset, double baseResetValue, int baseMeterDigits, double actualReading,
            ref double displayReading, ref bool wasRollover) {
            //The base has been reset
            if (baseReset) {
                // Converts an actual value into the display a meter would show, measured from the
                // base reading. After a reset, the reset value replaces the base display. Only one
                // wrap is ever subtracted, and wasRollover is only ever set to true, so callers
                // pass it in as false.
                baseDisplay = baseResetValue;
            }

            //calculate the display based off the delta
            displayReading = actualReading - baseActual + baseDisplay;

            //test for rollover
            if (baseMeterDigits > 0) {
                // Example with 5 digits: a base display of 99000, a base actual of 199000 and an
                // actual of 201500 give a display of 101500. That reaches 100000, so it wraps to
                // 1500 and wasRollover is set.
                double rollAt = Math.Pow(10, baseMeterDigits);
                if (rollAt <= displayReading) {
                    displayReading -= rollAt;
                    wasRollover = true;
                }
            }
        }

        /// <summary>
        /// calc actual
        /// </summary>
        private void DRABENEXCalculateActualBase(DateTime readingDate, double displayReading, bool isRollover,
            double baseDisplay, double baseActual, bool baseReset,
            double baseResetValue, double baseMeterDigits, ref double actualReading) {
            //handle a rollover
            if (isRollover) {
                // Reverses the display calculation: the change in display since the base is added
                // to the base actual, and one full display range is added back when the reading
                // wrapped. Example with 5 digits: display 1500, base display 99000, base actual
                // 199000 and a rollover give 1500 + 100000 − 99000 + 199000 = 201500.
                double rollAt = Math.Pow(10, baseMeterDigits);
                // After a reset, the base reading's counter restarted at baseResetValue, so the
                // change is measured from that value instead of from the base display.
                if (baseReset) {
                    actualReading = displayReading + rollAt - baseResetValue + baseActual;
                } else {
                    actualReading = displayReading + rollAt - baseDisplay + baseActual;
                }
            } else {//simple check of calcing from display.
                // Without rollover, a display of 99500 from a base display of 99000 and a base
                // actual of 199000 gives an actual of 199500. A display below the base display
                // gives an actual below the base actual, which the caller's neighbour checks then
                // judge.
                if (baseReset) {
                    actualReading = displayReading - baseResetValue + baseActual;
                } else {
                    actualReading = displayReading - baseDisplay + baseActual;
                }
            }
        }
        #endregion
    }
}
