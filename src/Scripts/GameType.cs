/// <summary>
/// Six names over five values; Normal and Classic share the value zero.
/// </summary>
public enum GameType
{
    Classic,
    Normal = Classic,
    ChallengeFnish,
    ChallengeCollectBalls,
    ChallengeDestroyObstacles,
    ChallengeSnakeSize
}
