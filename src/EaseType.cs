/// <summary>
/// Serializable set of easing modes: none, in, out, and in-and-out.
/// </summary>
[System.Serializable]
public enum EaseType : int {
    None = 0,
    In = 1,
    Out = 2,
    InOut = 3,
}
