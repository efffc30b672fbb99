/*
 * Body for TutorialProxy.CompleteBattle, carrying one "skipped" flag; as a bool it is always
 * written.
 */
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Tutorial.Rest.Api
{
	public class TutorialBattleCompleteRequest : Convertable<TutorialBattleCompleteRequest>
	{
		
		[JsonProperty("skipped", Required = Required.Default,
			NullValueHandling = NullValueHandling.Ignore)]
		public bool Skipped { get; set; }
		
	}
}
