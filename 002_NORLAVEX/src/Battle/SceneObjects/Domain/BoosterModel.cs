/*
 * Model of a booster lying in the scene: its design id, the Booster pickup type and a copy of its
 * quality.
 */
using Torderia.Messaging.Protocol.Dto;
using Torderia.Messaging.Protocol.Dto.Enums;

namespace NORLAVEX.Battle.SceneObjects.Domain
{
    public class BoosterModel : SceneObjectModel
    {
        public BoosterModel(Booster booster, int containerId)
            : base(booster, booster.DesignId, PickupType.Booster, containerId)
        {
            Quality = booster.Quality;
        }

        public int Quality { get; }
    }
}
