// Stand-in for the Unity engine: WWW and WWWForm. The request is a real HTTP request, made when the
// WWW is created, so it is done by the time a coroutine yields it.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string,string>> fields = new List<KeyValuePair<string,string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string,string>(fieldName, value));
		}
	}

	public class WWW
	{
		private static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		private byte[] bytes = new byte[0];
		/// <summary>
		/// null on success, else the failure or the status.
		/// </summary>
		public string error;

		public WWW(string url) : this(url, null)
		{
		}

		/// <summary>
		/// A GET, or with a form a POST of its fields.
		/// </summary>
		public WWW(string url, WWWForm form)
		{
			try{
				HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
				if(form != null){
					request.Content = new FormUrlEncodedContent(form.fields);
				}
				using(HttpResponseMessage response = client.Send(request)){
					bytes = response.Content.ReadAsByteArrayAsync().Result;
					if(!response.IsSuccessStatusCode){
						error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			}catch(Exception ex){
				error = ex.Message;
			}
		}

		public string text
		{
			get { return Encoding.UTF8.GetString(bytes); }
		}

		/// <summary>
		/// The body decoded as a PNG.
		/// </summary>
		public Texture2D texture
		{
			get { return new Texture2D(string.Empty, bytes); }
		}
	}
}
