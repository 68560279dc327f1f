/*
 * Sends single SMS messages through one of several HTTP gateways, chosen by the active provider
 * row in the SMSPackUserDetails table. activeProvider must run first. It loads credentials, sender
 * ids and the provider id into static fields that every later call reads; with the default
 * provider id of zero, no gateway branch matches. sendInstMessage dispatches on that id to a
 * per-gateway sender, which builds a GET query string or, for LM9, a signed JSON POST, and hands
 * the raw reply to smsResult to look for that gateway's success marker. isSMSServerReady and
 * CheckInternetConnection are reachability probes that turn any exception into false.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using System.Security.Cryptography;
using Newtonsoft.Json;
using System.Net.Http;
using System.Web;
using ReadService.Class;

namespace ReadService.Class.SMS
{
    internal class clsSMSPack
    {
        public static string setuserName;     //SMSLoginUserName
        public static string setPwd;          //SMSLoginPassword
        public static int setProviderId;     //SMSProviderId
        /// <summary>
        /// Filled from the SenderID column; LM9 sends it as profile_id, and the GET gateways send
        /// it as their sender parameter.
        /// </summary>
        public static string setSenderId;
        public static string setProviderShort;
        public static string setReturnString;
        /// <summary>
        /// Filled from the SID column; only LM9 uses it, lowercased, as sender_id.
        /// </summary>
        public static string setSID;
        public static long smsBal;
        public static long smsLmt;
        /// <summary>
        /// The numeric values must match SMSProviderId as stored in the database, because each
        /// member selects one branch in isSMSServerReady, sendInstMessage and smsResult.
        /// </summary>
        public enum gEnumProviderId
        {
            LM1 = 1,
            MOB = 5,
            LM3 = 7,
            LM4 = 8,
            LM9 = 14,
        }

        #region "SMS Function"
        /// <summary>
        /// HTML-decodes the stored password before decryption; for example, the entity &amp;amp;
        /// becomes &amp;.
        /// </summary>
        public static string specialchar(string str)
        {

            return HttpUtility.HtmlDecode(str);


        }
        /// <summary>
        /// Only the first row of the IsActive=1 result is used, so with several active rows the
        /// choice follows the row order SQL Server returns. Returns true after filling the static
        /// fields. With no rows or on any exception it shows a message box, returns false and
        /// leaves earlier field values as they were.
        /// </summary>
        public static bool activeProvider()
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                SqlDataAdapter da = new SqlDataAdapter();
                DataSet ds = new DataSet();
                da = new SqlDataAdapter(" SELECT UserPackId,SMSProviderId,SMSLoginUserName,SMSLoginPassword,IsActive,SenderID ,SID  " +
                                             " FROM SMSPackUserDetails" +
                                             " WHERE IsActive=1", clsReadConnection.conReg);
                da.Fill(ds);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    setuserName = ds.Tables[0].Rows[0]["SMSLoginUserName"].ToString();
                    // The stored value is HTML-decoded and then passed to clsReadGenaral.decrypt;
                    // the result serves as password, token or API key depending on the gateway.
                    setPwd = clsReadGenaral.decrypt(specialchar(ds.Tables[0].Rows[0]["SMSLoginPassword"].ToString()));
                    setSenderId = ds.Tables[0].Rows[0]["SenderID"].ToString();
                    // A null SMSProviderId makes Convert.ToInt32 throw, which lands in the catch
                    // below and returns false.
                    setProviderId = Convert.ToInt32(ds.Tables[0].Rows[0]["SMSProviderId"]);
                    setSID = ds.Tables[0].Rows[0]["SID"].ToString();
                    return true;
                }
                else
                {
                    MessageBox.Show("There is no active provider", "Biometric", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }

        }

        /// <summary>
        /// Issues a GET to the active gateway's site; opening the response stream counts as ready,
        /// and any exception yields false.
        /// </summary>
        public static bool isSMSServerReady()
        {
            try
            {
                string strURL = "";

                if (setProviderId == Convert.ToInt32(gEnumProviderId.LM1))
                {
                    strURL = "http://www.businesssms.co.in";
                }
                else if (setProviderId == Convert.ToInt32(gEnumProviderId.MOB))
                {
                    strURL = "http://user.smsgateway.example";
                }
                else if (setProviderId == Convert.ToInt32(gEnumProviderId.LM3))
                {
                    strURL = "http://www.full2ads.com";
                }
                else if (setProviderId == Convert.ToInt32(gEnumProviderId.LM4))
                {
                    strURL = "http://alerts.smsportal.example";
                }
                else if (setProviderId == Convert.ToInt32(gEnumProviderId.LM9))
                {
                    strURL = "http://lm6.smsportal.example";
                }

                using (var client = new WebClient())
                {
                    // The stream is disposed at once; only whether it could be opened matters.
                    using (client.OpenRead(strURL))
                    {

                        return true;

                    }
                }

            }
            catch (Exception)
            {
                return false;
            }


        }


        /// <summary>
        /// Tries plain HTTP first and falls back to HTTPS; only when both fail does the user see a
        /// message box and get false.
        /// </summary>
        public static bool CheckInternetConnection()
        {
            try
            {
                string urlAddress = null;
                urlAddress = "http://www.google.com";

                using (var client = new WebClient())
                {
                    using (client.OpenRead(urlAddress))
                    {

                        return true;

                    }
                }
            }
            catch (Exception)
            {
                try
                {
                    string urlAddress = null;
                    urlAddress = "https://www.google.com";

                    using (var client = new WebClient())
                    {
                        using (client.OpenRead(urlAddress))
                        {

                            return true;

                        }

                    }

                }
                catch (Exception)
                {
                    MessageBox.Show("No Internet access");
                    return false;
                }
            }

        }


        /// <summary>
        /// Relies on activeProvider having set setProviderId; an id that matches no member leaves
        /// isMsgSend false without contacting any gateway. Network errors thrown by the chosen
        /// sender are not caught here.
        /// </summary>
        public static bool sendInstMessage(string strPhoneNo, string strMsg)
        {

            bool isMsgSend = false;
            if (setProviderId == Convert.ToInt32(gEnumProviderId.LM1))
            {
                isMsgSend = (sendLM1SMS(strPhoneNo, strMsg));
            }
            else if (setProviderId == Convert.ToInt32(gEnumProviderId.MOB))
            {
                isMsgSend = (sendMOBSMS(strPhoneNo, strMsg));
            }
            else if (setProviderId == Convert.ToInt32(gEnumProviderId.LM3))
            {
                isMsgSend = (sendLM3SMS(strPhoneNo, strMsg));
            }
            else if (setProviderId == Convert.ToInt32(gEnumProviderId.LM4))
            {

                isMsgSend = (sendLM4SMS(strPhoneNo, strMsg));
            }
            else if (setProviderId == Convert.ToInt32(gEnumProviderId.LM9))
            {

                isMsgSend = (sendLM9SMS(strPhoneNo, strMsg));
            }
            return isMsgSend;
        }


        public static bool sendLM1SMS(String strPhoneNos, string strMsg)
        {
            String strURL = null;
            // This gateway gets special characters blanked rather than percent-encoded; for
            // example, "Fee #5 & due" becomes "Fee  5   due".
            strMsg = replaceSpelChar(strMsg);


            strURL = @"http://www.businesssms.co.in/sms.aspx?ID=" + setuserName + "&Pwd=" + setPwd + "&PhNo=" + strPhoneNos + "&Text=" + strMsg;

            string strResonse;
            // DownloadString blocks until the reply arrives; a WebException is not caught here and
            // reaches the caller.
            using (WebClient client = new WebClient())
                strResonse = client.DownloadString(strURL);


            // smsResult treats any case-insensitive occurrence of "Submitted" in the reply as
            // success.
            return smsResult(strResonse);
        }

        public static bool sendMOBSMS(String strPhoneNos, string strMsg)
        {
            string strURL = null;
            strMsg = replaceSpecialCharater(strMsg);
            // The decrypted password serves as the API token here, trimmed of surrounding spaces;
            // the message is already percent-encoded so it can sit in the query string.
            strURL = @"http://user.smsgateway.example/api/v1/sms/single.json?token=" + Strings.Trim(setPwd) + "&msisdn=" + strPhoneNos + "&text=" + strMsg + "&sender_id=" + setSenderId + "&route=TRANS";
            string strResonse;
            using (WebClient client = new WebClient())
                strResonse = client.DownloadString(strURL);

            return smsResult(strResonse);
        }


        public static bool sendLM3SMS(String strPhoneNos, string strMsg)
        {
            string strURL = null;


            strMsg = replaceSpecialCharater(strMsg);
            // The trimmed password is the API key here, and the trimmed user name fills routeid.
            strURL = "http://www.full2ads.com/app/smsapi/index.php?key=" + Strings.Trim(setPwd)
                     + "&campaign=0&routeid=" + Strings.Trim(setuserName) + "&type=text&contacts=" + strPhoneNos + "&senderid=" + setSenderId + "&msg=" + strMsg;

            string strResonse;
            using (WebClient client = new WebClient())
                strResonse = client.DownloadString(strURL);


            return smsResult(strResonse);
        }

        public static bool sendLM4SMS(String strPhoneNos, string strMsg)
        {
            string strURL = null;
            strMsg = replaceSpecialCharater(strMsg);
            // Only the key, sender, recipients and message are sent; the user name is not part of
            // this request.
            strURL = "http://alerts.smsportal.example/api/v4/?method=sms&api_key=" + Strings.Trim(setPwd) + "&to=" + strPhoneNos + "&sender=" + setSenderId + "&message=" + strMsg;

            string strResonse;
            using (WebClient client = new WebClient())
                strResonse = client.DownloadString(strURL);


            return smsResult(strResonse);
        }

        public static bool sendLM9SMS(String strPhoneNos, string strMsg)
        {
            string urlString = "http://lm6.smsportal.example/api/sms/v1.0/send-sms";
            string api_req_time = "send-sms";

            // Epoch seconds are taken one minute ahead; a current time of 1,700,000,000 s gives
            // 1,700,000,060. The same value goes into both the hash and epoch_time, so the two
            // agree.
            long epochTime = (long)(DateTimeOffset.UtcNow - new DateTimeOffset(1970, 1, 1, 0, 0, 0, TimeSpan.Zero)).TotalSeconds + 60; // add 60 seconds to the epoch time


            // Two-stage signature: secret_key_1 = MD5("send-sms" + fixed salt + epoch), then
            // api_secret_key = MD5(MD5(userName + secret_key_1) + password), each as a lowercase
            // hex string.
            string secret_key_1 = CalculateMD5Hash(api_req_time + "YOUR_API_SALT" + epochTime.ToString());
            string api_secret_key = CalculateMD5Hash(CalculateMD5Hash(setuserName + secret_key_1) + setPwd);


            // JSON serialization escapes quotes and newlines itself, so the message goes in
            // without replaceSpecialCharater; "to" is a one-element array holding the caller's
            // phone string.
            var jsonContent = JsonConvert.SerializeObject(new
            {
                username = setuserName,
                epoch_time = epochTime.ToString(),
                api_secret_key = api_secret_key,
                sender_id = setSID.ToLower(),
                profile_id = setSenderId,
                message = strMsg,
                to = new[] { strPhoneNos }
            });

            using (var httpClient = new HttpClient())
            {
                var content = new StringContent(jsonContent, Encoding.UTF8, "application/json");
                // .Result waits synchronously for the POST and then for the body; success is
                // judged only from the body text by smsResult.
                var response = httpClient.PostAsync(urlString, content).Result;
                return smsResult(response.Content.ReadAsStringAsync().Result);
            }
        }

        /// <summary>
        /// Returns the MD5 of the UTF-8 bytes as 32 lowercase hex characters, two per byte via
        /// "x2"; for example, byte 0x0A becomes "0a".
        /// </summary>
        static string CalculateMD5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] inputBytes = Encoding.UTF8.GetBytes(input);
                byte[] hashBytes = md5.ComputeHash(inputBytes);

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    sb.Append(hashBytes[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Branches on setProviderId again, so it must still name the provider that sent the
        /// request. Strings.InStr with CompareMethod.Text is a case-insensitive substring search
        /// returning a 1-based position or 0, so the marker may appear anywhere in the trimmed
        /// reply. For example, a reply containing "Status":"ok" matches LM4's "status":"OK". A
        /// provider id that matches no member yields false.
        /// </summary>
        private static bool smsResult(string result)
        {
            bool smsResult = false;
            if (setProviderId == Convert.ToInt32(gEnumProviderId.LM1))
            {
                if (Strings.InStr(1, Strings.Trim(result), "Submitted", Microsoft.VisualBasic.CompareMethod.Text) > 0)
                {

                    smsResult = true;

                }
                else
                {

                    smsResult = false;
                }
            }
            else if (setProviderId == Convert.ToInt32(gEnumProviderId.MOB))
            {

                // The marker stops before the closing quote, so any status value beginning with
                // Success matches.
                if (Strings.InStr(1, Strings.Trim(result), "\"status\":\"Success", Microsoft.VisualBasic.CompareMethod.Text) > 0)
                {
                    smsResult = true;

                }
                else
                {
                    smsResult = false;
                }
            }
            else if (setProviderId == Convert.ToInt32(gEnumProviderId.LM3))
            {

                if (Strings.InStr(1, Strings.Trim(result), "SHOOT", Microsoft.VisualBasic.CompareMethod.Text) > 0)
                {
                    smsResult = true;

                }
                else
                {
                    smsResult = false;
                }
            }
            else if (setProviderId == Convert.ToInt32(gEnumProviderId.LM4))
            {
                string strStatus = "\"status\":\"OK\"";
                if (Strings.InStr(1, Strings.Trim(result), strStatus, Microsoft.VisualBasic.CompareMethod.Text) > 0)
                {
                    smsResult = true;
                }
                else
                {
                    smsResult = false;
                }
            }
            else if (setProviderId == Convert.ToInt32(gEnumProviderId.LM9))
            {
                string strStatus = "\"status\":\"success\"";
                if (Strings.InStr(1, Strings.Trim(result), strStatus, Microsoft.VisualBasic.CompareMethod.Text) > 0)
                {
                    smsResult = true;
                }
                else
                {
                    smsResult = false;
                }
            }

            return smsResult;
        }


        /// <summary>
        /// VB Strings.Replace with Start 1 replaces every occurrence and keeps all leading text;
        /// each listed character becomes a single space, so the message length stays the same.
        /// </summary>
        private static string replaceSpelChar(string str)
        {
            str = Strings.Replace(str, "#", " ", 1);
            str = Strings.Replace(str, "&", " ", 1);
            str = Strings.Replace(str, "%", " ", 1);
            str = Strings.Replace(str, "+", " ", 1);
            str = Strings.Replace(str, ";", " ", 1);

            str = Strings.Replace(str, "`", " ", 1);
            str = Strings.Replace(str, "~", " ", 1);
            return str;
        }

        /// <summary>
        /// Percent-encodes characters that would otherwise break the gateways' query strings. "%"
        /// is replaced first so that the percent signs added by later steps are not encoded again.
        /// "\r\n" is replaced before "\n" so a Windows line break becomes a single %0a. For
        /// example, "50% off &amp; more" gives "50%25 off %26 more". Spaces and all unlisted
        /// characters pass through unchanged.
        /// </summary>
        public static string replaceSpecialCharater(string msg)
        {
            return msg.Replace("%", "%25").
            Replace("\"", "%22").
            Replace("&", "%26").
            Replace("+", "%2B").
            Replace("#", "%23").
            Replace("*", "%2A").
            Replace("!", "%21").
            Replace(",", "%2C").
            Replace(@"\", "%5C").
            Replace("$", "%24").
            Replace("/", "%2F").
            Replace(":", "%3A").
            Replace(";", "%3B").
            Replace("@", "%40").
            Replace("\r\n", "%0a").
            Replace("\n", "%0a");
        }

        #endregion

    }



}
