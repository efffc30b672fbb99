namespace NORLAVEX.Battle.Accessories.Config
{
    /// <summary>
    /// Parameters of one use request, handed to the accessory controller of its type.
    /// </summary>
    public interface IAccessoryUseConfig
    {
    }
}
