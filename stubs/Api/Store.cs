// Stand-in for the company's REST API: the state the replacement keeps in memory (users, customers and
// their accounts, leases, statements, notifications, service centres, tokens), seeded from seed.json.
using System.Globalization;
using System.Security.Cryptography;
using Fenlanex;
using FenlaNex;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FenlanexApi
{
    /// <summary>
    /// Everything the replacement knows, loaded from the seed file and changed by the routes.
    /// Routes lock the store while they read or change it.
    /// </summary>
    public class Store
    {
        /// <summary>
        /// Lifetime of an access token, in seconds (sent as expires_in).
        /// </summary>
        public const int TokenSeconds = 86400;

        //fields
        readonly Dictionary<string, Token> _accessTokens = new Dictionary<string, Token>();
        readonly Dictionary<string, Token> _refreshTokens = new Dictionary<string, Token>();
        int _lastId = 5000;

        public Seed Data { get; private set; }

        /// <summary>
        /// Hosted-page tickets (payment, card update, signing) by ticket id.
        /// </summary>
        public Dictionary<string, Ticket> Tickets { get; } = new Dictionary<string, Ticket>();

        /// <summary>
        /// Reads the seed file. Each customer's "Account" is laid over "AccountDefaults"; dates may
        /// be written "today", "today+N" or "today-N" (days from the start of the replacement).
        /// </summary>
        public static Store Load(string path)
        {
            JObject seed = JObject.Parse(File.ReadAllText(path));
            foreach (JObject customer in seed["Customers"].Cast<JObject>())
            {
                JObject account = (JObject)seed["AccountDefaults"].DeepClone();
                account.Merge(customer["Account"]);
                customer["Account"] = account;
            }
            JsonSerializer serializer = JsonSerializer.Create(new JsonSerializerSettings { Converters = { new RelativeDateConverter() } });
            Store store = new Store { Data = seed.ToObject<Seed>(serializer) };
            foreach (Customer customer in store.Data.Customers)
            {
                customer.Account.CustomerID = customer.CustomerID;
                customer.Address.CustomerID = customer.CustomerID;
                ServiceCenter center = store.Data.ServiceCenters.FirstOrDefault(c => c.ServiceCenterID == customer.Account.ServiceCenterID);
                if (center != null)
                {
                    store.MoveTo(customer, center);
                }
            }
            return store;
        }

        /// <summary>
        /// A new number for leases, transactions and work orders.
        /// </summary>
        public int NextId()
        {
            return ++_lastId;
        }

        public User FindUser(string email)
        {
            return Data.Users.FirstOrDefault(u => string.Equals(u.EmailAddress, email?.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        public Customer FindCustomer(int customerId)
        {
            return Data.Customers.FirstOrDefault(c => c.CustomerID == customerId);
        }

        public List<Customer> CustomersOf(User user)
        {
            return user.CustomerIDs.Select(FindCustomer).Where(c => c != null).ToList();
        }

        /// <summary>
        /// The user who owns the customer's web account, or null when it has none yet.
        /// </summary>
        public User OwnerOf(Customer customer)
        {
            return Data.Users.FirstOrDefault(u => u.CustomerIDs.Contains(customer.CustomerID));
        }

        /// <summary>
        /// Sign-up identifiers: customer id with date of birth, or else last four of SSN with
        /// billing zip.
        /// </summary>
        public Customer Identify(int customerId, string dob, string last4Ssn, string postalCode)
        {
            if (customerId != -1)
            {
                Customer customer = FindCustomer(customerId);
                DateTime? entered = ParseDate(dob);
                return customer != null && entered != null && entered == ParseDate(customer.DOB) ? customer : null;
            }
            return Data.Customers.FirstOrDefault(c => c.Last4SSN == last4Ssn && c.BillingPostalCode == postalCode?.Trim());
        }

        /// <summary>
        /// Issues a token pair for a user, or for the app itself when user is null.
        /// </summary>
        public Token Issue(User user)
        {
            Token token = new Token { AccessToken = NewSecret(), RefreshToken = NewSecret(), User = user, Expires = DateTime.UtcNow.AddSeconds(TokenSeconds) };
            _accessTokens[token.AccessToken] = token;
            _refreshTokens[token.RefreshToken] = token;
            return token;
        }

        /// <summary>
        /// A fresh access token for a known refresh token; the refresh token stays valid, so two
        /// renewals started together both succeed.
        /// </summary>
        public Token Renew(string refreshToken)
        {
            if (refreshToken == null || !_refreshTokens.TryGetValue(refreshToken, out Token token))
            {
                return null;
            }
            _accessTokens.Remove(token.AccessToken);
            token.AccessToken = NewSecret();
            token.Expires = DateTime.UtcNow.AddSeconds(TokenSeconds);
            _accessTokens[token.AccessToken] = token;
            return token;
        }

        /// <summary>
        /// The token behind an "Authorization: Bearer ..." header, or null when it is missing,
        /// unknown or expired.
        /// </summary>
        public Token FindToken(string authorization)
        {
            const string bearer = "Bearer ";
            if (authorization == null || !authorization.StartsWith(bearer, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            return _accessTokens.TryGetValue(authorization.Substring(bearer.Length).Trim(), out Token token) && token.Expires > DateTime.UtcNow ? token : null;
        }

        /// <summary>
        /// Points the account at a service centre and copies the centre's details onto it.
        /// </summary>
        public void MoveTo(Customer customer, ServiceCenter center)
        {
            Account account = customer.Account;
            account.ServiceCenterID = center.ServiceCenterID;
            account.SVCName = center.ServiceCenterName;
            account.SVCAddressLine1 = center.AddressLine1;
            account.SVCAddressLine2 = center.AddressLine2;
            account.SVCCity = center.City;
            account.SVCStateCode = center.StateCode;
            account.SVCPostalCode = center.PostalCode;
            account.PhoneNumber = center.PhoneNumber;
            account.Latitude = center.Latitude;
            account.Longitude = center.Longitude;
        }

        /// <summary>
        /// Adds a charge (positive) or credit (negative) to the account's balances and statement.
        /// </summary>
        public AccountStatement Post(Customer customer, string description, decimal amount, string type)
        {
            AccountStatement statement = new AccountStatement
            {
                StatementDate = DateTime.Now,
                StatementDescription = description,
                TransactionType = type,
                Reference = NextId().ToString(CultureInfo.InvariantCulture),
                Charge = amount > 0 ? amount : 0,
                Credit = amount < 0 ? -amount : 0
            };
            customer.Statements.Add(statement);
            // A payment beyond the balance (the removal fees) is kept as a credit for the removal.
            customer.DepositCredit += Math.Max(0, -(customer.Account.AccountBalance + amount));
            customer.Account.AccountBalance = Math.Max(0, customer.Account.AccountBalance + amount);
            customer.Account.TotalDue = Math.Max(0, customer.Account.TotalDue + amount);
            return statement;
        }

        /// <summary>
        /// The account as the dashboard sends it: alerts, notification count and owner worked out
        /// from the current state.
        /// </summary>
        public Account AccountFor(Customer customer, User user)
        {
            Account account = customer.Account;
            DateTime today = DateTime.Today;
            List<StopSignAlert> alerts = new List<StopSignAlert>();
            if (account.AccountBalance > 0 && account.NextPaymentDueDate.Date < today)
            {
                alerts.Add(new StopSignAlert { AlertCode = 2, AlertDescription = "Payment overdue" });
            }
            if (customer.Leases.Any(l => !l.IsLeaseReceived))
            {
                alerts.Add(new StopSignAlert { AlertCode = 3, AlertDescription = "Lease not signed" });
            }
            CustomerLease lastSigned = customer.Leases.Where(l => l.IsLeaseReceived).OrderBy(l => l.LeaseEndDate).LastOrDefault();
            if (lastSigned != null && lastSigned.LeaseEndDate.Date < today)
            {
                alerts.Add(new StopSignAlert { AlertCode = 4, AlertDescription = "Lease expired" });
            }
            if (customer.OverdueEquipment)
            {
                alerts.Add(new StopSignAlert { AlertCode = 6, AlertDescription = "Overdue equipment" });
            }
            if (account.NextCalibrationDate != DateTime.MinValue && account.NextCalibrationDate.Date <= today)
            {
                alerts.Add(new StopSignAlert { AlertCode = 7, AlertDescription = "Calibration past due" });
            }
            account.StopSignAlerts = alerts;
            account.UserID = user.UserID;
            account.NotificationCount = customer.Notifications.Count(n => n.StatusCode < Notice.Read);
            return account;
        }

        /// <summary>
        /// Dates typed by users: M/d/yyyy or M-d-yyyy.
        /// </summary>
        public static DateTime? ParseDate(string text)
        {
            string[] formats = { "M/d/yyyy", "MM/dd/yyyy", "M-d-yyyy", "MM-dd-yyyy", "yyyy-MM-dd" };
            return DateTime.TryParseExact(text?.Trim(), formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date) ? date : null;
        }

        static string NewSecret()
        {
            return Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
        }
    }

    /// <summary>
    /// Shape of seed.json.
    /// </summary>
    public class Seed
    {
        public AppVersionInfo AppVersion { get; set; }
        public KnowledgeCenterResponse KnowledgeCenter { get; set; }
        public List<InfoTile> InfoTiles { get; set; }
        /// <summary>
        /// State code → state name (user manuals, maintenance documents).
        /// </summary>
        public Dictionary<string, string> States { get; set; }
        /// <summary>
        /// Calibration message per calibration type 1..6; {date} is replaced by the next
        /// calibration date. The past-due ones (5, 6) are HTML in the four pieces the app's
        /// calibration review splits: &lt;p&gt;a&lt;br&gt;b&lt;br&gt;c&lt;/p&gt;&lt;br&gt;d.
        /// </summary>
        public Dictionary<int, string> CalibrationMessages { get; set; }
        public List<DeInstallQuestionAnswerDetail> DeInstallSteps { get; set; }
        public List<ServiceCenter> ServiceCenters { get; set; }
        /// <summary>
        /// Known zip codes with their state and position, for the service-centre search.
        /// </summary>
        public Dictionary<string, ZipCode> ZipCodes { get; set; }
        public List<User> Users { get; set; }
        public List<Customer> Customers { get; set; }
    }

    public class AppVersionInfo
    {
        public string Latest { get; set; }
        public string Minimum { get; set; }
        public string AppLink { get; set; }
    }

    public class ZipCode
    {
        public string StateCode { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }

    /// <summary>
    /// A web login; it owns one or more customers.
    /// </summary>
    public class User
    {
        public string UserID { get; set; }
        public string EmailAddress { get; set; }
        public string Password { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public bool IsEmailValidated { get; set; }
        public bool IsPasswordChangeRequired { get; set; }
        public string ValidationCode { get; set; }
        public List<int> CustomerIDs { get; set; } = new List<int>();
        /// <summary>
        /// Phones by device id: push token, OS and the notification preference.
        /// </summary>
        public Dictionary<string, Device> Devices { get; set; } = new Dictionary<string, Device>();
    }

    public class Device
    {
        public string Token { get; set; }
        public string DeviceOS { get; set; }
        public bool IsSubscribed { get; set; } = true;
    }

    /// <summary>
    /// A leasing customer: sign-up identifiers, the dashboard account and what hangs off it.
    /// </summary>
    public class Customer
    {
        public int CustomerID { get; set; }
        public string DOB { get; set; }
        public string Last4SSN { get; set; }
        public string BillingPostalCode { get; set; }
        public string EmailAddress { get; set; }
        public bool TextingOptIn { get; set; }
        public decimal LockoutCost { get; set; }
        public decimal AdminClosingFee { get; set; }
        public decimal DepositCredit { get; set; }
        public bool RemovalApproved { get; set; }
        public bool OverdueEquipment { get; set; }
        public Account Account { get; set; }
        public CustomerAddressResponse Address { get; set; }
        public CustomerDuiInformationResponse Dui { get; set; } = new CustomerDuiInformationResponse();
        public List<CustomerLease> Leases { get; set; } = new List<CustomerLease>();
        public List<AccountStatement> Statements { get; set; } = new List<AccountStatement>();
        public List<Notification> Notifications { get; set; } = new List<Notification>();
        /// <summary>
        /// The open calibration work order, if any.
        /// </summary>
        public RecalOrderResponseModel RecalOrder { get; set; }
        public LastShippinginfoResponseModel LastShipping { get; set; }

        /// <summary>
        /// "First Last" from the stored "Last,First".
        /// </summary>
        public string DisplayName()
        {
            string[] parts = (Address.Name ?? string.Empty).Split(',');
            return parts.Length == 2 ? parts[1].Trim() + " " + parts[0].Trim() : Address.Name;
        }
    }

    /// <summary>
    /// Notification StatusCode values.
    /// </summary>
    public static class Notice
    {
        public const int Sent = 1;
        public const int Delivered = 2;
        public const int Read = 3;
    }

    public class Token
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        /// <summary>
        /// Null for the app-level token used before sign-in.
        /// </summary>
        public User User { get; set; }
        public DateTime Expires { get; set; }
    }

    /// <summary>
    /// A hosted page waiting to be finished: kind is "Payment", "UpdateCard" or "Sign".
    /// </summary>
    public class Ticket
    {
        public string Kind { get; set; }
        public Customer Customer { get; set; }
        public decimal Amount { get; set; }
        public bool EnrollAutoPay { get; set; }
        public CustomerLease Lease { get; set; }
    }

    /// <summary>
    /// Reads seed dates written relative to the day the replacement starts ("today-3").
    /// </summary>
    class RelativeDateConverter : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(DateTime);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.Value is DateTime date)
            {
                return date;
            }
            string text = ((string)reader.Value).Trim();
            if (text.StartsWith("today", StringComparison.Ordinal))
            {
                return DateTime.Today.AddDays(text.Length > 5 ? int.Parse(text.Substring(5), CultureInfo.InvariantCulture) : 0);
            }
            return DateTime.Parse(text, CultureInfo.InvariantCulture);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
