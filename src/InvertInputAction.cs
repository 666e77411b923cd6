/// <summary>
/// Callback that passes whether input is inverted, as a bool.
/// </summary>
public delegate void InvertInputAction(bool invert);
