/*
 * Fetches the equipment a customer has within a date range and returns it as a collection of
 * detail rows. ESN_Equipment holds one equipment record's fields and also runs the query: it calls
 * a stored procedure with the customer number and both dates, reads each returned row into a
 * CustomerEquipmentDetail, and adds it to a CustomerEquipments collection. CustomerEquipments
 * creates its backing list only on the first add. A query with no rows therefore gives a
 * collection whose Details is null, not an empty array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QuaroVik.Models;
using DG.DB;
using DG.DB.Utils;


namespace SolmeNo
{
    public class ESN_Equipment
    {
        public int EquipmentID;
        public string EquipmentNumber;
        public bool IsMetered;
        public bool IsActive;
        public string Make;
        public string Model;
        public string SerialNumber;
        public string MacAddress;
        public string IPAddress;
        public string CustomerNumber;
        public DateTime Installdate;
        public string ContractCode;
        public string Item;
        public string TechnicianNumber;
        public string Location;
        public string ItemDescription;
        public string EquipmentCondition;
        
        public List<ESN_CustomProperty> CustomProperties { get; set; }

        /// <summary>
        /// Uses none of this object's fields, so any instance can run it. The date bounds are
        /// passed to the procedure as given, and any failure is rethrown as a plain Exception whose
        /// message is prefixed with the method name.
        /// </summary>
        public CustomerEquipments GetCustomerEquipmentWithinDates(string sCustomerNumber, DateTime dtBegDate, DateTime dtEndDate)
        {
            try
            {
                CustomerEquipments oRet = new CustomerEquipments();
                Command oCmd = new Command();

                oCmd.SetProcedure("JALDETIX_GetCustomerEquipWithinDates");
                oCmd.AddString("@vs_CustomerNumber", sCustomerNumber);
                oCmd.AddDate("@dt_begDate", dtBegDate);
                oCmd.AddDate("@dt_endDate", dtEndDate);

                Results oRS;

                // When the call reports failure no rows are read and the empty collection is
                // returned; the results are still closed below.
                if (Connection.ExecuteCommandWithRs(oCmd, out oRS))
                {
                    while (oRS.HasMoreRecords())
                    {
                        CustomerEquipmentDetail oDet = new CustomerEquipmentDetail();

                        oDet.CustomerNumber = oRS.NZFieldValueString("CustomerNumber");
                        oDet.CustomerName = oRS.NZFieldValueString("CustomerName");
                        oDet.Address = oRS.NZFieldValueString("Address");
                        oDet.City = oRS.NZFieldValueString("City");
                        oDet.State = oRS.NZFieldValueString("State");
                        oDet.Zip = oRS.NZFieldValueString("Zip");
                        oDet.Phone = oRS.NZFieldValueString("Phone");
                        oDet.EquipmentContactName = oRS.NZFieldValueString("EquipmentContactName");
                        oDet.Model = oRS.NZFieldValueString("Model");
                        oDet.SerialNumber = oRS.NZFieldValueString("SerialNumber");
                        oDet.EquipmentID = oRS.NZFieldValueID("EquipmentID");
                        oDet.EquipmentNumber = oRS.NZFieldValueString("EquipmentNumber");
                        oDet.InstallDate = oRS.NZFieldValueDateTime("InstallDate");
                        oDet.Location = oRS.NZFieldValueString("Location");
                        // The ContractCode column lands in ContractType, so the detail's field
                        // name differs from the source column.
                        oDet.ContractType = oRS.NZFieldValueString("ContractCode");
                        oDet.PrefVendorNumber = oRS.NZFieldValueString("PrefVendorNumber");
                        oDet.PrefVendorName = oRS.NZFieldValueString("PrefVendorName");
                        oDet.DefaultMeterID = oRS.NZFieldValueID("DefaultMeterID");
                        oDet.LastServiceMeterDisplay = oRS.NZFieldValueInt("LastServiceMeterDisplay");
                        oDet.LastServiceMeterDate = oRS.NZFieldValueDateTime("LastServiceMeterDate");
                        // Rows are added in the order the procedure returns them.
                        oRet.AddDetail(oDet);

                        oRS.MoveNext();
                    }
                }

                Connection.CloseResults(oRS);

                return oRet;
            }
            catch (Exception ex)
            {
                throw new Exception("JALDETIX_Meter.GetCustomerEquipmentWithinDates, " + ex.Message);
            }
        }
    }

    public class CustomerEquipments
    {
        /// <summary>
        /// Stays null until the first AddDetail, and ClearDetails resets it to null, which is why
        /// Details can return null.
        /// </summary>
        private System.Collections.ArrayList _details = null;

        public void ClearDetails()
        {
            if (_details != null) _details.Clear();
            _details = null;
        }

        /// <summary>
        /// Returns the zero-based index that ArrayList.Add gives the new item, so the first call
        /// returns 0 and the second returns 1.
        /// </summary>
        public int AddDetail(CustomerEquipmentDetail dt)
        {
            if (_details == null) _details = new System.Collections.ArrayList();

            return _details.Add(dt);
        }

        public CustomerEquipmentDetail[] Details
        {
            get
            {
                // Builds a new typed array on each read, so changing the returned array does not
                // change the stored list.
                if (_details != null) return (CustomerEquipmentDetail[])_details.ToArray(typeof(CustomerEquipmentDetail));
                return null;
            }

            set
            {
                // Clears first, so assigning null leaves the collection empty with Details reading
                // null; a non-null array, even an empty one, is copied element by element.
                ClearDetails();
                if (value != null)
                {
                    _details = new System.Collections.ArrayList();
                    foreach (CustomerEquipmentDetail dt in value) _details.Add(dt);
                }
            }
        }
    }

    /// <summary>
    /// One row of the customer-equipment query, filled column by column in
    /// GetCustomerEquipmentWithinDates.
    /// </summary>
    public class CustomerEquipmentDetail
    {
        public string CustomerNumber;
        public string CustomerName;
        public string Address;
        public string City;
        public string State;
        public string Zip;
        public string Phone;
        public string EquipmentContactName;
        public string Model;
        public string SerialNumber;
        public int EquipmentID;
        public string EquipmentNumber;
        public DateTime InstallDate;
        public string Location;
        public string ContractType;
        public string PrefVendorNumber;
        public string PrefVendorName;
        public int DefaultMeterID;
        public int LastServiceMeterDisplay;
        public DateTime LastServiceMeterDate;
    }
}
