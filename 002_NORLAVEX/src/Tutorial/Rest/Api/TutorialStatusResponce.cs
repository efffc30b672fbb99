/*
 * Reply to the tutorial status request. TutorialService.GetStatus appends "completedScenarios" to
 * the progress model and passes the "completed" flag to its caller.
 */
using System.Collections.Generic;
using Design.Model.Enums;
using Newtonsoft.Json;
using NORLAVEX.Lobby.Rest.Api;

namespace NORLAVEX.Tutorial.Rest.Api
{
	public class TutorialStatusResponce : Convertable<TutorialStatusResponce>
	{

		[JsonProperty("completed", Required = Required.Default,
			NullValueHandling = NullValueHandling.Ignore)]
		public bool Completed { get; set; }
		
		
		[JsonProperty("completedScenarios", Required = Required.Default,
			NullValueHandling = NullValueHandling.Ignore)]
		public List<TutorialScenario> CompletedScenarios { get; set; }
		
	}
}
