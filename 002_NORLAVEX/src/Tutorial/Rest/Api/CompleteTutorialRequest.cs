/*
 * Request body naming a scenario and whether it was skipped, serialized as "scenario" and
 * "skipped"; both are value types, so both are always written.
 */
using Design.Model.Enums;
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Tutorial.Rest.Api
{
	public class CompleteTutorialRequest : Convertable<CompleteTutorialRequest>
	{

		[JsonProperty("scenario", Required = Required.Default,
			NullValueHandling = NullValueHandling.Ignore)]
		public TutorialScenario TutorialScenario { get; set; }
		
		
		[JsonProperty("skipped", Required = Required.Default,
			NullValueHandling = NullValueHandling.Ignore)]
		public bool Skipped { get; set; }
		
	}
}
