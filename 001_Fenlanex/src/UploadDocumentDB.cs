using FenlaNex;

namespace Fenlanex
{
    /// <summary>
    /// Keeps at most one uploaded document, since every save clears the table first.
    /// </summary>
    public class UploadDocumentDB
    {
        /// <summary>
        /// Gets or Sets DataLayer
        /// </summary>
        private DataLayer _dataLayer;

        /// <summary>
        /// UploadDocumentDB instance
        /// </summary>
        public UploadDocumentDB()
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
            _dataLayer.CreateTabel<UploadDocumentsModel>(new CreateTabel());
        }

        /// <summary>
        /// Used to Get the stored UploadDocumentsModel
        /// </summary>
        /// <returns></returns>
        public UploadDocumentsModel uploadDocumentsModels
        {
            // Reads the stored row on each access and may be null when nothing is saved.
            get
            {
                return FetchUploadDocumentsData();
            }
        }

        /// <summary>
        /// Fetch Upload Documents Data
        /// </summary>
        /// <returns></returns>
        private UploadDocumentsModel FetchUploadDocumentsData()
        {
            string query = GetSelectQueryString.GetQuery("UploadDocuments");
            return _dataLayer.FetchSingle<UploadDocumentsModel>(new Fetch(query));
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
            _dataLayer.ClearTable(new ClearTabel(), "UploadDocuments");

        }

        /// <summary>
        /// Save Upload Data
        /// </summary>
        public void SaveUploadData(UploadDocumentsModel uploadDocumentsModel)
        {
            try
            {
                // Clearing comes first, so passing null simply empties the stored document.
                ClearTable();
                if (uploadDocumentsModel != null)
                {
                    _dataLayer.Save(new Save<UploadDocumentsModel>(uploadDocumentsModel));
                }
            }
            catch
            {
            }
        }
    }
}
