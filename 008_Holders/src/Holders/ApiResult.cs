using System;
using Newtonsoft.Json;

namespace Holders
{
	/// <summary>
	/// The outcome of one licence action as the callers read it.
	/// </summary>
	public class ApiResult
	{
		public bool IsSuccess { get; protected set; }

		public string Message { get; protected set; }
	}

	/// <summary>
	/// The licence server's (SLM) reply: its result and message fill the ApiResult that callers read.
	/// </summary>
	public sealed class ApiResponseData : ApiResult
	{
		[JsonProperty("result")]
		public string Result { get; set; }

		[JsonProperty("message")]
		public string ResponseMessage { get; set; }

		public void FillBaseProperties()
		{
			IsSuccess = Result == "success";
			Message = ResponseMessage;
		}
	}

	/// <summary>
	/// Reads JSON meant for TBase as TConcrete.
	/// </summary>
	public sealed class ConcreteConverter<TConcrete, TBase> : JsonConverter where TConcrete : TBase
	{
		public override bool CanConvert(Type objectType)
		{
			return objectType == typeof(TBase);
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			return serializer.Deserialize<TConcrete>(reader);
		}

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			serializer.Serialize(writer, value);
		}
	}
}
