/*
 * Receives a fixed-step tick that carries a float delta time.
 */
namespace NORLAVEX.Core
{
    public interface IFixedUpdater
    {
        void FixedTick(float deltaTime);
    }
}
