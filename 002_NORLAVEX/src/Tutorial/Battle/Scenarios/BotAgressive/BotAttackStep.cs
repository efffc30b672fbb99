/*
 * Ticks a caller-filled list of bot behaviours at a throttled rate while the step is active,
 * skipping null entries. When the step finishes, it teleports bots that are still alive back to
 * their start positions.
 */
using System.Collections.Generic;
using NORLAVEX.Battle.Destroyable;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Tutorial.Battle.Steps;
using NORLAVEX.Tutorial.Battle.UI;
using UnityEngine;

namespace NORLAVEX.Tutorial.Battle.Scenarios.BotAgressive
{
    public class BotAttackStep : BotAgressiveStep
    {
        public readonly List<BotAgressiveBehaviour> Bots = new List<BotAgressiveBehaviour>();
        
        private float _lastSyncTime;

        public BotAttackStep(ScenarioData scenarioData) : base(scenarioData)
        {
        }

        protected override void OnUpdate(float deltaTime)
        {
            base.OnUpdate(deltaTime);
            float deltaSyncTime = Time.realtimeSinceStartup - _lastSyncTime;
            // Bots advance at most once per 0.02 s of real time; updates closer together than that
            // only run the base update.
            if (deltaSyncTime > 0.02f)
            {
                _lastSyncTime = Time.realtimeSinceStartup;
                OnMovePlayers(deltaSyncTime);
            }
        }

        private void OnMovePlayers(float deltaSyncTime)
        {
            // A gap over 0.1 s, such as 0.25 s after a stall, skips the bots for that tick. The
            // timer was already reset, so the next tick resumes with a short delta.
            if (deltaSyncTime > 0.1f)
            {
                return;
            }
            for (int i = 0; i < Bots.Count; i++)
            {
                if (Bots[i] != null)
                {
                    Bots[i].Update(deltaSyncTime);
                }
            }
        }

        protected override void OnFinishStep()
        {
            base.OnFinishStep();
            for (int i = 0; i < Bots.Count; i++)
            {
                if (Bots[i] != null)
                {
                    if (Bots[i].BotUnit != null && Bots[i].BotUnit.Model.IsAlive)
                    {
                        Bots[i].ResetBot();
                    }
                }
            }
        }
    }
}
