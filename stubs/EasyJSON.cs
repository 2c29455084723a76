// Stand-in for the EasyJSON plug-in: hands the downloaded text on to Newtonsoft.Json.
using Newtonsoft.Json;
using UnityEngine;

namespace EasyJSON
{
	public static class Serializer
	{
		public static T Deserialize<T> (WWW www)
		{
			try
			{
				return www.text == null ? default : JsonConvert.DeserializeObject<T> (www.text);
			}
			catch (JsonException)
			{
				return default;
			}
		}
	}
}
