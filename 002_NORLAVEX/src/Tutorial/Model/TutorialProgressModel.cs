using System.Collections.Generic;
using Design.Model.Enums;

namespace NORLAVEX.Tutorial.Model
{
    /// <summary>
    /// The tutorial scenarios known to be completed: filled from the server's status and added to
    /// as scenarios are completed.
    /// </summary>
    public class TutorialProgressModel
    {
        public List<TutorialScenario> ProgressModel { get; } = new List<TutorialScenario>();
    }
}
