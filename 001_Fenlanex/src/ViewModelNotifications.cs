/*
 * Fetches the user's notifications and turns them into a flat list of date headings and detail
 * rows, with an optional seasonal notice on top. GetAccountData loads the stored Account, and
 * GetNotificationListServiceCallAsync checks connectivity and starts the post. The service's
 * ServiceEvent handler rebuilds ListItemNotifications on success. It clears the list, prepends a
 * heading and row built from Account's seasonal title and text when both are present, then appends
 * the server items grouped by day. OpeartaionEvent is raised after every reply, whether or not the
 * list was rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace FenlaNex
{
    public class ViewModelNotifications
    {
        //fields
        private readonly NotificationsServices _notificationsServices;

        //public var
        public event EventHandler<OperationEventArgs> OpeartaionEvent;
        /// <summary>
        /// Must be loaded by GetAccountData before a reply arrives, or the seasonal notice is not
        /// added.
        /// </summary>
        public Account Account;
        /// <summary>
        /// Rebuilt in place on each successful reply, so a caller holding this list reference sees
        /// the new contents.
        /// </summary>
        public List<ListItemNotification> ListItemNotifications;
        public Response<NotificationsResponseModel> NotificationsAPIResponse;
        public Response<NotificationStatusResponseModel> NotificationStatusAPIResponse;

        //constructor
        public ViewModelNotifications()
        {
            // Created here so callers see an empty list rather than null before the first reply.
            ListItemNotifications = new List<ListItemNotification>();
            _notificationsServices = new NotificationsServices();
            _notificationsServices.ServiceEvent += NotificationsServices_ServiceEvent;
        }

        /// <summary>
        /// GetAccountData
        /// </summary>
        public void GetAccountData()
        {
            try
            {
                var accountDb = new AccountDB();
                // Any exception is only logged, and Account keeps its previous value.
                Account = accountDb.Account;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// GetNotificationListServiceCallAsync check internet availability
        /// </summary>
        /// <param name="notificationsModel"></param>
        public void GetNotificationListServiceCallAsync(NotificationsModel notificationsModel)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                // Not awaited; the rebuilt list and the event come later from
                // NotificationsServices_ServiceEvent.
                Console.WriteLine(ServiceCallAsync(notificationsModel));
            }
            else
            {
                // Offline is reported with operation value 3 and result 1, and the list is left
                // unchanged.
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, AppConstant.SORRY_NOT_CONNECTED_TO_INTERNET, 3, 1);
            }
        }

        /// <summary>
        /// ServiceCallAsync call Api Notifications
        /// </summary>
        /// <param name="notificationsModel"></param>
        /// <returns></returns>
        public async Task ServiceCallAsync(NotificationsModel notificationsModel)
        {
            await _notificationsServices.PostNotifications(notificationsModel, AppConstant.SERVICE_TYPE);
        }


        /// <summary>
        /// NotificationsServices_ServiceEvent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NotificationsServices_ServiceEvent(object sender, ServiceEventArgs e)
        {
            NotificationsAPIResponse = _notificationsServices.ApiResponse;
            try
            {
                // On a failed result or null DATA the previous list is kept as it was, but the
                // event below still fires.
                if (e.Result == 0 && NotificationsAPIResponse.DATA != null)
                {
                    // Clearing first stops each reply from stacking another copy of the seasonal
                    // notice and the server items.
                    ListItemNotifications.Clear();
                    // Called before AddRange so the seasonal heading and row come ahead of the
                    // server items.
                    AddNotificationItemForColdWeather();
                    ListItemNotifications.AddRange(SetNotificationData(NotificationsAPIResponse.DATA));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            finally
            {
                // In finally so subscribers hear about every reply, including one whose processing
                // threw; the service's result is forwarded unchanged even then.
                EventInvoke.Instance.SetViewModelEventArg(OpeartaionEvent, e.Message, 1, e.Result);
            }
        }

        /// <summary>
        /// SetNotificationData
        /// </summary>
        /// <param name="notificationsResponseData"></param>
        /// <returns></returns>
        private List<ListItemNotification> SetNotificationData(NotificationsResponseModel notificationsResponseData)
        {
            List<ListItemNotification> notifications = new List<ListItemNotification>();

            //get the new items to insert into the existing items
            try
            {
                if (notificationsResponseData != null)
                {
                    if (notificationsResponseData.getNotificationLists != null && notificationsResponseData.getNotificationLists.Count > 0)
                    {
                        // Sorts by calendar day only, ignoring the time of day. OrderBy is stable,
                        // so items on the same day keep their server order.
                        var notificationsList = notificationsResponseData.getNotificationLists.OrderBy(x => x.CreateDate.Date);
                        // One entry per day from the sorted sequence. For server items on days 2,
                        // 1, 2 the output is heading 1 and its item, then heading 2 with the first
                        // and third items.
                        var notificationDates = notificationsList.Select(x => x.CreateDate.Date).Distinct().ToList();
                        foreach (var item in notificationDates)
                        {
                            //add the heading
                            notifications.Add(new NotificationHeading() { heading = item });

                            //get items that match this day
                            var dayItems = notificationsList.Where(rc => rc.CreateDate.Date == item).ToList();

                            //add in the order items
                            foreach (var order in dayItems)
                            {
                                notifications.Add(new NotificationDetails() { notification = order });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure part-way returns the rows built so far.
                Console.WriteLine(ex.Message);
            }
            return notifications;
        }

        /// <summary>
        /// AddNotificationItemForColdWeather
        /// </summary>
        public void AddNotificationItemForColdWeather()
        {
            try
            {
                var coldWeatherNotificationsList = new List<ListItemNotification>();
                // Both the seasonal title and the seasonal text must be non-empty; otherwise
                // nothing is added. The heading uses the current time rather than a server date.
                if (Account != null && !string.IsNullOrEmpty(Account.SeasonalTitle) && !string.IsNullOrEmpty(Account.SeasonalText))
                {
                    //add the heading
                    coldWeatherNotificationsList.Add(new NotificationHeading() { heading = DateTime.Now });

                    //add the item
                    var coldWeatherNotification = new Notification()
                    {
                        Title = Account.SeasonalTitle,
                        Description = Account.SeasonalText
                    };

                    //add in the order notifications
                    coldWeatherNotificationsList.Add(new NotificationDetails() { notification = coldWeatherNotification });
                    // Inserting from index 0 puts the heading and then the row at the very top,
                    // ahead of anything already in the list. Calling this method twice adds the
                    // pair twice.
                    int itemIndex = 0;
                    foreach (var item in coldWeatherNotificationsList)
                    {
                        ListItemNotifications.Insert(itemIndex, item);
                        itemIndex++;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }
    }

}
