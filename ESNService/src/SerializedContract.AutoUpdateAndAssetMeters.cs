/*
 * Runs three service operations on the shared SerializedContract. The first downloads a SQL script
 * from the one configured address and runs it batch by batch against the company database. The
 * second records a last-audit date as a customer custom property. The third reads the meters of
 * one piece of equipment. Each method puts a single status entry into its result list up front and
 * overwrites that entry's Status and StatusDescription as checks fail. The script runner gathers
 * row counts, server messages and per-batch errors into the sqlIM builder through two event
 * handlers and its catch blocks, so sqlIM is state that each run resets and then reads back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using DG.DB;

namespace PriviLix.GARBERO.ESNService
{
	public partial class SerializedContract : ISerializedContract
	{
		#region Members

		#endregion
		#region Functions

		/// <param name="environment">This is the URL for sql update file; it must be the one set in AutoUpdateSqlUrl</param>
		public TALVIVEXAutoUpdate TALVIVEXAutoUpdate(string pgmid, string userid, string password,
			string dataBaseInstance, string environment, List<KeyValuePair<string, string>> additionalParameters)
		{
			

			// The entry starts as SUCCESS with an empty description and is already in retVal, so
			// every later failure edits that same object and any return hands back the current
			// status.
			var retVal = new TALVIVEXAutoUpdate();
			autoUpdate respInfo = new autoUpdate();
			respInfo.Status = SolmeNo.Resources.ResStrings.SUCCESS;
			respInfo.StatusDescription = string.Empty;
			retVal.Add(respInfo);
			
			// Each run starts with a fresh builder; cmd_StatementCompleted,
			// sqlConnection_InfoMessage and the per-batch catches append to it, and the finally
			// copies it into SQLOutput.
			sqlIM = new StringBuilder();

			// A named mutex in the Global namespace is visible to every process and session on the
			// machine, so only one auto-update can run on the machine at a time.
			using (Mutex mux = new Mutex(false, @"Global\TALVIVEXAutoUpdate"))
			{
				try
				{
					// A timeout of zero tests ownership without blocking, so a second caller fails
					// at once with ALREADY_PROCESSING_UPDATE instead of waiting for the first run
					// to finish.
					if (!mux.WaitOne(0, false))
					{
						respInfo.Status = SolmeNo.Resources.ResStrings.FAILURE;
						respInfo.StatusDescription = SolmeNo.Resources.ResErrors.ALREADY_PROCESSING_UPDATE;
						return retVal;
					}
				}
				catch (AbandonedMutexException)
				{
					// AbandonedMutexException means this thread did get the mutex, but only
					// because its previous owner ended without releasing it. The mutex is released
					// again here, and the call is still reported as already processing.
					mux.ReleaseMutex();
					respInfo.Status = SolmeNo.Resources.ResStrings.FAILURE;
					respInfo.StatusDescription = SolmeNo.Resources.ResErrors.ALREADY_PROCESSING_UPDATE;
					return retVal;
				}
				catch (Exception ex)
				{
					respInfo.Status = SolmeNo.Resources.ResStrings.FAILURE;
					respInfo.StatusDescription = ex.Message;
					return retVal;
				}
				
				
				
				// Everything from here on runs while the mutex is held, and the finally below
				// releases it and closes the DBUtils connection on both the success path and the
				// failure path.
				try
				{
					//get the URL, we are only allowing this SP to be run to allow update of sql file
					string sqlUpdatePath = getURL(environment);
					// getURL gives string.Empty unless environment exactly equals the
					// AutoUpdateSqlUrl setting, so any other address is refused before
					// authorization, download or any database work.
					if (sqlUpdatePath == string.Empty)
					{
						respInfo.Status = SolmeNo.Resources.ResStrings.FAILURE;
						respInfo.StatusDescription = SolmeNo.Resources.ResErrors.INVALID_ENVIRONMENT;
						return retVal;
					}
					SolmeNo.AuthInfo auth = new SolmeNo.AuthInfo() { User = userid, CompanyID = string.IsNullOrWhiteSpace(dataBaseInstance) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance, Password = password, Version = "8.5.0" };
					// TALVIVEXAutoUpdate is no ESN_MethodName, so ValidateRights would refuse it; the
					// user is checked as ValidateRights checks the Internal operations.
					SolmeNo.DBUtils.CreateConnection(auth.CompanyID);
					// A rejected user surfaces as an exception, which the outer catch reports as
					// FAILURE with its message; the mutex is still released by the finally.
					SolmeNo.DBUtils.Authorize(auth);
					
					// get the db user and password, we will use these instead of what is passed in
					string dbUser = System.Configuration.ConfigurationManager.AppSettings["DatabaseUser"];

					// Verify and Log on to the instance
					string dbInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
					string dbServer = System.Configuration.ConfigurationManager.AppSettings["DatabaseServer"];
					// The catalog is "Co" followed by the instance name; for example, instance
					// "ABC" gives catalog "CoABC".
					string dbDatabase = "Co" + dbInstance;
					string dbPass = SolmeNo.DBUtils.DecryptPassword(System.Configuration.ConfigurationManager.AppSettings["DatabasePassword"]);
					System.Data.SqlClient.SqlConnectionStringBuilder connBuilder = new System.Data.SqlClient.SqlConnectionStringBuilder();
					// Missing settings are turned into empty strings, because the
					// SqlConnectionStringBuilder property setters throw on null.
					connBuilder.DataSource = dbServer ?? string.Empty;
					connBuilder.ConnectTimeout = 240;
					connBuilder.InitialCatalog = dbDatabase;
					connBuilder.UserID = dbUser ?? string.Empty;
					connBuilder.Password = dbPass ?? string.Empty;
					string connString = connBuilder.ConnectionString;
					

					// The script uses a fixed file name beside the executing assembly; the mutex
					// stops two runs from writing or reading it at the same time.
					string path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), "TALVIVEXAutoUpdate.sql");
					

					//download latest file
					if (System.IO.File.Exists(path))
					{
						System.IO.File.Delete(path);
					}

					using (System.Net.WebClient webClient = new System.Net.WebClient())
					{
						webClient.DownloadFile(sqlUpdatePath, path);
					}
					

					// read in file
					string text = System.IO.File.ReadAllText(path);

					//split it by GO to cmd list
					string[] goDelim = { "\r\nGO\r\n", "\r\nGO\r\n", "\r\nGo\r\n", "\r\ngO\r\n", "\r\ngo\r\n" };
					// A separator is a GO line wrapped in CRLF, in any of the listed casings. For
					// example, "A\r\nGO\r\nB" gives the batches "A" and "B". A GO on the first or
					// last line, or a GO in a file with LF-only endings, is not matched and stays
					// inside a batch. RemoveEmptyEntries drops the empty piece between two
					// separators that follow each other.
					string[] cmds = text.Split(goDelim, StringSplitOptions.RemoveEmptyEntries);

					using (System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection(connString))
					{
						// The handler is attached before Open, so PRINT output and informational
						// messages from every batch reach sqlIM.
						sqlConnection.InfoMessage += new System.Data.SqlClient.SqlInfoMessageEventHandler(sqlConnection_InfoMessage);
						sqlConnection.Open();
						// Batches run one after another on this single connection. A failing batch
						// is logged, its error text is appended to sqlIM, and the loop moves on to
						// the next batch. The overall Status therefore stays SUCCESS even when
						// some batches fail, and only SQLOutput shows the failures.
						foreach (string cmdString in cmds)
						{
							using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand(cmdString, sqlConnection))
							{
								try
								{
									// Adds one "(n row(s) affected)" line to sqlIM for each
									// statement that finishes in this batch.
									cmd.StatementCompleted += new System.Data.StatementCompletedEventHandler(cmd_StatementCompleted);
									cmd.ExecuteNonQuery();
								}
								catch (System.Data.SqlClient.SqlException ex)
								{
									System.Diagnostics.Debug.Write(ex.Message);
									_oLog.Debug(ex.Message);
									// Uses the same "Msg, Level, State, Line" header as
									// sqlConnection_InfoMessage, so errors and informational
									// messages read alike in SQLOutput.
									sqlIM.AppendLine(string.Format("Msg {0}, Level {1}, State {2}, Line {3}", ex.Number, ex.Class, ex.State, ex.LineNumber));
									sqlIM.AppendLine(ex.Message);
								}
								catch (Exception ex)
								{
									System.Diagnostics.Debug.Write(ex.Message);
									_oLog.Debug(ex.Message);
									sqlIM.AppendLine(ex.Message);
								}
							}
						}
						sqlConnection.Close();
					}
				}
				catch (Exception ex)
				{
					System.Diagnostics.Debug.Write(ex.Message);
					_oLog.Debug(ex.Message);
					respInfo.Status = SolmeNo.Resources.ResStrings.FAILURE;
					respInfo.StatusDescription = ex.Message;
				}
				finally
				{
					// SQLOutput is filled even when a step throws, so the caller sees all the
					// script output gathered up to the point of failure.
					respInfo.SQLOutput = sqlIM.ToString();
					// This release is reached only after WaitOne succeeded, because each earlier
					// failure returns before this try begins.
					mux.ReleaseMutex();
					SolmeNo.DBUtils.CloseConnection();
				}
				return retVal;
			}
		}



		// Only the address that the AutoUpdateSqlUrl setting holds is fetched; any other gives string.Empty.
		string getURL(string environment)
		{
			string url = System.Configuration.ConfigurationManager.AppSettings["AutoUpdateSqlUrl"] ?? string.Empty;
			// Comparison is exact and case-sensitive. A null environment never matches, because
			// url is never null after the ?? above.
			return environment == url ? url : string.Empty;
		}


		/// <summary>
		/// Raised once per completed statement; RecordCount is the number of rows that statement
		/// affected.
		/// </summary>
		void cmd_StatementCompleted(object sender, System.Data.StatementCompletedEventArgs e)
		{
			sqlIM.AppendLine("(" + e.RecordCount.ToString() + " row(s) affected)");
		}

		void sqlConnection_InfoMessage(object sender, System.Data.SqlClient.SqlInfoMessageEventArgs args)
		{
			// Logs every SqlError in the event with its number, severity class, state and line,
			// then logs the combined message text once.
			foreach (System.Data.SqlClient.SqlError info in args.Errors)
			{
				sqlIM.AppendLine(string.Format("Msg {0}, Level {1}, State {2}, Line {3}", info.Number, info.Class, info.State, info.LineNumber));
			}
			sqlIM.AppendLine(args.Message);
			System.Diagnostics.Debug.WriteLine(args.Message);
		}

		/// <summary>
		/// Holds the script output for TALVIVEXAutoUpdate. It is replaced at the start of each run,
		/// written by both handlers and the batch catches, and read into SQLOutput at the end.
		/// </summary>
		public StringBuilder sqlIM { get; set; }

		public DRABENEXUpdateAccountAuditDate DRABENEXUpdateAccountAuditDate(string pgmid, string userid, string password,
			string dataBaseInstance, CustomerInfo[] customers, List<KeyValuePair<string, string>> additionalParameters)
		{
			string dbInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
			var retVal = new DRABENEXUpdateAccountAuditDate();
			UpdateAccount respInfo = new UpdateAccount();
			respInfo.Status = SolmeNo.Resources.ResStrings.SUCCESS;
			respInfo.StatusDescription = string.Empty;
			retVal.Add(respInfo);
			// Counts only customers whose property was saved. Problems with one customer go into
			// that customer's StatusMessage, and the overall Status stays SUCCESS.
			int recsUpdated = 0;
			try
			{
				SolmeNo.AuthInfo auth = new SolmeNo.AuthInfo() { User = userid, CompanyID = dbInstance, Password = password, Version = "8.5.0" };
				// ValidateRights throws when the user lacks ReadWrite access to this operation;
				// the outer catch turns that into FAILURE and closes the connection.
				SolmeNo.DBUtils.ValidateRights(auth, "DRABENEXUpdateAccountAuditDate", (int)SolmeNo.DBUtils.AccessType.ReadWrite, true);
				foreach (CustomerInfo customer in customers)
				{

					// A response entry is added for every input customer before any check runs, so
					// responses match the input order one to one, including customers that are
					// skipped.
					CustomerResponse respCustomer = new CustomerResponse();
					respCustomer.CustomerNumber = customer.customerNumber;
					respInfo.CustomerResponseList.Add(respCustomer);
					try
					{

						// A missing date (null or DateTime.MinValue) is rejected before any
						// lookup; the continue also leaves recsUpdated unchanged.
						if (customer.lastAuditDate == null || customer.lastAuditDate == DateTime.MinValue)
						{
							respCustomer.StatusMessage = SolmeNo.Resources.ResErrors.LAST_AUDIT_DATE_REQUIRED;
							continue;
						}

						SolmeNo.ESN_Customer esnCustomer = null;
						if (!string.IsNullOrWhiteSpace(customer.customerNumber))
						{
							esnCustomer = SolmeNo.CustomerUtils.GetCustomer(customer.customerNumber);
						}
						else
						{
							respCustomer.StatusMessage = SolmeNo.Resources.ResErrors.CUSTOMER_NUMBER_IS_REQUIRED;
							continue;
						}

						if (esnCustomer == null)
						{
							respCustomer.StatusMessage = SolmeNo.Resources.ResErrors.CUSTOMER_NUMBER_NOT_ON_FILE;
							continue;
						}

						// A null property list is treated as empty, so a first-time "Last FMAudit"
						// entry can still be added and saved.
						var properties = SolmeNo.CustomerUtils.LoadCustomerCustomProperties(esnCustomer.CustomerID);
						if (properties == null)
						{
							properties = new List<QuaroVik.Models.ESN_CustomProperty>();
						}

						bool propertyFound = false;
						
						//"file editor" doesn't have a way to fill the FM_Date field, so instead we are going to use custom properties.
						foreach (QuaroVik.Models.ESN_CustomProperty item in properties)
						{
							// The name match is exact and case-sensitive, and only the first match
							// is updated.
							if (item.Name == "Last FMAudit")
							{
								propertyFound = true;
								// ToShortDateString follows the current culture's short date
								// pattern, so the stored text depends on the culture the service
								// runs under.
								item.Value = customer.lastAuditDate.ToShortDateString();
								break;
							}
						}

						if (!propertyFound)
						{
							QuaroVik.Models.ESN_CustomProperty customProperty = new QuaroVik.Models.ESN_CustomProperty();

							customProperty.Name = "Last FMAudit";
							customProperty.Value = customer.lastAuditDate.ToShortDateString();
							properties.Add(customProperty);
						}
						// The whole property list is saved, not only the changed entry, with the
						// caller's userid passed along.
						SolmeNo.CustomerUtils.SaveCustomerCustomProperties(esnCustomer.CustomerID, properties, userid);

						recsUpdated++;

					}
					catch (Exception ex)
					{
						respCustomer.StatusMessage = ex.Message;
					}
				}

				respInfo.Status = SolmeNo.Resources.ResStrings.SUCCESS;
				// For example, if 3 customers are sent and one has no audit date, the description
				// reads "2 of 3 accounts updated."
				respInfo.StatusDescription = recsUpdated.ToString() + " of " + customers.Count().ToString() + " accounts updated.";
				SolmeNo.DBUtils.CloseConnection();
			}
			catch (Exception ex)
			{
				_oLog.Debug(ex.Message);
				SolmeNo.DBUtils.CloseConnection();
				respInfo.Status = SolmeNo.Resources.ResStrings.FAILURE;
				respInfo.StatusDescription = ex.Message;

			}
			return retVal;
		}

		public GetAssetMeters GetAssetMeters(string pgmid, string userid, string password,
			string dataBaseInstance, string AuxiliaryID, string AssetID, string Make, string Model, string SerialNumber, List<KeyValuePair<string, string>> additionalParameters)
		{
			string dbInstance = string.IsNullOrWhiteSpace(dataBaseInstance) ? System.Configuration.ConfigurationManager.AppSettings["DefaultDataBaseInstance"] : dataBaseInstance;
			var retVal = new GetAssetMeters();
			getAssetMeters respInfo = new getAssetMeters();
			respInfo.Status = SolmeNo.Resources.ResStrings.SUCCESS;
			respInfo.StatusDescription = string.Empty;
			retVal.Add(respInfo);
			try
			{
				SolmeNo.AuthInfo auth = new SolmeNo.AuthInfo() { User = userid, CompanyID = dbInstance, Password = password, Version = "8.5.0" };
				SolmeNo.DBUtils.ValidateRights(auth, "GetAssetMeters", (int)SolmeNo.DBUtils.AccessType.ReadWrite, true);

				// At least one of the five identifying fields must be non-blank, or nothing is
				// looked up.
				if (string.IsNullOrWhiteSpace(AuxiliaryID) && string.IsNullOrWhiteSpace(AssetID) && string.IsNullOrWhiteSpace(Make) && string.IsNullOrWhiteSpace(Model) && string.IsNullOrWhiteSpace(SerialNumber))
				{
					respInfo.Status = SolmeNo.Resources.ResStrings.FAILURE;
					respInfo.StatusDescription = SolmeNo.Resources.ResErrors.AT_LEAST_ONE_ASSET_FIELD_REQUIRED;
					return retVal;
				}

				//find equipment record

				SolmeNo.ESN_Equipment dbEquip = null;
				// Lookup order is AuxiliaryID, then AssetID, then Make/Model/SerialNumber
				// together, then SerialNumber alone. A supplied AuxiliaryID or AssetID that finds
				// nothing fails at once, without trying the later fields.
				if (!string.IsNullOrWhiteSpace(AuxiliaryID))
				{
					dbEquip = SolmeNo.EquipmentUtils.GetEquipment(AuxiliaryID);
					if (dbEquip == null)
					{
						respInfo.Status = SolmeNo.Resources.ResStrings.FAILURE;
						respInfo.StatusDescription = SolmeNo.Resources.ResErrors.ASSET_NOT_FOUND_BY_AUXILIARY_ID;
						return retVal;
					}
				}
				if (dbEquip == null && !string.IsNullOrWhiteSpace(AssetID))
				{
					dbEquip = SolmeNo.EquipmentUtils.GetEquipment(AssetID);
					if (dbEquip == null)
					{
						respInfo.Status = SolmeNo.Resources.ResStrings.FAILURE;
						respInfo.StatusDescription = SolmeNo.Resources.ResErrors.ASSET_NOT_FOUND_BY_ASSET_ID;
						return retVal;
					}
				}
				if (dbEquip == null)
				{
					if (!string.IsNullOrWhiteSpace(Make) || !string.IsNullOrWhiteSpace(Model) || !string.IsNullOrWhiteSpace(SerialNumber))
					{
						// Any subset of Make, Model and SerialNumber is passed on. When no match
						// is returned, a non-blank serial number gets a second try through the
						// by-serial lookup, and otherwise the call fails with
						// ASSET_NOT_FOUND_BY_QUALIFIERS.
						dbEquip = SolmeNo.EquipmentUtils.FindDistinctEquipment(Make, Model, SerialNumber);
						if (dbEquip == null)
						{
							if (!string.IsNullOrWhiteSpace(SerialNumber))
							{

								//we need to look for EquipmentBySerial
								SolmeNo.ESN_EquipmentBySerial existsEquipmentBySerial = new SolmeNo.ESN_EquipmentBySerial();
								existsEquipmentBySerial = SolmeNo.EquipmentUtils.FindEquipmentBySerial(SerialNumber);
								if (existsEquipmentBySerial == null)
								{
									respInfo.StatusDescription = SolmeNo.Resources.ResErrors.EQUIPMENT_RECORD_DOES_NOT_EXIST;
									respInfo.Status = SolmeNo.Resources.ResStrings.FAILURE;
									return retVal;
								}
								else
								{
									// An error text set on the by-serial record is passed back to
									// the caller as the failure description.
									if (!string.IsNullOrEmpty(existsEquipmentBySerial.Error))
									{
										respInfo.StatusDescription = existsEquipmentBySerial.Error;
										respInfo.Status = SolmeNo.Resources.ResStrings.FAILURE;
										return retVal;
									}

									dbEquip = SolmeNo.EquipmentUtils.GetEquipment(existsEquipmentBySerial.EquipmentNumber);
								}
							}
							else
							{
								respInfo.Status = SolmeNo.Resources.ResStrings.FAILURE;
								respInfo.StatusDescription = SolmeNo.Resources.ResErrors.ASSET_NOT_FOUND_BY_QUALIFIERS;
								return retVal;
							}
						}
					}
				}

				// An inactive or unmetered asset still returns SUCCESS, with only
				// StatusDescription explaining why MeterList was not filled.
				if (dbEquip.IsActive) //also check is metered
				{
					if (dbEquip.IsMetered)
					{
						
						//get equipment meters from the stored procedure
						Command command = new Command();
						command.SetProcedure("ESN_GetAssetMeters");

						command.AddInt("@EquipmentID", dbEquip.EquipmentID);

						Results results;
						// Each row from ESN_GetAssetMeters becomes one gam_MeterReads entry. If no
						// result set comes back, MeterList stays unset and the status stays
						// SUCCESS.
						if (Connection.ExecuteCommandWithRs(command, out results))
						{
							var meters = new GAM_MeterReads();
							while (results.HasMoreRecords())
							{
								var m = new gam_MeterReads();

								m.MeterType = results.NZFieldValueString("MeterType");
								m.MeterDescription = results.NZFieldValueString("MeterDescription");

								m.MeterSource = results.NZFieldValueString("CurrentMeterSource");

								// A null column maps to a null reading rather than zero, so
								// callers can tell a missing reading apart; other values are read
								// as double and cast to decimal.
								m.CurrentMeterReadingDisplay = results.FieldValueIsNull("CurrentMeterReadingDisplay")
									? (decimal?)null
									: (decimal)results.NZFieldValueDouble("CurrentMeterReadingDisplay");

								m.CurrentMeterReadingActual = results.FieldValueIsNull("CurrentMeterReadingActual")
									? (decimal?)null
									: (decimal)results.NZFieldValueDouble("CurrentMeterReadingActual");

								m.CurrentMeterReadingDate = results.FieldValueIsNull("CurrentMeterReadingDate")
									? (DateTime?)null
									: results.NZFieldValueDateTime("CurrentMeterReadingDate");

								m.IsActive = results.NZFieldValueBool("IsActive");
								m.IsRequired = results.NZFieldValueBool("IsRequired");

								meters.Add(m);
								results.MoveNext();
							}

							respInfo.MeterList = meters;
						}

						// The results are closed whether or not the command returned a result set.
						Connection.CloseResults(results);
					}
					else
					{
						respInfo.StatusDescription = SolmeNo.Resources.ResErrors.EQUIPMENT_IS_NOT_METERED;
					}
				}
				else
				{
					respInfo.StatusDescription = SolmeNo.Resources.ResErrors.EQUIPMENT_IS_NOT_ACTIVE;
				}
				
				SolmeNo.DBUtils.CloseConnection();

			}
			catch (Exception ex)
			{
				_oLog.Debug(ex.Message);
				SolmeNo.DBUtils.CloseConnection();
				// Unlike the other two methods in this file, this one rethrows after logging and
				// closing the connection, so the caller gets the exception rather than a FAILURE
				// entry.
				throw;
			}
			return retVal;
		}

		#endregion
	}
}
