namespace NORLAVEX.Tutorial.Battle.Scenarios.BotAgressive
{
    /// <summary>
    /// The stealth zone lesson: go to the shotgun, pick it up, then walk into the stealth zone.
    /// </summary>
    public class StealthZoneScenario : LinerTutorialScenario
    {
        public StealthZoneScenario(ScenarioData scenarioData) : base(scenarioData)
        {
            AddStep(new GoToShotgunStep(scenarioData));
            AddStep(new ShotgunPickupStep(scenarioData));
            AddStep(new StealthzonePointStep(scenarioData));
        }

        public override TutorialScenarioType Type => TutorialScenarioType.BotAgressive;
    }
}
