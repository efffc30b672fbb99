namespace NORLAVEX.UI.Game
{
    /// <summary>
    /// A health bar made by the UI factory.
    /// </summary>
    public interface IHealthSlider
    {
    }
}
