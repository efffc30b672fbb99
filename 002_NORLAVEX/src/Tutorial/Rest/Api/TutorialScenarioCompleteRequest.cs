/*
 * Body for TutorialProxy.Complete: the finished scenario under JSON key "scenario", always written
 * because it is an enum.
 */
using Design.Model.Enums;
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Tutorial.Rest.Api
{
	public class TutorialScenarioCompleteRequest : Convertable<TutorialScenarioCompleteRequest>
	{
		[JsonProperty("scenario", Required = Required.Default,
			NullValueHandling = NullValueHandling.Ignore)]
		public TutorialScenario TutorialScenario { get; set;}
		
	}
}
