using System;
using System.Data;
using System.Web;
using System.Diagnostics;

using DG.DB;

namespace DG.DB.Utils
{
	public class General
	{

        /// <summary>
        /// Wraps a database name in brackets so it is treated as a single identifier.
        /// </summary>
        private static string QuoteIdentifier ( string sName )
        {
            // Closing brackets are doubled, e.g. a]b becomes [a]]b], so the name cannot end the
            // bracketed identifier early.
            return "[" + ( sName ?? "" ).Replace ( "]", "]]" ) + "]";
        }

        public static void CreateDatabase (string strDatabase)
        {
            CreateDatabase(strDatabase, "", 0, "", 0);
        }

        /// <summary>
        /// Only the name goes into the statement; the device file names and sizes are accepted but
        /// not put into the SQL.
        /// </summary>
        public static void CreateDatabase(string strDatabase, string strDataDeviceFilename, int lDataSize, string strLogDeviceFilename, int lLogSize)
        {
            try
            {
                string sSQL = string.Empty;

                // Create Database
                sSQL = "CREATE DATABASE " + QuoteIdentifier(strDatabase) + "\r\n";

                DG.DB.Connection.Execute(sSQL);
            }
            catch (Exception ex)
            {
                // Any failure is wrapped so the caller gets the disk-space and device hint along
                // with the cause.
                throw new DG.Exceptions.InformationalException("Database could not be created.  Ensure that you have sufficient disk space on the destination drives, that the destination paths exist, and that the data and log devices do not already exist.  If there is insufficient disk space, you will need to manually delete the data and/or log device files before attempting to re-create the database.", ex);
            }
        }

        public static bool DatabaseExists ( string strDatabaseName )
        {
            Results ors = null;
            bool bRetVal = false;

            // The name is bound as a parameter; the check returns true when the query returns a
            // row.
            SQLString sSQL = new SQLString ( "SELECT 1 FROM master..sysdatabases WHERE name = [@DB]" );
            sSQL.addString ( "@DB", strDatabaseName );
            if ( DG.DB.Connection.ExecuteSQLStringWithRs ( sSQL, out ors ) )
            {
                bRetVal = true;
            }

            DG.DB.Connection.CloseResults ( ors );

            return bRetVal;
        }

        public static void DropDatabase(string strDatabase, bool bKillConnections)
        {
            string sSQL = string.Empty;
            Results ors = null;

            if ( bKillConnections )
            {
                // Lists every session on the database except those whose host process is this one,
                // so the current program does not kill its own connection.
                sSQL = "select spid from master..sysprocesses where dbid = db_id (" + Basic.SQLQuotedString(strDatabase) + ") AND hostprocess<>" + Process.GetCurrentProcess().Id.ToString();
                if (DG.DB.Connection.GetResults(sSQL, ref ors))
                {
                    while (ors.HasMoreRecords())
                    {

                        // Kill it!
                        sSQL = "kill " + ors.FieldValueInt(0);
                        // Each session is killed before the DROP below, which would fail while the
                        // database is in use.
                        DG.DB.Connection.Execute(sSQL);

                        // Move next!
                        ors.MoveNext();
                    }
                }

                DG.DB.Connection.CloseResults(ors);
            }

            // Just drop it, if it exists!
            sSQL = "SELECT * FROM master..sysdatabases WHERE name = " + Basic.SQLQuotedString ( strDatabase );
            if ( DG.DB.Connection.GetResults ( sSQL, ref ors ) )
            {
                sSQL = "DROP DATABASE " + QuoteIdentifier(strDatabase);
                DG.DB.Connection.Execute(sSQL);

            }
            
            DG.DB.Connection.CloseResults ( ors );


        }

        public static void DropDatabase(string strDatabase)
        {
            DropDatabase(strDatabase, false);
        }


		/// <summary>
		/// Gets the current server date.
		/// </summary>
		/// <returns></returns>		
		public static DateTime GetServerDate ()
		{
			Command Comm = new Command ();

			Comm.SetProcedure ( "Co_GetDate", 1 );

			// The procedure fills the output parameter; the DateNull input is only a placeholder
			// for the OUT slot.
			Comm.AddDateTime ( "@rd_Date", Basic.DateNull, DG.DB.Command.ParameterDirection.OUT );

			Connection.ExecuteCommand ( Comm );
			 		
			return Comm.ParameterDateTime ( 0 );


		}
		
		/// <summary>
		/// Determines whether a SQL Select would contain the result of the given value in the given field.
		/// </summary>
		/// <param name="strField"></param>
		/// <param name="strTable"></param>
		/// <param name="strWhere"></param>
		/// <param name="vOriginalID"></param>
		/// <returns></returns>
		public static bool ValidateUnique ( string strField, string strTable, string strWhere, int vOriginalID )
		{
			return ValidateUnique ( strField, strTable, strWhere, vOriginalID.ToString () );
		}
		
		/// <summary>
		/// Determines whether a SQL Select would contain the result of the given value in the given field.
		/// </summary>
		/// <param name="strField"></param>
		/// <param name="strTable"></param>
		/// <param name="strWhere"></param>
		/// <param name="vOriginalID"></param>
		/// <returns></returns>
		public static bool ValidateUnique ( string strField, string strTable, string strWhere, string vOriginalID )
		{

			object result = null;

			bool bIsItZero = false;

			// Null, empty and "0" all mean a new record, so any existing match counts as a
			// conflict.
			if ( vOriginalID == null )
			{
				bIsItZero = true;
			}
			else
			{
				if ( vOriginalID == "" )
				{
					bIsItZero = true;
				}

				if ( vOriginalID == "0" )
				{
					bIsItZero = true;
				}

			}

			// No old value was provided - see if this one already exists..
			if ( bIsItZero )
			{


				result = Connection.GetSingleDBValueObject ( strField, strTable, strWhere );

				return System.Convert.IsDBNull ( result );
				
			}
			else
			{
				// An old value was provided - see if the conflicting record is the same
				// as the old one!  If so, we're OK.
			
				result = Connection.GetSingleDBValueObject ( strField, strTable, strWhere );
				if  ( System.Convert.IsDBNull ( result ) )
				{
					return true;
				}
				else
				{
					// A string comparison: "007" will not equal a stored 7.
					if  ( result.ToString () == vOriginalID )
					{
						return true;
					}
				}


				return false;
			}			
			
		}		


	}
}
