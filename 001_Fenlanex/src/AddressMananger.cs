/*
 * Builds display address strings from address parts and fills them into service-center records.
 * SetChangesServiceCenterAddress walks a list and stores SetServiceCenterAddress's result in each
 * record's FullAddress. SetProfileAddress is a separate layout that spreads the same parts over
 * more rows. Both formatters skip any null or empty part, and the separator attached to a skipped
 * part is dropped with it.
 */
namespace Fenlanex
{
    using System;
    using System.Collections.Generic;
    using FenlaNex;
    using System.Text;

    public class AddressMananger
    {
        /// <summary>
        /// Updates the records in place and returns the same list. A null or empty list comes back
        /// unchanged, and null entries are skipped and stay null.
        /// </summary>
        public static List<ServiceCenter> SetChangesServiceCenterAddress(List<ServiceCenter> serviceCenterList)
        {

            if (serviceCenterList != null && serviceCenterList.Count > 0)
            {
                for (int serviceCenterCount = 0; serviceCenterCount < serviceCenterList.Count; serviceCenterCount++)
                {
                    ServiceCenter serviceCenter = serviceCenterList[serviceCenterCount];
                    if (serviceCenter != null)
                    {
                        serviceCenter.FullAddress = SetServiceCenterAddress(serviceCenter.AddressLine1, serviceCenter.AddressLine2, serviceCenter.City, serviceCenter.StateCode, serviceCenter.PostalCode);
                    }
                    serviceCenterList[serviceCenterCount] = serviceCenter;
                }
            }
            return serviceCenterList;
        }

        public static string SetServiceCenterAddress(string AddressLine1, string AddressLine2, string City, string StateCode, string PostalCode)
        {
            string address = string.Empty;
            try
            {
                StringBuilder sb = new StringBuilder();
                if (!string.IsNullOrEmpty(AddressLine1))
                {
                    sb.Append(AddressLine1);
                }
                if (!string.IsNullOrEmpty(AddressLine2))
                {
                    sb.Append(" " + AddressLine2);
                }
                if (!string.IsNullOrEmpty(City))
                {
                    sb.AppendLine();
                    sb.Append(City);
                }
                if (!string.IsNullOrEmpty(StateCode))
                {
                    sb.Append(", " + StateCode);
                }
                if (!string.IsNullOrEmpty(PostalCode))
                {
                    sb.Append(" " + PostalCode);
                }
                return address = sb.ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return address;
        }

        public static string SetProfileAddress(string AddressLine1, string AddressLine2, string City, string StateCode, string PostalCode)
        {
            string address = string.Empty;
            try
            {
                StringBuilder sb = new StringBuilder();
                if (!string.IsNullOrEmpty(AddressLine1))
                {
                    sb.Append(AddressLine1);
                }
                if (!string.IsNullOrEmpty(AddressLine2))
                {
                    sb.AppendLine();
                    sb.Append(" " + AddressLine2);
                }
                if (!string.IsNullOrEmpty(City))
                {
                    sb.AppendLine();
                    sb.Append(City + ", ");
                }
                if (!string.IsNullOrEmpty(StateCode))
                {
                    sb.Append(StateCode);
                }
                if (!string.IsNullOrEmpty(PostalCode))
                {
                    sb.AppendLine();
                    sb.Append(" " + PostalCode);
                }
                return address = sb.ToString();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return address;
        }
    }
}
