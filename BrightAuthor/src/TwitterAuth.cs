/*
 * Runs a three-step OAuth 1.0 sign-in against the Twitter service. GetRequestToken fetches a
 * temporary token, GetAuthorizationUrl builds the page the user visits to approve it,
 * ParseAuthorizationParameters takes the returned query string and keeps the verifier, and
 * GetAccessToken trades token and verifier for a lasting token and secret. These steps share state
 * through AuthToken, AuthTokenSecret and AuthVerifier, which later steps read and overwrite, so
 * they must run in that order. Each request is signed by one shared OAuthBase with HMAC-SHA1, and
 * failures are written to Trace and returned as false.
 */
using Google.Apis;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using System.Windows;

namespace BrightAuthor
{
	public class TwitterAuth
	{
		#region Fields

		/// <summary>
		/// Sent as oauth_callback and also fed into the request-token signature, so both places
		/// must use this same value.
		/// </summary>
		private const string AuthCallbackUrl = "http://localhost/TwitterAuth";
		/// <summary>
		/// The key and secret identify the application in every signature; only the key is ever
		/// sent in a header.
		/// </summary>
		public const string BSConsumerKey = "YOUR_CONSUMER_KEY";
		private const string BSConsumerSecret = "YOUR_CONSUMER_SECRET";

		// App.config's TwitterOAuthBaseAddress, where present, replaces the service's address.
		private static readonly string UrlBase = System.Configuration.ConfigurationManager.AppSettings["TwitterOAuthBaseAddress"] ?? "https://api.twitter.com/oauth/";
		/// <summary>
		/// All three endpoints are built from UrlBase, so a configured base address moves every one
		/// of them.
		/// </summary>
		private static readonly string UrlRequestToken = UrlBase + "request_token";
		private static readonly string UrlAuthorize = UrlBase + "authorize";
		private static readonly string UrlAccessToken = UrlBase + "access_token";

		/// <summary>
		/// Static, so one signing helper is shared by every TwitterAuth instance.
		/// </summary>
		private static OAuthBase _oAuth = new OAuthBase();

		#endregion Fields


		#region Properties Getters & Setters

		public string AuthToken { get; set; }

		public string AuthTokenSecret { get; set; }

		public string AuthVerifier { get; set; }

		public bool AuthCallbackConfirmed { get; set; }

		public bool AuthDenied { get; set; }

		#endregion Properties Getters & Setters


		public TwitterAuth()
		{
			Reset();
		}

		public void Reset()
		{
			AuthToken = String.Empty;
			AuthTokenSecret = String.Empty;
			AuthCallbackConfirmed = false;
			AuthDenied = false;
		}

		#region GetRequestToken

		/// <summary>
		/// Returns true only when the response yields a non-empty oauth_token; the secret and
		/// callback flag are stored but not required.
		/// </summary>
		public bool GetRequestToken()
		{
			var uri = new Uri(UrlRequestToken);
			String authSignature = String.Empty;
			String timestamp = _oAuth.GenerateTimeStamp();
			String nonce = _oAuth.GenerateNonce();
			try
			{
				// No token exists yet, so the request is signed with the consumer credentials
				// alone, with the callback included.
				authSignature = _oAuth.GenerateSignature(uri, BSConsumerKey, BSConsumerSecret, null, null, "POST", timestamp, nonce, null, AuthCallbackUrl);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(String.Format("Exception during OAuth signature generation: {0}", ex.Message), "GetRequestToken");
				return (false);
			}

			// The header carries the same nonce, timestamp and callback that were signed; any
			// difference makes the signature fail.
			String authHeader = String.Format("OAuth " +
				"oauth_callback=\"{0}\"," +
				"oauth_consumer_key=\"{1}\"," +
				"oauth_nonce=\"{2}\"," +
				"oauth_signature=\"{3}\"," +
				"oauth_signature_method=\"HMAC-SHA1\"," +
				"oauth_timestamp=\"{4}\"," +
				"oauth_version=\"1.0\"",
				UrlEncode(AuthCallbackUrl),
				UrlEncode(BSConsumerKey),
				UrlEncode(nonce),
				UrlEncode(authSignature),
				timestamp);

			var req = (HttpWebRequest)WebRequest.Create(uri);
			req.ProtocolVersion = HttpVersion.Version11;
			req.Method = "POST";
			req.UserAgent = "FenmeTec/BrightAuthor/3";
			req.Accept = "*/*";
			req.Headers.Add("Authorization", authHeader);
			System.Diagnostics.Trace.WriteLine(String.Format("GetRequestToken Auth header:\r\n  {0}", req.Headers["Authorization"]));

			HttpWebResponse resp = null;
			try
			{
				resp = (HttpWebResponse)req.GetResponse();
			}
			catch (WebException ex)
			{
				resp?.Close();

				resp = null;
				System.Diagnostics.Trace.WriteLine(String.Format("Exception during GetRequestToken call: {0}", ex.Message));
				return (false);
			}

			if (null != resp)
			{
				// A response whose status is not 200 is treated as failure even if no exception
				// was thrown.
				if (HttpStatusCode.OK != resp.StatusCode)
				{
					System.Diagnostics.Trace.WriteLine(String.Format("Error returned from GetRequestToken call: {0}", resp.StatusCode));
					return (false);
				}

				// The body is form-encoded, e.g.
				// "oauth_token=abc&oauth_token_secret=def&oauth_callback_confirmed=true" gives
				// AuthToken "abc", AuthTokenSecret "def" and AuthCallbackConfirmed true.
				NameValueCollection qs = HttpUtility.ParseQueryString(GetResponseString(resp));
				AuthToken = qs["oauth_token"];
				AuthTokenSecret = qs["oauth_token_secret"];
				// The comparison is case-sensitive and a missing key compares as null, so "True"
				// or an absent flag both give false.
				AuthCallbackConfirmed = String.Compare(qs["oauth_callback_confirmed"], "true") == 0;
				System.Diagnostics.Trace.WriteLine(String.Format("Auth token retrieved: {0}, callback OK: {1}", this.AuthToken, this.AuthCallbackConfirmed));
				return (!String.IsNullOrEmpty(AuthToken));
			}

			return (false);
		}

