/// <summary>
/// Parameterless delegate that returns nothing, usable for any no-argument callback.
/// </summary>
public delegate void OnEndCallback();
