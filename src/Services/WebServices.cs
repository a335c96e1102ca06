using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Connectivity;
using SeltaVik.Models;
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;

namespace SeltaVik.Services
{
    /// <summary>
    /// Web services.
    /// </summary>
    public class WebServices
    {
        /// <summary>
        /// Gets or sets the cache minutes.
        /// </summary>
        /// <value>The cache minutes.</value>
        public double CacheMinutes { get; set; } = -1; // -1 = No caching
        /// <summary>
        /// Gets or sets the timeout.
        /// </summary>
        /// <value>The timeout.</value>
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);

		/// <summary>
		/// Gets or sets data to be posted to a web service (HttpClient).
		/// </summary>
		/// <value>The post data.</value>
		public JObject PostData { get; set; } = new JObject();
		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="T:SeltaVik.Services.WebServices"/> is a delete operation.
		/// </summary>
		/// <value><c>true</c> if is delete; otherwise, <c>false</c>.</value>
		public bool IsDelete { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="T:SeltaVik.Services.WebServices"/> is a put operation.
        /// </summary>
        /// <value><c>true</c> if is put; otherwise, <c>false</c>.</value>
        public bool IsPut { get; set; }

        /// <summary>
        /// Determines if network is available.  Don't call within thread, as this could be a blocking call: https://bugzilla.xamarin.com/show_bug.cgi?id=17870
        /// </summary>
        /// <returns><c>true</c> if this instance is network available; otherwise, <c>false</c>.</returns>
        public static bool IsNetworkAvailable()
        {
            // Checked before every request so that, without a network, no call is attempted.
            return CrossConnectivity.Current.IsConnected;
        }

        /// <summary>
        /// Requests the async J.
        /// </summary>
        /// <returns>The async json item</returns>
        /// <param name="uri">URI.</param>
        /// <typeparam name="T">The 1st type parameter.</typeparam>
        /// <param name="rootNode">Root node.</param>
        public async Task<T> RequestAsyncJSON<T>(Uri uri, string rootNode = null)
        {
            // Note: you can set a rootNode if you need to extract the item from within it.

            string rawData = "";
            try {
                rawData = await GetRawData(uri);
            } catch (Exception ex) {
				Crashes.TrackError(ex);
				Logging.WriteLine(ex);
                // A network failure is treated like an empty body, so callers see default(T) and
                // not an exception.
                rawData = "";
            }
    
            if (string.IsNullOrWhiteSpace(rawData))
            {
                return default(T);
            }
    
            // Only these two spellings count as empty; other whitespace inside the braces goes on
            // to parsing.
            if (rawData == "{}" || rawData == "{ }")
            {

                // The error object made here is thrown away; only the exception reaches the
                // caller.
                ErrorObj(technicalError: "Empty JSON response");
                throw new Exception("Empty Json");
            }
    
            try
            {
                if (!String.IsNullOrEmpty(rootNode))
                {
                    // SelectToken returns null for a missing node, and the NullReferenceException
                    // that follows is caught below and gives default(T).
                    return JObject.Parse(rawData).SelectToken(rootNode).ToObject<T>();
                }
                return JsonConvert.DeserializeObject<T>(rawData);

            }
            catch (Exception ex)
            {
				Crashes.TrackError(ex);
				ErrorObj(technicalError: "JSON Parse Error: " + ex.Message);
                return default(T);
            }
        }

        /// <summary>
        /// Requests the async J.
        /// </summary>
        /// <returns>The async json JObject</returns>
        /// <param name="uri">URI.</param>
        public async Task<JObject> RequestAsyncJSON(Uri uri, string rootNode = null)
        {
            // Note: you can set a rootNode if you need to extract the item from within it.

            JObject jObjResponse = new JObject();
    
            // Unlike the generic version, exceptions from GetRawData are not caught here.
            var rawResponse = await GetRawData(uri);
            if (string.IsNullOrWhiteSpace(rawResponse))
            {
                return ErrorObj(technicalError: "Empty respose");
            }
            try
            {
                jObjResponse = JObject.Parse(rawResponse);
                if (!String.IsNullOrEmpty(rootNode))
                {
                    // A missing node, or a cast of a node that is an array or a value, throws, and
                    // the catch below turns that into an error object.
                    jObjResponse = (JObject)JObject.Parse(rawResponse).SelectToken(rootNode, errorWhenNoMatch: true);
                }
            }
            catch (Exception ex)
            {
				Crashes.TrackError(ex);
				return ErrorObj(technicalError: "JSON Parse Error: " + ex.Message);
            }

            if (jObjResponse.GetValue("Error") == null)
            {
                jObjResponse.Add("Error", false);
            }
    
            return jObjResponse;
        }

        /// <summary>
        /// Gets the raw data.
        /// </summary>
        /// <returns>The raw data.</returns>
        public async Task<String> GetRawData(Uri uri, bool retry = false)
        {
            string rawJSON = "";
            if (uri == null)
            {
                throw new ArgumentNullException("Webservice.GetRawData has a null uri.");
            }
            
            if (!IsNetworkAvailable())
            {
                return null;
            }
            HttpResponseMessage httpResponse = null;
            // Only scheme and host become the base address, dropping the port; the full uri is
            // still passed to each call, so the request goes to its own address.
            Uri serverUri = new Uri(uri.Scheme + "://" + uri.Host);
            try
            {
                using (var client = new HttpClient { BaseAddress = serverUri })
                {
                    client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
					// The bearer token is the value saved at login, read again for every request.
					if (!string.IsNullOrEmpty(App.Token))
					{
						client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", App.Token);
					}
					client.Timeout = Timeout;
 

                    // Delete takes priority over any post data. A PUT or POST is sent only when
                    // PostData has at least one property; otherwise the request is a GET.
                    if (IsDelete)
                    {
                        httpResponse = await client.DeleteAsync(uri);
                    }
                    else if (PostData != null && PostData.Count > 0)
                    {
                        var content = new StringContent(PostData.ToString(), Encoding.UTF8, "application/json");
                        if (IsPut)
                        {
                            httpResponse = await client.PutAsync(uri, content);
                        }
                        else
                        {
                            httpResponse = await client.PostAsync(uri, content);
                        }
                    }
                    else //Client.GetAsync
                    {
                        httpResponse = await client.GetAsync(uri);
                    }
                    // The body is read before the status is checked, so a failed response's body
                    // is read and then dropped.
                    rawJSON = await httpResponse.Content.ReadAsStringAsync();

                }
            }
            catch (Exception ex)
            {
				Crashes.TrackError(ex);	
                if (httpResponse != null)
                {
                    httpResponse.Dispose();
                }
                return null;
            }

            if (!httpResponse.IsSuccessStatusCode)
            {
                // retry once on a conflict response
                if (httpResponse.StatusCode == HttpStatusCode.Conflict && !retry)
                {
                    // Passing retry true limits a 409 conflict to one retry.
                    httpResponse.Dispose();
                    return await GetRawData(uri, retry: true);
                }

                 if (httpResponse != null)
                {
                    httpResponse.Dispose();
                }
                return null;
            }
            else
            {
                if (httpResponse != null)
                {
                    httpResponse.Dispose();
                }
                return rawJSON;
            }
        }

        /// <summary>
        /// Errors the object with a new JObject that represents an error.
        /// </summary> 
        ///  
        /// <returns>The JObject containing the Error=true.</returns>
        /// <param name="technicalError">Technical error.</param>
        /// <param name="errorMsg">Error message.</param>
        public JObject ErrorObj(string technicalError = "Unknown Error", string errorMsg = "There was an error trying to process your request.")
        {
            var jObj = new JObject();
            jObj.Add("Error", true);
            jObj.Add("ErrorMsg", errorMsg);
            jObj.Add("errorDetails", technicalError);
            return jObj;
        }
    }
}
