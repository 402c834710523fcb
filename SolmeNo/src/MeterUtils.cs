/*
 * Static helpers that post equipment meter readings to a SQL database and read meter data back.
 * Most calls go through the DG.DB Connection, Command, SQLString and Results types, and
 * LoadMetersForEquipment uses a caller-supplied SqlConnection instead. InsertMeters rejects the
 * whole batch on the first flagged reading. It then either posts each reading against an open
 * service call, or, inside one named transaction, creates a reading group, inserts each reading,
 * posts the group to equipment history and recalculates virtual meters. InsertMeters sends each
 * reading's MeterID, which GetMeterIDsForMeterReadings can fill in by matching meter types. The
 * remaining methods validate meter types or load sources, history and previous/next readings into
 * lists.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using DG.DB;
using SolmeNo.Resources;

namespace SolmeNo
{
    /// <summary>
    /// Holds no fields; every member is static, so calls share only the database state reached
    /// through the static Connection or the connection passed in.
    /// </summary>
    public class MeterUtils
    {
        /// <summary>
        /// Returns a response and throws only from the group-posting path or an empty list. Any
        /// failed validation returns before a single write, so a batch is posted whole or not at
        /// all as far as validation goes. The service-call path catches exceptions into the
        /// message; the group path rolls back and rethrows. Example: three readings, the second
        /// flagged ReadingInTheFuture, gives IsSuccess false with INVALID_DATE and nothing written.
        /// </summary>
        public static InsertMetersResponse InsertMeters(ESN_Equipment oEquipment, List<MeterReading> oMeterReadings, string sUpdateUser, string sServiceCallNumber, string meterSource)
        {
            var response = new InsertMetersResponse();
            // Default source ID used when meterSource is blank or the lookup finds no positive ID;
            // it is only sent on the group path.
            var intMeterSource = 3;
            // Sent as the group's @vb_IsValid; it flips to false once any reading has both a
            // positive Severity and a positive SeverityType, and never flips back.
            var bSourceIsUserEntered = true;

            if (!string.IsNullOrWhiteSpace(meterSource))
            {
                var sourceSql = new SQLString("SELECT MeterSourceID FROM MTMeterSources WHERE MeterSource=[@SourceName]");
                sourceSql.addString("@SourceName", meterSource);
                Results sourceRes;

                // Only a successful query with a positive ID replaces the default. Example: an
                // unknown source name yields no positive ID, so 3 stays.
                if (Connection.ExecuteSQLStringWithRs(sourceSql, out sourceRes))
                {
                    var sourceId = sourceRes.NZFieldValueID("MeterSourceID");

                    if (sourceId > 0) intMeterSource = sourceId;
                }
                // Runs whether or not the query succeeded, so the results are released on both
                // outcomes.
                Connection.CloseResults(sourceRes);
            }

            foreach (var oMeterReading in oMeterReadings)
            {
                // The checks below read IsRollover, SeverityType and Severity after Validate has
                // run on this reading.
                oMeterReading.Validate();

                // A rollover or a reading lower than an earlier one ends the whole call here, even
                // if earlier readings in the list already passed.
                if (oMeterReading.IsRollover || oMeterReading.SeverityType == (int)pipMeterReferenceMessages.SeverityType.ReadingLessThanPreviousPeriodMarkedEstimated || oMeterReading.SeverityType == (int)pipMeterReferenceMessages.SeverityType.ReadingLessThanLastReading)
                {
                    response.IsSuccess = false;
                    response.ResponseMessage = ResErrors.NEW_METER_READ_LESS_THAN_LAST_METER_READ;

                    return response;
                }
                if (oMeterReading.SeverityType == (int)pipMeterReferenceMessages.SeverityType.ReadingInTheFuture)
                {
                    response.IsSuccess = false;
                    response.ResponseMessage = ResErrors.INVALID_DATE;

                    return response;
                }
                // Both a date before the previous period and one beyond a future period report the
                // same date error.
                if (oMeterReading.SeverityType == (int)pipMeterReferenceMessages.SeverityType.ReadingLessThanPreviousPeriod || oMeterReading.SeverityType == (int)pipMeterReferenceMessages.SeverityType.ReadingGreaterThanFuturePeriod)
                {
                    response.IsSuccess = false;
                    response.ResponseMessage = ResErrors.DATE_IS_LESS_THAN_LAST_METER_DATE;

                    return response;
                }

                //Check if the Severity is greater than 0 and set the source to System Posted
                var severity = oMeterReading.Severity;
                var sev = oMeterReading.SeverityType;

                // One reading with a positive Severity switches the source to 9 for the entire
                // group, overriding any looked-up source. Example: severities 0 and 2 in one batch
                // give source 9; if that second reading's SeverityType is also above 0, the group
                // is marked not valid.
                if (severity > 0)
                {
                    intMeterSource = 9;

                    if (sev > 0) bSourceIsUserEntered = false;
                }
            }
            // A non-blank service call number selects the call path. intMeterSource and
            // bSourceIsUserEntered are used only in the else branch.
            if (!string.IsNullOrWhiteSpace(sServiceCallNumber))
            {
                var callId = 0;
                // callId is filled through ref and is only used when the equipment is confirmed on
                // that open call.
                var isSuccess = EquipmentUtils.ValidateEquipmentIsOnOpenCall(oEquipment.EquipmentNumber,sServiceCallNumber,ref callId);

                if (isSuccess)
                {
                    try
                    {
                        // No transaction is begun on this path. Each reading is executed as its
                        // own command, and an exception is caught and returned as the message
                        // instead of being rethrown.
                        var cmd = new Command();
                        cmd.SetProcedure("ESN_CallMeterInsert");

                        foreach (var oMeterReading in oMeterReadings)
                        {
                            // Clears the previous reading's parameters so each execution carries
                            // exactly one reading; the procedure set above stays in place.
                            cmd.ClearParameters();

                            cmd.AddID("@CallID", callId);
                            cmd.AddID("@MeterID", oMeterReading.MeterID);
                            cmd.AddDecimal("@Display", (decimal)oMeterReading.DisplayReading, 4, 14, Command.ParameterDirection.Input);
                            cmd.AddDecimal("@Credits", (decimal)oMeterReading.Credits, 4, 14, Command.ParameterDirection.Input);
                            cmd.AddString("@Remarks", oMeterReading.Notes);
                            // The reading's own IsValid is passed here, whereas the group path
                            // derives validity from SeverityType.
                            cmd.AddBool("@vb_IsValid", oMeterReading.IsValid);

                            Connection.ExecuteCommand(cmd);
                        }

                        response.ResponseMessage = Utils.ResourceMessage("MetersWerePosted");
                        // isSuccess is always true at this point, so the branch reports success
                        // once every reading has been executed.
                        response.IsSuccess = isSuccess;
                    }
                    catch (Exception ex)
                    {
                        response.IsSuccess = false;
                        response.ResponseMessage = ex.Message;
                    }
                }
                else
                {
                    response.IsSuccess = false;
                    response.ResponseMessage = ResErrors.EQUIPMENT_NOT_ON_OPEN_CALL;
                }
            }
            else
            {
                // Only the first reading's date is used, for the group and the history post; later
                // readings' dates are ignored. An empty list throws here, before any transaction
                // starts and outside the try.
                var readingDate = oMeterReadings.First().ReadingDate;
                try
                {
                    // The same transaction name is used for the commit and the rollback below, so
                    // those calls must keep it in step.
                    Connection.BeginTrans("ESNInsertMultiMeter");
                    var cmd = new Command();

                    cmd.SetProcedure("MT_MeterReadingGroups_Insert");
                    // Declared as a return-value parameter so the procedure's result can be read
                    // back as the new group ID after execution.
                    cmd.AddInt("@vi_MeterReadingGroupID", 8, Command.ParameterDirection.ReturnValue);
                    cmd.AddInt("@vi_EquipmentID", oEquipment.EquipmentID);
                    cmd.AddInt("@vi_MeterSourceID", intMeterSource);
                    cmd.AddDate("@vd_ReadingDate", readingDate);
                    cmd.AddString("@vd_OverrideBillingDate", null);
                    cmd.AddString("@vi_ReferenceID", null);
                    cmd.AddString("@vs_Reference", string.Empty);
                    cmd.AddString("@vs_SubReference", string.Empty);
                    cmd.AddInt("@vi_TransactionTypeID", 52);
                    // Carries the validity worked out during validation, not a per-reading flag.
                    cmd.AddBool("@vb_IsValid", bSourceIsUserEntered);
                    cmd.AddBool("@vb_UsedByWarranty", false);
                    cmd.AddString("@vs_UpdatorID", sUpdateUser);

                    Connection.ExecuteCommand(cmd);

                    // The new group ID ties every reading insert, the history post and the virtual
                    // recalculation to this group.
                    var meterReadingGroupId = cmd.ParameterInt("@vi_MeterReadingGroupID");

                    // Switching the procedure leaves the group parameters on the command; the
                    // ClearParameters at the top of the loop removes them before the first reading
                    // is added.
                    cmd.SetProcedure("MT_MeterReadings_Insert");

                    foreach (var oMeterReading in oMeterReadings)
                    {
                        cmd.ClearParameters();
                        // True for a SeverityType of zero or below; it drives both
                        // @vb_IsValidForBilling and @vb_IsValid for this row.
                        var hasNoSeverityType = oMeterReading.SeverityType <= 0;

                        if (!hasNoSeverityType)
                        {
                            // Writes -1 into the caller's reading object, so this side effect is
                            // visible after the call returns.
                            oMeterReading.ActualReading = -1;
                        }

                        cmd.AddInt("@vi_MeterReadingID", 8, Command.ParameterDirection.ReturnValue);
                        cmd.AddInt("@vi_MeterReadingGroupID", meterReadingGroupId);
                        cmd.AddInt("@vi_MeterID", oMeterReading.MeterID);
                        cmd.AddDecimal("@vd_Display", (decimal)oMeterReading.DisplayReading, 4, 14, Command.ParameterDirection.Input);

                        // A reading marked -1, whether set just above or already -1 on entry,
                        // sends its actual value through AddZNDouble with 0.0. Any other reading
                        // sends its ActualReading. Example: SeverityType 3 gives ActualReading -1,
                        // the AddZNDouble path, and IsValid false.
                        if (oMeterReading.ActualReading == -1)
                        {
                            cmd.AddZNDouble("@vd_Actual", 0.0);
                        }
                        else
                        {
                            cmd.AddDecimal("@vd_Actual", (decimal)oMeterReading.ActualReading, 4, 14, Command.ParameterDirection.Input);
                        }

                        // Credits are always sent as 0 on this path, while the service-call path
                        // sends each reading's Credits.
                        cmd.AddZNInt("@vd_Credits", 0);
                        cmd.AddString("@vs_Remarks", oMeterReading.Notes);
                        cmd.AddBool("@vb_IsValidForBilling", hasNoSeverityType);
                        cmd.AddBool("@vb_IsEstimate", false);
                        cmd.AddBool("@vb_IsOverEstimate", false);
                        cmd.AddString("@vi_OverriddenID", null);
                        cmd.AddBool("@vb_WasReset", false);
                        cmd.AddInt("@vb_ResetValue", 0);
                        cmd.AddBool("@vb_IsRollOver", oMeterReading.IsRollover);
                        cmd.AddBool("@vb_IsValid", hasNoSeverityType);
                        cmd.AddString("@vs_UpdatorID", sUpdateUser);
                        cmd.AddBool("@vb_PostGeneral", true);
                        cmd.AddBool("@vb_PostToMTMeters", true);
                        cmd.AddBool("@vb_PostToSCContractDetailMeters", true);

                        Connection.ExecuteCommand(cmd);
                    }
                    // The last reading's parameters must be cleared before the history procedure
                    // is configured.
                    cmd.ClearParameters();
                    // Runs after all readings are inserted so the history post sees the complete
                    // group.
                    cmd.SetProcedure("MT_MeterReadingGroup_PostToEquipmentHistory");
                    cmd.AddInt("@vi_EquipmentID", oEquipment.EquipmentID);
                    cmd.AddInt("@vi_MeterReadingGroupID", meterReadingGroupId);
                    cmd.AddDate("@vd_Date", readingDate);
                    cmd.AddString("@vs_UserID", sUpdateUser);
                    cmd.AddInt("@vi_Mode", 1);

                    Connection.ExecuteCommand(cmd);
                    cmd.ClearParameters();
                    // Virtual meters are recalculated last, after the group's readings and history
                    // exist.
                    cmd.SetProcedure("MT_CalculateVirtuals");
                    cmd.AddInt("@vi_MeterReadingGroupID", meterReadingGroupId);
                    // These four parameters are passed as null strings on every call.
                    cmd.AddString("@ri_VirtualSeverity", null);
                    cmd.AddString("@rb_VirtualIsValid", null);
                    cmd.AddString("@rb_VirtualWithinSanityCheck", null);
                    cmd.AddString("@ri_VirtualSeverityType", null);

                    Connection.ExecuteCommand(cmd);
                    // The response is filled before commit. If CommitTrans throws, the catch rolls
                    // back and rethrows, so this response is never returned.
                    response.ResponseMessage = Utils.ResourceMessage("MetersWerePosted");
                    response.IsSuccess = true;

                    Connection.CommitTrans("ESNInsertMultiMeter");
                }
                catch
                {
                    // Rolls back the group, readings, history and virtual steps together. The bare
                    // throw then keeps the original exception and stack for the caller.
                    Connection.RollbackTrans("ESNInsertMultiMeter");

                    throw;
                }
            }

            return response;
        }

        /// <summary>
        /// Walks every meter on the equipment, returns false if any meter requiring a reading has
        /// no reading with its MeterType, and otherwise returns true. Each meter row assigns its
        /// MeterID to the first reading with a matching type. A reading whose type matches no meter
        /// keeps its MeterID. Duplicate readings of one type leave all but the first untouched. If
        /// two meters share a type, the later row overwrites the earlier ID. A failed query returns
        /// true with nothing assigned.
        /// </summary>
        public static bool GetMeterIDsForMeterReadings(List<MeterReading> oMeterReadings, string sEquipmentNumber)
        {
            Results rs;

            var sqlGetMetersForEquipmentNumber = new SQLString("SELECT m.MeterID, mt.MeterType, m.RequireReading FROM MTMeters m ");
            sqlGetMetersForEquipmentNumber.Append("INNER JOIN MTMeterTypes mt ON mt.MeterTypeID = m.MeterTypeID ");
            sqlGetMetersForEquipmentNumber.Append("INNER JOIN SCEquipments e ON e.EquipmentID = m.EquipmentID ");
            sqlGetMetersForEquipmentNumber.Append("WHERE e.EquipmentNumber = [@EquipmentNumber] ");
            sqlGetMetersForEquipmentNumber.addString("@EquipmentNumber", sEquipmentNumber);

            if (Connection.ExecuteSQLStringWithRs(sqlGetMetersForEquipmentNumber, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    // Returning false here can leave IDs already assigned from earlier rows.
                    // Example: an optional meter B read first gets its ID, then required meter A
                    // with no reading returns false.
                    if (rs.FieldValueBool("RequireReading") && oMeterReadings.Where(mr => mr.MeterType == rs.FieldValueString("MeterType")).Count() == 0)
                    {
                        // Results are closed before this early return because the close at the end
                        // of the method is skipped.
                        Connection.CloseResults(rs);
                        return false;
                    }

                    var oMR = oMeterReadings.FirstOrDefault(mr => mr.MeterType == rs.FieldValueString("MeterType"));

                    if (oMR != null)
                        oMR.MeterID = rs.FieldValueID("MeterID");

                    rs.MoveNext();
                }
            }
            // Also reached when the query fails, so the results are closed on every path that
            // returns true.
            Connection.CloseResults(rs);

            return true;
        }

        /// <summary>
        /// Returns one MeterSource per active row, or an empty list when the query fails or finds
        /// no rows.
        /// </summary>
        public static List<MeterSource> GetMeterSources()
        {
            var sources = new List<MeterSource>();
            var sqlGetMetersForEquipmentNumber = new SQLString();
            sqlGetMetersForEquipmentNumber.Append("SELECT MeterSourceID, MeterSource, Description, IsSystemSource, IsSelectable FROM MTMeterSources WHERE Active = 1");

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(sqlGetMetersForEquipmentNumber, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    var tempSource = new MeterSource()
                    {
                        Id = rs.NZFieldValueID("MeterSourceID"),
                        Source = rs.NZFieldValueString("MeterSource"),
                        Description = rs.NZFieldValueString("Description"),
                        IsSystemSource = rs.FieldValueBool("IsSystemSource"),
                        IsSelectable = rs.FieldValueBool("IsSelectable")
                    };

                    sources.Add(tempSource);
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);

            return sources;
        }
        
        /// <summary>
        /// Returns valid readings from valid groups for one equipment number. wasUsedForBilling
        /// adds a filter only when it is non-null. The date range applies only when both fromDate
        /// and toDate are given; otherwise the last year up to the server's current time is used.
        /// Example: fromDate set and toDate null falls back to the one-year window and ignores
        /// fromDate.
        /// </summary>
        public static List<HistoricalMeterReading> GetHistoricalMeterReadings(string equipmentNumber, DateTime? fromDate, DateTime? toDate, bool? wasUsedForBilling)
        {
            var meterReadings = new List<HistoricalMeterReading>();
            var sqlGetHistoricalMeterReadings = new SQLString();
            // The inner join to MTMeterSources keeps only readings whose group source ID exists in
            // that table; IsVirtual is 1 when the meter has a non-empty formula.
            sqlGetHistoricalMeterReadings.Append(@"
                SELECT sce.EquipmentNumber, mtt.MeterType, mtc.MeterTypeCategory, IsVirtual = CASE WHEN LEN(mt.MeterFormula) > 0 THEN 1 ELSE 0 END, 
	                mtg.ReadingDate, mtr.Display, mtr.Actual, mtr.IsEstimate, mtr.WasUsedForBilling
                FROM MTMeterReadings mtr
                INNER JOIN MTMeterReadingGroups mtg ON mtr.MeterReadingGroupID = mtg.MeterReadingGroupID
                INNER JOIN MTMeters mt ON mtr.MeterID = mt.MeterID
                INNER JOIN SCEquipments sce ON mt.EquipmentID = sce.EquipmentID
                INNER JOIN MTMeterTypes mtt ON mt.MeterTypeID = mtt.MeterTypeID
                INNER JOIN MTMeterTypeCategories mtc ON mtt.MeterTypeCategoryID = mtc.MeterTypeCategoryID
                INNER JOIN MTMeterSources mts ON mtg.MeterSourceID = mts.MeterSourceID
                WHERE mtr.IsValid = 1
                AND mtg.IsValid = 1
                AND sce.EquipmentNumber = [@EquipmentNumber]");

            sqlGetHistoricalMeterReadings.addString("@EquipmentNumber", equipmentNumber);

            if (wasUsedForBilling != null)
            {
                sqlGetHistoricalMeterReadings.Append(" AND mtr.WasUsedForBilling = [@WasUsedForBilling]");
                // Maps true to "1" and false to "0" as the string parameter value.
                sqlGetHistoricalMeterReadings.addString("@WasUsedForBilling", Convert.ToString((wasUsedForBilling ?? false) == true ? 1 : 0));
            }
            if (fromDate != null && toDate != null)
            {
                sqlGetHistoricalMeterReadings.Append(" AND mtg.ReadingDate BETWEEN [@FromDate] AND [@ToDate]");
                // Both dates are sent as strings produced by Convert.ToString, and the range is
                // inclusive at both ends through BETWEEN.
                sqlGetHistoricalMeterReadings.addString("@FromDate", Convert.ToString(fromDate));
                sqlGetHistoricalMeterReadings.addString("@ToDate", Convert.ToString(toDate));
            }
            else
            {
                // Uses the database server's clock through GETDATE, not the application's.
                sqlGetHistoricalMeterReadings.Append(" AND mtg.ReadingDate BETWEEN DATEADD(yyyy, -1, GETDATE()) AND GETDATE()");
            }

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(sqlGetHistoricalMeterReadings, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    // Each row becomes one object, and a failed query leaves the list empty.
                    var historicalRead = new HistoricalMeterReading()
                    {
                        MeterType = rs.NZFieldValueString("MeterType"),
                        MeterTypeCategory = rs.NZFieldValueString("MeterTypeCategory"),
                        IsVirtual = rs.FieldValueBool("IsVirtual"),
                        ReadingDate = rs.FieldValueDateTime("ReadingDate"),
                        Actual = rs.FieldValueDouble("Actual"),
                        Display = rs.FieldValueDouble("Display"),
                        IsEstimate = rs.FieldValueBool("IsEstimate"),
                        WasUsedForBilling = rs.FieldValueBool("WasUsedForBilling")
                    };

                    meterReadings.Add(historicalRead);
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);

            return meterReadings;
        }

        /// <summary>
        /// Loads every meter type name without an active filter and returns true only if each
        /// reading's MeterType appears in that list, using ordinary string equality. An empty
        /// readings list returns true. A failed query leaves the list empty, so any non-empty batch
        /// returns false.
        /// </summary>
        public static bool VaidateMeterTypesForMeterReadings(List<MeterReading> oMeterReadings)
        {
            var sqlGetMetersForEquipmentNumber = new SQLString("SELECT MeterType FROM MTMeterTypes ");
            var oMeterTypes = new List<string>();

            Results rs;
            if (Connection.ExecuteSQLStringWithRs(sqlGetMetersForEquipmentNumber, out rs))
            {
                while (rs.HasMoreRecords())
                {
                    oMeterTypes.Add(rs.FieldValueString("MeterType"));
                    rs.MoveNext();
                }
            }
            Connection.CloseResults(rs);

            return oMeterReadings.All(reading => oMeterTypes.Contains(reading.MeterType));
        }

        /// <summary>
        /// Returns one entry per active meter on the equipment, each with its previous and next
        /// readings around readingDate and the last billed actual. The caller's connection is
        /// opened here and not closed before returning, so the caller keeps ownership. Passing a
        /// connection that is already open makes SqlConnection.Open throw.
        /// </summary>
        public static List<FMAMeterValidation> LoadMetersForEquipment(int equipmentID, DateTime readingDate, SqlConnection localConnection)
        {
            var returnList = new List<FMAMeterValidation>();

            // Previous readings are taken at or before @ReadingDate and next readings strictly
            // after. Within each, ties break on date, then Actual, then ID. The Real variants also
            // exclude estimates, and pb is the latest non-estimate billed reading. The WHERE on ct
            // columns keeps only equipment with a qualifying contract. DISTINCT removes identical
            // rows, but a meter can still repeat when qualifying contracts give different due
            // dates.
            const string sqlFMA = @"
							SELECT DISTINCT 
								eq.EquipmentID,
								eq.EquipmentNumber,
								mt.MeterTypeID,
								mt.MeterType,
								m.MeterID,
								m.MeterDigits,
								m.RequireReading,
								m.IncludeInMeterRequests,
								m.SequentialMeter,
								m.MeterFormula,
								CASE WHEN eq.UseContractOverageCycle = 0 THEN eq.NextMeterReading ELSE ct.OverageNextBillingDate END AS MeterDueDate,
								m.IsDefault,
								m.AvgMonthlyVolume3Mo,
								m.AvgMonthlyVolume6Mo,
								m.AvgMonthlyVolume12Mo,
								m.AvgMonthlyVolumeInstall,
								m.MfgSuggestedMonthlyVolume,
								mm.MfgSuggestedMonthlyVolume AS MfgSuggestedMonthlyVolumeModel,
								m.TargetMonthlyVolume,
								pm.MeterReadingID	AS PrevReadingID,
								pg.ReadingDate		AS PrevReadingDate,
								pm.Actual			AS PrevReadingActual,
								pm.Display			AS PrevReadingDisplay,
								pm.WasReset			AS PrevReadingWasReset,
								pm.ResetValue		AS PrevReadingResetValue,
								pm.IsEstimate		AS PrevReadingIsEstimate,
								pm.WasUsedForBilling AS PrevReadingUsedForBilling,
								pe.MeterReadingID	AS PrevRealReadingID,
								pge.ReadingDate		AS PrevRealReadingDate,
								pe.Actual			AS PrevRealReadingActual,
								pe.Display			AS PrevRealReadingDisplay,
								pe.WasReset			AS PrevRealReadingWasReset,
								pe.ResetValue		AS PrevRealReadingResetValue,
								pe.IsEstimate		AS PrevRealReadingIsEstimate,
								pe.WasUsedForBilling AS PrevRealReadingUsedForBilling,
								nm.MeterReadingID	AS NextReadingID,
								ng.ReadingDate		AS NextReadingDate,
								nm.Actual			AS NextReadingActual,
								nm.Display			AS NextReadingDisplay,
								nm.WasReset			AS NextReadingWasReset,
								nm.ResetValue		AS NextReadingResetValue,
								nm.IsEstimate		AS NextReadingIsEstimate,
								nm.WasUsedForBilling AS NextReadingUsedForBilling,
								ne.MeterReadingID	AS NextRealReadingID,
								nge.ReadingDate		AS NextRealReadingDate,
								ne.Actual			AS NextRealReadingActual,
								ne.Display			AS NextRealReadingDisplay,
								ne.WasReset			AS NextRealReadingWasReset,
								ne.ResetValue		AS NextRealReadingResetValue,
								ne.IsEstimate		AS NextRealReadingIsEstimate,
								ne.WasUsedForBilling AS NextRealReadingUsedForBilling,
								pb.Actual			AS LastActualUsedForBilling
							FROM MTMeters m
								INNER JOIN SCEquipments eq ON eq.EquipmentID = m.EquipmentID AND eq.EquipmentID = @EquipmentID
								INNER JOIN MTMeterTypes mt ON mt.MeterTypeID = m.MeterTypeID
								LEFT JOIN MTModelMeters mm ON eq.ModelID = mm.ModelID AND m.MeterTypeID = mm.MeterTypeID
								LEFT JOIN MTMeterReadings pm ON pm.MeterReadingID = (SELECT TOP 1 R1.MeterReadingID FROM MTMeterReadings R1 INNER JOIN MTMeterReadingGroups G1 ON G1.MeterReadingGroupID = R1.MeterReadingGroupID AND G1.EquipmentID = @EquipmentID AND G1.ReadingDate <= @ReadingDate WHERE R1.MeterID = m.MeterID AND R1.IsValid = 1 AND R1.IsOverEstimate = 0 AND R1.OverriddenByID IS NULL ORDER BY G1.ReadingDate DESC, R1.Actual DESC, R1.MeterReadingID DESC)
								LEFT JOIN MTMeterReadingGroups pg ON pg.MeterReadingGroupID = pm.MeterReadingGroupID
								LEFT JOIN MTMeterReadings pe ON pe.MeterReadingID = (SELECT TOP 1 R1.MeterReadingID FROM MTMeterReadings R1 INNER JOIN MTMeterReadingGroups G1 ON G1.MeterReadingGroupID = R1.MeterReadingGroupID AND G1.EquipmentID = @EquipmentID AND G1.ReadingDate <= @ReadingDate WHERE R1.MeterID = m.MeterID AND R1.IsEstimate = 0 AND R1.IsValid = 1 AND R1.IsOverEstimate = 0 AND R1.OverriddenByID IS NULL ORDER BY G1.ReadingDate DESC, R1.Actual DESC, R1.MeterReadingID DESC)
								LEFT JOIN MTMeterReadingGroups pge ON pge.MeterReadingGroupID = pe.MeterReadingGroupID
								LEFT JOIN MTMeterReadings nm ON nm.MeterReadingID = (SELECT TOP 1 R1.MeterReadingID FROM MTMeterReadings R1 INNER JOIN MTMeterReadingGroups G1 ON G1.MeterReadingGroupID = R1.MeterReadingGroupID AND G1.EquipmentID = @EquipmentID AND G1.ReadingDate >  @ReadingDate WHERE R1.MeterID = m.MeterID AND R1.IsValid = 1 AND R1.IsOverEstimate = 0 AND R1.OverriddenByID IS NULL ORDER BY G1.ReadingDate ASC, R1.Actual ASC, R1.MeterReadingID ASC)
								LEFT JOIN MTMeterReadingGroups ng ON ng.MeterReadingGroupID = nm.MeterReadingGroupID
								LEFT JOIN MTMeterReadings ne ON ne.MeterReadingID = (SELECT TOP 1 R1.MeterReadingID FROM MTMeterReadings R1 INNER JOIN MTMeterReadingGroups G1 ON G1.MeterReadingGroupID = R1.MeterReadingGroupID AND G1.EquipmentID = @EquipmentID AND G1.ReadingDate >  @ReadingDate WHERE R1.MeterID = m.MeterID AND R1.IsEstimate = 0 AND R1.IsValid = 1 AND R1.IsOverEstimate = 0 AND R1.OverriddenByID IS NULL ORDER BY G1.ReadingDate ASC, R1.Actual ASC, R1.MeterReadingID ASC)
								LEFT JOIN MTMeterReadingGroups nge ON nge.MeterReadingGroupID = ne.MeterReadingGroupID
								LEFT JOIN MTMeterReadings pb ON pb.MeterReadingID = (SELECT TOP 1 R1.MeterReadingID FROM MTMeterReadings R1 INNER JOIN MTMeterReadingGroups G1 ON G1.MeterReadingGroupID = R1.MeterReadingGroupID AND G1.EquipmentID = @EquipmentID AND G1.ReadingDate <= @ReadingDate WHERE R1.MeterID = m.MeterID AND R1.IsEstimate = 0 AND R1.IsValid = 1 AND R1.IsOverEstimate = 0 AND R1.OverriddenByID IS NULL AND R1.WasUsedForBilling = 1 ORDER BY G1.ReadingDate DESC, R1.Actual DESC, R1.MeterReadingID DESC)
								LEFT JOIN SCContractDetails cd ON eq.EquipmentID = cd.EquipmentID 
								LEFT JOIN SCContracts ct ON cd.ContractID = ct.ContractID 
					
							WHERE m.Active = 1
								AND ct.Active = 1 AND ct.RenewedID IS NULL AND ct.ContractStatusID NOT IN (1,7) ";

            localConnection.Open();

            using (var cmd = new SqlCommand(sqlFMA, localConnection))
            {
                // Typed parameters match the @EquipmentID and @ReadingDate placeholders reused
                // throughout the subqueries.
                cmd.Parameters.Add("@EquipmentID", System.Data.SqlDbType.Int).Value = equipmentID;
                cmd.Parameters.Add("@ReadingDate", System.Data.SqlDbType.DateTime).Value = readingDate;

                using (var reader = cmd.ExecuteReader())
                {
                    // Maps each row to one object; every row gets a fresh instance, so fields not
                    // set below keep their type defaults.
                    while (reader.Read())
                        {
                            var oFMAMeter = new FMAMeterValidation();
                            // Columns read without an IsDBNull check must be non-null; a NULL in
                            // any of them makes the Get call throw, and MeterFormula at the later
                            // line is one of them.
                            oFMAMeter.EquipmentID = reader.GetInt32(reader.GetOrdinal("EquipmentID"));
                            oFMAMeter.EquipmentNumber = reader.GetString(reader.GetOrdinal("EquipmentNumber"));
                            oFMAMeter.MeterTypeID = reader.GetInt32(reader.GetOrdinal("MeterTypeID"));
                            oFMAMeter.MeterType = reader.GetString(reader.GetOrdinal("MeterType"));
                            oFMAMeter.MeterID = reader.GetInt32(reader.GetOrdinal("MeterID"));
                            oFMAMeter.MeterDigits = reader.GetInt32(reader.GetOrdinal("MeterDigits"));

                            // MeterDueDate is left at its default when the chosen contract or
                            // equipment date is NULL.
                            if (!reader.IsDBNull(reader.GetOrdinal("MeterDueDate"))) oFMAMeter.MeterDueDate = reader.GetDateTime(reader.GetOrdinal("MeterDueDate"));

                            oFMAMeter.RequireReading = reader.GetBoolean(reader.GetOrdinal("RequireReading"));
                            oFMAMeter.IncludeInMeterRequests = reader.GetBoolean(reader.GetOrdinal("IncludeInMeterRequests"));
                            oFMAMeter.SequentialMeter = reader.GetBoolean(reader.GetOrdinal("SequentialMeter"));
                            oFMAMeter.MeterFormula = reader.GetString(reader.GetOrdinal("MeterFormula"));
                            oFMAMeter.IsDefault = reader.GetBoolean(reader.GetOrdinal("IsDefault"));

                            // Converts the decimal to a string, parses it back to decimal, then
                            // formats and parses it again as a double. Example: 1234.5000 becomes
                            // "1234.5000" and then the double 1234.5.
                            if (!reader.IsDBNull(reader.GetOrdinal("AvgMonthlyVolume3Mo"))) oFMAMeter.Average3Mo = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("AvgMonthlyVolume3Mo")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("AvgMonthlyVolume6Mo"))) oFMAMeter.Average6Mo = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("AvgMonthlyVolume6Mo")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("AvgMonthlyVolume12Mo"))) oFMAMeter.Average12Mo = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("AvgMonthlyVolume12Mo")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("AvgMonthlyVolumeInstall"))) oFMAMeter.AverageInstall = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("AvgMonthlyVolumeInstall")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("MfgSuggestedMonthlyVolume"))) oFMAMeter.AverageMfg = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("MfgSuggestedMonthlyVolume")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("MfgSuggestedMonthlyVolumeModel"))) oFMAMeter.AverageMfgModel = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("MfgSuggestedMonthlyVolumeModel")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("TargetMonthlyVolume"))) oFMAMeter.AverageTarget = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("TargetMonthlyVolume")).ToString()).ToString());

                            // Previous and next reading columns come from LEFT JOINs, so they are
                            // NULL when no such reading exists and the fields keep their defaults.
                            if (!reader.IsDBNull(reader.GetOrdinal("PrevReadingID"))) oFMAMeter.PrevReadingID = reader.GetInt32(reader.GetOrdinal("PrevReadingID"));
                            if (!reader.IsDBNull(reader.GetOrdinal("PrevReadingDate"))) oFMAMeter.PrevReadingDate = reader.GetDateTime(reader.GetOrdinal("PrevReadingDate"));
                            if (!reader.IsDBNull(reader.GetOrdinal("PrevReadingActual"))) oFMAMeter.PrevReadingActual = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("PrevReadingActual")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("PrevReadingDisplay"))) oFMAMeter.PrevReadingDisplay = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("PrevReadingDisplay")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("PrevReadingWasReset"))) oFMAMeter.PrevReadingWasReset = reader.GetBoolean(reader.GetOrdinal("PrevReadingWasReset"));
                            if (!reader.IsDBNull(reader.GetOrdinal("PrevReadingResetValue"))) oFMAMeter.PrevReadingResetValue = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("PrevReadingResetValue")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("PrevReadingIsEstimate"))) oFMAMeter.PrevReadingIsEstimate = reader.GetBoolean(reader.GetOrdinal("PrevReadingIsEstimate"));
                            if (!reader.IsDBNull(reader.GetOrdinal("PrevReadingUsedForBilling"))) oFMAMeter.PrevReadingUsedForBilling = reader.GetBoolean(reader.GetOrdinal("PrevReadingUsedForBilling"));

                            if (!reader.IsDBNull(reader.GetOrdinal("PrevRealReadingID"))) oFMAMeter.PrevRealReadingID = reader.GetInt32(reader.GetOrdinal("PrevRealReadingID"));
                            if (!reader.IsDBNull(reader.GetOrdinal("PrevRealReadingDate"))) oFMAMeter.PrevRealReadingDate = reader.GetDateTime(reader.GetOrdinal("PrevRealReadingDate"));
                            if (!reader.IsDBNull(reader.GetOrdinal("PrevRealReadingActual"))) oFMAMeter.PrevRealReadingActual = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("PrevRealReadingActual")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("PrevRealReadingDisplay"))) oFMAMeter.PrevRealReadingDisplay = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("PrevRealReadingDisplay")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("PrevRealReadingWasReset"))) oFMAMeter.PrevRealReadingWasReset = reader.GetBoolean(reader.GetOrdinal("PrevRealReadingWasReset"));
                            if (!reader.IsDBNull(reader.GetOrdinal("PrevRealReadingResetValue"))) oFMAMeter.PrevRealReadingResetValue = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("PrevRealReadingResetValue")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("PrevRealReadingIsEstimate"))) oFMAMeter.PrevRealReadingIsEstimate = reader.GetBoolean(reader.GetOrdinal("PrevRealReadingIsEstimate"));
                            if (!reader.IsDBNull(reader.GetOrdinal("PrevRealReadingUsedForBilling"))) oFMAMeter.PrevRealReadingUsedForBilling = reader.GetBoolean(reader.GetOrdinal("PrevRealReadingUsedForBilling"));

                            if (!reader.IsDBNull(reader.GetOrdinal("NextReadingID"))) oFMAMeter.NextReadingID = reader.GetInt32(reader.GetOrdinal("NextReadingID"));
                            if (!reader.IsDBNull(reader.GetOrdinal("NextReadingDate"))) oFMAMeter.NextReadingDate = reader.GetDateTime(reader.GetOrdinal("NextReadingDate"));
                            if (!reader.IsDBNull(reader.GetOrdinal("NextReadingActual"))) oFMAMeter.NextReadingActual = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("NextReadingActual")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("NextReadingDisplay"))) oFMAMeter.NextReadingDisplay = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("NextReadingDisplay")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("NextReadingWasReset"))) oFMAMeter.NextReadingWasReset = reader.GetBoolean(reader.GetOrdinal("NextReadingWasReset"));
                            if (!reader.IsDBNull(reader.GetOrdinal("NextReadingResetValue"))) oFMAMeter.NextReadingResetValue = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("NextReadingResetValue")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("NextReadingIsEstimate"))) oFMAMeter.NextReadingIsEstimate = reader.GetBoolean(reader.GetOrdinal("NextReadingIsEstimate"));
                            if (!reader.IsDBNull(reader.GetOrdinal("NextReadingUsedForBilling"))) oFMAMeter.NextReadingUsedForBilling = reader.GetBoolean(reader.GetOrdinal("NextReadingUsedForBilling"));

                            if (!reader.IsDBNull(reader.GetOrdinal("NextRealReadingID"))) oFMAMeter.NextRealReadingID = reader.GetInt32(reader.GetOrdinal("NextRealReadingID"));
                            if (!reader.IsDBNull(reader.GetOrdinal("NextRealReadingDate"))) oFMAMeter.NextRealReadingDate = reader.GetDateTime(reader.GetOrdinal("NextRealReadingDate"));
                            if (!reader.IsDBNull(reader.GetOrdinal("NextRealReadingActual"))) oFMAMeter.NextRealReadingActual = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("NextRealReadingActual")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("NextRealReadingDisplay"))) oFMAMeter.NextRealReadingDisplay = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("NextRealReadingDisplay")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("NextRealReadingWasReset"))) oFMAMeter.NextRealReadingWasReset = reader.GetBoolean(reader.GetOrdinal("NextRealReadingWasReset"));
                            if (!reader.IsDBNull(reader.GetOrdinal("NextRealReadingResetValue"))) oFMAMeter.NextRealReadingResetValue = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("NextRealReadingResetValue")).ToString()).ToString());
                            if (!reader.IsDBNull(reader.GetOrdinal("NextRealReadingIsEstimate"))) oFMAMeter.NextRealReadingIsEstimate = reader.GetBoolean(reader.GetOrdinal("NextRealReadingIsEstimate"));
                            if (!reader.IsDBNull(reader.GetOrdinal("NextRealReadingUsedForBilling"))) oFMAMeter.NextRealReadingUsedForBilling = reader.GetBoolean(reader.GetOrdinal("NextRealReadingUsedForBilling"));

                            // The Exists flag lets callers tell "no billed reading" apart from a
                            // billed actual of zero.
                            if (!reader.IsDBNull(reader.GetOrdinal("LastActualUsedForBilling")))
                            {
                                oFMAMeter.LastActualUsedForBilling = double.Parse(decimal.Parse(reader.GetDecimal(reader.GetOrdinal("LastActualUsedForBilling")).ToString()).ToString());
                                oFMAMeter.LastActualUsedForBillingExists = true;
                            }

                            // Every loaded meter starts with zero severity and severity type.
                            oFMAMeter.Severity = 0;
                            oFMAMeter.SeverityType = 0;

                            returnList.Add(oFMAMeter);
                        }
                    }
                }

            // Empty when the equipment has no active meters or no qualifying contract.
            return returnList;
        }
    }
}
