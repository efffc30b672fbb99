namespace NORLAVEX.Controls
{
    /// <summary>
    /// The control type the local player's unit is built with; ControlsCustomization keeps it in
    /// step with the saved choice.
    /// </summary>
    public static class PlayerControls
    {
        public static ControlType ControlType { get; set; }
    }
}
