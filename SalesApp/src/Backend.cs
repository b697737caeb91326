/*
 * Sends HTTP GET, JSON POST and multipart upload requests to the app's backend through RestSharp,
 * each on a thread-pool task that yields a Result. Each public method prepares a client, with HTTP
 * Basic credentials from a User unless NoAuth is set, builds the request and passes both to
 * Execute. Execute runs the call synchronously inside that task, shows the platform network
 * indicator unless Silent is set, and copies the status and body into a Result. A 401 or 403
 * response logs the user out through the shared AppData unless AllowForbidden is set.
 */
using System;
using System.Threading.Tasks;
using System.Net;
using RestSharp;
using RestSharp.Authenticators;
using Newtonsoft.Json;
using BelroNex.Mono;
using System.Collections.Generic;
using System.Linq;

namespace SalesApp
{
	class Backend
	{
		public Backend (AppData appData)
		{
			this.appData = appData;
		}

		/// <summary>
		/// Sent on every request as "Name - Version" from AppInfo.
		/// </summary>
		string UserAgent {
			get { 
				return string.Format ("{0} - {1}", AppInfo.Name, AppInfo.Version);
			}
		}

		/// <summary>
		/// Resolves the base address from user.Backend, then attaches Basic credentials unless the
		/// NoAuth flag is set.
		/// </summary>
		RestClient PrepareClient(User user, RequestOptions options)
		{
			var client = PrepareClient (user.Backend, options);
			if (!options.HasFlag (RequestOptions.NoAuth)) {
				client.Authenticator = new HttpBasicAuthenticator (user.Username, user.Password);
			} 
			return client;
		}

		/// <summary>
		/// Creates a client for a base address with the user agent; credentials are added only by
		/// the User overload.
		/// </summary>
		RestClient PrepareClient(string backend, RequestOptions options) {
			var client = new RestClient(backend);
			client.UserAgent = UserAgent;
			return client;
		}

		/// <summary>
		/// Blocks until the response arrives, so it is called only from inside the tasks started
		/// below. The indicator is requested and released in pairs under the same Silent check.
		/// </summary>
		Result Execute(RestClient client, RestRequest request, RequestOptions options) {
			var result = new Result ();
			if (!options.HasFlag (RequestOptions.Silent)) {
				PlatformHacks.RequestNetworkIndicator ();
			}
			var response = client.Execute (request);
			if (!options.HasFlag (RequestOptions.Silent)) {
				PlatformHacks.ReleaseNetworkIndicator ();
			}
			result.Status = response.StatusCode;
			result.ResponseString = response.Content;
			// Calls made while logged out, such as login attempts, pass AllowForbidden so that a
			// rejected request does not trigger a logout.
			if (result.Status == HttpStatusCode.Unauthorized || result.Status == HttpStatusCode.Forbidden) {
				if (!options.HasFlag(RequestOptions.AllowForbidden)) {
					appData.Authentication.Logout (mark_login_needed: true);
				}
			}
			return result;
		}

		internal Task<Backend.Result> Get(string url, RequestOptions options = RequestOptions.None) {
			var uri = new Uri(url);
			var backend = string.Format ("{0}://{1}", uri.Scheme, uri.Host);
			if (!uri.IsDefaultPort) {
				backend = string.Format ("{0}:{1}", backend, uri.Port);
			}
			return Task.Factory.StartNew(delegate {
				var client = PrepareClient(backend, options | RequestOptions.NoAuth);
				var req = new RestRequest(url, Method.GET);
				return Execute(client, req, options | RequestOptions.NoAuth);
			});
		}

		internal Task<Backend.Result> Get(User user, string url, RequestOptions options = RequestOptions.None)
		{
			return Task.Factory.StartNew(delegate {
				var client = PrepareClient(user, options);
				var req = new RestRequest(url, Method.GET);
				return Execute(client, req, options);
			});
		}

		/// <summary>
		/// Serializes data with Json.NET into a JSON request body; like Get(string) it always adds
		/// NoAuth.
		/// </summary>
		internal Task<Backend.Result> Post(string backend, string url, object data, RequestOptions options = RequestOptions.None)
		{
			return Task.Factory.StartNew(delegate {
				var client = PrepareClient(backend, options | RequestOptions.NoAuth);
				var serializedData = JsonConvert.SerializeObject(data);
				var req = new RestRequest(url, Method.POST);
				req.AddParameter("application/json", serializedData, ParameterType.RequestBody);
				return Execute(client, req, options | RequestOptions.NoAuth);
			});
		}

		internal Task<Backend.Result> Post(User user, string url, object data, RequestOptions options = RequestOptions.None)
		{
			return Task.Factory.StartNew (delegate {
				var client = PrepareClient (user, options);
				var serializedData = JsonConvert.SerializeObject (data);
				var req = new RestRequest (url, Method.POST);
				req.AddParameter ("application/json", serializedData, ParameterType.RequestBody);
				return Execute (client, req, options);
			});
		}

		/// <summary>
		/// Sends each parameter as a form field and the bytes as one file whose field name and file
		/// name are both name; the bytes are copied into an array first.
		/// </summary>
		internal Task<Backend.Result> Upload(User user, string url, Dictionary<string, string> parameters, string name, IEnumerable<byte> bytes, RequestOptions options = RequestOptions.None)
		{
			return Task.Factory.StartNew (delegate {
				var client = PrepareClient(user, options);
				var request = new RestRequest(url, Method.POST);

				foreach(var kvp in parameters) {
					request.AddParameter(kvp.Key, kvp.Value);
				}

				request.AddFile(name, bytes.ToArray(), name);

				return Execute(client, request, options);
			});
		}

		internal class Result : IDisposable
		{
			public Result ()
			{

			}

			/// <summary>
			/// Only 200 OK counts; any other status, including other 2xx codes, is a failure.
			/// </summary>
			public bool Success {
				get {
					return Status == HttpStatusCode.OK;
				}
			}

			public HttpStatusCode Status {
				get; set;
			}

			public string ResponseString {
				get; set;
			}

			/// <summary>
			/// Returns null both for an unsuccessful status and for a body that is not valid JSON,
			/// so callers need only a null check.
			/// </summary>
			internal T DecodeJson<T> () where T : class, new()
			{
				if (!this.Success) {
					return null;
				}
				try {
					return JsonConvert.DeserializeObject<T>(this.ResponseString);
				}
				catch(JsonReaderException e) {
					return null;
				}
			}

			/// <summary>
			/// Drops the response text; Status stays readable.
			/// </summary>
			public void Dispose ()
			{
				ResponseString = null;
			}
		}

		/// <summary>
		/// Flags combine with |; for example Silent | AllowForbidden is 0x5, and HasFlag tests each
		/// bit separately.
		/// </summary>
		[Flags]
		public enum RequestOptions {
			None = 0x0,
			Silent = 0x1,
			NoAuth = 0x2,
			AllowForbidden = 0x4
		}

		public const string GLOBAL_AUTHENTICATION = "global";
		public const string LOGIN_AUTHENTICATION = "login";

		AppData appData;
	}
}
