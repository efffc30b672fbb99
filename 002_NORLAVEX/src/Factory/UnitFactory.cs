/*
 * Creates unit controllers and their default models. CreateUnit builds a default model and
 * instantiates the leg base view from "Units/LegBaseUnit". It attaches a character model loaded
 * from "Characters/InGame/Prefabs/" plus the asset name and injects the body's footsteps
 * controller. Then it wraps view, model and a new inventory in a local or network controller.
 * FillAttributes copies design attributes onto an existing model. CreateUnit does not call it.
 */
using NORLAVEX.CharacterFootsteps;
using JetBrains.Annotations;
using NORLAVEX.Battle.Inventory;
using NORLAVEX.Battle.Unit;
using NORLAVEX.Battle.Unit.Attributes;
using NORLAVEX.Core;
using NORLAVEX.DesignModel;
using UnityEngine;
using Object = UnityEngine.Object;
using Zenject;

namespace NORLAVEX.Factory
{
    public class UnitFactory : BaseFactory, IUnitFactory, IUnitModelFactory
    {
        private const string MechFbxPath = "Characters/InGame/Prefabs/";
        private const string LegBaseViewPath = "Units/LegBaseUnit";

        private readonly IUpdateSubscriber _updateSubscriber;
        private readonly IInventoryFactory _inventoryFactory;
        private readonly DiContainer _diContainer;
        private readonly IDesignSnapshot _designSnapshot;

        public UnitFactory(IUpdateSubscriber updateSubscriber, IInventoryFactory inventoryFactory, IDesignSnapshot designSnapshot, DiContainer diContainer)
        {
            _updateSubscriber = updateSubscriber;
            _inventoryFactory = inventoryFactory;
            _diContainer = diContainer;

            _designSnapshot = designSnapshot;
        }

        public IUnitModel GetUnitModel()
        {
            // Only StealthDistance comes from design data. FillAttributes later overwrites
            // HideDistance, DetectDistance and the move-speed base value, but never
            // StealthDistance.
            return new UnitModel(666f)
            {
                MoveSpeed = new AttributeParameter(3f),

                StealthDistance = _designSnapshot.BattleRulesSettings.DefaultStealthDistance, // default
                HideDistance = 3f,  // default
                DetectDistance = 3f // default
            };
        }

        public void FillAttributes(IUnitModel model, UnitAttributes attributes)
        {
            model.ActionSpeed = attributes.ActionSpeed;
            model.HideDistance = attributes.HideDistance;
            model.DetectDistance = attributes.DetectDistance;

            model.HealthRegen = attributes.RegenAmount;
            model.HealthRegenSpeed = attributes.RegenSpeed;
            model.RadarRange = attributes.RadarRange;

            model.MedicalKitBonus = attributes.MedicalKitBonus;

            // MoveSpeed changes through SetBaseValue, which keeps the existing AttributeParameter
            // object. MaxHealth is set through its Value.
            model.MoveSpeed.SetBaseValue(attributes.MoveSpeed);
            model.MaxHealth.Value = attributes.HealthMax;
            model.SteamKitBonus = attributes.SteamKitBonus;
            model.Acceleration = attributes.Acceleration;

            model.RotationSmothTime = attributes.RotationSmoothTime;
        }

        public IUnitController CreateUnit(bool local, string assetName)
        {
            var unitModel = GetUnitModel();
            var view = CreateLegBaseView(assetName, unitModel);
            var inventory = _inventoryFactory.Create();

            IUnitController unitController;

            if (local)
            {
                unitController = new LocalUnitController(_updateSubscriber, view, unitModel, inventory);
            }
            else
            {
                unitController = new NetworkUnitController(_updateSubscriber, view, unitModel, inventory);
            }

            return unitController;
        }


        private UnitView CreateLegBaseView(string unitName, IUnitModel model)
        {
            var legBaseUnitView = CreateUnitView<LegBaseUnitView>(LegBaseViewPath, unitName, model);
            
            // The footsteps controller sits on BodyTransform. Instantiation does not inject it, so
            // it is injected here.
            var footSteps = legBaseUnitView.BodyTransform.GetComponent<FootstepsController>();
            _diContainer.Inject(footSteps);

            return legBaseUnitView;
        }

        private T CreateUnitView<T>(string mechViewPath, string unitName, IUnitModel model) where T : UnitView
        {
            // The view prefab and the character model are two separate instantiations. InitView
            // receives the model and the instantiated character object.
            var unitView = Instantiate<T>(mechViewPath);
            var fbx = CreateFbx(unitName);
            unitView.InitView(model, fbx);

            return unitView;
        }

        private GameObject CreateFbx(string mechName)
        {
            // With assetName "Mech01" the resource path is "Characters/InGame/Prefabs/Mech01".
            return Instantiate<GameObject>(MechFbxPath + mechName);
        }
    }
}
