using System;
using System.Collections.Generic;
using System.Linq;
using FenlaNex;

namespace Fenlanex
{
    /// <summary>
    /// Keeps track of which cold-weather notices each customer has seen, stored in the
    /// ColdWeatherDetails table.
    /// </summary>
    public class ColdWeatherDetailsDB
    {
        /// <summary>
        /// Gets or Sets DataLayer
        /// </summary>
        private DataLayer _dataLayer;

        /// <summary>
        /// Gets or Sets list of ColdWeatherDetailsModels
        /// </summary>
        private List<ColdWeatherDetailsModel> coldWeatherDetailsModels;

        /// <summary>
        /// ColdWeatherDetailsDB instance
        /// </summary>
        public ColdWeatherDetailsDB()
        {
            // The table is created on construction, so every call below can assume it exists.
            CreateTable();
        }

        /// <summary>
        /// Create Table
        /// </summary>
        private void CreateTable()
        {
            _dataLayer = GNDataLayer.GetNew();
            _dataLayer.EventSendResponse += DataLayer_EventSendResponse;
            _dataLayer.CreateTabel<ColdWeatherDetailsModel>(new CreateTabel());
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
        /// Used to Get Column coldWeatherDetailsModels
        /// </summary>
        /// <returns></returns>
        public ColdWeatherDetailsModel GetColdWeatherDetailsData()
        {
            string query = GetSelectQueryString.GetQuery("ColdWeatherDetails");
            // Returns one row from the whole table with no customer filter, so with several
            // customers stored the row is not tied to any one of them.
            return _dataLayer.FetchSingle<ColdWeatherDetailsModel>(new Fetch(query));
        }

        /// <summary>
        /// Used to Get List of ColdWeatherDetailsModels
        /// </summary>
        public void GetColdWeatherDetailList()
        {
            string query = GetSelectQueryString.GetQuery("ColdWeatherDetails");
            // Loads every row into coldWeatherDetailsModels; the two lookups below filter in
            // memory.
            coldWeatherDetailsModels = _dataLayer.Fetch<ColdWeatherDetailsModel>(new Fetch(query));
        }

        /// <summary>
        ///  Clear  Table ColdWeatherDetails
        /// </summary>
        private void ClearTable()
        {
            _dataLayer.ClearTable(new ClearTabel(), "ColdWeatherDetails");
        }

        /// <summary>
        ///  This is used to Save DataBase
        /// </summary>
        /// <param name="coldWeatherDetailsModel">This parameter used to Save ColdWeatherDetailsModel Model data During insert</param>
        public void SaveColdWeatherDetails(ColdWeatherDetailsModel coldWeatherDetailsModel)
        {
            _dataLayer.SaveWithoutReplace<ColdWeatherDetailsModel>
                (new Save<ColdWeatherDetailsModel>(coldWeatherDetailsModel));
        }

        /// <summary>
        /// This is used to Update DataBase
        /// </summary>
        /// <param name="coldWeatherDetailsModel">This parameter used to Update ColdWeatherDetailsModel Model Data During Update</param>
        public void UpdateColdWeatherDetails(ColdWeatherDetailsModel coldWeatherDetailsModel)
        {
            _dataLayer.Update<ColdWeatherDetailsModel>
                (new Update<ColdWeatherDetailsModel>(coldWeatherDetailsModel));
        }

        /// <summary>
        /// Returns null when the table is empty or no row matches both IDs.
        /// </summary>
        public ColdWeatherDetailsModel GetColdWeatherDetailsbyCustomerID(int CustomerID, int MessageID)
        {
            GetColdWeatherDetailList();

            if (coldWeatherDetailsModels != null && coldWeatherDetailsModels.Count > 0)
            {
                return coldWeatherDetailsModels.Where(
                    rc => rc.CustomerID == CustomerID && rc.MessageID == MessageID).FirstOrDefault();
            }

            return null;
        }

        /// <summary>
        /// Get the ColdWeatherDetailsExist int MessageID, int CustomerID
        /// </summary>
        /// <returns></returns>
        private bool ColdWeatherDetailsExist(int MessageID, int CustomerID)
        {
            try
            {
                GetColdWeatherDetailList();
                if (coldWeatherDetailsModels != null && coldWeatherDetailsModels.Count > 0)
                {
                    ColdWeatherDetailsModel cold = coldWeatherDetailsModels.Where(
                        rc => rc.MessageID == MessageID && rc.CustomerID == CustomerID).FirstOrDefault();

                    if (cold != null)
                    {
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return false;
        }

        ///<summary>
        ///  SaveAndUpdateColdWeatherDetails used to  SaveAndUpdateColdWeatherDetails on ColdWeatherDetailsModel for Dashboard And Account Blance
        /// </summary>
        public void SaveAndUpdateColdWeatherDetails(int MessageID, int CustomerID)
        {
            // Zero for either ID means no real notice or customer, so nothing is written.
            if (MessageID != 0 && CustomerID != 0)
            {

                // The table is read twice here, once to test and once to fetch the row.
                if (ColdWeatherDetailsExist(MessageID, CustomerID))
                {
                    ColdWeatherDetailsModel coldWeatherDetailsModel = GetColdWeatherDetailsbyCustomerID(CustomerID, MessageID);
                    // A second call for the same pair marks the notice as shown; the first call
                    // only records it as unseen.
                    coldWeatherDetailsModel.IsPopUpDisplayed = true;
                    coldWeatherDetailsModel.CustomerID = CustomerID;
                    coldWeatherDetailsModel.MessageID = MessageID;

                    UpdateColdWeatherDetails(coldWeatherDetailsModel);
                }
                else
                {
                    // New rows start unshown so the pop-up appears once before the next call flips
                    // the flag.
                    ColdWeatherDetailsModel coltWeatherDetailsModel = new ColdWeatherDetailsModel()
                    {
                        CustomerID = CustomerID,
                        MessageID = MessageID,
                        IsPopUpDisplayed = false
                    };
                    // This insert does not replace an existing row, which the existence check
                    // above has ruled out.
                    SaveColdWeatherDetails(coltWeatherDetailsModel);
                }
            }
        }
    }
}
