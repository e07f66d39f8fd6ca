/*
 * Posts an info-tile request, replaces the locally stored tiles with those returned and reports
 * through ServiceEvent. The constructor creates the local InfoTile table before any post. After a
 * 200 body is parsed, SaveInfoTileData clears the table and saves each returned tile. Non-200
 * statuses go to ServiceStatus.CheckStatusCode. A Result 0 from that ServiceStatus's
 * OpeartaionEvent posts the stored model again.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using FenlaNex;
using Fenlanex;

namespace FenlaNex
{
    public class InfoTilesServices
    {
        private ServiceEventArgs _serviceEventArg;
        private readonly ApiHelper _apiHelper;
        /// <summary>
        /// Built once per type from the base address and the info-tile path.
        /// </summary>
        private static readonly string _baseApiURL = string.Concat(Api.BASE_ADDRESS, AppConstant.InfoTile);
        private int _callTokenType;
        private InfoTileModel _infoTileModel;
        public Response<InfoTileResponseModel> ApiResponse { get; set; }
        private readonly ServiceStatus _serviceStatus;
        private DataLayer _dataLayer;

        public event EventHandler<ServiceEventArgs> ServiceEvent;

        public InfoTilesServices()
        {
            _apiHelper = new ApiHelper();
            _serviceEventArg = new ServiceEventArgs();
            _serviceStatus = new ServiceStatus();
            _serviceStatus.OpeartaionEvent += ServiceStatus_OpeartaionEventAsync;
            // Runs in the constructor, so the table exists before the first save.
            CreateTable();
        }

        /// <summary>
        /// Creates a fresh data layer, subscribes its response event and creates the InfoTile
        /// table.
        /// </summary>
        private void CreateTable()
        {
            _dataLayer = GNDataLayer.GetNew();
            _dataLayer.EventSendResponse += DataLayer_EventSendResponse;
            _dataLayer.CreateTabel<InfoTile>(new CreateTabel());
        }

        public async Task PostInfoTiles(InfoTileModel infoTileModel, int tokenCallingType)
        {
            _callTokenType = tokenCallingType;
            HttpResponseMessage responseMessage = null;
            try
            {
                _infoTileModel = infoTileModel;
                ApiResponse = new Response<InfoTileResponseModel> { Status = false };
                responseMessage = await _apiHelper.InvokePostAPI<InfoTileModel>(_baseApiURL, infoTileModel);
                if (responseMessage.StatusCode == HttpStatusCode.OK)
                {
                    ApiResponse = await ResponseContent<InfoTileResponseModel>.ResponseContentAsync(responseMessage);
                    _serviceEventArg = ResponseContent<InfoTileResponseModel>.SetResponseResult(ApiResponse);
                    // Runs before the early return. If it throws, for example when DATA is null,
                    // the catch swaps the parsed result for the default failure, and finally
                    // reports that instead.
                    SaveInfoTileData();
                    // Return still runs finally, which raises ServiceEvent.
                    return;
                }
                _serviceEventArg = _serviceStatus.CheckStatusCode(responseMessage, _serviceEventArg, tokenCallingType);
            }
            catch (Exception)
            {
                // Any exception, including one from saving tiles, gives Result 1 and the default
                // message. It is raised here only when no response exists.
                _serviceEventArg = new ServiceEventArgs { Message = AppConstant.DEFUAULT_SERVICES_MESSAGE, Result = 1 };
                if (responseMessage == null)
                {
                    ServiceEvent(this, _serviceEventArg);
                }
            }
            finally
            {
                if (responseMessage != null)
                {
                    if (responseMessage.StatusCode != HttpStatusCode.Unauthorized)
                    {
                        ServiceEvent(this, _serviceEventArg);
                    }
                }
            }
            return;
        }

        private void ClearTable()
        {
            _dataLayer.ClearTable(new ClearTabel(), "infotile");
        }

        /// <summary>
        /// Clears the table first, so a null or empty tile list leaves it empty. A list of three
        /// tiles leaves exactly those three saved, one Save call each.
        /// </summary>
        private void SaveInfoTileData()
        {
            ClearTable();
            if (ApiResponse.DATA.infoTiles != null && ApiResponse.DATA.infoTiles.Count > 0)
            {
                foreach (var data in ApiResponse.DATA.infoTiles)
                {
                    _dataLayer.Save(new Save<InfoTile>(data));
                }
            }
        }

        /// <summary>
        /// Appends a tile that copies the image path of the second returned tile, so the list must
        /// hold at least two entries.
        /// </summary>
        private void AddDeInstall()
        {
            ApiResponse.DATA.infoTiles.Add(new InfoTile()
            {
                Description = "Device Removal",
                Title = "Device Removal",
                ImagePath = ApiResponse.DATA.infoTiles[1].ImagePath
            });
        }

        /// <summary>
        /// Resends on Result 0 when a model has been stored, reusing the last token type.
        /// </summary>
        private async void ServiceStatus_OpeartaionEventAsync(object sender, OperationEventArgs e)
        {
            if (e.Result == 0)
            {
                if (_infoTileModel != null)
                {
                    await ReServiceCallAsync(_infoTileModel);
                }
            }
        }
        private async Task ReServiceCallAsync(InfoTileModel infoTileModel)
        {
            await PostInfoTiles(infoTileModel, _callTokenType);
        }

        /// <summary>
        /// Subscribed in CreateTable; responses from the data layer are ignored.
        /// </summary>
        private void DataLayer_EventSendResponse(object sender, ResponseCodeEventArgs e)
        {
        }
    }
}
