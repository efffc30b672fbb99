/*
 * Tutorial step whose activation and finish only call through to BotAgressiveStep, so all of its
 * behaviour comes from that base class.
 */
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.Scenarios.BotAgressive
{
    public class AutoTargetStep : BotAgressiveStep
    {
        private Vector3 _position;

        public AutoTargetStep(ScenarioData scenarioData) : base(scenarioData)
        {
        }

        protected override void OnActive()
        {
            base.OnActive();
        }

        protected override void OnFinishStep()
        {
            base.OnFinishStep();
        }
    }
}
