/// <summary>
/// Serializable fade direction with two values, FadeOut as 0 and FadeIn as 1.
/// </summary>
[System.Serializable]
public enum efadeState : int {
    FadeOut = 0,
    FadeIn = 1,
}
