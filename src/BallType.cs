/// <summary>
/// Lists the ball kinds: None is zero and the rest count up from one.
/// </summary>
public enum BallType
{
    None = 0,
    Default,
    Football,
    Basketball,
    Tennis,
    Fire,
    Ice
}
