/// <summary>
/// Arc-ball rotation helper of the reward panel's model view; the panel holds one but does not use it yet.
/// </summary>
public class ArcBall
{
}
