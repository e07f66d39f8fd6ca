using System.Collections.Generic;
using FenlaNex;

namespace Fenlanex
{
    /// <summary>
    /// Local cache of the customer's leases, rebuilt in full on each save.
    /// </summary>
    public class LeaseDB
    {
        /// <summary>
        /// Gets or Sets DataLayer
        /// </summary>
        private DataLayer _dataLayer;

        /// <summary>
        /// LeaseDB instance
        /// </summary>
        public LeaseDB()
        {
            CreateTable();
        }

        /// <summary>
        /// Create Table
        /// </summary>
        private void CreateTable()
        {
            _dataLayer = GNDataLayer.GetNew();
            _dataLayer.EventSendResponse += DataLayer_EventSendResponse;
            _dataLayer.CreateTabel<CustomerLease>(new CreateTabel());
        }

        /// <summary>
        /// Used to Get the stored CustomerLease rows
        /// </summary>
        /// <returns></returns>
        public List<CustomerLease> CustomerLeases
        {
            // Each read goes to the database; nothing is cached in memory.
            get
            {
                return FetchLeaseData();
            }
        }

        /// <summary>
        /// Fetch Lease Data
        /// </summary>
        /// <returns></returns>
        private List<CustomerLease> FetchLeaseData()
        {
            string query = GetSelectQueryString.GetQuery("CustomerLease");
            return _dataLayer.Fetch<CustomerLease>(new Fetch(query));
        }

        /// <summary>
        /// _dataLayer of ResponseCodeEventArgs
        /// </summary>
        /// <param name="sender">sender of object</param>
        /// <param name="e">gets or sets ResponseCodeEventArgs</param>
        private void DataLayer_EventSendResponse(object sender, ResponseCodeEventArgs e)
        {

        }

        /// <summary>
        /// Clear Table
        /// </summary>
        private void ClearTable()
        {
            _dataLayer.ClearTable(new ClearTabel(), "CustomerLease");

        }

        /// <summary>
        /// Save Lease Data
        /// </summary>
        public void SaveLeaseData(CustomerLeaseResponse customerLeaseResponse)
        {
            try
            {
                // The table is cleared before inserting, so stored rows always match the last
                // response. If it fails part way, the error is swallowed and the table is left
                // partly filled.
                ClearTable();
                // A null response or a null list throws here and is swallowed after the table has
                // already been cleared.
                foreach (CustomerLease customerLease in customerLeaseResponse.CustomerLeaseList)
                {
                    _dataLayer.Save(new Save<CustomerLease>(customerLease));
                }
            }
            catch
            {
            }
        }
    }
}
