
/*
 * Stores a single knowledge-center record locally, replacing the table's contents on each save.
 * The constructor creates the table. SaveKnowledgeCenter clears the table and then saves the
 * record taken from a dashboard response. Every read of KnowledgeCenterData runs a new query and
 * returns one record through FetchSingle.
 */
namespace FenlaNex.DBoperation
{
    public class KnowledgeCenterDB
    {
        private DataLayer _dataLayer;

        public KnowledgeCenterResponse KnowledgeCenterData
        {
            get
            {
                return GetknowledgeCenterData();
            }
        }

        public KnowledgeCenterDB() // default constructor
        {
            CreateTable();
        }

       private void CreateTable() // to create the table
        {
            _dataLayer = GNDataLayer.GetNew();
            _dataLayer.EventSendResponse += DataLayer_EventSendResponse;
            _dataLayer.CreateTabel<KnowledgeCenterResponse>(new CreateTabel());
        }

        private void DataLayer_EventSendResponse(object sender, ResponseCodeEventArgs e)
        {
        }

        public KnowledgeCenterResponse GetknowledgeCenterData()
        {
            string queryString = GetSelectQueryString.GetQuery(ConstKnowledgeCenter.TableName);
            return _dataLayer.FetchSingle<KnowledgeCenterResponse>(new Fetch(queryString));
        }

        private void ClearTable()
        {
            _dataLayer.ClearTable(new ClearTabel(), ConstKnowledgeCenter.TableName);
        }

        public void SaveKnowledgeCenter(DashboardResponseModel signInResponseModel) // to save the data in database
        {
            // Clearing first leaves only the new record afterwards; if the save or the property
            // read throws, the table is left empty.
            ClearTable();
            _dataLayer.Save(new Save<KnowledgeCenterResponse>(signInResponseModel.KnowledgeCenterResponse));
        }
    }
}
