/*
 * Attack tutorial steps: the axe attack, then pistol select, reload and attack.
 */
namespace NORLAVEX.Tutorial.Battle.Scenarios.Attack
{
    public enum AttackStepType
    {
        AxeAttack,
        PistolSelect,
        PistolReload,
        PistolAttack,
    }
}
