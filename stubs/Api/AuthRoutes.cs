// Stand-in for the company's REST API: tokens, sign-up, account creation and passwords.
using System.Globalization;
using System.Net;
using System.Text;
using Fenlanex;
using FenlaNex;

namespace FenlanexApi
{
    public static class AuthRoutes
    {
        public static void Map(WebApplication app, Store store)
        {
            app.MapPost(AppConstant.OAUTH_TOKEN, async (HttpContext http) =>
            {
                IFormCollection form = http.Request.HasFormContentType ? await http.Request.ReadFormAsync() : FormCollection.Empty;
                lock (store)
                {
                    return Token(store, form, http.Request.Headers.Authorization);
                }
            });

            // Verification link the stand-in "mails" (prints) after create account and resend.
            app.MapGet("/Verify/{code}", (string code) =>
            {
                lock (store)
                {
                    User user = store.Data.Users.FirstOrDefault(u => u.ValidationCode == code);
                    if (user == null)
                    {
                        return Page("E-mail verification", "This link is not valid.");
                    }
                    user.IsEmailValidated = true;
                    return Page("E-mail verification", "Thank you, " + WebUtility.HtmlEncode(user.EmailAddress) + " is verified. You can sign in now.");
                }
            });

            app.Post<SignUpModel>(store, AppConstant.LOOKUP_USERSERVICES, Caller.AnyToken, (call, model) =>
            {
                Customer customer = call.Store.Identify(model.CustomerID, model.DOB, model.Last4SSN, model.PostalCode);
                if (customer == null)
                {
                    return ApiHost.Fail(AppConstant.CUSTOMER_NOT_EXIST);
                }
                if (call.Store.OwnerOf(customer) != null)
                {
                    return ApiHost.Fail(AppConstant.CUSTOMER_ALREADY_SIGNUP);
                }
                return ApiHost.Ok(new SignUpResponseModel { IsUserHasWebAccount = false, IsUserValid = true, EmailAddress = customer.EmailAddress, TextingOptIn = customer.TextingOptIn });
            });

            app.Post<CreateAccountModel>(store, AppConstant.CREATE_ACCOUNT_SERVICES, Caller.AnyToken, (call, model) =>
            {
                Customer customer = call.Store.Identify(model.CustomerID, model.DOB, model.Last4SSN, model.PostalCode);
                if (customer == null)
                {
                    return ApiHost.Fail(AppConstant.CUSTOMER_NOT_EXIST);
                }
                if (call.Store.OwnerOf(customer) != null)
                {
                    return ApiHost.Fail(AppConstant.CUSTOMER_ALREADY_SIGNUP);
                }
                string error = PasswordError(model.Password, model.ConfirmPassword);
                if (error != null)
                {
                    return ApiHost.Fail(error);
                }
                if (string.IsNullOrWhiteSpace(model.EmailAddress) || !model.EmailAddress.Contains('@'))
                {
                    return ApiHost.Fail(AppConstant.VALID_EMAIL_MESSAGE);
                }
                if (call.Store.FindUser(model.EmailAddress) != null)
                {
                    return ApiHost.Fail("An account with this e-mail address already exists.", new CreateAccountResponseModel { IsAccountCreated = false, EmailAlreadyExist = true });
                }
                string[] name = (customer.Address.Name ?? ",").Split(',');
                User user = new User
                {
                    UserID = Guid.NewGuid().ToString(),
                    EmailAddress = model.EmailAddress.Trim(),
                    Password = model.Password,
                    LastName = name[0].Trim(),
                    FirstName = name.Length > 1 ? name[1].Trim() : string.Empty,
                    ValidationCode = call.Store.NextId().ToString(CultureInfo.InvariantCulture) + Random.Shared.Next(100000, 999999),
                    CustomerIDs = { customer.CustomerID }
                };
                call.Store.Data.Users.Add(user);
                Mail(user.EmailAddress, "verify your e-mail at " + call.BaseUrl + "/Verify/" + user.ValidationCode);
                return ApiHost.Ok(new CreateAccountResponseModel { IsAccountCreated = true, ValidationCode = user.ValidationCode }, AppConstant.MSG_POST_CREATE_ACCOUNT_SERRVICE);
            });

            app.Post<ForgotPasswordModel>(store, AppConstant.FORGOT_PASSWOD_SERVICES, Caller.AnyToken, (call, model) =>
            {
                User user = call.Store.FindUser(model.EmailAddress);
                if (user == null)
                {
                    return ApiHost.Fail("No account was found for this e-mail address.");
                }
                user.Password = "Tmp" + Random.Shared.Next(10000000, 99999999).ToString(CultureInfo.InvariantCulture);
                user.IsPasswordChangeRequired = true;
                Mail(user.EmailAddress, "temporary password " + user.Password);
                return ApiHost.Ok(new ForgotPasswordResponseModel { IsSuccess = true, NewPassword = user.Password }, AppConstant.MSG_POST_FORGOT_PASSWORD_SERRVICE);
            });

            app.Post<GetCustomerIDModel>(store, AppConstant.GET_CUSTOMER_INFO, Caller.AnyToken, (call, model) =>
            {
                List<Customer> customers = call.Store.Data.Customers.Where(c => string.Equals(c.EmailAddress, model.EmailAddress?.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();
                if (customers.Count == 0)
                {
                    return ApiHost.Fail("No customer was found for this e-mail address.");
                }
                Mail(model.EmailAddress, "customer ID " + string.Join(", ", customers.Select(c => c.CustomerID)));
                return ApiHost.Ok(new GetCustomerIDResponseModel { IsEmailSent = true }, "Your customer ID has been sent to @@");
            });

            app.Post<ResendEmailValidationModel>(store, AppConstant.RESEND_EMAIL_VALIDATION, Caller.AnyToken, (call, model) =>
            {
                User user = call.Store.FindUser(model.EmailAddress);
                if (user == null || user.Password != model.Password)
                {
                    return ApiHost.Fail("The user name or password is incorrect.");
                }
                if (user.IsEmailValidated)
                {
                    return ApiHost.Ok(new ResendEmailValidationResponseModel { IsEmailSent = false }, "Your e-mail address is already verified.");
                }
                user.ValidationCode ??= call.Store.NextId().ToString(CultureInfo.InvariantCulture) + Random.Shared.Next(100000, 999999);
                Mail(user.EmailAddress, "verify your e-mail at " + call.BaseUrl + "/Verify/" + user.ValidationCode);
                return ApiHost.Ok(new ResendEmailValidationResponseModel { IsEmailSent = true }, "A verification e-mail has been sent to " + user.EmailAddress + ".");
            });

            app.Post<AppVersionModel>(store, AppConstant.APP_VERSION, Caller.AnyToken, (call, model) =>
            {
                AppVersionInfo info = call.Store.Data.AppVersion;
                Version current = Version.TryParse(model.AppVersion, out Version parsed) ? parsed : new Version(0, 0);
                return ApiHost.Ok(new AppVersionResponseModel
                {
                    IsUpdateAvailable = current < Version.Parse(info.Latest),
                    IsForceUpdate = current < Version.Parse(info.Minimum),
                    AppLink = ApiHost.Absolute(call.BaseUrl, info.AppLink)
                });
            });

            app.Post<ChangePasswordModel>(store, AppConstant.CHANGE_PASSWORD, Caller.User, (call, model) =>
            {
                string error = PasswordError(model.NewPassword, model.ConfirmPassword);
                if (error != null)
                {
                    return ApiHost.Fail(error);
                }
                call.User.Password = model.NewPassword;
                call.User.IsPasswordChangeRequired = false;
                return ApiHost.Ok(new ChangePasswordResponseModel { IsPasswordChanged = true }, AppConstant.SUCCESS_PASSWORD_CHANGE);
            });
        }

        /// <summary>
        /// The token grant: password (a user's e-mail and password, or the app's API credentials),
        /// client_credentials (the API credentials) and refresh_token. Errors are 400 with a
        /// readable "error", never 401.
        /// </summary>
        static IResult Token(Store store, IFormCollection form, string authorization)
        {
            string grant = form["grant_type"];
            Token token = null;
            string error = "The user name or password is incorrect.";
            if (grant == "password" && IsApiCredential(form["username"], form["password"]))
            {
                token = store.Issue(null);
            }
            else if (grant == "password")
            {
                User user = store.FindUser(form["username"]);
                token = user != null && user.Password == form["password"] ? store.Issue(user) : null;
            }
            else if (grant == "client_credentials")
            {
                string[] basic = BasicCredentials(authorization);
                token = IsApiCredential(form["client_id"], form["client_secret"]) || IsApiCredential(basic[0], basic[1]) ? store.Issue(null) : null;
                error = "The client credentials are invalid.";
            }
            else if (grant == "refresh_token")
            {
                token = store.Renew(form["refresh_token"]);
                error = "The session has expired. Please sign in again.";
            }
            else
            {
                error = "The grant type is not supported.";
            }
            if (token == null)
            {
                return ApiHost.Json(new Dictionary<string, string> { { "error", error }, { "error_description", error } }, StatusCodes.Status400BadRequest);
            }
            return ApiHost.Json(new Dictionary<string, object>
            {
                { "access_token", token.AccessToken },
                { "token_type", "bearer" },
                { "expires_in", (int)(token.Expires - DateTime.UtcNow).TotalSeconds },
                { "refresh_token", token.RefreshToken }
            });
        }

        static bool IsApiCredential(string userName, string password)
        {
            return userName == AppConstant.API_AUTHENTICATION_USER_NAME && password == AppConstant.API_AUTHENTICATION_PASSWORD;
        }

        static string[] BasicCredentials(string authorization)
        {
            if (authorization != null && authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase))
            {
                try
                {
                    string[] pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim())).Split(':', 2);
                    return pair.Length == 2 ? pair : new string[2];
                }
                catch (FormatException)
                {
                }
            }
            return new string[2];
        }

        /// <summary>
        /// The app's own rule: 8 to 40 characters, equal to the confirmation.
        /// </summary>
        static string PasswordError(string password, string confirm)
        {
            if (string.IsNullOrEmpty(password) || password.Length < 8 || password.Length > 40)
            {
                return AppConstant.VALID_PASSWORD_LENGHT_MESSAGE;
            }
            return password == confirm ? null : AppConstant.CONFIRM_PASSWORD_DOESNT_MATCH_MESSAGE;
        }

        /// <summary>
        /// The stand-in sends no mail; it prints what it would send.
        /// </summary>
        static void Mail(string to, string text)
        {
            Console.WriteLine("[mail to " + to + "] " + text);
        }

        /// <summary>
        /// A plain HTML page.
        /// </summary>
        public static IResult Page(string title, string bodyHtml)
        {
            string html = "<!DOCTYPE html><html><head><meta name=\"viewport\" content=\"width=device-width\"><title>" + title + "</title></head><body><h1>" + title + "</h1>" + bodyHtml + "</body></html>";
            return Results.Content(html, "text/html");
        }
    }
}