		#endregion GetRequestToken

		/// <summary>
		/// With token "abc", user "jo" and forceLogin set, this gives UrlAuthorize +
		/// "?oauth_token=abc&amp;screen_name=jo&amp;force_login=true"; a null or empty user name
		/// omits screen_name.
		/// </summary>
		public string GetAuthorizationUrl(String userName, bool forceLogin)
		{
			String url = String.Format("{0}?oauth_token={1}", UrlAuthorize, UrlEncode(AuthToken));
			if (!String.IsNullOrEmpty(userName))
			{
				url += String.Format("&screen_name={0}", UrlEncode(userName));
			}
			if (forceLogin)
			{
				url += "&force_login=true";
			}

			return (url);
		}

		public string GetUrlAuthHeader(Uri url, String method)
		{
			String authSignature = String.Empty;
			String timestamp = _oAuth.GenerateTimeStamp();
			String nonce = _oAuth.GenerateNonce();
			try
			{
				// Signed with both the token and its secret, for a call using the given HTTP
				// method.
				authSignature = _oAuth.GenerateSignature(url, BSConsumerKey, BSConsumerSecret, AuthToken, AuthTokenSecret, method, timestamp, nonce);
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(String.Format("Exception during OAuth signature generation: {0}", ex.Message), "GetUrlAuthHeader");
				return (String.Empty);
			}

			String authHeader = String.Format("OAuth " +
				"oauth_consumer_key=\"{0}\"," +
				"oauth_nonce=\"{1}\"," +
				"oauth_signature=\"{2}\"," +
				"oauth_signature_method=\"HMAC-SHA1\"," +
				"oauth_timestamp=\"{3}\"," +
				"oauth_token=\"{4}\"," +
				"oauth_version=\"1.0\"",
				UrlEncode(BSConsumerKey),
				UrlEncode(nonce),
				UrlEncode(authSignature),
				UrlEncode(AuthToken),
				timestamp);

			return (String.Empty);
		}

		/// <summary>
		/// Lines are joined without separators, so a one-line form body comes back unchanged and a
		/// null response gives an empty string.
		/// </summary>
		private String GetResponseString(HttpWebResponse resp)
		{
			if (resp != null)
			{
				var reader = new StreamReader(resp.GetResponseStream());
				var sb = new StringBuilder();
				String data;
				while ((data = reader.ReadLine()) != null)
				{
					sb.Append(data);
				}

				return (sb.ToString());
			}

			return (String.Empty);
		}

		#region ParseAuthorizationParameters

