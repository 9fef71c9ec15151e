/*
 * Exchanges request and reply messages with an app service hosted in another package. Each public
 * method builds one ValueSet whose values are encrypted with a key from the shared crypter. Every
 * exchange takes the same path: open the static connection lazily through
 * InitAppServiceConnection, send, and on a non-Success send status call RetrySendingMessage, which
 * opens a new connection and sends the same ValueSet again. The reply's Status value is decrypted
 * and compared with "200" for Request messages or "204" for Register messages; any other value has
 * its Message value decrypted and logged. All methods share one static appServiceInfo, catch their
 * exceptions, and return a fixed fallback instead of throwing.
 */
using Windows.ApplicationModel.AppService;
using Windows.Foundation.Collections;

namespace IXVEVO.UnifiedLogin.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading.Tasks;

    /// <summary>
    /// Static-only helper: every member reads or replaces the single appServiceInfo field, so all
    /// callers share one connection and one crypter, and a connection opened by one method is
    /// reused by the next.
    /// </summary>
    public class AppServiceHelper
    {
        /// <summary>
        /// Holds the open connection and the crypter that supplies the key and does the encryption
        /// and decryption. It is created when the type is initialized and is only ever replaced by
        /// InitAppServiceConnection.
        /// </summary>
        private static AppServiceInfo appServiceInfo = new AppServiceInfo();

        /// <summary>
        /// InitAppServiceConnection is used for initializing the app service connection.
        /// </summary>
        /// <returns>appServiceInfo -> Details about app service connection</returns>
        internal static async Task<AppServiceInfo> InitAppServiceConnection(bool recreate = false)
        {
            // Rebuilds the holder if it is ever null. This happens before the try, so a failure
            // while building it is not caught here but by the caller's own try. The method always
            // returns the holder, so callers must check its connection for null to learn whether
            // opening worked.
            if (appServiceInfo == null)
            {
                UNIFIEDEventSource.Log.Info("InitAppServiceConnection: recreate appServiceInfo");
                appServiceInfo = new AppServiceInfo();
            }
            try
            {
                // Within this class, only RetrySendingMessage passes recreate as true. With
                // recreate true, a new connection is opened even when one is already stored;
                // otherwise an existing connection is reused unchanged.
                if (appServiceInfo.omenAppService == null || recreate)
                {
                    UNIFIEDEventSource.Log.Info("InitAppServiceConnection AppService connection does not exist. Create new.");
                    
                    // The service name and the package family name together identify the target
                    // service. If either does not match, OpenAsync reports a non-Success status
                    // instead of a usable connection.
                    AppServiceConnection connection = new AppServiceConnection();
                    connection.AppServiceName = "omen.hp.appservice";
                    connection.PackageFamilyName = "AD2F1837.OMENCommandCenter_v10z8vjag6ke6";
                    AppServiceConnectionStatus status = await connection.OpenAsync();
                    // After a first failure, one more OpenAsync is tried on the same object, so
                    // opening makes at most two attempts before giving up.
                    if (status != AppServiceConnectionStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"InitAppServiceConnection failed with status:{status} ,retry opening connection ");
                        status = await connection.OpenAsync();
                    }
                    // Only a successfully opened connection replaces the stored one. After two
                    // failures the new object is disposed, and the stored connection stays as it
                    // was, whether null or an older connection.
                    if (status == AppServiceConnectionStatus.Success)
                    {
                        appServiceInfo.omenAppService = connection;
                    }
                    else
                    {
                        UNIFIEDEventSource.Log.Error($"InitAppServiceConnection failed with status:{status}.");
                        connection.Dispose();
                    }
                    // Clears only the local variable. The stored reference in appServiceInfo keeps
                    // the connection alive for later calls.
                    connection = null;
                }
                else
                {
                    UNIFIEDEventSource.Log.Info("AppService connection already exists. Re-use");
                }
            }
            catch (Exception ex)
            {
                // Exceptions raised while opening are logged and swallowed. The holder is still
                // returned, carrying whatever connection it held before the attempt.
                UNIFIEDEventSource.Log.Error("InitAppServiceConnection exception while opening connection " + ex.Message);
            }
            return appServiceInfo;
        }
        /// <summary>
        /// GetLoginStatus is used for getting the login status from the OCC app.
        /// </summary>
        /// <returns>If login status is true then return session token else return empty. </returns>
        public static async Task<string> GetLoginStatus()
        {
            // Asks the host for the login state and returns the decrypted session token only when
            // the state decrypts to "loggedIn" and the token is not empty. Every other outcome
            // returns an empty string: send failure after the retry, a non-200 status, a
            // logged-out state, or an exception.
            string loginResult = "";
            try
            {
                // Logs the name of the method one frame above the current one. Passing true also
                // asks for file and line information, so this line walks the stack on every call.
                UNIFIEDEventSource.Log.Info($"GetLoginStatus stack: {new StackFrame(1,true).GetMethod().Name} ");
                // Opens the shared connection only when none is stored. If opening fails, the
                // check below finds no connection, sends nothing, and the method returns an empty
                // string.
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    // Keys go in plain text; only the values pass through EncryptString, so "Type"
                    // and "Target" can be found by name in the message.
                    ValueSet message = new ValueSet();
                    // The key is fetched once per call. It encrypts every outgoing value and
                    // decrypts every reply value, so the reply has to be encrypted under this same
                    // key.
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key,"Request"));
                    message.Add("Target", crypter.EncryptString(key,"LOGIN_STATUS"));
                    var responseFromPC = await connection.SendMessageAsync(message);
                    // A non-Success status reports only that the exchange itself failed. It says
                    // nothing about the login state, which is carried in the decrypted Status
                    // value of a delivered reply.
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"GetLoginStatus failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message
                        responseFromPC = await RetrySendingMessage(message);
                        // The retry reuses the same ValueSet, already encrypted with key, over a
                        // freshly opened connection. If that also fails, the method gives up with
                        // an empty string.
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"GetLoginStatus failed to open connection with status:{responseFromPC.Status}");
                            return string.Empty;
                        }
                    }
                    // The reply's Status value is encrypted like the values sent, so it is
                    // decrypted before comparing. For a Request message success is "200".
                    string responseResult = responseFromPC.Message["Status"] as string;
                    responseResult = crypter.DecryptString(key, responseResult);
                    if (responseResult == "200")
                    {
                        // LOGIN_STATUS is read only after a 200 status, and the raw SESSION_TOKEN
                        // is copied only when the state decrypts to "loggedIn".
                        var loginState = responseFromPC.Message["LOGIN_STATUS"] as string;
                        loginState = crypter.DecryptString(key, loginState);
                        if (loginState == "loggedIn")
                        {
                            loginResult = responseFromPC.Message["SESSION_TOKEN"] as string;
                        }
                        loginResult = crypter.DecryptString(key, loginResult);
                        // Both conditions must hold. For example, state "loggedIn" with an empty
                        // decrypted token is logged and falls through to the empty-string return.
                        if (loginState == "loggedIn" && loginResult != string.Empty)
                        {
                            return loginResult;
                        }
                        else
                        {
                            UNIFIEDEventSource.Log.Info("GetLoginStatus successful. LoginState:" + loginState + ", token empty:" + string.IsNullOrEmpty(loginResult));
                        }
                    }
                    else
                    {
                        // For any status other than 200, the reply's Message value is decrypted
                        // only so it can be written to the log.
                        string errorMsg = responseFromPC.Message["Message"] as string;
                        errorMsg = crypter.DecryptString(key, errorMsg);
                        UNIFIEDEventSource.Log.Error("GetLoginStatus recieved result :" + responseResult + " with Request errorMsg: " + errorMsg);
                    }
                    // Clearing these locals affects only this call. The shared crypter and
                    // connection in appServiceInfo are untouched.
                    crypter = null;
                    message = null;
                    key = null;
                    return string.Empty;
                }
                else
                {
                    return string.Empty;
                }
            }
            catch(Exception ex)
            {
                // Any exception, including one raised while reading or decrypting the reply, is
                // logged and turned into an empty result.
                UNIFIEDEventSource.Log.Error("GetLoginStatus exception: " + ex.Message);
            }
            return string.Empty;
        }
        /// <summary>
        /// SetLoginStatus is used for updating the login status to the OCC app from the USW app.
        /// </summary>
        /// <param name="loggedIn">login status value</param>
        /// <param name="token">session token</param>
        /// <returns>true -> is success, false -> fails</returns>
        public static async Task<bool> SetLoginStatus(bool loggedIn, string token)
        {
            try
            {
                UNIFIEDEventSource.Log.Info($"SetLoginStatus stack: {new StackFrame(1,true).GetMethod().Name} ");
                // The literal text "failed" is rejected as a token before any connection is
                // opened, so nothing is sent and the method returns false.
                if (token == "failed")
                {
                    UNIFIEDEventSource.Log.Info("SetLoginStatus return false due to incorrect token value.");
                    return false;
                }
                // Opens the shared connection lazily. When none can be opened, the block below is
                // skipped and the method ends at the final return false.
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    // "Register" marks this as a write. The host confirms a write with a "204"
                    // status, which is checked below.
                    message.Add("Type", crypter.EncryptString(key,"Register"));
                    message.Add("Target", crypter.EncryptString(key, "LOGIN_STATUS"));
                    // Both fields are sent in either case. Logged in sends the given token; logged
                    // out sends an encrypted empty token, so the host always receives LOGIN_STATUS
                    // and SESSION_TOKEN.
                    if (loggedIn)
                    {
                        message.Add("LOGIN_STATUS", crypter.EncryptString(key, "loggedIn"));
                        message.Add("SESSION_TOKEN", crypter.EncryptString(key, token));
                    }
                    else
                    {
                        message.Add("LOGIN_STATUS", crypter.EncryptString(key, "loggedOut"));
                        message.Add("SESSION_TOKEN", crypter.EncryptString(key, string.Empty));
                    }
                    var responseFromPC = await connection.SendMessageAsync(message);
                    // A failed send is retried once over a new connection. A second failure
                    // returns false without reading any reply.
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"SetLoginStatus failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message 
                        responseFromPC = await RetrySendingMessage(message);
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"SetLoginStatus failed to open connection with status:{responseFromPC.Status}");
                            return false;
                        }
                    }
                    string response = responseFromPC.Message["Status"] as string;
                    response = crypter.DecryptString(key, response);
                    // Register replies report success as "204". Any other decrypted status, even
                    // "200", counts as failure here.
                    if (response == "204")
                    {
                        UNIFIEDEventSource.Log.Info($"SetLoginStatus successful. Login Value:{loggedIn}");
                        return true;
                    }
                    // Reached only on a non-204 status. The decrypted Message value is logged and
                    // the method falls through to false.
                    string errorMsg = responseFromPC.Message["Message"] as string;
                    errorMsg = crypter.DecryptString(key, errorMsg);
                    UNIFIEDEventSource.Log.Error("SetLoginStatus recieved result :" + response + " with Request errorMsg: " + errorMsg);
                    crypter = null;
                    message = null;
                    key = null;
                }
            }
            catch(Exception ex)
            {
                // Any exception while sending or decrypting ends as false, with the message
                // logged.
                UNIFIEDEventSource.Log.Error("SetLoginStatus exception: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// SetClientId is used for setting the ClientId in OCC app
        /// </summary>
        /// <param name="clientId">valid Client Id</param>
        /// <returns>returns boolean</returns>
        public static async Task<bool> SetClientId(string clientId)
        {
            // Registers a client id with the host under the CLIENTID target. Returns true only on
            // a decrypted "204"; send failure after one retry, any other status, or an exception
            // gives false.
            try
            {
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key, "Register"));
                    message.Add("Target", crypter.EncryptString(key, "CLIENTID"));
                    // clientId is encrypted as given, with no null-or-empty substitution, unlike
                    // the account fields in SetAccountInfo.
                    message.Add("CLIENTID", crypter.EncryptString(key, clientId));
                    var responseFromPC = await connection.SendMessageAsync(message);
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"SetClientId failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message 
                        responseFromPC = await RetrySendingMessage(message);
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"SetClientId failed to open connection with status:{responseFromPC.Status}");
                            return false;
                        }
                    }
                    string response = responseFromPC.Message["Status"] as string;
                    response = crypter.DecryptString(key, response);
                    // Only "204" counts as success. Any other decrypted status logs the decrypted
                    // Message value and returns false.
                    if (response == "204")
                    {
                        UNIFIEDEventSource.Log.Info($"SetClientId  successful.");
                        return true;
                    }
                    string errorMsg = responseFromPC.Message["Message"] as string;
                    errorMsg = crypter.DecryptString(key, errorMsg);
                    UNIFIEDEventSource.Log.Error("SetClientId recieved result :" + response + " with Request errorMsg: " + errorMsg);
                    crypter = null;
                    message = null;
                    key = null;
                }
            }
            catch (Exception ex)
            {
                UNIFIEDEventSource.Log.Error("SetClientId exception: " + ex.Message);
            }
            return false;
        }
        /// <summary>
        /// GetAccountInfo is used for fetching the signed in user's Account Info from OCC app.
        /// </summary>
        /// <returns>AccountInfo</returns>
        public static async Task<AccountInfo> GetAccountInfo()
        {
            // Fetches the user fields in one Request, then sends four more Requests at the same
            // time for avatar name, avatar id, refresh token and session token, and combines
            // everything into one AccountInfo. Returns null on send failure after the retry, a
            // non-200 status, or an exception.
            try
            {
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key,"Request"));
                    message.Add("Target", crypter.EncryptString(key,"USERINFO"));
                    // USERINFO_FIELD set to ALL_USERINFO asks for every user field in one reply,
                    // which is why seven keys are read from it below.
                    message.Add("USERINFO_FIELD", crypter.EncryptString(key,"ALL_USERINFO"));
                    var responseFromPC = await connection.SendMessageAsync(message);
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"GetAccountInfo failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message 
                        responseFromPC = await RetrySendingMessage(message);
                        if(responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"GetAccountInfo failed to open connection with status:{responseFromPC.Status}; defaulting to: null");
                            return null;
                        }
                    }
                    // The status is checked before any user field is read, so a failed reply never
                    // reaches the field reads.
                    string response = (responseFromPC.Message["Status"] as string);
                    response = crypter.DecryptString(key, response);
                    if (response == "200")
                    {
                        // The seven raw values are read first, then each is decrypted with the
                        // same per-call key used for the request.
                        var firstName = responseFromPC.Message["FIRSTNAME"] as string;
                        var lastName = responseFromPC.Message["LASTNAME"] as string;
                        var userID = responseFromPC.Message["USERID"] as string;
                        var email = responseFromPC.Message["EMAIL"] as string;
                        var identityIssuer = responseFromPC.Message["IDENTITYISSUER"] as string;
                        var gamerHandle = responseFromPC.Message["GAMERHANDLE"] as string;
                        var gamerHandleCount = responseFromPC.Message["GAMERHANDLEUPDATECOUNT"] as string;
                        firstName = crypter.DecryptString(key, firstName);
                        lastName = crypter.DecryptString(key, lastName);
                        email = crypter.DecryptString(key, email);
                        userID = crypter.DecryptString(key, userID);
                        identityIssuer = crypter.DecryptString(key, identityIssuer);
                        gamerHandle = crypter.DecryptString(key, gamerHandle);
                        gamerHandleCount = crypter.DecryptString(key, gamerHandleCount);

                        // The four calls start together and share the stored connection. Each
                        // catches its own exceptions and returns a fallback: null for avatar name
                        // and id, the text "false" for the refresh token, and an empty string for
                        // the session token. So WhenAll finishes without faulting because of them.
                        var avatarNameTask = GetAvatarNameFromAppService();
                        var avatarIdTask = GetAvatarIdFromAppService();
                        var refreshTokenTask = GetRefreshToken();
                        var loginStatusTask = GetLoginStatus();
                        // ConfigureAwait(false) lets the rest of the method run on any thread.
                        // Reading Result afterwards does not block, because all four tasks have
                        // already finished.
                        await Task.WhenAll(avatarNameTask, avatarIdTask, refreshTokenTask, loginStatusTask).ConfigureAwait(false);
                        var avatarName = avatarNameTask.Result;
                        var avatarId = avatarIdTask.Result;
                        var refreshToken = refreshTokenTask.Result;
                        var loginStatus = loginStatusTask.Result;
                        UNIFIEDEventSource.Log.Info("GetAccountInfo: successful");
                        // Fallbacks flow straight into the result. For example, if the refresh
                        // token request fails twice, refreshToken is the text "false"; if no
                        // logged-in token is reported, loginStatus is empty.
                        return new AccountInfo(loginStatus, refreshToken, userID, email, firstName, lastName, gamerHandle, gamerHandleCount, avatarId, avatarName, identityIssuer);
                    }
                    // Reached only on a non-200 status. The decrypted Message value is logged, the
                    // sub-requests never start, and the method returns null.
                    string errorMsg = responseFromPC.Message["Message"] as string;
                    errorMsg = crypter.DecryptString(key, errorMsg);
                    UNIFIEDEventSource.Log.Error("GetAccountInfo recieved result :" + response + " with Request errorMsg: " + errorMsg);
                    crypter = null;
                    message = null;
                    key = null;
                }

            }
            catch (Exception ex)
            {
                // Any exception, including one from the field reads or the decryption, ends as a
                // null result.
                UNIFIEDEventSource.Log.Error("GetAccountInfo exception: " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// GetAvatarName is used for getting the Avatar Name of the user from OCC.
        /// </summary>
        /// <returns>Avatar Name</returns>
        public static async Task<string> GetAvatarNameFromAppService()
        {
            // Requests the value stored under the AVATARIMAGE target and returns it decrypted on
            // "200". Returns null on send failure after one retry, any other status, or an
            // exception.
            try
            {
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key,"Request"));
                    message.Add("Target", crypter.EncryptString(key, "AVATARIMAGE"));
                    // A failed send falls to RetrySendingMessage. Only its second failure returns
                    // null without reading a reply.
                    var responseFromPC = await connection.SendMessageAsync(message);
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"GetAvatarNameFromAppService failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message 
                        responseFromPC = await RetrySendingMessage(message);
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"GetAvatarNameFromAppService failed to open connection with status:{responseFromPC.Status}; defaulting to: null");
                            return null;
                        }
                    }
                    string response = (responseFromPC.Message["Status"] as string);
                    response = crypter.DecryptString(key, response);
                    if (response == "200")
                    {
                        // The avatar name is read from the AVATARIMAGE key, the same key
                        // SetAvatarNameFromAppService writes.
                        var avatarName = responseFromPC.Message["AVATARIMAGE"] as string;
                        avatarName = crypter.DecryptString(key, avatarName);
                        UNIFIEDEventSource.Log.Info("GetAvatarNameFromAppService succesful. AvatarName:" + avatarName);
                        return avatarName;
                    }
                    // For any non-200 status the decrypted Message value is logged and the method
                    // falls through to null.
                    string errorMsg = responseFromPC.Message["Message"] as string;
                    errorMsg = crypter.DecryptString(key, errorMsg);
                    UNIFIEDEventSource.Log.Error("GetAvatarNameFromAppService recieved result :" + response + " with Request errorMsg: " + errorMsg);
                    crypter = null;
                    message = null;
                    key = null;
                }

            }
            catch (Exception ex)
            {
                UNIFIEDEventSource.Log.Error("GetAvatarNameFromAppService exception: " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// GetAvatarId is used for getting the Avatar Id of the user from OCC.
        /// </summary>
        /// <returns>Avatar Id</returns>
        private static async Task<string> GetAvatarIdFromAppService()
        {
            // Private; within this class it is called only from GetAccountInfo's concurrent batch.
            // Returns the decrypted avatar id on "200", and null on every failure path.
            try
            {
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key,"Request"));
                    message.Add("Target", crypter.EncryptString(key, "AVATARID"));
                    // Besides the Target, the request also carries an AVATARID value holding the
                    // encrypted literal text AVATARID.
                    message.Add("AVATARID", crypter.EncryptString(key, "AVATARID"));
                    var responseFromPC = await connection.SendMessageAsync(message);
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"GetAvatarIdFromAppService failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message 
                        responseFromPC = await RetrySendingMessage(message);
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"GetAvatarIdFromAppService failed to open connection with status:{responseFromPC.Status}; defaulting to: null");
                            return null;
                        }
                    }
                    string response = (responseFromPC.Message["Status"] as string);
                    response = crypter.DecryptString(key, response);
                    if (response == "200")
                    {
                        // Reads the same AVATARID key that SetAvatarIdFromAppService writes.
                        var avatarId = responseFromPC.Message["AVATARID"] as string;
                        avatarId = crypter.DecryptString(key, avatarId);
                        UNIFIEDEventSource.Log.Info($"GetAvatarIdFromAppService read avatarId:{avatarId}");
                        return avatarId;
                    }
                    string errorMsg = responseFromPC.Message["Message"] as string;
                    errorMsg = crypter.DecryptString(key, errorMsg);
                    UNIFIEDEventSource.Log.Error("GetAvatarIdFromAppService recieved result :" + response + " with Request errorMsg: " + errorMsg);
                    crypter = null;
                    message = null;
                    key = null;
                }

            }
            catch (Exception ex)
            {
                UNIFIEDEventSource.Log.Error("GetAvatarIdFromAppService exception: " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// GetClientIDFromAppService is used for getting the Client ID.
        /// </summary>
        /// <returns>Client ID</returns>
        public static async Task<string> GetClientIDFromAppService()
        {
            // Requests the stored client id and returns it decrypted on "200". Returns null on
            // send failure after one retry, any other status, or an exception.
            try
            {
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key,"Request"));
                    message.Add("Target", crypter.EncryptString(key, "CLIENTID"));
                    var responseFromPC = await connection.SendMessageAsync(message);
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"GetClientIDFromAppService failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message 
                        responseFromPC = await RetrySendingMessage(message);
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"GetClientIDFromAppService failed to open connection with status:{responseFromPC.Status}; defaulting to: null");
                            return null;
                        }
                    }
                    string response = (responseFromPC.Message["Status"] as string);
                    response = crypter.DecryptString(key, response);
                    if (response == "200")
                    {
                        // Reads the CLIENTID key written by SetClientId, decrypting it with the
                        // key fetched for this call.
                        var clientId = responseFromPC.Message["CLIENTID"] as string;
                        clientId = crypter.DecryptString(key, clientId);
                        UNIFIEDEventSource.Log.Info("GetClientIDFromAppService read ClientID:" + clientId);
                        return clientId;
                    }
                    string errorMsg = responseFromPC.Message["Message"] as string;
                    errorMsg = crypter.DecryptString(key, errorMsg);
                    UNIFIEDEventSource.Log.Error("GetClientIDFromAppService recieved result :" + response + " with Request errorMsg: " + errorMsg);
                    crypter = null;
                    message = null;
                    key = null;
                }

            }
            catch (Exception ex)
            {
                UNIFIEDEventSource.Log.Error("GetClientIDFromAppService exception: " + ex.Message);
            }
            return null;
        }

        /// <summary>
        /// SetAccountInfo is used for sending the signed in user's Account Info to OCC app.
        /// </summary>
        /// <param name="accountInfo">account info received</param>
        /// <returns>true -> success, false -> fails</returns>
        public static async Task<bool> SetAccountInfo(AccountInfo accountInfo)
        {
            // Sends all user fields in one Register message, then sends the avatar name and avatar
            // id as two more Register messages. Only the first message's decrypted "204" makes the
            // method return true.
            try
            {
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key,"Register"));
                    message.Add("Target", crypter.EncryptString(key,"USERINFO"));
                    message.Add("USERINFO_FIELD", crypter.EncryptString(key,"ALL_USERINFO"));
                    // Each field goes through IsNullOrEmpty, so a null property is sent as an
                    // encrypted empty string rather than passed to EncryptString as null.
                    message.Add("FIRSTNAME", crypter.EncryptString(key, string.IsNullOrEmpty(accountInfo.FirstName)? string.Empty: accountInfo.FirstName));
                    message.Add("LASTNAME", crypter.EncryptString(key, string.IsNullOrEmpty(accountInfo.LastName) ? string.Empty : accountInfo.LastName));
                    message.Add("USERID", crypter.EncryptString(key, string.IsNullOrEmpty(accountInfo.UserId) ? string.Empty : accountInfo.UserId));
                    // Field names differ between the two sides: EMAIL is filled from UserName and
                    // IDENTITYISSUER from IdentityProvider. GetAccountInfo reads these keys back
                    // into the same AccountInfo constructor positions.
                    message.Add("EMAIL", crypter.EncryptString(key, string.IsNullOrEmpty(accountInfo.UserName) ? string.Empty : accountInfo.UserName));
                    message.Add("IDENTITYISSUER", crypter.EncryptString(key, string.IsNullOrEmpty(accountInfo.IdentityProvider) ? string.Empty : accountInfo.IdentityProvider));
                    message.Add("GAMERHANDLE", crypter.EncryptString(key, string.IsNullOrEmpty(accountInfo.GamerHandle) ? string.Empty : accountInfo.GamerHandle));
                    message.Add("GAMERHANDLEUPDATECOUNT", crypter.EncryptString(key, string.IsNullOrEmpty(accountInfo.GamerHandleCount) ? string.Empty : accountInfo.GamerHandleCount));
                    var responseFromPC = await connection.SendMessageAsync(message);
                    // A failed send of the main message is retried once. A second failure returns
                    // false before the avatar messages are sent.
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"SetAccountInfo failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message 
                        responseFromPC = await RetrySendingMessage(message);
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"SetAccountInfo failed to open connection with status:{responseFromPC.Status}");
                            return false;
                        }

                    }

                    // The avatar messages go out together, after the main message was delivered
                    // but before its Status is checked. Their bool results are discarded, so they
                    // never change the return value.
                    await Task.WhenAll(new List<Task>()
                    {
                         SetAvatarNameFromAppService(accountInfo),
                         SetAvatarIdFromAppService(accountInfo),
                    }).ConfigureAwait(false);

                    // Only the main message's decrypted status decides the result, and "204" is
                    // the only success value.
                    string response = (responseFromPC.Message["Status"] as string);
                    response = crypter.DecryptString(key, response);
                    if (response == "204")
                    {
                        UNIFIEDEventSource.Log.Info("SetAccountInfo successful.");
                        return true;
                    }
                    // On failure the Message value is decrypted, but only the failure itself is
                    // logged.
                    UNIFIEDEventSource.Log.Info("SetAccountInfo failure.");
                    string errorMsg = responseFromPC.Message["Message"] as string;
                    errorMsg = crypter.DecryptString(key, errorMsg);
                    crypter = null;
                    message = null;
                    key = null;
                    responseFromPC = null;
                }

            }
            catch (Exception ex)
            {
                // A null accountInfo throws when its first property is read, and ends here as
                // false.
                UNIFIEDEventSource.Log.Error("SetAccountInfo exception: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Helper for SetAccountInfo method to send Avatar Name.
        /// </summary>
        /// <param name="accountInfo">AccountInfo received</param>
        /// <returns>true->success, false->failure</returns>
        private static async Task<bool> SetAvatarNameFromAppService(AccountInfo accountInfo)
        {
            // Private helper for SetAccountInfo. Sends the avatar name as its own Register message
            // to the AVATARIMAGE target and returns true on "204"; SetAccountInfo ignores that
            // result.
            try
            {
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key,"Register"));
                    message.Add("Target", crypter.EncryptString(key,"AVATARIMAGE"));
                    // A null or empty AvatarName is sent as an encrypted empty string.
                    message.Add("AVATARIMAGE", crypter.EncryptString(key, string.IsNullOrEmpty(accountInfo.AvatarName) ? string.Empty : accountInfo.AvatarName));
                    var responseFromPC = await connection.SendMessageAsync(message);
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"SetAvatarNameFromAppService failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message 
                        responseFromPC = await RetrySendingMessage(message);
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"SetAvatarNameFromAppService failed to open connection with status:{responseFromPC.Status}");
                            return false;
                        }

                    }
                    // Only "204" counts as success. Other statuses log the decrypted Message value
                    // and return false.
                    string response = (responseFromPC.Message["Status"] as string);
                    response = crypter.DecryptString(key, response);
                    if (response == "204")
                    {
                        UNIFIEDEventSource.Log.Info("SetAvatarNameFromAppService Successful.");
                        return true;
                    }
                    string errorMsg = responseFromPC.Message["Message"] as string;
                    errorMsg = crypter.DecryptString(key, errorMsg);
                    UNIFIEDEventSource.Log.Error("SetAvatarNameFromAppService recieved result :" + response + " with Request errorMsg: " + errorMsg);
                    crypter = null;
                    message = null;
                    key = null;
                }
            }
            catch (Exception ex)
            {
                UNIFIEDEventSource.Log.Error("SetAvatarNameFromAppService exception: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Helper for SetAccountInfo method to send Avatar Id.
        /// </summary>
        /// <param name="accountInfo">AccountInfo received</param>
        /// <returns>true->success, false->failure</returns>
        private static async Task<bool> SetAvatarIdFromAppService(AccountInfo accountInfo)
        {
            // Private helper for SetAccountInfo. Sends the avatar id as its own Register message
            // to the AVATARID target and returns true on "204"; SetAccountInfo ignores that
            // result.
            try
            {
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key,"Register"));
                    message.Add("Target", crypter.EncryptString(key,"AVATARID"));
                    // A null or empty AvatarId is sent as an encrypted empty string.
                    message.Add("AVATARID", crypter.EncryptString(key, string.IsNullOrEmpty(accountInfo.AvatarId) ? string.Empty : accountInfo.AvatarId));
                    var responseFromPC = await connection.SendMessageAsync(message);
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"SetAvatarIdFromAppService failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message 
                        responseFromPC = await RetrySendingMessage(message);
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"SetAvatarIdFromAppService failed to open connection with status:{responseFromPC.Status}");
                            return false;
                        }

                    }
                    // Only "204" counts as success. Other statuses log the decrypted Message value
                    // and return false.
                    string response = (responseFromPC.Message["Status"] as string);
                    response = crypter.DecryptString(key, response);
                    if (response == "204")
                    {
                        UNIFIEDEventSource.Log.Info("SetAvatarIdFromAppService successful.");
                        return true;
                    }
                    string errorMsg = responseFromPC.Message["Message"] as string;
                    errorMsg = crypter.DecryptString(key, errorMsg);
                    UNIFIEDEventSource.Log.Error("SetAvatarIdFromAppService recieved result :" + response + " with Request errorMsg: " + errorMsg);
                    crypter = null;
                    message = null;
                    key = null;
                }
            }
            catch (Exception ex)
            {
                UNIFIEDEventSource.Log.Error("SetAvatarIdFromAppService exception: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Text that names no stack (empty, unknown, or a number outside the enum) gives Production
        /// instead of the zero value TryParse leaves.
        /// </summary>
        internal static ServerStack ParseServerStack(string stack)
        {
            // The generic TryParse used here is case-sensitive and accepts member names or numeric
            // text. IsDefined then rejects numbers with no matching member, so "Production" or its
            // numeric value parse, while "production" in lower case fails and still lands on
            // Production.
            if (!Enum.TryParse(stack, out ServerStack serverStack) || !Enum.IsDefined(typeof(ServerStack), serverStack))
            {
                return ServerStack.Production;
            }
            return serverStack;
        }

        /// <summary>
        /// GetServerStackFromAppService is used for fetching the server stack from OCC.
        /// </summary>
        /// <returns>server stack</returns>
        public static async Task<ServerStack> GetServerStackFromAppService()
        {
            // Starts at Production so that every failure path returns it: send failure after the
            // retry, a non-200 status, text ParseServerStack rejects, or an exception.
            var serverStack = ServerStack.Production;
            try
            {
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key,"Request"));
                    message.Add("Target", crypter.EncryptString(key,"STACKSTATUS"));
                    // A failed send falls to RetrySendingMessage. A second failure returns the
                    // default and logs it.
                    var responseFromPC = await connection.SendMessageAsync(message);
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"GetServerStackFromAppService failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message 
                        responseFromPC = await RetrySendingMessage(message);
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"GetServerStackFromAppService failed to open connection with status:{responseFromPC.Status}; defaulting to: {serverStack}");
                            return serverStack;
                        }
                    }
                    string response = (responseFromPC.Message["Status"] as string);
                    response = crypter.DecryptString(key, response);
                    if (response == "200")
                    {
                        var currStack = responseFromPC.Message["STACKSTATUS"] as string;
                        currStack = crypter.DecryptString(key, currStack);
                        UNIFIEDEventSource.Log.Info("GetServerStackFromAppService: Successful, currStack:" + currStack);
                        // The decrypted text goes through ParseServerStack, so any value it does
                        // not recognise still yields Production.
                        serverStack = ParseServerStack(currStack);
                    }
                    else
                    {
                        string errorMsg = responseFromPC.Message["Message"] as string;
                        errorMsg = crypter.DecryptString(key, errorMsg);
                        UNIFIEDEventSource.Log.Error("GetServerStackFromAppService recieved result :" + response + " with Request errorMsg: " + errorMsg);
                    }
                    // Reached on both the 200 and non-200 paths, since this method returns only
                    // once, at the end.
                    crypter = null;
                    message = null;
                    key = null;
                }

            }
            catch (Exception ex)
            {
                UNIFIEDEventSource.Log.Error("GetServerStackFromAppService exception: " + ex.Message);
            }
            return serverStack;
        }

        /// <summary>
        /// GetCountryCodeFromAppService is used for fetching the country code from OCC.
        /// </summary>
        /// <returns>country code</returns>
        public static async Task<string> GetCountryCodeFromAppService()
        {
            // Defaults to "us". The value changes only when a 200 reply carries a non-empty
            // decrypted code.
            var countryCode = "us";
            try
            {
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key,"Request"));
                    message.Add("Target", crypter.EncryptString(key,"COUNTRYCODE"));
                    // On a second send failure the method returns "us" at once, without reading
                    // the reply.
                    var responseFromPC = await connection.SendMessageAsync(message);
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"GetCountryCodeFromAppService failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message 
                        responseFromPC = await RetrySendingMessage(message);
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"GetCountryCodeFromAppService failed to open connection with status:{responseFromPC.Status}; defaulting to: {countryCode}");
                            return countryCode;
                        }
                    }
                    string response = (responseFromPC.Message["Status"] as string);
                    response = crypter.DecryptString(key, response);
                    if (response == "200")
                    {
                        var currCountryCode = responseFromPC.Message["COUNTRYCODE"] as string;
                        currCountryCode = crypter.DecryptString(key, currCountryCode);
                        UNIFIEDEventSource.Log.Info("GetCountryCodeFromAppService: successful with countrycode: " + currCountryCode);
                        // An empty or null code keeps the default; for example, a decrypted ""
                        // still returns "us".
                        if (!string.IsNullOrEmpty(currCountryCode))
                        {
                            countryCode = currCountryCode;
                        }
                    }
                    else
                    {
                        string errorMsg = responseFromPC.Message["Message"] as string;
                        errorMsg = crypter.DecryptString(key, errorMsg);
                        UNIFIEDEventSource.Log.Error("GetCountryCodeFromAppService recieved result :" + response + " with Request errorMsg: " + errorMsg);
                    }
                    crypter = null;
                    message = null;
                    key = null;
                }

            }
            catch (Exception ex)
            {
                UNIFIEDEventSource.Log.Error("GetCountryCodeFromAppService exception: " + ex.Message);
            }
            return countryCode;
        }

        /// <summary>
        /// GetWeChatStatusFromAppService is used for fetching the WeChat Status from OCC.
        /// </summary>
        /// <returns>WeChat status</returns>
        public static async Task<bool> GetWeChatStatusFromAppService()
        {
            // Starts false and becomes true only on a 200 reply whose decrypted flag parses as
            // true. Every failure path returns false.
            bool weChatRes = false;
            try
            {
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key,"Request"));
                    message.Add("Target", crypter.EncryptString(key,"WECHATSTATUS"));
                    var responseFromPC = await connection.SendMessageAsync(message);
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"GetWeChatStatusFromAppService failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message 
                        responseFromPC = await RetrySendingMessage(message);
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"GetWeChatStatusFromAppService failed to open connection with status:{responseFromPC.Status}; defaulting to: {weChatRes}");
                            return weChatRes;
                        }
                    }
                    string response = (responseFromPC.Message["Status"] as string);
                    response = crypter.DecryptString(key, response);
                    // Lowercasing cannot change a numeric code such as "200". If the decrypted
                    // status is null, ToLower throws and the catch returns false.
                    response = response.ToLower();
                    if (response == "200")
                    {
                        var currWeChatRes = responseFromPC.Message["WECHATSTATUS"] as string;
                        currWeChatRes = crypter.DecryptString(key, currWeChatRes);
                        // bool.TryParse ignores case and surrounding whitespace, so "True" and "
                        // true " both count as enabled. Unparseable text leaves isEnabled false.
                        bool.TryParse(currWeChatRes, out bool isEnabled);
                        UNIFIEDEventSource.Log.Info("GetWeChatStatusFromAppService read weChatResponse:" + currWeChatRes);
                        // TryParse fails on null or empty text, so isEnabled alone already implies
                        // the text is non-empty.
                        if (!string.IsNullOrEmpty(currWeChatRes) && isEnabled)
                        {
                            weChatRes = true;
                        }
                    }
                    else
                    {
                        string errorMsg = responseFromPC.Message["Message"] as string;
                        errorMsg = crypter.DecryptString(key, errorMsg);
                        UNIFIEDEventSource.Log.Error("GetWeChatStatusFromAppService recieved result :" + response + " with Request errorMsg: " + errorMsg);
                    }
                    crypter = null;
                    message = null;
                    key = null;
                }

            }
            catch (Exception ex)
            {
                UNIFIEDEventSource.Log.Error("GetWeChatStatusFromAppService exception: " + ex.Message);
            }
            return weChatRes;
        }

        /// <summary>
        /// GetFriendsToggleFromAppService is used for fetching the Friends Toggle from OCC.
        /// </summary>
        /// <returns>friends toggle</returns>
        public static async Task<bool> GetFriendsToggleFromAppService()
        {
            // Starts false and becomes true only on a 200 reply whose decrypted flag parses as
            // true. Send failure, another status, or an exception all return false.
            var friendsToggleRes = false;
            try
            {
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key,"Request"));
                    message.Add("Target", crypter.EncryptString(key,"FRIENDSTOGGLE"));
                    var responseFromPC = await connection.SendMessageAsync(message);
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"GetFriendsToggleFromAppService failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message 
                        responseFromPC = await RetrySendingMessage(message);
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"GetFriendsToggleFromAppService failed to open connection with status:{responseFromPC.Status}; defaulting to: {friendsToggleRes}");
                            return friendsToggleRes;
                        }
                    }
                    string response = (responseFromPC.Message["Status"] as string);
                    response = crypter.DecryptString(key, response);
                    // Lowercasing cannot change a numeric status. A null decrypted status makes
                    // ToLower throw, and the catch returns false.
                    response = response.ToLower();
                    if (response == "200")
                    {
                        var currFriendsToggleRes = responseFromPC.Message["FRIENDSTOGGLE"] as string;
                        currFriendsToggleRes = crypter.DecryptString(key, currFriendsToggleRes);
                        // Parsing ignores case, so "TRUE" turns the toggle on, while "yes" or "1"
                        // leave it off.
                        bool.TryParse(currFriendsToggleRes, out bool isEnabled);
                        UNIFIEDEventSource.Log.Info("GetFriendsToggleFromAppService read friendsToggleResponse:" + currFriendsToggleRes);
                        if (!string.IsNullOrEmpty(currFriendsToggleRes) && isEnabled)
                        {
                            friendsToggleRes = true;
                        }
                    }
                    else
                    {
                        string errorMsg = responseFromPC.Message["Message"] as string;
                        errorMsg = crypter.DecryptString(key, errorMsg);
                        UNIFIEDEventSource.Log.Error("GetFriendsToggleFromAppService recieved result :" + response + " with Request errorMsg: " + errorMsg);
                    }
                    crypter = null;
                    message = null;
                    key = null;
                }

            }
            catch (Exception ex)
            {
                UNIFIEDEventSource.Log.Error("GetFriendsToggleFromAppService exception: " + ex.Message);
            }
            return friendsToggleRes;
        }
        /// <summary>
        /// GetRewardsStatusFromAppService is used to get the status from OCC.
        /// </summary>
        /// <returns>returns bool</returns>
        public static async Task<bool> GetRewardsStatusFromAppService()
        {
            // Starts false and becomes true only when a 200 reply carries the decrypted text
            // "true".
            var isToggleOn = false;
            try
            {
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key, "Request"));
                    message.Add("Target", crypter.EncryptString(key, "REWARDS"));
                    var responseFromPC = await connection.SendMessageAsync(message);
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"GetRewardsStatusFromAppService failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message 
                        responseFromPC = await RetrySendingMessage(message);
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"GetRewardsStatusFromAppService failed to open connection with status:{responseFromPC.Status}; defaulting to: {isToggleOn}");
                            return isToggleOn;
                        }
                    }
                    string response = (responseFromPC.Message["Status"] as string);
                    response = crypter.DecryptString(key, response);
                    // Lowercasing cannot change a numeric status. A null decrypted status makes
                    // ToLower throw, and the catch returns false.
                    response = response.ToLower();
                    if (response == "200")
                    {
                        var rewardsToggle = responseFromPC.Message["REWARDS"] as string;
                        rewardsToggle = crypter.DecryptString(key, rewardsToggle);
                        // Unlike the other flags, this uses an exact, case-sensitive comparison,
                        // so "True" or " true " leave the toggle off.
                        if (!string.IsNullOrEmpty(rewardsToggle) && rewardsToggle == "true")
                        {
                            isToggleOn = true;
                        }
                    }
                    else
                    {
                        string errorMsg = responseFromPC.Message["Message"] as string;
                        errorMsg = crypter.DecryptString(key, errorMsg);
                        UNIFIEDEventSource.Log.Error("GetRewardsStatusFromAppService recieved result :" + response + " with Request errorMsg: " + errorMsg);
                    }
                    crypter = null;
                    message = null;
                    key = null;
                }
            }
            catch (Exception ex)
            {
                UNIFIEDEventSource.Log.Error("GetRewardsStatusFromAppService exception: " + ex.Message);
            }
            return isToggleOn;
        }
        /// <summary>
        /// SetRefreshToken is used for updating the refresh token and send it to OCC app.
        /// </summary>
        /// <param name="refreshToken">valid refresh token</param>
        /// <returns>true->success, false->failure</returns>
        public static async Task<bool> SetRefreshToken(string refreshToken)
        {
            try
            {
                UNIFIEDEventSource.Log.Info($"SetRefreshToken stack: {new StackFrame(1,true).GetMethod().Name} ");
                // The literal text "failed" is rejected as a refresh token before anything is
                // sent, and the method returns false.
                if (refreshToken == "failed")
                {
                    UNIFIEDEventSource.Log.Info("SetRefreshToken return false due to incorrect refresh Token value.");
                    return false;
                }
                // Opens the shared connection lazily. When none can be opened, nothing is sent and
                // the method returns false.
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key,"Register"));
                    message.Add("Target", crypter.EncryptString(key,"REFRESHTOKEN"));
                    // refreshToken is encrypted as given, with no null-or-empty substitution.
                    message.Add("REFRESHTOKEN", crypter.EncryptString(key,refreshToken));
                    var responseFromPC = await connection.SendMessageAsync(message);
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"SetRefreshToken failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message 
                        responseFromPC = await RetrySendingMessage(message);
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"SetRefreshToken failed to open connection with status:{responseFromPC.Status}");
                            return false;
                        }

                    }
                    string responseResult = (responseFromPC.Message["Status"] as string);
                    responseResult = crypter.DecryptString(key, responseResult);
                    // Register replies report success as "204". Other statuses log the decrypted
                    // Message value and fall through to false.
                    if (responseResult == "204")
                    {
                        UNIFIEDEventSource.Log.Info("SetRefreshToken is successful., result:" + responseResult);
                        return true;
                    }
                    string errorMsg = responseFromPC.Message["Message"] as string;
                    errorMsg = crypter.DecryptString(key, errorMsg);
                    UNIFIEDEventSource.Log.Error("SetRefreshToken recieved result :" + responseResult + " with Request errorMsg: " + errorMsg);
                    crypter = null;
                    message = null;
                    key = null;
                }

            }
            catch (Exception ex)
            {
                UNIFIEDEventSource.Log.Error("SetRefreshToken exception: " + ex.Message);
            }
            return false;
        }


        /// <summary>
        /// GetRefreshToken is used for getting the refresh token from OCC app.
        /// </summary>
        /// <returns>Refresh Token</returns>
        public static async Task<string> GetRefreshToken()
        {
            // Returns the decrypted token on "200". Every failure returns the literal text "false"
            // rather than null or empty, so callers must compare against that string.
            try
            {
                UNIFIEDEventSource.Log.Info($"GetRefreshToken stack: {new StackFrame(1,true).GetMethod().Name} ");
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key,"Request"));
                    message.Add("Target", crypter.EncryptString(key,"REFRESHTOKEN"));
                    var responseFromPC = await connection.SendMessageAsync(message);
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"GetRefreshToken failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message 
                        responseFromPC = await RetrySendingMessage(message);
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"GetRefreshToken failed to open connection with status:{responseFromPC.Status}; defaulting to: false");
                            // Unlike the other getters, which return null, this failure path
                            // returns the text "false".
                            return "false";
                        }

                    }
                    string response = (responseFromPC.Message["Status"] as string);
                    response = crypter.DecryptString(key, response);
                    string token;
                    // Only a 200 reply has its REFRESHTOKEN value read. The token itself is not
                    // logged, only the fact that it was read.
                    if (response == "200")
                    {
                        token = responseFromPC.Message["REFRESHTOKEN"] as string;
                        token = crypter.DecryptString(key, token);
                        UNIFIEDEventSource.Log.Info("GetRefreshToken read refreshToken.");
                        return token;
                    }
                    string errorMsg = responseFromPC.Message["Message"] as string;
                    errorMsg = crypter.DecryptString(key, errorMsg);
                    UNIFIEDEventSource.Log.Error("GetRefreshToken recieved result :" + response + " with Request errorMsg: " + errorMsg);
                    crypter = null;
                    message = null;
                    key = null;
                }

            }
            catch (Exception ex)
            {
                UNIFIEDEventSource.Log.Error("GetRefreshToken exception: " + ex.Message);
            }
            // The final fallback, reached after a non-200 status, a missing connection, or an
            // exception, is also the text "false".
            return "false";
        }

        /// <summary>
        /// This api is used to notify OCC when the account info is updated.
        /// </summary>
        /// <returns>true->success, false->failure</returns>
        public static async Task<bool> AccountUpdateNotification()
        {
            // Sends a Register message that carries only Type and Target, with no payload, to the
            // ACCOUNTINFO_UPDATE_TARGET. Returns true on a decrypted "204".
            try
            {
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key,"Register"));
                    message.Add("Target", crypter.EncryptString(key,"ACCOUNTINFO_UPDATE_TARGET"));
                    var responseFromPC = await connection.SendMessageAsync(message);
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"AccountUpdateNotification failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message 
                        responseFromPC = await RetrySendingMessage(message);
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"AccountUpdateNotification failed to open connection with status:{responseFromPC.Status}");
                            return false;
                        }

                    }
                    string response = (responseFromPC.Message["Status"] as string);
                    response = crypter.DecryptString(key, response);
                    // Only "204" counts as success. Other statuses log the decrypted Message value
                    // and return false.
                    if (response == "204")
                    {
                        UNIFIEDEventSource.Log.Info("AccountUpdateNotification is successful., status:" + response);
                        return true;
                    }
                    string errorMsg = responseFromPC.Message["Message"] as string;
                    errorMsg = crypter.DecryptString(key, errorMsg);
                    UNIFIEDEventSource.Log.Error("AccountUpdateNotification recieved result :" + response + " with Request errorMsg: " + errorMsg);
                    crypter = null;
                    message = null;
                    key = null;
                }

            }
            catch (Exception ex)
            {
                UNIFIEDEventSource.Log.Error("AccountUpdateNotification exception: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// This api is used to notify OCC when the Login status is updated.
        /// </summary>
        /// <returns>true->success, false->failure</returns>
        public static async Task<bool> LoginStatusUpdateNotification(bool isLoggedIn)
        {
            // Sends a Register message to LOGIN_UPDATE_TARGET carrying only the login state.
            // Returns true on a decrypted "204".
            try
            {
                if (appServiceInfo == null || appServiceInfo.omenAppService == null)
                {
                    //creating new connection
                    await InitAppServiceConnection();
                }
                if (appServiceInfo != null && appServiceInfo.omenAppService != null)
                {
                    AppServiceConnection connection = appServiceInfo.omenAppService;
                    var crypter = appServiceInfo.crypter;
                    ValueSet message = new ValueSet();
                    var key = crypter.GetDecrypt16bitKey();
                    message.Add("Type", crypter.EncryptString(key,"Register"));
                    message.Add("Target", crypter.EncryptString(key,"LOGIN_UPDATE_TARGET"));
                    // Only the state is sent. Unlike SetLoginStatus, no session token goes with
                    // it.
                    if (isLoggedIn)
                    {
                        message.Add("LOGIN_STATUS", crypter.EncryptString(key, "loggedIn"));
                    }
                    else
                    {
                        message.Add("LOGIN_STATUS", crypter.EncryptString(key, "loggedOut"));
                    }
                    var responseFromPC = await connection.SendMessageAsync(message);
                    if (responseFromPC.Status != AppServiceResponseStatus.Success)
                    {
                        UNIFIEDEventSource.Log.Error($"LoginStatusUpdateNotification failed to open connection with status:{responseFromPC.Status}");
                        //retry sending message
                        responseFromPC = await RetrySendingMessage(message);
                        if (responseFromPC.Status != AppServiceResponseStatus.Success)
                        {
                            UNIFIEDEventSource.Log.Error($"LoginStatusUpdateNotification failed to open connection with status:{responseFromPC.Status}");
                            return false;
                        }
                    }
                    string response = (responseFromPC.Message["Status"] as string);
                    response = crypter.DecryptString(key, response);
                    // Only "204" counts as success. Other statuses log the decrypted Message value
                    // and return false.
                    if (response == "204")
                    {
                        UNIFIEDEventSource.Log.Info("LoginStatusUpdateNotification is successful.");
                        return true;
                    }
                    string errorMsg = responseFromPC.Message["Message"] as string;
                    errorMsg = crypter.DecryptString(key, errorMsg);
                    UNIFIEDEventSource.Log.Error("LoginStatusUpdateNotification recieved result :" + response + " with Request errorMsg: " + errorMsg);
                    crypter = null;
                    message = null;
                    key = null;
                }

            }
            catch (Exception ex)
            {
                UNIFIEDEventSource.Log.Error("LoginStatusUpdateNotification exception: " + ex.Message);
            }
            return false;
        }

        /// <summary>
        /// RetrySendingMessage is used for resending of messgaes if first attempt failed.
        /// This will create a new appService connection and resend the same message it failed.
        /// </summary>
        /// <param name="message">message to send</param>
        /// <returns>appServerConnection repsonse</returns>
        public static async Task<AppServiceResponse> RetrySendingMessage(ValueSet message)
        {
            // Forces a new connection and sends the given, already encrypted message once more,
            // returning the raw response for the caller to check. The result stays null only when
            // appServiceInfo is null, and every caller reads its Status directly.
            AppServiceResponse responseFromPC = null;
            // With recreate true, a successful open replaces the stored connection. If opening
            // fails twice, the send below uses whichever connection was stored before.
            await InitAppServiceConnection(true);
            if (appServiceInfo != null)
            {
                responseFromPC = await appServiceInfo.omenAppService.SendMessageAsync(message);
                // Logged at error level whatever the status, since reaching here means the first
                // send already failed.
                UNIFIEDEventSource.Log.Error($"Retry sending message after creating new connection with status:{responseFromPC.Status}");
            }
            return responseFromPC;
        }
    }
}