		public bool ParseAuthorizationParameters(String queryString)
		{
			NameValueCollection qs = HttpUtility.ParseQueryString(queryString);
			// A non-empty "denied" value marks the attempt refused and stops before any verifier
			// is read.
			if (!String.IsNullOrEmpty(qs["denied"]))
			{
				AuthDenied = true;
				return (false);
			}

			// The returned token must match the one from GetRequestToken; on a mismatch
			// AuthVerifier keeps its old value and the result is false.
			if (qs["oauth_token"].CompareTo(AuthToken) == 0)
			{
				AuthVerifier = qs["oauth_verifier"];
				return (!String.IsNullOrEmpty(AuthVerifier));
			}

			return (false);
		}

		#endregion ParseAuthorizationParameters

		#region GetAccessToken

		public bool GetAccessToken()
		{
			// Without both a token and a verifier, no request is sent and the result is false.
			if (!String.IsNullOrEmpty(AuthToken) && !String.IsNullOrEmpty(AuthVerifier))
			{
				var uri = new Uri(UrlAccessToken);
				String authSignature = String.Empty;
				String timestamp = _oAuth.GenerateTimeStamp();
				String nonce = _oAuth.GenerateNonce();
				try
				{
					// Signed with the request token and the verifier but a null token secret.
					authSignature = _oAuth.GenerateSignature(uri, BSConsumerKey, BSConsumerSecret, AuthToken, null, "POST", timestamp, nonce, AuthVerifier, null);
				}
				catch (Exception ex)
				{
					System.Diagnostics.Trace.WriteLine(String.Format("Exception during OAuth signature generation: {0}", ex.Message), "GetAccessToken");
					return (false);
				}

				String authHeader = String.Format("OAuth " +
					"oauth_consumer_key=\"{0}\"," +
					"oauth_nonce=\"{1}\"," +
					"oauth_signature=\"{2}\"," +
					"oauth_signature_method=\"HMAC-SHA1\"," +
					"oauth_timestamp=\"{3}\"," +
					"oauth_token=\"{4}\"," +
					"oauth_version=\"1.0\"",
					UrlEncode(BSConsumerKey),
					UrlEncode(nonce),
					UrlEncode(authSignature),
					timestamp,
					UrlEncode(AuthToken));

				var req = (HttpWebRequest)WebRequest.Create(uri);
				req.ProtocolVersion = HttpVersion.Version11;
				req.Method = "POST";
				req.UserAgent = "FenmeTec/BrightAuthor/3";
				req.Accept = "*/*";
				req.ContentType = "application/x-www-form-urlencoded";
				req.Headers.Add("Authorization", authHeader);
				System.Diagnostics.Trace.WriteLine(String.Format("GetAccessToken Auth header:\r\n  {0}", req.Headers["Authorization"]));

				// The verifier also goes in the form body; for verifier "xyz" the body is
				// "oauth_verifier=xyz", 18 bytes, and ContentLength must be set before the stream
				// is written.
				byte[] requestData = Encoding.UTF8.GetBytes(String.Format("oauth_verifier={0}", AuthVerifier));
				req.ContentLength = requestData.Length;
				req.GetRequestStream().Write(requestData, 0, requestData.Length);

				HttpWebResponse resp = null;
				try
				{
					resp = (HttpWebResponse)req.GetResponse();
				}
				catch (WebException ex)
				{
					resp?.Close();

					resp = null;
					System.Diagnostics.Trace.WriteLine(String.Format("Exception during GetAccessToken call: {0}", ex.Message));
					return (false);
				}

				if (null != resp)
				{
					if (HttpStatusCode.OK != resp.StatusCode)
					{
						System.Diagnostics.Trace.WriteLine(String.Format("Error returned from GetAccessToken call: {0}", resp.StatusCode));
						return (false);
					}

					String str = GetResponseString(resp);
					System.Diagnostics.Trace.WriteLine(String.Format("Access token response received ({0} chars)", str.Length));
					NameValueCollection qs = HttpUtility.ParseQueryString(str);
					// The access token and secret replace the request token and secret, and both
					// must be non-empty for success.
					AuthToken = qs["oauth_token"];
					AuthTokenSecret = qs["oauth_token_secret"];
					System.Diagnostics.Trace.WriteLine(String.Format("Access token retrieved: {0}", this.AuthToken));
					return (!String.IsNullOrEmpty(AuthToken) && !String.IsNullOrEmpty(AuthTokenSecret));
				}
			}

			return (false);
		}

		#endregion GetAccessToken

		#region Encode to URL format

		/// <summary>
		/// Every header and URL value built in this class goes through this one encoder.
		/// </summary>
		private String UrlEncode(String str)
		{
			return (OAuthBase.EncodingPerRFC3986(str));
		}

		#endregion
	}
}
